/*
 * Places two markers on a UI map every frame. The X and Z world coordinates of the truck from
 * MissionManager and of RedFlag are scaled by kx, ky and offset by dx, dy to give each marker's
 * anchored position. The green marker also turns with the truck's heading.
 */
using UnityEngine;

public class CanvasMap : MonoBehaviour
{
    public RectTransform Map;
    float MapSize;

    public RectTransform GreenFlagPoint;
    public RectTransform RedFlagPoint;
    int i;
    public float dx, dy;
    public float kx, ky;
    public GameObject GreenFlag;
    public GameObject RedFlag;
    // Start is called before the first frame update
    void Start()
    {
        GreenFlag = MissionManager.Instance.Truck;
        MapSize = Map.sizeDelta.x;
        // Example: with kx = 2 and dx = 10, a world x of 5 puts the marker at anchored x 20; world
        // z drives the marker's y.
        GreenFlagPoint.anchoredPosition = new Vector2(kx * GreenFlag.transform.position.x + dx, ky * GreenFlag.transform.position.z + dy);
        RedFlagPoint.anchoredPosition = new Vector2(kx * RedFlag.transform.position.x + dx, ky * RedFlag.transform.position.z + dy);
    }

    // Update is called once per frame
    void Update()
    {
        GreenFlagPoint.anchoredPosition = new Vector2(kx * GreenFlag.transform.position.x + dx, ky * GreenFlag.transform.position.z + dy);
        RedFlagPoint.anchoredPosition = new Vector2(kx * RedFlag.transform.position.x + dx, ky * RedFlag.transform.position.z + dy);
        // The yaw is negated because a positive world Y rotation turns clockwise seen from above,
        // while a positive UI Z rotation turns counterclockwise.
        GreenFlagPoint.transform.eulerAngles = new Vector3(0, 0, -GreenFlag.transform.eulerAngles.y);
    }
}
