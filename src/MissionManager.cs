/*
 * Builds the gameplay scene in Awake from the BridgeIndex and MissionIndex stored in PlayerPrefs.
 * It picks the mission from the bridges table and switches between truck and crane, with their
 * GUIs, for driving or construction missions. It then turns on mission objects and shows pieces of
 * other bridges whose final mission has a medal key. HaveNextMission advances the stored mission
 * index for the next load of the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class MissionManager : MonoBehaviour
{
    private static MissionManager _instance;

    [Header("Missions")]
    public Bridges[] bridges;

    [Serializable] public class Bridges
    {
        public string name;
        public Mission[] mission;
    }

    public Mission CurrentMission;

    [Header("Vehicles")]
    public GameObject Truck;
    public GameObject Crane;
    public RCCCarCamera RccCarCamera;
    public PointToTarget pointToTarget;

    [Header("Stuff")]
    public GameObject TargetPointer;
    public int BridgeIndex, MissionIndex;
    public int CurrentMedal;
    public bool LastMission;

    [Header("ConstructedBridges")]
    public ConstructedBridges[] constructedBridges;

    [Serializable] public class ConstructedBridges
    {
        public string name;
        public GameObject[] Pieces;
    }

    public static MissionManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<MissionManager>();
            }
            return _instance;
        }
    }

    void SetDrivingMission()
    {
        // The int overload of Range excludes its maximum, so any start point can be chosen.
        int rnd = UnityEngine.Random.Range(0, CurrentMission.drivingMission.StartPoints.Length);
        // A custom vehicle replaces Truck and is rebound to the camera and pointer before the
        // positioning below, so the custom vehicle is the one placed and activated.
        if (CurrentMission.drivingMission.CustomVehicle != null)
        {
            Truck = CurrentMission.drivingMission.CustomVehicle;
            RccCarCamera.transform.SetParent(Truck.transform);
            RccCarCamera.playerCar = Truck.transform;
            pointToTarget.Truck = Truck.transform;
            TargetPointer.GetComponent<DrivingMissionTargetPointer>().NeedWinCycle = true;
        }
        Truck.transform.position = CurrentMission.drivingMission.StartPoints[rnd].position;
        Truck.transform.rotation = CurrentMission.drivingMission.StartPoints[rnd].rotation;
        TargetPointer.SetActive(true);
        TargetPointer.transform.position = CurrentMission.drivingMission.FinishPoint.position;
        if (CurrentMission.drivingMission.Cargo != null)
        {
            CurrentMission.drivingMission.Cargo.SetActive(true);
        }
        Truck.SetActive(true);
        GameManager.Instance.TruckGUI.SetActive(true);
        GameManager.Instance.TruckArrowGUI.SetActive(true);
        Crane.SetActive(false);
        GameManager.Instance.CraneGUI.SetActive(false);
    }

    void SetConstructionMission()
    {
        Crane.transform.position = CurrentMission.constructionMission.CraneSpawnPoint.position;
        Crane.transform.rotation = CurrentMission.constructionMission.CraneSpawnPoint.rotation;
        ConstructionManager.Instance.SetNewPart();
        Truck.SetActive(false);
        GameManager.Instance.TruckGUI.SetActive(false);
        GameManager.Instance.TruckArrowGUI.SetActive(false);
        Crane.SetActive(true);
        GameManager.Instance.CraneGUI.SetActive(true);
    }

    void ActivateObjects()
    {
        for (int i = 0; i < CurrentMission.activateTheseObjects.Length; i++)
        {
            CurrentMission.activateTheseObjects[i].SetActive(true);
        }
        CurrentMission.MissionInfoText.SetActive(true);
    }

    void ActivateConstructedBridges()
    {
        for (int i = 0; i < constructedBridges.Length; i++)
        {
            // Skips the current bridge. Another bridge counts as built once the medal key for its
            // last mission exists, whatever the medal value. constructedBridges and bridges are
            // matched by index.
            if ((i!=BridgeIndex) && PlayerPrefs.HasKey("Medal_Bridgeid=" + i + "Missionid=" + (bridges[i].mission.Length - 1)))
            {
                for (int j = 0; j < constructedBridges[i].Pieces.Length; j++)
                {
                    constructedBridges[i].Pieces[j].SetActive(true);
                }
            }
        }
    }

    void SetMission()
    {
        BridgeIndex = PlayerPrefs.GetInt("BridgeIndex", 0);
        // MissionIndex defaults to 1 when absent, while BridgeIndex defaults to 0.
        MissionIndex = PlayerPrefs.GetInt("MissionIndex", 1);
        // The medal already stored for this mission, or 0 if none.
        CurrentMedal = PlayerPrefs.GetInt("Medal_Bridgeid=" + BridgeIndex + "Missionid=" + MissionIndex, 0);
        CurrentMission = bridges[BridgeIndex].mission[MissionIndex];
        // With 4 missions, index 3 sets LastMission; it is only ever set true here, never cleared.
        if (MissionIndex >= (bridges[BridgeIndex].mission.Length-1))
        {
            LastMission = true;
        }
        // Any other mission type leaves the vehicles and vehicle GUIs as they are.
        if (CurrentMission.missionType == Mission.MissionType.construction)
        {
            SetConstructionMission();
        }
        else if (CurrentMission.missionType == Mission.MissionType.driving)
        {
            SetDrivingMission();
        }
        ActivateObjects();
        ActivateConstructedBridges();
    }

    public bool HaveNextMission()
    {
        // Writes the next index to prefs as a side effect of the check, but the MissionIndex field
        // stays unchanged. With 4 missions, index 2 stores 3 and returns true; index 3 writes
        // nothing and returns false.
        if (MissionIndex < (bridges[BridgeIndex].mission.Length - 1))
        {
            PlayerPrefs.SetInt("MissionIndex", MissionIndex + 1);
            return true;
        }
        else
        {
            return false;
        }
    }

    void Awake()
    {
        // Awake runs before any Start in the scene, so mission state is in place by then.
        SetMission();
    }
}
