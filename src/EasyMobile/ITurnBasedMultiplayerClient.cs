using System;

namespace EasyMobile
{
	/// <summary>
	/// Unknown is last, so default(MatchType) is RealTime, not Unknown.
	/// </summary>
	public enum MatchType
	{
		RealTime,
		TurnBased,
		Unknown
	}
}

namespace EasyMobile
{
	public delegate void MatchDelegate (TurnBasedMatch match, bool shouldAutoLaunch, bool playerWantsToQuit);
}

namespace EasyMobile
{
	/// <summary>
	/// Every call except GetMaxMatchDataSize reports its outcome through a callback and not a
	/// return value. The byte arrays passed to TakeTurn and Finish are bounded by
	/// GetMaxMatchDataSize.
	/// </summary>
	public interface ITurnBasedMultiplayerClient
	{

		/// <summary>
		/// Create a quick-match with the a match request.
		/// This differs from CreateWithMatcerUI because it will spin up a match immediately
		/// after doing a quick search of players who are currently online. If you want to first
		/// show a matchmaker screen, see CreateWithMatchmakerUI.
		/// </summary>
		/// <param name="request">A <see cref="MatchRequest"/> used to set the search area for 
		/// players and other options.</param>
		/// <param name="callback">A callback will issue after a match is made automatically, or
		/// quick-match failed.</param>
		void CreateQuickMatch (MatchRequest request, System.Action<bool, TurnBasedMatch> callback);

		/// <summary>
		/// Create a match using MatchMaker with UI. The matchmaker screen will appear with
		/// playes who are currently online, and suggestions for a match.
		/// </summary>
		/// <param name="request">A <see cref="MatchRequest"/> used to set the search area for 
		/// players and other options.</param>
		/// <param name="cancelCallback">A callback issue if players canceled from the matchmaking UI (before the turn start).</param>
		/// <param name="errorCallback">A callback issue if there is an error creating the match.</param>
		void CreateWithMatchmakerUI (MatchRequest request, System.Action cancelCallback, System.Action<string> errorCallback);

		/// <summary>
		/// Gets all matches.
		/// </summary>
		/// <param name="callback">Callback.</param>
		void GetAllMatches (System.Action<TurnBasedMatch[]> callback);

		/// <summary>
		/// Shows the matches UI, similar to Game Center's TurnBasedMatchmaker UI.
		/// </summary>
		void ShowMatchesUI ();

		/// <summary>
		/// Accepts the invitation and match is created. Normally used when 
		/// OnInvitationReceived delegated was called when an invitation was received. 
		/// Or this callback can reigister from receiving notification where there is an
		/// invitation found in the context of the notification.
		/// </summary>
		/// <param name="invitation">Invitation.</param>
		/// <param name="callback">Callback.</param>
		void AcceptInvitation (Invitation invitation, System.Action<bool, TurnBasedMatch> callback);

		/// <summary>
		/// (GPGS Only) Registers a delegate that is called for match events.
		/// </summary>
		void RegisterMatchDelegate (MatchDelegate del);

		/// <summary>
		/// (GPGS Only) Send a turn
		/// </summary>
		void TakeTurn (TurnBasedMatch match, byte[] data, string nextParticipantId, System.Action<bool> callback);

		/// <summary>
		/// (GPGS Only) Send a turn
		/// </summary>
		void TakeTurn (TurnBasedMatch match, byte[] data, Participant nextParticipant, System.Action<bool> callback);

		/// <summary>
		/// (GPGS Only) Retrieve the maximum match data size.
		/// </summary>
		int GetMaxMatchDataSize ();

		/// <summary>
		/// Ends the match with final data and an outcome. Success or failure arrives only through
		/// the callback.
		/// </summary>
		void Finish (TurnBasedMatch match, byte[] data, MatchOutcome outcome, System.Action<bool> callback);

		/// <summary>
		/// Used once a match has been finished; success or failure arrives only through the
		/// callback.
		/// </summary>
		void AcknowledgeFinished (TurnBasedMatch match, System.Action<bool> callback);

		/// <summary>
		/// For leaving while it is not the caller's turn. During the caller's turn,
		/// LeaveMatchInTurn names who plays next so that the match can continue.
		/// </summary>
		void LeaveMatch (TurnBasedMatch match, System.Action<bool> callback);

		void LeaveMatchInTurn (TurnBasedMatch match, System.String nextParticipantId, System.Action<bool> callback);

		void LeaveMatchInTurn (TurnBasedMatch match, Participant nextParticipant, System.Action<bool> callback);

		/// <summary>
		/// The callback receives the newly created match along with the success flag.
		/// </summary>
		void Rematch (TurnBasedMatch match, System.Action<bool, TurnBasedMatch> callback);

		/// <summary>
		/// The only call here with no callback, so declining gives no confirmation.
		/// </summary>
		void DeclineInvitation (Invitation invitation);
	}
}
