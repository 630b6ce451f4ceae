/*
 * Wraps the Facebook Unity SDK's static FB calls so callers receive plain callbacks carrying the
 * raw response text and error string instead of SDK result objects. Initialize should complete
 * before login, Graph or app-request calls, since these all go through the SDK, which requires
 * FB.Init first. IsInitialized and IsLoggedIn only report the SDK's current state.
 */
using System;
using System.Collections.Generic;
using Facebook.Unity;

public static class FacebookApi {

    /// <summary>
    /// The callback runs once: after FB.Init finishes, or right away if the SDK is already
    /// initialized. Passing null skips it in both cases.
    /// </summary>
    public static void Initialize(Action callback = null)
    {
        if (!FB.IsInitialized)
        {
            FB.Init(() =>
            {
                if(callback != null)
                {
                    callback();
                }
            }, null);
        }
        else if(callback != null)
        {
            callback();
        }
    }

    public static void Login(string permissions = "email,public_profile,user_friends", Action<string, string> callback = null)
    {
        // The login request always uses these four read permissions.
        var permissionList = new List<string>() { "email", "public_profile", "user_friends", "user_photos" };
        FB.LogInWithReadPermissions(permissionList, delegate (ILoginResult result)
        {
            if (callback != null)
            {
                // The callback receives the SDK's raw JSON and error text unparsed; a missing
                // callback just drops the result.
                callback(result.RawResult, result.Error);
            }
        });
    }

    /// <summary>
    /// The callback fires immediately after FB.LogOut, without waiting for any SDK confirmation.
    /// </summary>
    public static void Logout(Action callback = null)
    {
        FB.LogOut();
        if (callback != null)
        {
            callback();
        }
    }

    public static void Share ()
    {
    }

    /// <summary>
    /// Sends a Graph request for the given path, "/me" by default, with optional form fields in
    /// nodes. The callback gets the raw response and error string.
    /// </summary>
    public static void CallApi(string query = "/me", HttpMethod method = HttpMethod.GET, Action<string, string> callback = null, Dictionary<string, string> nodes = null)
    {
        FB.API(query, method != HttpMethod.GET ? method : HttpMethod.GET, delegate (IGraphResult result)
        {
            if (callback != null)
            {
                callback(result.RawResult, result.Error);
            }
        }, nodes);
    }

    /// <summary>
    /// All arguments go straight to FB.AppRequest; only the result is reduced to raw text and
    /// error.
    /// </summary>
    public static void CallAppRequest(string msg = "", OGActionType actionType = OGActionType.SEND, string objectId = "", string[] targetIds = null, string data = "", string title = "", Action<string, string> callback = null)
    {
        FB.AppRequest(msg, actionType, objectId, targetIds, data, title, delegate (IAppRequestResult result)
        {
            if (callback != null)
            {
                callback(result.RawResult, result.Error);
            }
        });
    }

    public static bool IsInitialized
    {
        get { return FB.IsInitialized; }
    }

    public static bool IsLoggedIn
    {
        get { return FB.IsLoggedIn; }
    }
}
