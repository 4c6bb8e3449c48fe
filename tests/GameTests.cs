/*
 * Plays missions through Player: each fact starts from wiped PlayerPrefs with values seeded in
 * Mission's callback, starts a mission from the menu, then moves objects, taps buttons and runs
 * frames before checking positions, active objects, UI texts and stored prefs. Positions are
 * compared within 0.01 units by Near, and timed checks count frames of Host's frame time.
 */
using System.IO;
using UnityEngine;
using Xunit;
using static Player;

public class GameTests
{
    static void Near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < 0.01f, expected + " != " + actual);

    [Fact]
    public void G1_DrivingMissionIsSetUpAndFinishedBridgesStandBuilt()
    {
        // Only a medal under bridge 1, mission 2 is saved, and of the Built objects checked only
        // Built10 is expected active.
        Mission(0, () => PlayerPrefs.SetInt("Medal_Bridgeid=1Missionid=2", 1));
        Assert.Contains(At("Truck").x, new[] { 0f, 10f });
        Near(At("Finish00"), At("TargetPointer"));
        Assert.True(Active("Cargo0") && Active("TruckGUI") && Active("TruckArrowGUI") && Active("Props00") && Active("Info00"));
        Assert.False(Active("Crane") || Active("CraneGUI") || Active("Props01"));
        Assert.True(Active("Built10"));
        Assert.False(Active("Built00") || Active("Built20"));
        Assert.False(MissionManager.Instance.LastMission);
    }

    [Fact]
    public void G2_G4_ReachingTheFinishWinsAndPays()
    {
        Mission(0, () => PlayerPrefs.SetInt("money", 40));
        // Placing the truck at z 59 lets one frame register the finish; the 100 reward on the
        // saved 40 gives 140, which is also written back to the money pref.
        Does("move Truck 0 0 59", "frames 1");
        Assert.True(Active("WinPanel") && Active("Medal1"));
        Assert.False(Active("TruckGUI"));
        Assert.Equal(new[] { "100", "140" }, new[] { Text("RewardText"), Text("TotalText") });
        Assert.Equal(140, PlayerPrefs.GetInt("money"));
        Assert.Equal(1, PlayerPrefs.GetInt("Medal_Bridgeid=0Missionid=0"));
    }

    [Fact]
    public void G2_SpaceCraneTransformsAndEasesToTheFinishFor5SecondsBeforeWinning()
    {
        Mission(1);
        Assert.Same(Find("SpaceCrane"), MissionManager.Instance.Truck);
        Assert.Same(Find("SpaceCrane").transform, Find("CarCamera").transform.parent);
        Assert.Equal(1, Find("Legs").GetComponent<Animator>().GetInteger("Param"));
        // Reaching z 58 moves the legs' animator parameter from 1 to 2, starts the Strela
        // animation and makes the crane kinematic.
        Does("move SpaceCrane 0 0 58", "frames 1");
        Assert.Equal(2, Find("Legs").GetComponent<Animator>().GetInteger("Param"));
        Assert.True(Find("Strela").GetComponent<Animation>().isPlaying && Find("SpaceCrane").GetComponent<Rigidbody>().isKinematic);
        // At Host's default 0.05 s a frame, these 95 frames are 4.75 s: the crane has eased past z
        // 59.5 but not won, and 5 more frames complete the 5 s.
        Does("frames 95");
        Assert.False(Active("WinPanel"));
        Assert.True(At("SpaceCrane").z > 59.5f);
        Does("frames 5");
        Assert.True(Active("WinPanel"));
    }

    [Fact]
    public void G3_PartsAreGrabbedCarriedAndPlacedThenTheLastWinsAfterTheFinalFlight()
    {
        Mission(2);
        // Part01 goes under a parent scaled by 2, so its placement runs with a parent scale other
        // than 1.
        GameObject scaled = new GameObject("Scaled");
        scaled.transform.localScale = new Vector3(2, 2, 2);
        Find("Part01").transform.SetParent(scaled.transform);
        Near(At("CraneSpawn0"), At("Crane"));
        Assert.Equal("Red", Find("Part00(Clone)").GetComponent<Renderer>().sharedMaterials[0].name);
        Assert.True(MissionManager.Instance.LastMission);
        for (int part = 0; part < 2; part++)
        {
            Near(new Vector3(15, 0.5f, 100), At("PiecePointer"));
            Does("move Hook 15 1.4 100", "frames 20");
            // The hook takes each part to x = 6 × part − 3, that is −3 then 3, and each placement
            // pays 50, so the money text reads 50 then 100.
            Does("move Hook " + (6 * part - 3) + " 7.5 120", "frames 3");
            Assert.True(Active("Part0" + part));
            Assert.Equal("+50", Text("FlyingReward"));
            Assert.Equal((50 * part + 50).ToString(), Text("MoneyText"));
        }
        Assert.True(Active("CameraFinal"));
        Assert.False(Active("Crane") || Active("WinPanel"));
        // The win after the final flight lands between 150 and 160 frames, with reward and total
        // both 300.
        Does("frames 150");
        Assert.False(Active("WinPanel"));
        Does("frames 10");
        Assert.Equal(new[] { "300", "300" }, new[] { Text("RewardText"), Text("TotalText") });
    }

    [Fact]
    public void G3_PartTouchingTerrainLiftsTheHook()
    {
        Mission(2);
        // Pushing the grabbed part down to y 1 lifts the hook within one frame, and after 20 more
        // frames it settles between 2 and 2.6.
        Does("move Hook 15 1.4 100", "frames 20", "move Hook 15 1 90", "frames 1");
        Assert.True(At("Hook").y > 1f);
        Does("frames 20");
        Assert.InRange(At("Hook").y, 2f, 2.6f);
    }

    [Fact]
    public void G4_M7_CheatWinsTheMissionAndTheMedalIsCappedAt4()
    {
        Mission(1, () => PlayerPrefs.SetInt("Medal_Bridgeid=0Missionid=1", 4));
        Does("tap CheatPanel WinLevel");
        Assert.True(Active("Medal4"));
        Assert.Equal(4, PlayerPrefs.GetInt("Medal_Bridgeid=0Missionid=1"));
    }

    [Fact]
    public void G5_WinPanelAndPauseButtons()
    {
        Mission(1);
        Does("tap Game SetTimeScale 0");
        Assert.Equal(0f, Time.timeScale);
        // Two frames follow each scene change because a scene load only records the index: the
        // first frame loads the scene at its end and the second runs Start on the new objects.
        Does("tap Game BTN_Restart", "frames 2");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1, MissionManager.Instance.MissionIndex);
        Does("tap Game BTN_NextLevel", "frames 1");
        Assert.Equal(2, MissionManager.Instance.MissionIndex);
        StringWriter log = new StringWriter();
        // Debug.Log prints to the console here, so redirecting Console.Out lets the logged text be
        // searched.
        System.Console.SetOut(log);
        Does("tap Game ButtonCompleteTutorial");
        Assert.Contains("CompleteTutorial 3", log.ToString());
        Does("tap Game BTN_CloseLevel", "frames 1");
        Assert.NotNull(MenuManager.Instance);
    }

    [Fact]
    public void G5_NextLevelAfterTheLastMissionGoesToTheMenu()
    {
        Mission(2);
        // The cheat win on the last mission still waits for the final flight, so 160 frames pass
        // before the panel check.
        Does("tap CheatPanel WinLevel", "frames 160");
        Assert.True(Active("WinPanel"));
        Does("tap Game BTN_NextLevel", "frames 2");
        Assert.NotNull(MenuManager.Instance);
        Assert.Equal(2, PlayerPrefs.GetInt("MissionIndex"));
    }

    [Fact]
    public void G6_MinimapMarksTruckAndTarget()
    {
        Mission(0);
        Does("move Truck 20 0 30");
        Find("Truck").transform.eulerAngles = new Vector3(0, 90, 0);
        Does("frames 1");
        RectTransform truck = (RectTransform)Find("TruckMarker").transform, target = (RectTransform)Find("TargetMarker").transform;
        Assert.Equal((110f, 115f), (truck.anchoredPosition.x, truck.anchoredPosition.y));
        Assert.Equal((100f, 130f), (target.anchoredPosition.x, target.anchoredPosition.y));
        // The truck's 90° yaw shows as 270 on the marker, the angle negated and wrapped into 0 to
        // 360.
        Assert.Equal(270f, truck.eulerAngles.z, 0.01f);
    }

    [Fact]
    public void G7_VehicleTakesItsSavedColour()
    {
        Mission(0, () => PlayerPrefs.SetInt("selectedcolor_vehicle_id=0", 2));
        Material[] materials = Find("Truck").GetComponent<Renderer>().sharedMaterials;
        Assert.Equal(new[] { "Yellow", "Glass" }, new[] { materials[0].name, materials[1].name });
    }

    [Fact]
    public void G8_CraneCameraLooksAtTheHookAndZooms()
    {
        Mission(2);
        Transform camera = Find("CraneCamera").transform;
        // The camera's forward axis must point at a spot 2 units below the hook.
        Near((At("Hook") + new Vector3(0, -2, 0) - camera.position).normalized, camera.rotation * new Vector3(0, 0, 1));
        Does("tap CraneCamera ZoomOut", "tap CraneCamera ZoomOut", "tap CraneCamera ZoomOut");
        Assert.Equal(80f, Find("CraneCamera").GetComponent<Camera>().fieldOfView);
        for (int i = 0; i < 8; i++) Does("tap CraneCamera ZoomIn");
        Assert.Equal(10f, Find("CraneCamera").GetComponent<Camera>().fieldOfView);
    }

    [Fact]
    public void G9_PointersFollowTheHookAndTheTarget()
    {
        Mission(2);
        Does("move Hook 5 30 80", "frames 1");
        // HookPointer is the hook dropped to y = 0, while HookArrow sits on the hook itself.
        Near(new Vector3(5, 0, 80), At("HookPointer"));
        Near(At("Hook"), At("HookArrow"));
        Mission(0);
        Does("move Truck 30 0 60", "frames 1");
        Near(new Vector3(-1, 0, 0), Find("Arrow").transform.rotation * new Vector3(0, 0, 1));
    }

    [Fact]
    public void G10_WheelTextureScrollsWithTheWheel()
    {
        Mission(1);
        Find("Wheel").transform.eulerAngles = new Vector3(90, 0, 0);
        Does("frames 1");
        Assert.Equal(0.45f, Find("Wheel").GetComponent<Renderer>().sharedMaterials[0].mainTextureOffset.y, 0.01f);
    }

    [Fact]
    public void G12_FlyingTextSlidesThenHides()
    {
        Mission(2);
        // The flying text reaches 50 up after 30 frames and is hidden 31 frames later, 61 in all.
        Does("tap Game GiveRewardForPiecePlaced", "frames 30");
        RectTransform text = (RectTransform)Find("FlyingReward").transform;
        Assert.Equal(50f, text.anchoredPosition.y, 0.01f);
        Does("frames 31");
        Assert.False(Active("FlyingReward"));
    }
}
