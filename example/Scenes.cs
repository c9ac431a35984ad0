// The two scenes, built in code as Unity's loader would build them from the scene files (which are
// not written): the objects carry the names the commands use, and the scripts are wired as in the
// inspector. Sounds are named clips; the level maps are blank placeholders.
using System.Linq;
using UnityEngine;

public static partial class Program {

	static GameObject Make(string name, GameObject parent = null, bool active = true) {
		GameObject made = new GameObject(name);
		made.transform.parent = parent?.transform;
		made.SetActive(active);
		return made;
	}

	/// <summary>
	/// Each call makes a new object, so components that must share one object, as the player's
	/// scripts do, are added with AddComponent instead.
	/// </summary>
	static T Add<T>(string name, GameObject parent = null) where T : Component, new() => Make(name, parent).AddComponent<T>();

	/// <summary>
	/// An AudioSource prints a clip through its ToString, which is its name, so these names are
	/// what the sound lines show.
	/// </summary>
	static AudioClip[] Clips(params string[] names) => names.Select(n => new AudioClip { name = n }).ToArray();

	/// <summary>
	/// Only Menu, TopBar and the Main Camera object start active. SoundListener is an array that
	/// holds the one listener.
	/// </summary>
	static void BuildMainMenu() {
		ActivateThis ui = Add<ActivateThis>("UI");
		ui.Menu = Make("Menu");
		ui.LevelS = Make("LevelS", active: false);
		ui.quit = Make("Quit", active: false);
		ui.TopBar = Make("TopBar");
		ui.Loading = Make("Loading", active: false);
		ui.MenuItems = Make("MenuItems", active: false);
		ui.LevelSelectionItems = Make("LevelSelectionItems", active: false);
		ui.QuitItems = Make("QuitItems", active: false);
		ui.LoadingItems = Make("LoadingItems", active: false);
		ui.SettingItems = Make("SettingItems", active: false);
		ui.Soundonb = Make("SoundOn", active: false);
		ui.Soundoffb = Make("SoundOff", active: false);
		ui.SoundListener = new[] { Add<AudioListener>("Main Camera") };
	}

	/// <summary>
	/// The player's scripts all sit on one object so that their GetComponent calls find each other.
	/// The Player tag is what Camera_Follow.Start looks up.
	/// </summary>
	static void BuildGameplay() {
		GameObject player = Make("Player");
		player.tag = "Player";
		player.AddComponent<Animator>();
		StateManager states = player.AddComponent<StateManager>();
		states._onGround = states._canRun = true;
		CharacterAudioManager audio = player.AddComponent<CharacterAudioManager>();
		player.AddComponent<HandleAnimations>();
		HandleShooting shooting = player.AddComponent<HandleShooting>();
		IkHandler ik = player.AddComponent<IkHandler>();
		InputHandler input = player.AddComponent<InputHandler>();
		// PlayerWeaponManager.Start passes this to stateSetup on the first frame, so _fistEquipped
		// becomes true and the other two equipped flags become false.
		player.AddComponent<PlayerWeaponManager>()._playerWeaponType = PlayerWeaponManager.WeaponType.Fist;

		audio._generalAudioSource = Add<AudioSource>("GeneralAudio", player);
		audio._shootingAudioSource = Add<AudioSource>("ShootingAudio", player);
		audio._footStepsAudioSource = Add<AudioSource>("FootstepsAudio", player);
		audio._animatorAudioSource = Add<AudioSource>("AnimatorAudio", player);
		// Wire sets fields by name through reflection, so a misspelt name throws ArgumentException
		// while the scene builds. The thresholds are written as float literals because
		// FieldInfo.SetValue will not convert a double into a float field.
		Wire(audio, "_audioShots", Clips("Empty_Gun", "ReloadGun", "Aim", "Shoot"), "_playerFootStepClips", Clips("Step1", "Step2", "Step3"),
			"_hitClips", Clips("Hit1", "Hit2"), "_punchSound", Clips("Punch")[0], "_neckBreakAudioClip", Clips("NeckBreak")[0],
			"_crochingSoundThreshold", 0.025f, "_walkingSoundThreshold", 0.015f, "_runningThreshold", 0.005f);

		// These are set as world positions, just above and in front of a player standing at the
		// origin.
		ik._weaponHolder = Make("WeaponHolder", player).transform;
		ik._rightShoulder = Make("RightShoulder", player).transform;
		ik._rightShoulder.position = new Vector3(0.2f, 1.4f, 0);
		GameObject handTargets = Make("HandTargets", player);
		ik._rightHandIkTarget = Make("RightHandTarget", handTargets).transform;
		ik._leftHandIkTarget = Make("LeftHandTarget", handTargets).transform;
		ik._rightHandIkTarget.position = new Vector3(0.3f, 1.3f, 0.4f);
		ik._leftHandIkTarget.position = new Vector3(0, 1.3f, 0.5f);

		Wire(shooting, "_pistolAnimator", Add<Animator>("Pistol", player));
		shooting._weaponAnimator = Add<Animator>("Weapon", player);
		shooting._bulletSpawnPoint = Make("BulletSpawn", player).transform;
		shooting._bulletSpawnPoint.position = new Vector3(0.3f, 1.4f, 0.5f);
		shooting._muzzleParticle = Add<ParticleSystem>("Muzzle", player);
		shooting._fireRate = 0.1f;
		shooting._magzineSize = 3;

		// The guard stands one unit in front of the player, and its takedown hands sit 0.3 to
		// either side at the same depth.
		Enemy guard = Add<Enemy>("Guard");
		guard.transform.position = new Vector3(0, 0, 1);
		guard._enemyTakeDownLeftHand = Make("LeftHand", guard.gameObject).transform;
		guard._enemyTakeDownLeftHand.position = new Vector3(-0.3f, 1.2f, 1);
		guard._enemyTakeDownRightHand = Make("RightHand", guard.gameObject).transform;
		guard._enemyTakeDownRightHand.position = new Vector3(0.3f, 1.2f, 1);
		input._enemyReference = guard;

		// PoolInstanceManager.Awake fills this pool with five copies of the inactive prefab.
		// Instantiate copies only the name, so each bullet is a bare object.
		Wire(Add<PoolInstanceManager>("PoolManager"), "_pools", new[] { new Pool { _prefab = Make("Bullet", active: false), _size = 5 } });

		GameObject cameraHold = Make("CameraHold");
		cameraHold.transform.position = new Vector3(0, 3, -5);
		// While it is disabled, Engine.Run skips it, so its Start and LateUpdate do not run until
		// something enables it.
		cameraHold.AddComponent<Camera_Follow>().enabled = false;
		// Camera.main finds this camera by its MainCamera tag, and only while CameraHold is
		// active.
		Add<Camera>("Main Camera", cameraHold).gameObject.tag = "MainCamera";

		Light prisonLight = Add<Light>("PrisonLight");
		AudioSource alarm = Add<AudioSource>("AlarmAudio");
		alarm.clip = Clips("Alarm")[0];

		// Dialogs in the Dialogs enum's order, two levels under the root that DialogWindow switches.
		GameObject frame = Make("DialogFrame", Make("DialogRoot", active: false));
		// Each dialog's index in this array is used below to set ActivateThis's fields, so the
		// array order and those indexes must agree.
		GameObject[] dialogs = new[] { "Pause", "Win", "Lose", "Objective", "Notification" }.Select(n => Make(n, frame, false)).ToArray();
		ActivateThis ui = Add<ActivateThis>("UI");
		ui.MissionPause = dialogs[0];
		ui.MissionComp = dialogs[1];
		ui.MissionFail = dialogs[2];
		ui.Objective = dialogs[3];
		ui.Notification = dialogs[4];
		ui.PauseItems = Make("PauseItems", active: false);
		ui.CompleteItems = Make("CompleteItems", active: false);
		ui.FailItems = Make("FailItems", active: false);
		ui.ObjectiveItems = Make("ObjectiveItems", active: false);
		ui.NotificationItems = Make("NotificationItems", active: false);

		// Fifteen levels, each with its own spawn point and time limit; every second one is lost on alarm.
		Gamemanager.Levels[] levels = new Gamemanager.Levels[15];
		// Worked example: i = 0 gives level "1", a spawn at (0, 0, 5) facing (-1.5, 0, 1), 60
		// seconds, no alarm loss and a mark scale of 1. i = 13 gives level "14", a spawn at (130,
		// 0, 5) facing (-0.5, 0, 1), 255 seconds, alarm loss and a mark scale of 2.3.
		for (int i = 0; i < levels.Length; i++) {
			string number = (i + 1).ToString();
			Transform spawn = Make("Spawn" + number).transform;
			spawn.position = new Vector3(10 * i, 0, 5);
			spawn.rotation = Quaternion.LookRotation(new Vector3(i % 4 - 1.5f, 0, 1));
			levels[i] = new Gamemanager.Levels { _levelNumber = number, _timeLimit = 60 + 15 * i, _gameObjective = "Level " + number + ": reach the exit",
				_referencePosition = spawn, _alarmLose = i % 2 == 1, _playerMapMarkScale = Vector3.one * (1 + i / 10f) };
			// Engine.Load clears Resources, so these maps can be loaded only while Gameplay is the
			// loaded scene.
			Resources.Register("Level/" + number, Make("Map" + number, active: false));
		}

		Gamemanager manager = Add<Gamemanager>("GameManager");
		manager._enemyTakeDownButton = Make("TakeDownButton", active: false);
		manager.CameraHold = cameraHold;
		UIButton runButton = Add<UIButton>("RunButton");
		runButton.defaultColor = Color.red;
		UIButton crouchButton = Add<UIButton>("CrouchButton");
		crouchButton.defaultColor = Color.white;
		// The lock-picking mask is layer 8 alone, and the normal mask is every layer except 8.
		Wire(manager, "_punchButton", Make("PunchButton"), "_batButton", Make("BatButton", active: false), "_dialogs", dialogs,
			"_objectiveText", Add<UILabel>("ObjectiveText", dialogs[3]), "_notificationText", Add<UILabel>("NotificationText", dialogs[4]),
			"_nextButton", Make("NextButton"), "_playerMapMark", Make("PlayerMapMark").transform, "_enemiesKillCount", Add<UILabel>("KillCount"),
			"_countDownTimerCount", Add<UILabel>("Timer"), "_loadingScreen", Make("LoadingScreen", active: false),
			"_runningSprite", runButton, "_crouchingSprite", crouchButton, "_prisonLight", prisonLight, "_alertColor", Color.red,
			"_alertIntensityMax", 2f, "_damping", 1f, "_alarmAudioSource", alarm,
			"_lockPickingState", (LayerMask)(1 << 8), "_normalState", (LayerMask)~(1 << 8), "_levels", levels);
	}
}
