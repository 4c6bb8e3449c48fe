/*
 * Sets the legs animator to state 1 on start; the construction form sets it to 2 and plays the Up
 * clip.
 */
using UnityEngine;

public class SpaceCraneAnimationControl : MonoBehaviour
{
    public Animator LegsAnimator;
    public Animation StrelaAnimation;

    void Start()
    {
        LegsAnimator.SetInteger("Param", 1);
    }

    public void TransformToConstructingForm()
    {
        LegsAnimator.SetInteger("Param", 2);
        StrelaAnimation.Play("Up");
    }

}
