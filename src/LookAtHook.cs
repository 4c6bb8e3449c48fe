/*
 * Each frame turns this camera toward the target's position plus the offset, and the zoom methods
 * change its field of view in 10-degree steps.
 */
using UnityEngine;

public class LookAtHook : MonoBehaviour
{
    public GameObject target;
    public Vector3 offset;

    float MaxField;
    float MinField;
    Camera cam;

    void Start()
    {
        cam = GetComponent<Camera>();   
    }
    public void ZoomIn()
    {
        // Zooms in only while the view is above 10, so 30 goes to 20, then 10, then stops.
        if (cam.fieldOfView > 10f)
        {
            cam.fieldOfView -= 10f;
        }
    }
    public void ZoomOut()
    {
        if (cam.fieldOfView < 80f)
        {
            cam.fieldOfView += 10f;
        }
    }
    void Update()
    {
        transform.LookAt(target.transform.position + offset);
    }
}
