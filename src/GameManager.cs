using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour {

	private static GameManager _instance;


	//UI Panels
	[Header ("UI Panels")]
	public GameObject WinPanel;
	public GameObject TruckGUI;
	public GameObject TruckArrowGUI;
	public GameObject CraneGUI;
	public GameObject CommonGUI;

	[Header ("Common GUI")]
	public Text moneyText;

	[Header ("WinPanel")]
	public Text moneyTextReward;
	public Text moneyTextTotal;
	public GameObject[] Medals;

	[Header ("Money balance")]
	public int DriveReward=100;
	public int ConstructingReward;
	public int OnePieceReward=25;
	public int FinalReward;
	private int money = 0;

	[Header ("Other")]
	public GameObject CameraFinal;
	private static int ADSCounter =0;
	public GameObject FlyingTextCraneReward;







	public static GameManager Instance {
		get {
			if (_instance == null) {
				_instance = GameObject.FindObjectOfType<GameManager> ();
			}
			return _instance;
		}
	}


	//This method called by the button after completion of last mission
	//Final camera of the flight of the bridge
	public void CameraFinalFlight() {
		CraneGUI.SetActive (false);
		MissionManager.Instance.Crane.SetActive (false);
		CameraFinal.SetActive (true);
		// Cleared before the delayed Win so that the second call takes the normal reward path
		// instead of starting the flight again.
		MissionManager.Instance.LastMission = false;
		Invoke ("Win", 8);

	}


	//Calculates how many money the player get for each part and call GUI animation
	public void GiveRewardForPiecePlaced() {
		// The payout is OnePieceReward times the mission's PieceMultiplier, for example 25 × 3 =
		// 75.
		UpdateFinalReward (OnePieceReward * MissionManager.Instance.CurrentMission.constructionMission.PieceMultiplier);
		FlyingTextCraneReward.SetActive (true);
		FlyingTextCraneReward.GetComponent<Text>().text="+"+(OnePieceReward * MissionManager.Instance.CurrentMission.constructionMission.PieceMultiplier).ToString();
	}


	private void UpdateFinalReward(int amount) {
		// FinalReward holds only this run's earnings, while money holds the saved total.
		FinalReward += amount;
		UpdateMoney(amount);
	}



	//Method to transit to the next level and show the completed bridge

	public void Win() {
		// On the last mission the first Win call only starts the 8 second flight, which then calls
		// Win again.
		if (MissionManager.Instance.LastMission) {
			CameraFinalFlight();
			return;
		}


		if (MissionManager.Instance.CurrentMission.missionType == Mission.MissionType.driving) {
			UpdateFinalReward(DriveReward);
		}

		if (MissionManager.Instance.CurrentMission.missionType == Mission.MissionType.construction) {
			UpdateFinalReward(ConstructingReward);
		}

		TruckGUI.SetActive (false);
		CraneGUI.SetActive (false);
		WinPanel.SetActive (true);

		//Determination of the number of stars (award medals) for the level completion.
		int medalcount = Mathf.Min (4, MissionManager.Instance.CurrentMedal + 1);
		// The key has no separator, so bridge 2 and mission 3 give "Medal_Bridgeid=2Missionid=3".
		PlayerPrefs.SetInt ("Medal_Bridgeid=" + MissionManager.Instance.BridgeIndex + "Missionid=" + MissionManager.Instance.MissionIndex, medalcount);
		Medals [medalcount - 1].SetActive (true);


		//Two variables on the screen of victory. First variable - only the amount of money received for this mission
	    //Second - taking into account what already was
		moneyTextReward.text = FinalReward.ToString();
		moneyTextTotal.text = money.ToString();


		//Total amount of money saved in PlayerPrefs
		PlayerPrefs.SetInt ("money", money);



		//Сообщаем аналитике о завершении уровня
		AnalyticsWizard.Instance.WinLevel (MissionManager.Instance.BridgeIndex + 1);
	}


	//This method updates moneyText - the amount of money gathered by player
	public void UpdateMoney(int amount) {
		money += amount;
		moneyText.text = money.ToString ();
	}

	void Start () {
		// Time.timeScale carries over between scenes, so it is reset here.
		SetTimeScale (1);

		money = PlayerPrefs.GetInt ("money",0);
		// A zero amount only refreshes the text with the loaded total.
		UpdateMoney (0);

		//Регистрируем ивенты нужные для чит сиситемы
		CheatHub.OnClearPrefs+=ClearPrefsCheats;
		CheatHub.OnWinLevel+=Win;

		//Информируем аналитику о начале игры на игровом экране
		AnalyticsWizard.Instance.ClearMenuStack ();
		AnalyticsWizard.Instance.EnterMenu (AnalyticsPack.Menu.GameWindow);
		AnalyticsWizard.Instance.StartLevel (1,MissionManager.Instance.BridgeIndex + 1);

	}

	//This method called by button
	//Send analytics info about tutorial completion
	public void ButtonCompleteTutorial() {
		
		AnalyticsWizard.Instance.CompleteTutorial (MissionManager.Instance.MissionIndex+1);
	}

	void OnDisable() {
		//Дерегистрируем ивенты от чит системы
		CheatHub.OnClearPrefs-=ClearPrefsCheats;
		CheatHub.OnWinLevel-=Win;
	}

	void ClearPrefsCheats() {
		Application.LoadLevel (0);
	}



	//This section contains method that called by buttons in GUI
	public void BTN_CloseLevel() {
		
		AnalyticsWizard.Instance.TapMainMenu ();


		SetTimeScale (1);
		SceneManager.LoadScene (0);
	}

	public void SetTimeScale(float amount) {
		Time.timeScale = amount;
	}

	public void BTN_Restart() {


		AnalyticsWizard.Instance.TapRestart ();

		Debug.Log ("Replay Level " + MissionManager.Instance.BridgeIndex.ToString () + " " + MissionManager.Instance.MissionIndex.ToString ());
		SetTimeScale (1);
		SceneManager.LoadScene (1);
	}

	public void BTN_NextLevel() {
		

		AnalyticsWizard.Instance.TapNextLevel ();


		// Scene 1 is loaded again for the next mission. With no mission left, scene 0 is loaded.
		if (MissionManager.Instance.HaveNextMission ()) {
			SceneManager.LoadScene (1);
			Debug.Log ("Start Level " + MissionManager.Instance.BridgeIndex.ToString () + " " + (MissionManager.Instance.MissionIndex + 1).ToString ());
		} else {
			SceneManager.LoadScene (0);
		}
	}


	public void PauseADS() {
	}
}
