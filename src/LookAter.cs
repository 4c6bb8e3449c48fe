using UnityEngine;

public class LookAter : MonoBehaviour {
    public Transform Target;
    Transform tr;
	// Use this for initialization
	void Start () {
        // Caches the transform once; Update then turns it toward Target every frame.
        tr = transform;
	}
	
	// Update is called once per frame
	void Update () {
        tr.LookAt(Target);
	}
}
