/*
 * Each frame drops the hook pointer onto terrain found by a downward ray of 200 units; on a miss,
 * it stays where it is.
 */
using UnityEngine;

public class SetHookPointer : MonoBehaviour
{

    public GameObject HookPointer;
    RaycastHit hit;

    public LayerMask TerrainOnly;

    void Start()
    {

    }

    void Update()
    {
        if (Physics.Raycast(transform.position, -Vector3.up, out hit, 200f, TerrainOnly))
        {
            HookPointer.transform.position = hit.point;
        }
    }
}
