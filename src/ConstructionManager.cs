using UnityEngine;

/// <summary>
/// Singleton-style access that walks the construction mission's BridgeParts in order, one part at a
/// time.
/// </summary>
public class ConstructionManager : MonoBehaviour {

	private static ConstructionManager _instance;



	public Material redMaterial;
	private GameObject redPart;
	private GameObject placedPart;
	private GameObject grabbedPart;
	private Renderer grabbedRend;
	private int currentPart;
	public Transform PiecePointer;

	public static ConstructionManager Instance {
		get {
			if (_instance == null) {
				_instance = GameObject.FindObjectOfType<ConstructionManager> ();
			}
			return _instance;
		}
	}




	/*
	 * This method gets the current part from the CurrentMission Bridge parts and set it as the current part.
	 * Sets it position and color to representen the target
	 * Instatiate another part to grab and place on the target.
	 **/


	public void SetNewPart() {

		// currentPart starts at 0 and only ever increases, so each part of BridgeParts is placed
		// once, in array order.
		placedPart = MissionManager.Instance.CurrentMission.constructionMission.BridgeParts [currentPart];


		// The red copy marks where the part must go; the original stays hidden while the copies
		// stand in for it.
		redPart = Instantiate (placedPart, placedPart.transform.position,placedPart.transform.rotation);
		// The copies are instantiated without a parent, so the original's world scale is copied to
		// keep their size matching.
		redPart.transform.localScale = placedPart.transform.lossyScale;
	
		grabbedPart = Instantiate (placedPart, MissionManager.Instance.CurrentMission.constructionMission.PartsSpawnPoint.position, placedPart.transform.rotation);
		grabbedPart.transform.localScale = placedPart.transform.lossyScale;
		grabbedRend = grabbedPart.GetComponent<Renderer> ();

		// Lifts the part so the bottom of its bounds sits at the spawn point height. With pivot y
		// 2, center y 2 and extents y 1, it moves up by 1.
		grabbedPart.transform.Translate (Vector3.up*(grabbedPart.transform.position.y+grabbedRend.bounds.extents.y - grabbedRend.bounds.center.y), Space.World);	


		grabbedPart.GetComponent<ConstructionPiece> ().SetStartingParameters (redPart, placedPart);

		placedPart.SetActive (false);
		grabbedPart.SetActive (true);

		redPart.SetActive (true);
		ChangeMaterialToRed (redPart);
	
		PiecePointer.gameObject.SetActive (true);
		PiecePointer.transform.position=grabbedRend.bounds.center;

	}


	//This method change material of the part to the red (like they usually are for the first time)
	void ChangeMaterialToRed(GameObject go) {
		Renderer rend = go.GetComponent<Renderer> ();
		// Renderer.materials hands back a copy, so a whole new array has to be assigned for the
		// change to show.
		Material[] mats = new Material[rend.materials.Length];
		for (int i =0;i<rend.materials.Length;i++) {
			mats[i] = redMaterial;
		}
		rend.materials = mats;
	}

	//This method is called when the new part is placed to the proper position.
	//It gives some money to the GameManager

	public void PiecePlaced() {
		
		GameManager.Instance.GiveRewardForPiecePlaced ();

		// The reward is paid before advancing. Past the last part, the mission is won and no new
		// part is spawned.
		currentPart++;
		if (currentPart >= MissionManager.Instance.CurrentMission.constructionMission.BridgeParts.Length) {
			GameManager.Instance.Win ();
		} else {
			SetNewPart ();
		}
	}




}
