using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A bridge on the menu map; its Image shows the sprite of its status.
/// </summary>
public class BridgeSprites : MonoBehaviour
{
    public enum BridgeStatus
    {
        CanBuy,
        CantBuy,
        Chosen,
        Available
    }

    /// <summary>
    /// One sprite per status, in the order of BridgeStatus.
    /// </summary>
    public Sprite[] StatusSprites;

    public void SetStatus(BridgeStatus status)
    {
        GetComponent<Image>().sprite = StatusSprites[(int)status];
    }
}
