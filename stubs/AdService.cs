// Stand-in for the outside ad service: it is loaded at once and serves its remote settings from a
// table that the host (example/) or a test fills. No ads are shown.
using System;
using System.Collections.Generic;

public static class AdService
{
    public static readonly Dictionary<string, float> Settings = new Dictionary<string, float>();

    public static void AddOnLoadListener(Action<bool> listener) => listener(true);

    // Nothing waits for a load here, so there is nothing to remove.
    public static void RemoveOnLoadListener(Action<bool> listener) { }

    public static float GetDelayBetweenLastAd(string name, bool silent) =>
        Settings.TryGetValue(name, out float value) ? value : 0f;
}
