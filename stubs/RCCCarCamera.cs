// Stand-in for the outside car camera: it only holds the car it follows.
using UnityEngine;

public class RCCCarCamera : MonoBehaviour
{
    public Transform playerCar;
}
