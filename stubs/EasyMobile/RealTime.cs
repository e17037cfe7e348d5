// Stand-in for EasyMobile's real-time multiplayer (GameServices.RealTime): no opponent is found on this machine.
using System.Collections.Generic;
using GooglePlayGames;
using UnityEngine;

namespace EasyMobile
{
    public class MatchRequest
    {
        public uint MinPlayers { get; set; }
        public uint MaxPlayers { get; set; }
        public uint Variant { get; set; }
    }

    public class Player
    {
        internal PlayGamesUserProfile mPlayGamesUserProfile;
    }

    // No participant is made on this machine.
    public class Participant
    {
        public string ParticipantId { get; }
        public string DisplayName { get; }
        public Player Player { get; }
    }

    public interface IRealTimeMultiplayerListener
    {
        void OnRoomSetupProgress(float percent);

        void OnRoomConnected(bool success);

        void OnLeftRoom();

        void OnParticipantLeft(Participant participant);

        void OnPeersConnected(string[] participantIds);

        void OnPeersDisconnected(string[] participantIds);

        void OnRealTimeMessageReceived(string senderId, byte[] data);

        bool ShouldReinviteDisconnectedPlayer(Participant participant);
    }

    public interface IRealTimeMultiplayerClient
    {
        void CreateQuickMatch(MatchRequest request, IRealTimeMultiplayerListener listener);

        List<Participant> GetConnectedParticipants();

        Participant GetSelf();

        void LeaveRoom();

        void SendMessageToAll(bool reliable, byte[] data);
    }

    // A quick match waits for an opponent that never comes: the room never connects and nothing is sent.
    internal class RealTimeClient : IRealTimeMultiplayerClient
    {
        IRealTimeMultiplayerListener listener;

        public void CreateQuickMatch(MatchRequest request, IRealTimeMultiplayerListener listener)
        {
            this.listener = listener;
            // EasyMobile's quick match reports setup progress and OnRoomConnected to the listener,
            // but here the min and max players are ignored and none of the setup or connection
            // callbacks fire.
            Debug.Log("RealTime: quick match (variant " + request.Variant + ") waiting, no opponent on this machine");
        }

        public List<Participant> GetConnectedParticipants()
        {
            return new List<Participant>();
        }

        public Participant GetSelf()
        {
            return null;
        }

        public void LeaveRoom()
        {
            IRealTimeMultiplayerListener left = listener;
            listener = null;
            Debug.Log("RealTime: left the room");
            if (left != null)
                left.OnLeftRoom();
        }

        public void SendMessageToAll(bool reliable, byte[] data)
        {
        }
    }
}
