// Stand-in for the outside boot loader and its singleton base: it has nothing to load, so it
// reports loaded in its Start.
using UnityEngine;
using UnityEngine.Events;

public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    static T instance;
    public static T Instance => instance ? instance : (instance = FindObjectOfType<T>());
}

public class BootLoader : MonoSingleton<BootLoader>
{
    public bool IsLoaded;
    public UnityEvent OnLoaded = new UnityEvent();

    void Start()
    {
        IsLoaded = true;
        OnLoaded.Invoke();
    }
}
