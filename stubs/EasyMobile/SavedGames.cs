// Replacement for EasyMobile's saved games (GameServices.SavedGames): each saved game is a file under persistentDataPath.
using System;
using System.IO;
using UnityEngine;

namespace EasyMobile
{
    public class SavedGame
    {
        public string Name { get; private set; }

        internal SavedGame(string name)
        {
            Name = name;
        }

        internal string FilePath
        {
            get { return Path.Combine(SavedGameClient.Folder, Name); }
        }
    }

    public interface ISavedGameClient
    {
        void OpenWithAutomaticConflictResolution(string name, Action<SavedGame, string> callback);

        void ReadSavedGameData(SavedGame savedGame, Action<SavedGame, byte[], string> callback);

        void WriteSavedGameData(SavedGame savedGame, byte[] data, Action<SavedGame, string> callback);
    }

    internal class SavedGameClient : ISavedGameClient
    {
        internal static string Folder
        {
            get { return Path.Combine(Application.persistentDataPath, "SavedGames"); }
        }

        public void OpenWithAutomaticConflictResolution(string name, Action<SavedGame, string> callback)
        {
            if (!GameServices.IsInitialized())
                callback(null, "Not signed in.");
            else if (string.IsNullOrEmpty(name) || name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                callback(null, "Invalid saved game name: " + name);
            else
                callback(new SavedGame(name), null);
        }

        /// <summary>
        /// A saved game never written holds no bytes, as a newly opened one does on the service.
        /// </summary>
        public void ReadSavedGameData(SavedGame savedGame, Action<SavedGame, byte[], string> callback)
        {
            try
            {
                byte[] data = File.Exists(savedGame.FilePath) ? File.ReadAllBytes(savedGame.FilePath) : new byte[0];
                callback(savedGame, data, null);
            }
            catch (IOException e)
            {
                callback(savedGame, null, e.Message);
            }
        }

        public void WriteSavedGameData(SavedGame savedGame, byte[] data, Action<SavedGame, string> callback)
        {
            try
            {
                Directory.CreateDirectory(Folder);
                File.WriteAllBytes(savedGame.FilePath, data);
                callback(savedGame, null);
            }
            catch (IOException e)
            {
                callback(savedGame, e.Message);
            }
        }
    }
}
