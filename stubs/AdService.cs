// Stand-in for the outside ad service: it is loaded at once. No ads are shown.
using System;

public static class AdService
{
    public static void AddOnLoadListener(Action<bool> listener) => listener(true);

    // Nothing waits for a load here, so there is nothing to remove.
    public static void RemoveOnLoadListener(Action<bool> listener) { }
}
