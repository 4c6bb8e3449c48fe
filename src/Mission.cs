/*
 * Holds inspector settings for a mission of either the driving or the construction type, each with
 * its own nested settings class, plus objects to activate and an info text object.
 */
using UnityEngine;

public class Mission : MonoBehaviour {

    public MissionType missionType;
    /// <summary>
    /// Serializable so the nested settings show up and are saved in the Unity inspector.
    /// </summary>
    [System.Serializable]
    public class DrivingMission{
        public GameObject CustomVehicle;
        public Transform[] StartPoints;
        public Transform FinishPoint;
        public GameObject Cargo;
    }

    public enum MissionType{
        driving,
        construction
    }

    [System.Serializable]
    public class ConstructionMission{
        public Transform CraneSpawnPoint;
        public GameObject[] BridgeParts;
        public Transform PartsSpawnPoint;
        public int PieceMultiplier = 1;
    }

    public DrivingMission drivingMission;
    public ConstructionMission constructionMission;

    public GameObject[] activateTheseObjects;
    public GameObject MissionInfoText;
	
}
