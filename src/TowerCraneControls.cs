using UnityEngine;

public class TowerCraneControls : MonoBehaviour {

	private static TowerCraneControls _instance;

	public Transform Hook;
	public Transform HookGrabPoint;

	public static TowerCraneControls Instance {
		get {
			if (_instance == null) {
				_instance = GameObject.FindObjectOfType<TowerCraneControls> ();
			}
			return _instance;
		}
	}

	//Lifts the hook by speed units a second, so a part on it leaves the terrain
	public void MoveHookAwayFromEarth(float speed) {
		Hook.Translate (Vector3.up * speed * Time.deltaTime, Space.World);
	}
}
