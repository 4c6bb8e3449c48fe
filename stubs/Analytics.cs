// Stand-in for the outside analytics service: each event is logged with its values through Debug.Log.
using UnityEngine;

public static class AnalyticsPack
{
    public enum Menu { MainMenu, GameWindow }
}

public class AnalyticsWizard
{
    public static AnalyticsWizard Instance { get; } = new AnalyticsWizard();

    static void Log(string name, params object[] values) => Debug.Log("Analytics " + name + " " + string.Join(" ", values));

    public void ClearMenuStack() => Log(nameof(ClearMenuStack));
    public void EnterMenu(AnalyticsPack.Menu menu) => Log(nameof(EnterMenu), menu);
    public void BuyUpgrade(int vehicle, int upgrade, float progress) => Log(nameof(BuyUpgrade), vehicle, upgrade, progress);
    public void NoMoney() => Log(nameof(NoMoney));
    public void CompleteReward(int reward) => Log(nameof(CompleteReward), reward);
    public void BuyLocation(int location) => Log(nameof(BuyLocation), location);
    public void TapPlayGame() => Log(nameof(TapPlayGame));
    public void TapLevels() => Log(nameof(TapLevels));
    public void TapShop() => Log(nameof(TapShop));
    public void StartLevel(int mode, int level) => Log(nameof(StartLevel), mode, level);
    public void WinLevel(int level) => Log(nameof(WinLevel), level);
    public void CompleteTutorial(int step) => Log(nameof(CompleteTutorial), step);
    public void TapMainMenu() => Log(nameof(TapMainMenu));
    public void TapRestart() => Log(nameof(TapRestart));
    public void TapNextLevel() => Log(nameof(TapNextLevel));
}
