/*
 * Runs the main menu from PlayerPrefs: money, upgrade levels per vehicle slot, bought bridges, the
 * selected bridge and per-mission medals. These values drive the shop bars, the map's bridge
 * states and the bridge medal icons. Start seeds first-run keys, fills medals and refreshes the
 * UI. It keeps the loading window up until the ad service reports loading and BootLoader is
 * loaded. Button handlers check money, log analytics, write prefs and then call UpdateEverything
 * so the UI matches the stored values. Selecting a level stores MissionIndex next to BridgeIndex
 * and loads scene 1.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
public class MenuManager : MonoBehaviour
{
    private static MenuManager _instance;

    [Header("Universal stuff")]
    public int ADSReward = 200;
    public Text MoneyText;
    private int money;

    [Header("Vehicles Shop")]
    public Image[] Bars;
    public GameObject[] ButtonBuyUpgrades;
    public GameObject[] UpgradeCostIcon;
    public Text[] UpgradeCostText;
    /// <summary>
    /// Upgrade levels per slot; a bar's fill is bought / 8, so 3 bought gives 0.375.
    /// </summary>
    private int BarsTotal = 8;
    private static int UpgradeCounter;
    /// <summary>
    /// Indexed by the number of upgrades already bought. The shop shows a price only while that
    /// number is below 8, and the analytics progress divides by Length − 1 = 8.
    /// </summary>
    private int[] UpgradeCosts = new int[] { 150, 200, 250, 300, 450, 500, 550, 600, 650 };

    [Header("Map")]
    public BridgeSprites[] bridgeSprites;
    public Image[] BridgeMedals;
    /// <summary>
    /// Indexed by bridge id; bridge 0 costs nothing and is marked bought by FirstRun.
    /// </summary>
    private int[] BridgeCosts = new int[] { 0, 500, 600, 700, 800, 850, 900, 950, 1000 };

    [Header("Medals")]
    public Medals[] medals;
    public Sprite[] medalSprites;
    [System.Serializable] public class Medals
    {
        public int[] MedalsInMission;
    }

    [Header("Level Panels")]
    public GameObject MapPanel;
    public GameObject[] LevelPanels;
    public GameObject MoneyPanel;
    public GameObject windowLoading;

    public static bool IsLevels;

    public static MenuManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<MenuManager>();
            }
            return _instance;
        }
    }

    void FirstRun()
    {
        // HasKey is false only until the flag below is written, so this seeding happens once per
        // stored prefs: bridge 0 is bought and selected.
        if (!PlayerPrefs.HasKey("FirstRun"))
        {
            PlayerPrefs.SetInt("FirstRun", 1);
            PlayerPrefs.SetInt("BridgeBoughtid=" + 0, 1);
            PlayerPrefs.SetInt("BridgeIndex", 0);
        }
    }

    void Start()
    {
        // Stays visible until OnLoad hides it.
        windowLoading.SetActive(true);
        Time.timeScale = 1f;
        FirstRun();
        FillMedalsArray();
        UpdateEverything();
        AdService.AddOnLoadListener(OnLoad);
        CheatHub.OnAddMoney += UpdateMoney;
        CheatHub.OnClearPrefs += ClearPrefsCheats;
        AnalyticsWizard.Instance.ClearMenuStack();
        AnalyticsWizard.Instance.EnterMenu(AnalyticsPack.Menu.MainMenu);
    }

    void OnDisable()
    {
        CheatHub.OnAddMoney -= UpdateMoney;
        CheatHub.OnClearPrefs -= ClearPrefsCheats;
    }

    void ClearPrefsCheats()
    {
        SceneManager.LoadScene(0);
    }

    void UpdateEverything()
    {
        UpdateMoney(0);
        UpdateVehiclesShop();
        UpdateMap();
    }

    /// <summary>
    /// Unsubscribes itself so it runs once; the ok flag is not read. If BootLoader is not loaded
    /// yet, the window hides on its OnLoaded event, and that callback clears every OnLoaded
    /// listener, not only this one.
    /// </summary>
    void OnLoad(bool ok)
    {
        AdService.RemoveOnLoadListener(OnLoad);
        if (MonoSingleton<BootLoader>.Instance.IsLoaded)
        {
            windowLoading.SetActive(false);
        }
        else
            MonoSingleton<BootLoader>.Instance.OnLoaded.AddListener(() =>
            {
                MonoSingleton<BootLoader>.Instance.OnLoaded.RemoveAllListeners();
                windowLoading.SetActive(false);
            });
    }

    void UpdateVehiclesShop()
    {
        for (int i = 0; i < Bars.Length; i++)
        {
            int bought = PlayerPrefs.GetInt("upgradeid=" + i, 0);
            // The float cast matters: integer division would give 0 until the bar is full.
            Bars[i].fillAmount = (float)bought / BarsTotal;
            // At 8 bought, the buy button and cost icon are hidden and no price is read.
            if (bought < BarsTotal)
            {
                UpgradeCostText[i].text = UpgradeCosts[bought].ToString();
            }
            else
            {
                ButtonBuyUpgrades[i].SetActive(false);
                UpgradeCostIcon[i].SetActive(false);
            }
        }
    }

    void UpdateMap()
    {
        for (int i = 0; i < bridgeSprites.Length; i++)
        {
            // An unbought bridge shows CanBuy or CantBuy against the money field, which
            // UpdateEverything refreshes first. A bought bridge is Chosen if it matches
            // BridgeIndex, otherwise Available.
            if (PlayerPrefs.GetInt("BridgeBoughtid=" + i, 0) == 0)
            {
                if (money >= BridgeCosts[i])
                {
                    bridgeSprites[i].SetStatus(BridgeSprites.BridgeStatus.CanBuy);
                }
                else
                {
                    bridgeSprites[i].SetStatus(BridgeSprites.BridgeStatus.CantBuy);
                }
            }
            else
              if (PlayerPrefs.GetInt("BridgeIndex", 0) == i)
            {
                bridgeSprites[i].SetStatus(BridgeSprites.BridgeStatus.Chosen);
            }
            else
            {
                bridgeSprites[i].SetStatus(BridgeSprites.BridgeStatus.Available);
            }
        }
    }

    void UpdateMoney(int amount)
    {
        // Reads the stored total, adds the amount (negative when spending), shows it and writes it
        // back. Passing 0 only refreshes the field and the text. No lower bound is applied here;
        // the purchase methods compare money with the price first.
        money = PlayerPrefs.GetInt("money", 0);
        money += amount;
        MoneyText.text = money.ToString();
        PlayerPrefs.SetInt("money", money);
    }

    void FillMedalsArray()
    {
        int minMedal = 0;
        for (int i = 0; i < medals.Length; i++)
        {
            for (int j = 0; j < medals[i].MedalsInMission.Length; j++)
            {
                medals[i].MedalsInMission[j] = PlayerPrefs.GetInt("Medal_Bridgeid=" + i + "Missionid=" + j, 0);
            }
            // The bridge icon reflects the lowest medal across its missions. For example {3, 2, 2}
            // gives 2 and shows medalSprites[1]; any unearned mission (0) hides the icon.
            minMedal = Mathf.Min(medals[i].MedalsInMission);
            if (minMedal > 0)
            {
                BridgeMedals[i].gameObject.SetActive(true);
                BridgeMedals[i].sprite = medalSprites[minMedal - 1];
            }
            else
            {
                BridgeMedals[i].gameObject.SetActive(false);
            }
        }
    }

    public void GiveStandartReward()
    {
        UpdateMoney(ADSReward);
        UpdateEverything();
    }

    public void BTN_TryToBuyUpgrade(int id)
    {
        int bought = PlayerPrefs.GetInt("upgradeid=" + id, 0);
        // Example: 2 bought means a price of UpgradeCosts[2] = 250 and an analytics progress of 3
        // / 8 = 0.375. The level is saved before the money is deducted.
        if (money >= UpgradeCosts[bought])
        {
            AnalyticsWizard.Instance.BuyUpgrade(1, id + 1, (float)(bought + 1) / (UpgradeCosts.Length - 1));
            PlayerPrefs.SetInt("upgradeid=" + id, bought + 1);
            UpdateMoney(-UpgradeCosts[bought]);
        }
        else
        {
            AnalyticsWizard.Instance.NoMoney();
            NoMoneyWindow.Instance.OpenWindow(100);
        }
        // Runs in both branches, so the shop and the map always redraw after a tap.
        UpdateEverything();
    }

    public void AddMoneyReward(int n)
    {
        UpdateMoney(n);
        AnalyticsWizard.Instance.CompleteReward(1);
    }

    public void BTN_TryToBuyBridge(int id)
    {
        // Ownership is decided by the key existing, not by its value. An owned bridge is selected
        // and its level panel opened. Buying does not select the bridge.
        if (PlayerPrefs.HasKey("BridgeBoughtid=" + id))
        {
            PlayerPrefs.SetInt("BridgeIndex", id);
            BTN_ToTheLevelSelect();
            MapPanel.SetActive(false);
        }
        else
        {
            // Logged before the affordability check, so it fires for both outcomes.
            AnalyticsWizard.Instance.BuyLocation(id + 1);
            if (money >= BridgeCosts[id])
            {
                PlayerPrefs.SetInt("BridgeBoughtid=" + id, 1);
                UpdateMoney(-BridgeCosts[id]);
            }
            else
            {
                AnalyticsWizard.Instance.NoMoney();
                NoMoneyWindow.Instance.OpenWindow(100);
            }
        }
        UpdateEverything();
    }

    public void BTN_ToTheLevelSelect()
    {
        int bridgeID = PlayerPrefs.GetInt("BridgeIndex", 0);
        MoneyPanel.SetActive(false);
        // BridgeIndex indexes LevelPanels directly, so the array needs an entry for every bridge
        // id.
        LevelPanels[bridgeID].SetActive(true);
    }

    public void BTN_SelectLevel(int id)
    {
        PlayerPrefs.SetInt("MissionIndex", id);
        AnalyticsWizard.Instance.TapPlayGame();
        SceneManager.LoadScene(1);
    }
}
