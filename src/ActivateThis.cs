/*
 * Keeps menu and gameplay item groups in step with their parent panels, and handles the settings
 * sound toggle. Each frame, Update checks the loaded scene name and copies each panel's
 * activeInHierarchy onto its matching items object, so other code only has to switch the panels.
 * Start runs once on load and, when Gamemanager._nextLevel is set, raises the saved "Level" and
 * loads Gameplay at once. The sound buttons and AudioListener.volume share the "Sound" PlayerPrefs
 * key, where 0 means silent and 1 means full volume.
 */
using UnityEngine;

public class ActivateThis : MonoBehaviour {

	public GameObject Menu;
	public GameObject LevelS;
	public GameObject quit;
	public GameObject TopBar;
	public GameObject Loading;
	public GameObject MenuItems;
	public GameObject LevelSelectionItems;
	public GameObject QuitItems;
	public GameObject LoadingItems;
	public GameObject SettingItems;
	public GameObject Soundonb;
	public GameObject Soundoffb;

	[HideInInspector]
	public GameObject MissionPause;
	[HideInInspector]
	public GameObject MissionFail;
	[HideInInspector]
	public GameObject MissionComp;
	[HideInInspector]
	public GameObject Objective;
	[HideInInspector]
	public GameObject Notification;

	[HideInInspector]
	public GameObject PauseItems;
	[HideInInspector]
	public GameObject CompleteItems;
	[HideInInspector]
	public GameObject FailItems;
	[HideInInspector]
	public GameObject ObjectiveItems;
	[HideInInspector]
	public GameObject NotificationItems;

	public AudioListener[] SoundListener;

	/// <summary>
	/// Back in the Main Menu after Next in Gameplay, moves on to the next level.
	/// </summary>
	void Start () {

		if(Application.loadedLevelName == "Main Menu" && Gamemanager._nextLevel){
			// The flag is cleared first so that a later return to the Main Menu doesn't advance
			// the level again.
			Gamemanager._nextLevel = false;
			// A missing Level key reads as 0, so the first advance stores 1; a saved 2 becomes 3
			// before Gameplay loads.
			PlayerPrefs.SetInt("Level",PlayerPrefs.GetInt("Level",0)+1);
			Loading.SetActive(true);
			Application.LoadLevel("Gameplay");
		}
	}

	void Update () {

		// In the Main Scene
		if(Application.loadedLevelName == "Main Menu"){

			if(Menu.activeInHierarchy){
				MenuItems.SetActive(true);
			}
			else if(!Menu.activeInHierarchy) {
				MenuItems.SetActive(false);
			}
			
			if(LevelS.activeInHierarchy){
				LevelSelectionItems.SetActive(true);
			}
			else if(!LevelS.activeInHierarchy){
				LevelSelectionItems.SetActive(false);
			}

			if(quit.activeInHierarchy){
				QuitItems.SetActive(true);
				TopBar.SetActive(false);
			}
			else if(!quit.activeInHierarchy){
				QuitItems.SetActive(false);
				TopBar.SetActive(true);
			}

			// This check runs after the quit check, so a visible Loading or Settings panel hides
			// TopBar even in a frame where the quit branch just showed it. With no else branch,
			// LoadingItems stays on once set.
			if(Loading.activeInHierarchy){
				LoadingItems.SetActive(true);
				TopBar.SetActive(false);
			}

			if(SettingItems.activeInHierarchy){
				TopBar.SetActive(false);
			}
		}

		// In the Gameplay Scene
		if(Application.loadedLevelName == "Gameplay"){

			if(MissionPause.activeInHierarchy){
				PauseItems.SetActive(true);
			}
			else if(!MissionPause.activeInHierarchy){
				PauseItems.SetActive(false);
			}
			
			if(MissionComp.activeInHierarchy){
				CompleteItems.SetActive(true);
			}
			else if(!MissionComp.activeInHierarchy){
				CompleteItems.SetActive(false);
			}

			if(MissionFail.activeInHierarchy){
				FailItems.SetActive(true);
			}
			else if(!MissionFail.activeInHierarchy){
				FailItems.SetActive(false);
			}

			if(Objective.activeInHierarchy){
				ObjectiveItems.SetActive(true);
			}
			else if(!Objective.activeInHierarchy){
				ObjectiveItems.SetActive(false);
			}
			
			if(Notification.activeInHierarchy){
				NotificationItems.SetActive(true);
			}
			else if(!Notification.activeInHierarchy){
				NotificationItems.SetActive(false);
			}
		}
	}

	public void SettingPressed(){

		SettingItems.SetActive(true);

		// A missing Sound key reads as 0 and shows the same buttons as silent.
		if(PlayerPrefs.GetInt("Sound") == 0){
			Soundonb.SetActive(false);
			Soundoffb.SetActive(true);
		}else{
			Soundonb.SetActive(true);
			Soundoffb.SetActive(false);
		}
	
	}

	public void SoundOn(){
		Soundonb.SetActive(false);
		Soundoffb.SetActive(true);
		PlayerPrefs.SetInt("Sound",0);
		PlayerPrefs.Save();
		// This global volume affects all audio; 0 matches the stored value of 0.
		AudioListener.volume = 0;
	}

	public void Soundoff(){
		Soundonb.SetActive(true);
		Soundoffb.SetActive(false);
		PlayerPrefs.SetInt("Sound",1);
		PlayerPrefs.Save();
		AudioListener.volume = 1;
	}

	public void BackSetting(){
		SettingItems.SetActive(false);
	}

}
