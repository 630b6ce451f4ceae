/*
 * Sends the game's friend-challenge requests to the server and routes each reply to optional
 * caller-supplied callbacks. Every method except the leaderboard first writes the player's access
 * token and its own arguments into the named endpoint's post fields, then posts them to that
 * endpoint's URL; the leaderboard issues a GET. Each reply is parsed into a dictionary, and the
 * transport error flag together with an "error" key decide between the success callback and a
 * failure path. The leaderboard call also saves the raw reply to a text file, and the
 * user-challenge call copies the reply's fields into the shared game state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ChallengeEndpointController : IxraLiaEndpointController
{
    #region Leaderboard
    /// <summary>
    /// Fetches the friend challenge leaderboard; the reply is stored on disk rather than returned,
    /// so callers read it back from the file after callback fires.
    /// </summary>
    public void GetFriendChallengeLeaderboard(Action callback = null, Action failedCallback = null)
    {
        WwwHandler.GetRequest<string>(endpointSettings.GetUrl("FriendChallengeLeaderboard"), (obj, isError) =>
        {
            // The reply is parsed before the error flag is checked, so the parse runs on error
            // text as well as on normal replies.
            Dictionary<string, object> jsonDict = WwwHandler.ConvertJsonToDict(obj);
            if (!isError)
            {
                // A reply with an "error" key still counts as success here: callback runs and
                // failedCallback does not, but no file is written.
                if (jsonDict.ContainsKey("error"))
                {
                    if (callback != null) callback();
                }
                else
                {
                    // The whole raw reply is written under the name "FriendsList", replacing
                    // whatever that call left there before.
                    FileUtility.GenerateTextFile(obj.ToString(), "FriendsList");

                    if (callback != null) callback();
                }
            }
            else
                ErrorPopup(obj.ToString(), failedCallback);
        }, TimedCallback);
    }
    #endregion
    #region Create Challenge
    /// <summary>
    /// Omitted arguments are sent as 0, so ChallengeFriend() with no arguments posts circuit 0,
    /// opponent 0 and score 0.
    /// </summary>
    public void ChallengeFriend(int circuitID = 0, int opponentUserId = 0, int score = 0, Action callback = null, Action failedCallback = null)
    {
        // All four fields are set before GetPostFields is read below, so the posted body carries
        // this call's values.
        EditEndpointFieldValue("RaceChallenge", "access_token", Singleton<Player>.Instance.AccessToken);
        EditEndpointFieldValue("RaceChallenge", "circuit_id", circuitID);
        EditEndpointFieldValue("RaceChallenge", "opponent_user_id", opponentUserId);
        EditEndpointFieldValue("RaceChallenge", "score", score);

        WwwHandler.PostRequest<string>(endpointSettings.GetUrl("RaceChallenge"),
            endpointSettings.GetPostFields("RaceChallenge"), (obj, isError) =>
            {
                Dictionary<string, object> jsonDict = WwwHandler.ConvertJsonToDict(obj);
                if (!isError)
                {
                    if (jsonDict.ContainsKey("error"))
                    {
                        // The server's own message, not the raw reply, is shown, and
                        // failedCallback is handed to ErrorPopup rather than called directly.
                        ErrorPopup(jsonDict["error"].ToString(), failedCallback);
                    }
                    else
                    {
                        if (callback != null) callback();
                    }
                }
                else
                    ErrorPopup(obj.ToString(), failedCallback);
            }, TimedCallback);
    }
    #endregion

    #region Reject Challenge
    /// <summary>
    /// Same request shape as ChallengeFriend, but only the token and the challenge id are posted.
    /// </summary>
    public void RejectChallengeFriend(int challengeId = 0, Action callback = null, Action failedCallback = null)
    {
        EditEndpointFieldValue("RejectRaceChallenge", "access_token", Singleton<Player>.Instance.AccessToken);
        EditEndpointFieldValue("RejectRaceChallenge", "challenge_id", challengeId);

        WwwHandler.PostRequest<string>(endpointSettings.GetUrl("RejectRaceChallenge"),
            endpointSettings.GetPostFields("RejectRaceChallenge"), (obj, isError) =>
            {
                Dictionary<string, object> jsonDict = WwwHandler.ConvertJsonToDict(obj);
                if (!isError)
                {
                    if (jsonDict.ContainsKey("error"))
                    {
                        ErrorPopup(jsonDict["error"].ToString(), failedCallback);
                    }
                    else
                    {
                        if (callback != null) callback();
                    }
                }
                else
                    ErrorPopup(obj.ToString(), failedCallback);
            }, TimedCallback);
    }
    #endregion

    #region Accept Challenge
    public void AcceptChallengeFriend(int challengeId = 0, Action callback = null, Action failedCallback = null)
    {
        // Token and challenge id are set before the post fields are read for the request below.
        EditEndpointFieldValue("AcceptRaceChallenge", "access_token", Singleton<Player>.Instance.AccessToken);
        EditEndpointFieldValue("AcceptRaceChallenge", "challenge_id", challengeId);

        WwwHandler.PostRequest<string>(endpointSettings.GetUrl("AcceptRaceChallenge"),
            endpointSettings.GetPostFields("AcceptRaceChallenge"), (obj, isError) =>
            {
                Dictionary<string, object> jsonDict = WwwHandler.ConvertJsonToDict(obj);
                if (!isError)
                {
                    if (jsonDict.ContainsKey("error"))
                    {
                        ErrorPopup(jsonDict["error"].ToString(), failedCallback);
                    }
                    else
                    {
                        if (callback != null) callback();
                    }
                }
                else
                    ErrorPopup(obj.ToString(), failedCallback);
            }, TimedCallback);
    }
    #endregion

    #region Finish Challenge
    /// <summary>
    /// Reports the player's score for a challenge; a server "error" or a transport error both end
    /// in ErrorPopup with failedCallback.
    /// </summary>
    public void FinishChallenge(int challengeId = 0, int score = 0, Action callback = null, Action failedCallback = null)
    {
        EditEndpointFieldValue("FinishRaceChallenge", "access_token", Singleton<Player>.Instance.AccessToken);
        EditEndpointFieldValue("FinishRaceChallenge", "challenge_id", challengeId);
        EditEndpointFieldValue("FinishRaceChallenge", "score", score);

        WwwHandler.PostRequest<string>(endpointSettings.GetUrl("FinishRaceChallenge"),
            endpointSettings.GetPostFields("FinishRaceChallenge"), (obj, isError) =>
            {
                Dictionary<string, object> jsonDict = WwwHandler.ConvertJsonToDict(obj);
                if (!isError)
                {
                    if (jsonDict.ContainsKey("error"))
                    {
                        ErrorPopup(jsonDict["error"].ToString(), failedCallback);
                    }
                    else
                    {
                        if (callback != null) callback();
                    }
                }
                else
                    ErrorPopup(obj.ToString(), failedCallback);
            }, TimedCallback);
    }
    #endregion

    #region User Challenge
    /// <summary>
    /// Loads the player's current challenge into Singleton&lt;Game&gt;.Instance.UserChallengeInfo,
    /// which later code reads after callback fires.
    /// </summary>
    public void UserChallenges(Action callback = null, Action failedCallback = null)
    {
        EditEndpointFieldValue("UserChallenges", "access_token", Singleton<Player>.Instance.AccessToken);
        
        WwwHandler.PostRequest<string>(endpointSettings.GetUrl("UserChallenges"),
            endpointSettings.GetPostFields("UserChallenges"), (obj, isError) =>
            {
                Dictionary<string, object> jsonDict = WwwHandler.ConvertJsonToDict(obj);
                if (!isError)
                {
                    if (jsonDict.ContainsKey("error"))
                    {
                        // Unlike the other calls, both failure paths here call failedCallback
                        // directly and show no popup.
                        if (failedCallback != null) failedCallback();
                    }
                    else
                    {
                        // Every key must be present, since the dictionary indexer throws
                        // KeyNotFoundException for a missing one and callback is then never
                        // reached. Convert.ToInt32 accepts numeric strings and whole numbers, so
                        // "42" and 42 both become 42; a fractional value is rounded to the nearest
                        // even integer, so 2.5 becomes 2.
                        Singleton<Game>.Instance.UserChallengeInfo.challengeId = Convert.ToInt32(jsonDict["challenge_id"]);
                        Singleton<Game>.Instance.UserChallengeInfo.username = jsonDict["challenger_username"].ToString();
                        Singleton<Game>.Instance.UserChallengeInfo.score = Convert.ToInt32(jsonDict["challenger_score"]);
                        Singleton<Game>.Instance.UserChallengeInfo.circuitId = Convert.ToInt32(jsonDict["circuit_id"]);
                        Singleton<Game>.Instance.UserChallengeInfo.circuitName = jsonDict["circuit_name"].ToString();
                        Singleton<Game>.Instance.UserChallengeInfo.state = jsonDict["state"].ToString();
                        
                        // Called only after all six fields are written, so the callback sees a
                        // complete UserChallengeInfo.
                        if (callback != null) callback();
                    }
                }
                else
                    if (failedCallback != null) failedCallback();

            }, TimedCallback);
    }
    #endregion
}
