/*
 * Checks each frame whether the truck has come near this object; once it has, it freezes the
 * truck's physics and either reports a win at once or, with NeedWinCycle set, starts the crane
 * transformation and eases the truck onto the finish point for DelayedWin seconds before winning.
 */
using UnityEngine;

public class DrivingMissionTargetPointer : MonoBehaviour {


	private Transform Truck;
	private Transform tr;
	private Transform FinishPoint;
	/// <summary>
	/// Compared against the squared distance, so 5 means within about 2.24 units.
	/// </summary>
	private float DistLimit = 5;
	private float DelayedWin = 5;
	public bool NeedWinCycle;
	private bool WinCycleIsStarted;

	// Use this for initialization
	void Start () {
		tr = transform;
		Truck = MissionManager.Instance.Truck.transform;
		FinishPoint = MissionManager.Instance.CurrentMission.drivingMission.FinishPoint;

	}
	
	// Update is called once per frame
	void Update () {
		if (WinCycleIsStarted) {
			Truck.position = Vector3.Lerp (Truck.position, FinishPoint.position, Time.deltaTime);
			Truck.rotation = Quaternion.Slerp (Truck.rotation, FinishPoint.rotation, Time.deltaTime);
			DelayedWin -= Time.deltaTime;
			if (DelayedWin <= 0) {
				GameManager.Instance.Win ();
				// Removes only this component, so Win is not reported again on the next frame.
				Destroy (this);
			}
		} else if ((Truck.position - tr.position).sqrMagnitude < DistLimit) {
			Truck.GetComponent<Rigidbody>().isKinematic=true;
			if (!NeedWinCycle) {
				GameManager.Instance.Win();
				Destroy(this);
			} else {
				
				Truck.GetComponent<SpaceCraneAnimationControl>().TransformToConstructingForm();
				WinCycleIsStarted=true;
			
			}
		}
	}
}
