/*
 * Wraps the Facebook Unity SDK for initialization, app activation and a login that chains into a
 * Graph API request, plus a coroutine that performs one web request. Login runs Init first, so the
 * SDK is initialized before the login call is made.
 */
using Facebook.Unity;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FBTest : MonoBehaviour
{
    public void CallFBActivateApp()
    {
        FB.ActivateApp();
    }

    public void Init(System.Action callback)
    {
        FB.Init(()=> {
            if (callback != null)
            {
                callback();
            }
        }, (bool ishidden) => {
            Debug.Log("unity_isHidden:" + ishidden);
        });
    }

    public void Login()
    {
        Init(() =>
        {
            FB.LogInWithReadPermissions(AccessToken.CurrentAccessToken.Permissions, delegate (ILoginResult result)
            {
                Debug.Log("is fb user logged in? " + FB.IsLoggedIn);
                if (string.IsNullOrEmpty(result.Error))
                {
                    Debug.Log(result);
                    // The "me" Graph path is requested only after a login without error; both the
                    // login and API results are just logged.
                    FB.API("me", HttpMethod.GET, delegate (IGraphResult apiResult)
                    {
                        if (string.IsNullOrEmpty(apiResult.Error))
                        {
                            Debug.Log(apiResult);
                        }
                        else
                        {
                            Debug.Log(apiResult.Error);
                        }
                    });
                }
                else
                {
                    Debug.Log(result.Error);
                }
            });
        });
    }

    [ContextMenu("TestToOBJECT")]
    public void TestToOBJECT()
    {
        // Starting the coroutine by string requires this name to match testLoad exactly.
        StartCoroutine("testLoad");
    }

    IEnumerator testLoad()
    {
        WWW w = new WWW("http://ixralia.api.example/tournament/list?access_token=YOUR_ACCESS_TOKEN");
        yield return w;
    }
}
