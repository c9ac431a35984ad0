/*
 * Runs one gameplay level. Awake resets the time scale, stores this instance and the player
 * transform in statics, then builds the level chosen by the saved "Level" PlayerPrefs index: it
 * places the player, shows the objective and loads the map prefab from Resources. Each frame it
 * pulses the alarm light and counts down the level timer; a timeout, or an alarm on a
 * lose-on-alarm level, ends the game through OnGameDecision, which acts only once. Dialogs pause
 * the game by setting Time.timeScale to 0, and their OK and resume buttons set it back to 1 and
 * re-enable camera following.
 */
using UnityEngine;

public class Gamemanager : MonoBehaviour {

	[System.Serializable]
	public class Levels
	{
		public string _levelNumber;
		public float _timeLimit;
		public string _gameObjective;
		public Transform _referencePosition;
		public bool _alarmLose;
		public Vector3 _playerMapMarkScale;

	}

	public enum Dialogs{Pause,Win,Lose,Objective,Notification};
	public enum GameStates{Win,Lose};
	/// <summary>
	/// Static, so it keeps its value across scene loads; initializeLevel resets it to false for
	/// each level and setAlarm sets it.
	/// </summary>
	public static bool _alarmStatus = false;

	[Header("General Interface Reference's")]
	[SerializeField] GameObject _punchButton;
	[SerializeField] GameObject _batButton;
	/// <summary>
	/// Indexed by the Dialogs enum value, so entries must follow the order Pause, Win, Lose,
	/// Objective, Notification.
	/// </summary>
	[SerializeField] GameObject[] _dialogs;
	[SerializeField] UILabel _objectiveText;
	[SerializeField] UILabel _notificationText;
	[SerializeField] GameObject _nextButton;
	[SerializeField]Transform _playerMapMark;
	public GameObject  _enemyTakeDownButton;
	[SerializeField] UILabel _enemiesKillCount;
	[SerializeField] UILabel _countDownTimerCount;

	[SerializeField] GameObject _loadingScreen;
	[SerializeField] UIButton _runningSprite;
	[SerializeField] UIButton _crouchingSprite;

	public ClassLockPicking _classicLockReference;
	public DigitalLock _digitalLockReference;


	[Header("Prison Alarm Lightning&Settings")]
	[SerializeField] Light _prisonLight;
	[SerializeField] Color _alertColor;
	[SerializeField] float _alertIntensityMax;
	[SerializeField] float _damping;
	[SerializeField] AudioSource _alarmAudioSource;

	[Header("Main Camera Settings")]
	[SerializeField] LayerMask _lockPickingState;
	[SerializeField] LayerMask _normalState;
	Camera _mainCamera;

	[Header("Gameplay Levels")]
 	[SerializeField] Levels[] _levels;

	/// <summary>
	/// _gameDecision latches once a win or loss is decided; _pickingLock pauses the countdown while
	/// a lock is being picked.
	/// </summary>
	bool _gameDecision;
	bool _pickingLock;
	float _timer = 2023f;


	public static Gamemanager _gameManagerInstance;
	public static Transform _playerTransform;


	[HideInInspector]
	public bool _loseOnAlarm;
	bool _alarmLoseMessage;
	bool _camLose;
	public static bool _nextLevel;

	public GameObject CameraHold;


	void Awake(){

		Time.timeScale = 1.0f;
		getReferences();
		initializeLevel();
	}

	void initializeLevel(){

		// Next is shown only while the saved level index is below 14.
		_nextButton.SetActive(PlayerPrefs.GetInt("Level",0)<14);

		_alarmStatus = false;
		int _levelNumber = PlayerPrefs.GetInt("Level",0);

		// The saved index is used directly, so _levels needs an entry for every value that can be
		// saved.
		Levels _level = _levels[_levelNumber];

		_playerMapMark.localScale = _level._playerMapMarkScale;

		_loseOnAlarm = _level._alarmLose;

		_playerTransform.position = _level._referencePosition.position;
		_playerTransform.rotation = _level._referencePosition.rotation;

		displayObjectiveDialog(_level._gameObjective);

		_timer = _level._timeLimit;

		// The map prefab is loaded from Resources/Level/ using the level's _levelNumber string and
		// spawned at the world origin.
		GameObject _mapReference = Resources.Load("Level/"+_level._levelNumber)as GameObject;
		Instantiate(_mapReference, Vector3.zero, Quaternion.identity);
	}
	// Use this for initialization
	void Start () {
	
		_mainCamera = Camera.main;
		if (PlayerPrefs.GetInt("Remove Adds", 0) == 0)
		{
			AdsManager.Instance.HideCustomBanner();
		}
	}
	
	// Update is called once per frame
	void Update () {
		handlePrisonAlertLighting();
		countdownTimer();
	}


	public void displayObjectiveDialog(string _text){

		Time.timeScale = 0;
		_objectiveText.text = _text;
		DialogWindow(Dialogs.Objective,true);
	}

	public void displayNotificaitonDialog(string _text){
		
		Time.timeScale = 0;
		_notificationText.text = _text;
		DialogWindow(Dialogs.Notification,true);
	}

	void countdownTimer(){

		if (_gameDecision || _pickingLock) {
			
			return;
		}

		// Decrements _timer and truncates it to whole seconds, so 5.9 shows as 005. Once less than
		// 1 second remains, the display reads 000 and the game is lost. While timeScale is 0,
		// deltaTime is 0, so the timer does not advance behind open dialogs.
		int _countTime = (int)(_timer-=Time.deltaTime);

		if (_countTime > 0) {

			_countDownTimerCount.text = _countTime.ToString("D3");

		} else {

			_countDownTimerCount.text = "000";

			OnGameDecision(GameStates.Lose);
		}

	}

	#region Dialog buttons

	public void OnObjectiveOK(){

		Time.timeScale = 1;
		DialogWindow(Dialogs.Objective,false);
		CameraHold.GetComponent<Camera_Follow>().enabled=true;
	}
	
	public void OnNotificationOK(){

		Time.timeScale = 1;
		DialogWindow(Dialogs.Notification,false);
		CameraHold.GetComponent<Camera_Follow>().enabled=true;
	}

	#endregion
	
	#region GameState Decisions

	/// <summary>
	/// Only the first decision counts; later calls, such as a timeout after a win, return at once.
	/// </summary>
	public void OnGameDecision(GameStates _state){

		if (_gameDecision) {
		
			return;
		}


		if(_state == GameStates.Win){
		
			// Raises "Unlock Levels" by one only when it is at most the current level + 1. For
			// example, on level 2 with 3 unlocked it becomes 4; with 5 unlocked it stays 5.
			PlayerPrefs.SetInt("Unlock Levels",(PlayerPrefs.GetInt("Unlock Levels",1)<=PlayerPrefs.GetInt("Level",0)+1)? PlayerPrefs.GetInt("Unlock Levels",1)+1:PlayerPrefs.GetInt("Unlock Levels",1));
			DialogWindow(Dialogs.Win, true);
			PlayerPrefs.SetInt ("Cash", PlayerPrefs.GetInt ("Cash", 0) + 250);
			// The ad call runs 0.5 s later, and winads then stops time with timeScale 0.
			Invoke("winads",0.5f);
			
			print ("Victory");
		}
		
		else{

			DialogWindow(Dialogs.Lose, true);
			Invoke("loseads",0.5f);
			print ("Lost");
		}
		
		_gameDecision = true;
	}

	public void winads()
	{
		if (PlayerPrefs.GetInt("Remove Adds", 0) == 0)
		{
			AdsManager.Instance.showNativeAds ();
			AdsManager.Instance.ShowBanner ();
			AdsManager.Instance.showUnityHeyzapp ();
		}
		Time.timeScale = 0f;

	}



	public void loseads()
	{
		if (PlayerPrefs.GetInt("Remove Adds", 0) == 0)
		{
			AdsManager.Instance.showNativeAds ();
			AdsManager.Instance.showHeyzappUnity ();
			AdsManager.Instance.ShowBanner ();
		}

		Time.timeScale = 0f;
	}

	#endregion

	#region prison LockStatus

	void handlePrisonAlertLighting(){

		if (!_alarmStatus) {
		
			return;
		}

		// An alarm loss needs all three conditions: the alarm is on, the level loses on alarm, and
		// setAlarm was called with _cameraStatus true.
		bool _alarmLose = _alarmStatus && _loseOnAlarm && _camLose;

		// _alarmLoseMessage makes sure loseGame is scheduled once, two seconds later, rather than
		// every frame.
		if (_alarmLose && !_alarmLoseMessage) {
		
			Invoke("loseGame",2f);
			_alarmLoseMessage = true;
		}

		// PingPong sweeps the intensity between 0 and _alertIntensityMax, at a speed scaled by
		// _damping.
		_prisonLight.intensity = Mathf.PingPong(Time.time*_damping,_alertIntensityMax);
	}

	void loseGame(){

		OnGameDecision(GameStates.Lose);
	}

	#endregion

	#region player GameObject Events

	public void OnWeapon(){
	
		HandleAnimations._instance.handleWeapons();
	}

	public void OnSwitchWeapon(){

		PlayerWeaponManager._instance._playerWeaponType = PlayerWeaponManager._instance._playerWeaponType == PlayerWeaponManager.WeaponType.Bat? PlayerWeaponManager.WeaponType.Fist:PlayerWeaponManager.WeaponType.Bat;

		if (PlayerWeaponManager._instance._playerWeaponType == PlayerWeaponManager.WeaponType.Bat) {
			_punchButton.SetActive(false);
			_batButton.SetActive(true);
		} else {
			_batButton.SetActive(false);
			_punchButton.SetActive(true);
		}
		
		PlayerWeaponManager._instance.stateSetup(PlayerWeaponManager._instance._playerWeaponType);
	}

	public void OnCrouching(){
	
		StateManager._instance._crouching = !StateManager._instance._crouching;
		_crouchingSprite.defaultColor = StateManager._instance._crouching ? Color.red : Color.white;
	}

	public void OnRunning(){
	
		StateManager._instance._walk = !StateManager._instance._walk;
		_runningSprite.defaultColor =  StateManager._instance._walk ? Color.white : Color.red;
	}

	#endregion

	void getReferences(){

		_gameManagerInstance = this;
		_playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
	}

	#region alarm events

	/// <summary>
	/// _cameraStatus defaults to false, so an alarm raised without it never triggers the alarm
	/// loss.
	/// </summary>
	public void setAlarm(bool _cameraStatus = false){
		
		_alarmStatus = true;
		_prisonLight.color = _alertColor;
		_camLose = _cameraStatus;
		_alarmAudioSource.Play();
	}
	#endregion

	#region Lock picking Events

	public void OnPickLocking(){

		_pickingLock = true;
		// Switches the main camera's culling mask to the lock-picking layers.
		// OnPickLockingComplete restores the normal mask, and the countdown stays paused between
		// the two calls.
		_mainCamera.cullingMask = _lockPickingState;
	}

	public void OnPickLockingComplete(){

		_pickingLock = false;
		_mainCamera.cullingMask = _normalState;
	}

	#endregion





	/// <summary>
	/// Also toggles the dialog's grandparent object, so each dialog must have both a parent and a
	/// grandparent in the hierarchy.
	/// </summary>
	void DialogWindow(Dialogs  _localDialog, bool _windowStatus){ //Deactivates and Activates Game Dialog Windows

		GameObject _tempDialog = _dialogs[(int)_localDialog];

		_tempDialog.SetActive(_windowStatus);
		_tempDialog.transform.parent.parent.gameObject.SetActive(_windowStatus);
	}
	#region General Buttons

	public void OnPause(){

		// Pause is ignored while the objective label is active and enabled, so it cannot open on
		// top of the objective dialog.
		if(!_objectiveText.isActiveAndEnabled){
			// Time is stopped by pasue_ads after 0.5 s rather than at once; OnResume cancels that
			// pending call so that a quick resume is not paused again.
			Invoke("pasue_ads",0.5f);
			CameraHold.GetComponent<Camera_Follow>().enabled=false;
			DialogWindow(Dialogs.Pause,true);
		}
		
	}
	public void pasue_ads()
	{
		if (PlayerPrefs.GetInt("Remove Adds", 0) == 0)
		{
			AdsManager.Instance.showHeyzappUnity();
			AdsManager.Instance.ShowBanner ();
			AdsManager.Instance.showNativeAds ();
		}
		Time.timeScale = 0.0f;
	}
	#endregion

	public void setEnemyKillCountText(string _killCount){

		_enemiesKillCount.text = _killCount;
	}
	public void Rateusb()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
	}
	#region pause Dialog Buttons

	public void OnResume(){

		CancelInvoke("pasue_ads");
		if (PlayerPrefs.GetInt("Remove Adds", 0) == 0)
		{
			AdsManager.Instance.hideNativeAd ();
			AdsManager.Instance.HideBanner ();
		}
		Time.timeScale = 1;
		DialogWindow(Dialogs.Pause,false);
		CameraHold.GetComponent<Camera_Follow>().enabled=true;
	}

	public void OnRestart(){
		if (PlayerPrefs.GetInt ("Remove Adds", 0) == 0) {
			AdsManager.Instance.hideNativeAd ();
			AdsManager.Instance.HideBanner ();
		}
		Application.LoadLevel ("Gameplay");
		CameraHold.GetComponent<Camera_Follow>().enabled=true;
	}
	
	public void OnMainMenu(){
		if (PlayerPrefs.GetInt ("Remove Adds", 0) == 0) {
			AdsManager.Instance.hideNativeAd ();
			AdsManager.Instance.HideBanner ();
		}
		Application.LoadLevel (0);
	}
	
	public void OnNext(){
		if (PlayerPrefs.GetInt ("Remove Adds", 0) == 0) {
			AdsManager.Instance.hideNativeAd ();
			AdsManager.Instance.HideBanner ();
		}

		_nextLevel = true;
		Application.LoadLevel (0);
	}
	#endregion
}
