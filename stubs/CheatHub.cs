// Stand-in for the outside cheat panel: its buttons raise the events that the game listens to.
using System;
using UnityEngine;

public class CheatHub : MonoBehaviour
{
    public static event Action<int> OnAddMoney;
    public static event Action OnClearPrefs;
    public static event Action OnWinLevel;

    public void AddMoney(int amount) => OnAddMoney?.Invoke(amount);
    public void WinLevel() => OnWinLevel?.Invoke();

    public void ClearPrefs()
    {
        PlayerPrefs.DeleteAll();
        OnClearPrefs?.Invoke();
    }
}
