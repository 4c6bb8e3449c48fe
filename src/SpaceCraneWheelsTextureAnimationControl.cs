/*
 * Scrolls the wheel texture vertically to follow the wheel's rotation about x.
 */
using UnityEngine;

public class SpaceCraneWheelsTextureAnimationControl : MonoBehaviour
{

    public Renderer WheelRenderer;
    Material WheelMaterial;
    public Transform MyWheel;
    public float multiplier = 0.005f;
    void Start()
    {
        // Renderer.material gives this renderer its own copy, so only this wheel scrolls.
        WheelMaterial = WheelRenderer.material;	
    }
	
	// Update is called once per frame
	void Update ()
    {
        // At 90 degrees with 0.005, the offset is 0.45.
        WheelMaterial.mainTextureOffset = new Vector2(0f, MyWheel.eulerAngles.x * multiplier);
    }
}
