using UnityEngine;
using System;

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
}
