/*
 * Moves one construction piece through a lifecycle. The piece lies on the ground until the crane
 * hook enters its trigger. It then glides to a grab point and becomes the hook's child, rides the
 * hook until it touches its red twin, and finally glides and turns onto its placed twin. At that
 * point the red twin is destroyed, the placed twin is shown, ConstructionManager is told and this
 * object is disabled. SetStartingParameters must run first, since it fetches the hook and computes
 * the grab point. While Terrain colliders overlap the piece, the hook is pushed away from the
 * ground.
 */
using UnityEngine;

//Object can be grabbed with the hook and moved to its position
//Every Placing prefab has two different twins for this purpose - place to grab and place to drop

public class ConstructionPiece : MonoBehaviour {
	public enum Status
	{
		LayOnTheGround,
		MovingToGrabHook,
		OnTheHook,
		MovingToThePlace,
		Placed
	}
	public Status status = Status.LayOnTheGround;
	/// <summary>
	/// This limit is compared with squared distance, so the snap happens within about 0.71 units.
	/// </summary>
	const float posLimit = 0.5f;
	const float rotLimit = 0.97f;
	Transform hook;
	Transform hookGrabPoint;
	public Transform MyPlace;
    public GameObject MyRedTwin;
    public GameObject MyPlacedTwin;
    /// <summary>
    /// Seconds of MovingToThePlace after which the rotation check no longer blocks placement, so
    /// only the position has to match.
    /// </summary>
    private float QuaternionFixTimer = 5;
	
	void Start () {
	}
	public void SetStartingParameters(GameObject RedTwin, GameObject PlacedTwin)
	{
		status = Status.LayOnTheGround;
		MyRedTwin = RedTwin;
		MyPlacedTwin = PlacedTwin;
		MyPlace = MyPlacedTwin.transform;

		hook = TowerCraneControls.Instance.Hook;
		hookGrabPoint = TowerCraneControls.Instance.HookGrabPoint;
		SetHookGrabPoint();
		enabled = true;
	}
	private void OnTriggerEnter(Collider other)
	{
		if ((status == Status.LayOnTheGround) && (other.transform == hook))
		{
			// Restores the hook rotation stored when the grab point was set, so that offset still
			// matches the hook.
			hook.rotation = hookRotation;
			ConstructionManager.Instance.PiecePointer.gameObject.SetActive(false);
			status = Status.MovingToGrabHook;
		}
		if ((status == Status.OnTheHook) && (other.gameObject == MyRedTwin))
		{
			// Detaching from the hook lets the piece move toward MyPlace on its own.
			transform.parent = null;
			status = Status.MovingToThePlace;
		}
        if (other.CompareTag("Terrain"))
        {
            CollisionsCounter++;
        }
	}
    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Terrain"))
        {
            CollisionsCounter--;
        }
    }
    Quaternion hookRotation;
	
	void SetHookGrabPoint()
	{
		Renderer rend = GetComponent<Renderer>();
		Vector3 topCenter = rend.bounds.center + rend.bounds.extents.y * Vector3.up; 
		// Puts the grab point so that the piece's top center ends up one unit below the hook.
		hookGrabPoint.position = hook.position + (transform.position - topCenter) - Vector3.up * 1;
		hookRotation = hook.rotation;
	}
	float dt;
    int CollisionsCounter;
	void Update()
	{
		if (status == Status.MovingToGrabHook)
		{
			// Capping dt at 0.1 s keeps the Lerp factor at 0.5 or less after a long frame.
			dt = Mathf.Min(0.1f, Time.deltaTime);
			transform.position = Vector3.Lerp(transform.position, hookGrabPoint.position, dt * 5);
			if ((transform.position - hookGrabPoint.position).sqrMagnitude < posLimit)
			{
				transform.position = hookGrabPoint.position;
				transform.SetParent(hook.transform);
				status = Status.OnTheHook;
			}
			if(CollisionsCounter > 0) // preventing collision with the building
            {
                Debug.Log("I like to move it move it");
                TowerCraneControls.Instance.MoveHookAwayFromEarth(25);
            }
		}
		else
		if (status == Status.MovingToThePlace)
		{
			dt = Mathf.Min(0.1f, Time.deltaTime);
			transform.position = Vector3.Lerp(transform.position, MyPlace.position, dt * 3);
			transform.rotation = Quaternion.Slerp(transform.rotation, MyPlace.rotation, dt * 3);

            QuaternionFixTimer -= Time.deltaTime;
			// A Quaternion.Dot above 0.97 means the two rotations are nearly aligned.
			if (Quaternion.Dot(transform.rotation, MyPlace.rotation) > rotLimit || QuaternionFixTimer<0)
			{
				if ((transform.position - MyPlace.position).sqrMagnitude < posLimit)
				{
					
					Destroy(MyRedTwin);
					MyPlacedTwin.SetActive(true);
					
					status = Status.Placed;
					ConstructionManager.Instance.PiecePlaced();
					// Disabling the piece stops Update, so the placement is reported only once.
					gameObject.SetActive(false);
				}
			}
		}
		else if (status == Status.OnTheHook && CollisionsCounter>0)
        {
            TowerCraneControls.Instance.MoveHookAwayFromEarth(12);
        }
    }
}
