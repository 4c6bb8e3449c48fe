/*
 * At start, makes this object a child of MoveHere, keeping its world position.
 */
using UnityEngine;

public class MoveArrowToHook : MonoBehaviour
{
	public Transform MoveHere;
    
    void Start()
    {
        transform.SetParent(MoveHere);
    }

}
