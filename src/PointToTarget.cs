using UnityEngine;

public class PointToTarget : MonoBehaviour {
    public Transform target;
    public Transform Truck;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Aims along the truck-to-target direction, whatever this object's own position.
        transform.rotation = Quaternion.LookRotation(target.position-Truck.position);
	}
}
