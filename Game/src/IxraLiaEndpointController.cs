using UnityEngine;
using System;
using System.Collections.Generic;

public class IxraLiaEndpointController : EndpointController {
    public Progress onProgress;
    public float time;

	public IxraLiaEndpointController() { }

    protected virtual void TimedCallback(float progress) {
        // A zero update is dropped, so time stays unchanged and listeners hear nothing.
        if (progress == 0) return;
        time += progress;
        // Listeners are optional; with none attached only time grows.
        if (onProgress != null)
            onProgress(progress);
    }

    public delegate void Progress(float f);

    protected virtual void ErrorPopup(string msg, Action fcb = null) {
        Singleton<Menu>.Instance.UpdateErrorMessage(
            Singleton<Game>.Instance.TranslateString("endpoint_message_error"),
            msg, fcb, true,
            Singleton<Game>.Instance.TranslateString("ok_button"),
            true, -1
        );
    }

    /// <summary>
    /// Posts the lookup's fields. onSuccess gets the reply (object or array) of a request that
    /// neither failed nor answered with "error", before callback runs. With popup, an "error" reply
    /// shows its text in the error popup, which runs failedCallback when closed.
    /// </summary>
    protected void Post(string lookup, bool popup, Action<object> onSuccess, Action callback, Action failedCallback)
    {
        WwwHandler.PostRequest<string>(endpointSettings.GetUrl(lookup), endpointSettings.GetPostFields(lookup), delegate(object obj, bool isError)
        {
            object json = WwwHandler.ConvertStringToJson(obj == null ? null : obj.ToString());
            Dictionary<string, object> dict = WwwHandler.ConvertJsonToDict(json);
            if (!isError && dict.ContainsKey("error") && popup)
            {
                ErrorPopup(dict["error"].ToString(), failedCallback);
                return;
            }
            if (isError || dict.ContainsKey("error"))
            {
                if (failedCallback != null) failedCallback();
                return;
            }
            if (onSuccess != null) onSuccess(json);
            if (callback != null) callback();
        }, TimedCallback);
    }

    /// <summary>
    /// The same, for a reply that is an object: onSuccess gets it as a dictionary.
    /// </summary>
    protected void Post(string lookup, bool popup, Action<Dictionary<string, object>> onSuccess, Action callback, Action failedCallback)
    {
        Post(lookup, popup, delegate(object json)
        {
            if (onSuccess != null) onSuccess(WwwHandler.ConvertJsonToDict(json));
        }, callback, failedCallback);
    }
}
