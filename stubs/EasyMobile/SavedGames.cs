// Replacement for EasyMobile's saved games (GameServices.SavedGames): each saved game is a file under persistentDataPath.
using System;
using System.IO;
using UnityEngine;

namespace EasyMobile
{
    public class SavedGame
    {
        internal readonly string path;

        internal SavedGame(string name)
        {
            path = Path.Combine(Application.persistentDataPath, "SavedGames", name);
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
        public void OpenWithAutomaticConflictResolution(string name, Action<SavedGame, string> callback)
        {
            callback(new SavedGame(name), null);
        }

        // A saved game never written holds no bytes, as a newly opened one does on the service.
        public void ReadSavedGameData(SavedGame savedGame, Action<SavedGame, byte[], string> callback)
        {
            callback(savedGame, File.Exists(savedGame.path) ? File.ReadAllBytes(savedGame.path) : new byte[0], null);
        }

        public void WriteSavedGameData(SavedGame savedGame, byte[] data, Action<SavedGame, string> callback)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(savedGame.path));
            File.WriteAllBytes(savedGame.path, data);
            callback(savedGame, null);
        }
    }
}
