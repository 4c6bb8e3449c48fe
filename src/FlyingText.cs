/*
 * Each time it is enabled, moves a UI element from PosFrom to PosTo over three seconds and then
 * hides it.
 */
using UnityEngine;

public class FlyingText : MonoBehaviour
{
    public RectTransform myRect;
    public Vector2 PosFrom, PosTo;
    float Timer;
    float MaxTime = 3f;
    private void OnEnable()
    {
        myRect.anchoredPosition = PosFrom;
        Timer = 0f;
    }
    // Update is called once per frame
    void Update()
    {
        Timer += Time.deltaTime;
        if (Timer > MaxTime)
            this.gameObject.SetActive(false);
        else
            myRect.anchoredPosition = Vector2.Lerp(PosFrom, PosTo, Timer / MaxTime);
    }
}
