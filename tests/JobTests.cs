/*
 * Drives the example through its text commands, one job per test. Each test loads a scene, calls
 * methods, sets fields and steps frames through the SceneTest helpers. It then checks which
 * objects are active, what PlayerPrefs, Time.timeScale and AudioListener.volume hold, and what was
 * printed. Each test starts from the reset in the SceneTest constructor: cleared PlayerPrefs,
 * volume and time scale at 1, Gamemanager._nextLevel false and the Main Menu started again. Within
 * a test, each later assert relies on the commands run before it, because the engine state is
 * static and carries over.
 */
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job of ../shared/JOBS.md, in its order, through the scenes that the example builds.
/// </summary>
public class JobTests : SceneTest {

	[Fact]
	public void MenuItemsFollowTheirScreens() {
		// Each screen change below ends with a step, so every check sees the item groups after a
		// frame has run.
		Run("step");
		Assert.True(On("MenuItems") && On("TopBar"));

		// Level selection keeps TopBar visible, while the Quit and Loading screens hide it and so
		// does the settings screen.
		Run("active Menu false", "active LevelS true", "step");
		Assert.True(!On("MenuItems") && On("LevelSelectionItems") && On("TopBar"));
		Run("active Quit true", "step");
		Assert.True(On("QuitItems") && !On("TopBar"));
		Run("active Quit false", "active Loading true", "step");
		Assert.True(!On("QuitItems") && On("LoadingItems") && !On("TopBar"));
		Run("active Loading false", "active SettingItems true", "step");
		Assert.False(On("TopBar"));
	}

	[Fact]
	public void SoundSettingMutesUnmutesAndSurvivesARestart() {
		Run("call UI ActivateThis SettingPressed");
		Assert.True(On("SettingItems") && On("SoundOff") && !On("SoundOn"));

		Run("call UI ActivateThis SoundOn");
		// The default of 9 makes this check prove that 0 was actually stored under Sound, not that
		// the key is missing. Pressing SoundOn mutes, so SoundOff is the button left showing.
		Assert.True(AudioListener.volume == 0 && PlayerPrefs.GetInt("Sound", 9) == 0 && On("SoundOff") && !On("SoundOn"));
		Run("call UI ActivateThis Soundoff");
		Assert.True(AudioListener.volume == 1 && PlayerPrefs.GetInt("Sound") == 1 && On("SoundOn") && !On("SoundOff"));
		Run("call UI ActivateThis BackSetting");
		Assert.False(On("SettingItems"));

		// A second process of the example gets two commands, and its input is then closed so that
		// it ends. Its whole output must be the single line reporting SoundOn active, which is the
		// unmuted state saved just above.
		Process restart = Process.Start(new ProcessStartInfo("dotnet", "example.dll") { RedirectStandardInput = true, RedirectStandardOutput = true });
		restart.StandardInput.Write("call UI ActivateThis SettingPressed\nactive SoundOn\n");
		restart.StandardInput.Close();
		Assert.Equal("SoundOn active = True", restart.StandardOutput.ReadToEnd().Trim());
	}

	[Fact]
	public void NextInGameplayMovesTheMenuOnToTheNextLevel() {
		// Starts on saved level 4, wins and steps 30 frames so the win is handled, then presses
		// Next. Afterwards Level holds 5 and the objective reads Level 6, so the label shows the
		// saved index plus one.
		Gameplay(4, Manager("OnGameDecision Win"), "step 30", Manager("OnNext"), "step 2");

		// The flag is expected to be back to false once Gameplay has loaded again.
		Assert.False(Gamemanager._nextLevel);
		Assert.Equal(5, PlayerPrefs.GetInt("Level"));
		Assert.Equal("Gameplay", Application.loadedLevelName);
		Assert.Equal("Level 6: reach the exit", Get<UILabel>("ObjectiveText").text);
	}

	[Fact]
	public void DialogItemsFollowTheirDialogs() {
		Gameplay(0);
		Assert.True(On("ObjectiveItems") && !On("PauseItems"));

		// Pause and all four dialogs are switched on in one step, and each item group must follow
		// its own dialog: Win drives CompleteItems and Lose drives FailItems. Turning DialogFrame
		// off then hides every group, so the groups depend on the frame as well.
		Run("active Objective false", "active Pause true", "active Win true", "active Lose true", "active Notification true", "step");
		Assert.True(!On("ObjectiveItems") && On("PauseItems") && On("CompleteItems") && On("FailItems") && On("NotificationItems"));
		Run("active DialogFrame false", "step");
		Assert.False(On("PauseItems") || On("CompleteItems") || On("FailItems") || On("NotificationItems"));
	}

	[Fact]
	public void LevelStartPlacesThePlayerAndShowsTheObjectiveUntilOk() {
		// Saved level 3 puts the player on Spawn4 and shows Map4 and Level 4, so these scene
		// objects count from one while the saved level counts from zero.
		string output = Gameplay(3);

		Transform player = Find("Player").transform, spawn = Find("Spawn4").transform;
		Assert.Equal(spawn.position, player.position);
		Assert.Equal(spawn.rotation, player.rotation);
		Assert.Equal(Vector3.one * 1.3f, Find("PlayerMapMark").transform.localScale);
		Assert.True(Get<Gamemanager>("GameManager")._loseOnAlarm);
		Assert.Equal("104", Get<UILabel>("Timer").text);
		Assert.Contains(Engine.objects, o => o.name == "Map4" && o.activeSelf);
		Assert.Equal("Level 4: reach the exit", Get<UILabel>("ObjectiveText").text);
		Assert.True(On("ObjectiveItems") && On("NextButton"));
		// Time stays frozen at 0 while the objective shows; OK sets it back to 1 and enables the
		// camera follow.
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("Ads: hide custom banner", output);

		Run(ObjectiveOk, "step");
		Assert.Equal(1, Time.timeScale);
		Assert.False(On("Objective"));
		Assert.True(Get<Camera_Follow>("CameraHold").enabled);

		// The method name is used with its spelling as it stands. The notification freezes time,
		// and its OK unfreezes it.
		Run(Manager("displayNotificaitonDialog Caught"));
		Assert.True(Time.timeScale == 0 && On("Notification") && Get<UILabel>("NotificationText").text == "Caught");
		Run(Manager("OnNotificationOK"));
		Assert.True(Time.timeScale == 1 && !Find("Notification").activeInHierarchy);
	}

	[Fact]
	public void CountdownShowsSecondsLeftAndLosesAtZero() {
		// A _timer of 1.05 shows 001 after one step, so the label holds the whole seconds left in
		// three digits. Three more steps reach zero, print Lost and show Lose.
		Gameplay(0, ObjectiveOk, "set GameManager Gamemanager _timer 1.05", "step");
		Assert.Equal("001", Get<UILabel>("Timer").text);

		Assert.Contains("Lost", Run("step 3"));
		Assert.Equal("000", Get<UILabel>("Timer").text);
		Assert.True(On("Lose"));
		// Raising _timer after the loss still leaves 000 after ten steps, so the countdown stops
		// once the level is lost.
		Run("set GameManager Gamemanager _timer 50", "step 10");
		Assert.Equal("000", Get<UILabel>("Timer").text);
	}

	[Fact]
	public void WinUnlocksALevelPaysAndShowsAdsHalfASecondLater() {
		PlayerPrefs.SetInt("Unlock Levels", 3);
		string output = Gameplay(2, ObjectiveOk, Manager("OnGameDecision Win"), "step 24");
		// With 3 levels unlocked, winning saved level 2 raises the count to 4 and pays 250 cash.
		// No ad has shown yet and time still runs.
		Assert.True(PlayerPrefs.GetInt("Unlock Levels") == 4 && PlayerPrefs.GetInt("Cash") == 250 && On("Win"));
		Assert.Contains("Victory", output);
		Assert.DoesNotContain("Ads: show", output);
		Assert.Equal(1, Time.timeScale);

		// Two steps after the first 24, the ads appear in the order native, banner, interstitial
		// and time freezes. The test name ties this delay to half a second.
		output = Run("step 2");
		Assert.Contains("Ads: show native ad\nAds: show banner\nAds: show interstitial (Unity first)", output);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void CameraAlarmLosesALevelLostOnAlarmTwoSecondsLater() {
		// On level 1, setAlarm true turns PrisonLight red and plays the alarm. Over 95 steps the
		// intensity changes but stays within 0 to 2, and Lose shows only after 10 more steps.
		string output = Gameplay(1, ObjectiveOk, Manager("setAlarm true"), "step");
		Light light = Get<Light>("PrisonLight");
		Assert.Equal(Color.red, light.color);
		Assert.Contains("AlarmAudio: Alarm", output);
		float intensity = light.intensity;
		Run("step 95");
		Assert.NotEqual(intensity, light.intensity);
		Assert.InRange(light.intensity, 0, 2);
		Assert.False(On("Lose"));

		Run("step 10");
		Assert.True(On("Lose"));
	}

	[Fact]
	public void PauseMenuResumesRestartsAndGoesToTheMainMenu() {
		string output = Gameplay(0, ObjectiveOk, Manager("OnPause"), "step 30");
		// Pausing disables the camera follow, freezes time and shows ads in the order
		// interstitial, banner, native; resuming hides the native ad and then the banner.
		Assert.True(On("Pause") && !Get<Camera_Follow>("CameraHold").enabled && Time.timeScale == 0);
		Assert.Contains("Ads: show interstitial (Heyzap first)\nAds: show banner\nAds: show native ad", output);

		output = Run(Manager("OnResume"));
		Assert.Contains("Ads: hide native ad\nAds: hide banner", output);
		Assert.True(!On("Pause") && Get<Camera_Follow>("CameraHold").enabled && Time.timeScale == 1);
		// A quick pause and resume must still leave time running 30 steps later.
		Run(Manager("OnPause"), "step 5", Manager("OnResume"), "step 30");
		Assert.Equal(1, Time.timeScale);

		GameObject player = Find("Player");
		// Restart reloads Gameplay, so the object found as Player is a new one and not the one
		// kept above.
		Run(Manager("OnRestart"));
		Assert.True(Application.loadedLevelName == "Gameplay" && Find("Player") != player);
		Run(Manager("OnMainMenu"));
		Assert.Equal("Main Menu", Application.loadedLevelName);
	}

	[Fact]
	public void RateUsOpensTheStoreAndTheKillCountShows() {
		string output = Gameplay(0, Manager("Rateusb"), Manager("setEnemyKillCountText 3"));
		// Only the store URL prefix is checked, not the id that follows it.
		Assert.Contains("Open URL: https://play.google.com/store/apps/details?id=", output);
		Assert.Equal("3", Get<UILabel>("KillCount").text);
	}

	[Fact]
	public void LockPickingStopsTheClockAndSwapsTheCameraLayers() {
		// During lock picking the timer reads 059 after 100 steps and the main camera shows only
		// layer 8. After completion, another 100 steps bring it to 057 and the mask becomes every
		// layer except 8.
		Gameplay(0, ObjectiveOk, Manager("OnPickLocking"), "step 100");
		Assert.Equal("059", Get<UILabel>("Timer").text);
		Assert.Equal(1 << 8, Get<Camera>("Main Camera").cullingMask);

		Run(Manager("OnPickLockingComplete"), "step 100");
		Assert.Equal("057", Get<UILabel>("Timer").text);
		Assert.Equal(~(1 << 8), Get<Camera>("Main Camera").cullingMask);
	}

	[Fact]
	public void PlayerButtonsAttackSwitchWeaponsCrouchAndRun() {
		Gameplay(0, ObjectiveOk, Manager("OnWeapon"));
		Animator animator = Get<Animator>("Player");
		StateManager states = Get<StateManager>("Player");
		// With the fist equipped, the weapon button sets the punch combo and not the bat combo.
		Assert.True(animator.GetBool(AnimatorHashes._punchCombo) && !animator.GetBool(AnimatorHashes._batCombo));

		Run(Manager("OnSwitchWeapon"), Manager("OnWeapon"));
		// OnSwitchWeapon toggles between fist and bat and shows the matching attack button.
		Assert.True(animator.GetBool(AnimatorHashes._batCombo) && states._batEquipped && !states._fistEquipped && On("BatButton") && !On("PunchButton"));
		Run(Manager("OnSwitchWeapon"));
		Assert.True(states._fistEquipped && !states._batEquipped && On("PunchButton") && !On("BatButton"));

		// One press of each sets _crouching and _walk, making the crouch button red and the run
		// button white. A second press clears both and swaps the colors, so a red run button goes
		// with _walk off.
		Run(Manager("OnCrouching"), Manager("OnRunning"));
		Assert.True(states._crouching && states._walk);
		Assert.Equal(Color.red, Get<UIButton>("CrouchButton").defaultColor);
		Assert.Equal(Color.white, Get<UIButton>("RunButton").defaultColor);
		Run(Manager("OnCrouching"), Manager("OnRunning"));
		Assert.False(states._crouching || states._walk);
		Assert.Equal(Color.white, Get<UIButton>("CrouchButton").defaultColor);
		Assert.Equal(Color.red, Get<UIButton>("RunButton").defaultColor);
	}

	[Fact]
	public void TheAnimatorGetsThePlayerStateEachFrame() {
		// A _vertical of 0.3 while aiming gives forward 0.5 and without aiming gives 1, so the
		// parameter is not the raw input. Reloading, set directly on the Animator, is read back
		// into _reloading.
		Gameplay(0, ObjectiveOk, State("_vertical 0.3"), State("_crouching true"),
			State("_aiming true"), "call Player Animator SetBool Reloading true", "step");
		Animator animator = Get<Animator>("Player");
		StateManager states = Get<StateManager>("Player");
		Assert.True(animator.GetBool(AnimatorHashes._crouching) && animator.GetBool(AnimatorHashes._aim) && states._reloading);
		Assert.Equal(0.5f, animator.GetFloat(AnimatorHashes._forward));

		Run(State("_aiming false"), "step");
		Assert.Equal(1, animator.GetFloat(AnimatorHashes._forward));
		// Playing state 3 on layer 3 marks the player as fighting, and Idle on that layer clears
		// it; with _vertical 0, forward drops to 0.
		Run("call Player Animator Play 3 3", "step");
		Assert.True(states._fighting);
		Run("call Player Animator Play Idle 3", State("_vertical 0"), "step");
		Assert.False(states._fighting);
		Assert.Equal(0, animator.GetFloat(AnimatorHashes._forward));
	}

	[Fact]
	public void HoldingFireShootsPooledBulletsAtTheLookHitPoint() {
		// With the gun set up and fire held, one step activates exactly one pooled Bullet at
		// BulletSpawn. It faces +Z toward the look hit point, within 0.01 degrees, and the shot
		// sound, the muzzle particles and the pistol's shoot bool all start.
		string output = Gameplay(0, ObjectiveOk, "call Player PlayerWeaponManager stateSetup Gun",
			State("_lookHitPosition 0.3,1.4,10.5"), State("_shoot true"), "step");
		Transform bullet = Engine.objects.Single(o => o.name == "Bullet" && o.activeSelf).transform;
		Assert.Equal(Find("BulletSpawn").transform.position, bullet.position);
		Assert.True(Vector3.Angle(bullet.forward, new Vector3(0, 0, 1)) < 0.01f);
		Assert.Contains("ShootingAudio: Shoot", output);
		Assert.True(Get<ParticleSystem>("Muzzle").isPlaying && Get<Animator>("Pistol").GetBool(AnimatorHashes._shoot));

		// With fire still held, 4 more steps bring the count to 2 and another 4 bring it to 1.
		Run("step 4");
		Assert.Equal(2, Get<HandleShooting>("Player")._currentBullts);
		Run("step 4");
		Assert.Equal(1, Get<HandleShooting>("Player")._currentBullts);
	}

	[Fact]
	public void AimingWithTheGunTurnsTheAimIkTowardsTheAimPoint() {
		Gameplay(0, ObjectiveOk, "call Player PlayerWeaponManager stateSetup Gun", "step 10");
		IkHandler ik = Get<IkHandler>("Player");
		Animator animator = Get<Animator>("Player");
		Transform holder = Find("WeaponHolder").transform;
		// With the gun set up but no aiming, the look weight stays near 0.
		Assert.True(ik._lookWeight < 0.01f);

		// Aiming at a point ahead raises the weight above 0.9 within 30 steps. The same weight
		// drives the right hand's IK toward RightHandTarget, while WeaponHolder sits at
		// RightShoulder and points within 5 degrees of the aim point.
		Run(State("_aiming true"), State("_lookPosition 0,1.5,10"), "step 30");
		Assert.True(ik._lookWeight > 0.9f);
		Assert.Equal(ik._lookWeight, animator.GetIKPositionWeight(AvatarIKGoal.RightHand));
		Assert.Equal(Find("RightHandTarget").transform.position, animator.GetIKPosition(AvatarIKGoal.RightHand));
		Assert.Equal(Find("RightShoulder").transform.position, holder.position);
		Assert.True(Vector3.Angle(holder.forward, new Vector3(0, 1.5f, 10) - holder.position) < 5);

		// With _aiming still true, an aim point behind the player lets the weight fall back near
		// 0, and so does switching to the fist.
		Run(State("_lookPosition 0,1.5,-10"), "step 100");
		Assert.True(ik._lookWeight < 0.01f);

		Run("call Player PlayerWeaponManager stateSetup Fist", State("_lookPosition 0,1.5,10"), "step 100");
		Assert.True(ik._lookWeight < 0.01f);
	}

	[Fact]
	public void BreakNeckHoldsBothHandsOnTheEnemysHands() {
		// While Break Neck plays, _takingDown is set and the hands' IK goals are LeftHand and
		// RightHand. Their weights are the animator floats LeftHandIKWeight and RightHandIKWeight,
		// here 0.6 and 0.8.
		Gameplay(0, ObjectiveOk, "call Player Animator SetFloat LeftHandIKWeight 0.6", "call Player Animator SetFloat RightHandIKWeight 0.8",
			"call Player Animator Play \"Break Neck\" 0", "step");
		Animator animator = Get<Animator>("Player");
		Assert.True(Get<StateManager>("Player")._takingDown);
		Assert.Equal(Find("LeftHand").transform.position, animator.GetIKPosition(AvatarIKGoal.LeftHand));
		Assert.Equal(Find("RightHand").transform.position, animator.GetIKPosition(AvatarIKGoal.RightHand));
		Assert.Equal(0.6f, animator.GetIKPositionWeight(AvatarIKGoal.LeftHand));
		Assert.Equal(0.8f, animator.GetIKPositionWeight(AvatarIKGoal.RightHand));

		Run("call Player Animator Play Idle 0", "step");
		Assert.False(Get<StateManager>("Player")._takingDown);
	}

	[Fact]
	public void CharacterSoundsPlayOnTheirSources() {
		// Seven calls print six lines, so one of the two PlaySound calls prints nothing. The
		// pattern's [12] accepts Hit1 or Hit2 from playHitClips.
		string[] calls = { "footStepsSoundManager", "PlaySound 1", "PlaySound 0", "playGunSound", "playEffect Aim", "NeckBreak", "playHitClips" };
		string output = Gameplay(0, calls.Select(c => "call Player CharacterAudioManager " + c).ToArray());
		Assert.Matches("FootstepsAudio: Step1\nAnimatorAudio: Punch\nShootingAudio: Shoot\nGeneralAudio: Aim\nGeneralAudio: NeckBreak\nGeneralAudio: Hit[12]\n$", output);
	}
}
