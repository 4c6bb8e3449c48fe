/*
 * Shows and hides a not-enough-money panel through a lazily found shared instance. Opening records
 * the price and plays any attached Animation. Closing reports a levels tap or a shop tap to
 * analytics, depending on the menu state.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class NoMoneyWindow : MonoBehaviour
{
    private static NoMoneyWindow _instance;
    public bool opened;
    public int priceValue;
    public static NoMoneyWindow Instance
    {
        get
        {
            // Searches the scene only while no instance is cached, and a destroyed instance
            // compares equal to null, so this starts a new search.
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<NoMoneyWindow>();
            }
            return _instance;
        }
    }
    [Header("References")]
    public GameObject panel;
    public Text priceText;

    public void AfterWatchADS()
    {
        CloseWindow();

    }
    public void OpenWindow(int price)
    {
        OpenWindow(null, price);
    }

    public void OpenWindow(UnityAction after, int price)
    {
        opened = true;
        priceValue = price;
        panel.SetActive(true);
        if (GetComponent<Animation>())
        {
            GetComponent<Animation>().Play();
        }
    }   

    public void CloseWindow()
    {
        if (MenuManager.IsLevels)
        {
            AnalyticsWizard.Instance.TapLevels();
        }
        else
        {
            AnalyticsWizard.Instance.TapShop();
        }

        panel.SetActive(false);
    }
    void OnEnable()
    {
    }

    void Update()
    {
    }
}
