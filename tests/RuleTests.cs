/*
 * Checks the edge cases behind the jobs, using the same command helpers and the same fresh start
 * for each case. The cases are the Next button's cutoff at level 14, an out-of-range saved level,
 * and a win on an earlier level. They also cover the first-decision rule, which alarms lose, what
 * Remove Adds skips, and pausing while the objective shows. The rest are player rules for the
 * empty gun, footsteps, the forward speed and attacking.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules and branches that the jobs rest on, through the scenes that the example builds.
/// </summary>
public class RuleTests : SceneTest {

	// Level start and decisions

	[Theory]
	[InlineData(13, true)]
	[InlineData(14, false)]
	public void NextButtonIsHiddenFromLevel14On(int level, bool shown) {
		// Levels 13 and 14 straddle the cutoff: 13 still shows Next and 14 hides it.
		Gameplay(level);
		Assert.Equal(shown, On("NextButton"));
	}

	[Fact]
	public void ASavedLevelBeyondTheLevelsThrows() {
		// Saved level 15 is past the last level, and the array index error is expected in the
		// printed output.
		Assert.Contains("Index was outside the bounds of the array.", Gameplay(15));
	}

	[Fact]
	public void ReplayingAnEarlierLevelUnlocksNothing() {
		// With 5 already unlocked, winning level 1 leaves the count at 5 but still pays 250.
		PlayerPrefs.SetInt("Unlock Levels", 5);
		Gameplay(1, Manager("OnGameDecision Win"));
		Assert.Equal(5, PlayerPrefs.GetInt("Unlock Levels"));
		Assert.Equal(250, PlayerPrefs.GetInt("Cash"));
	}

	[Fact]
	public void OnlyTheFirstDecisionCounts() {
		// A Lose followed by a Win keeps only the Lose: no cash, no Victory line, and the losing
		// ads run native, interstitial, banner before time freezes.
		string output = Gameplay(0, ObjectiveOk, Manager("OnGameDecision Lose"), Manager("OnGameDecision Win"), "step 30");
		Assert.True(On("Lose") && !On("Win") && PlayerPrefs.GetInt("Cash") == 0);
		Assert.DoesNotContain("Victory", output);
		Assert.Contains("Ads: show native ad\nAds: show interstitial (Heyzap first)\nAds: show banner", output);
		Assert.Equal(0, Time.timeScale);
	}

	[Theory]
	[InlineData(0, "true")]
	[InlineData(1, "false")]
	[InlineData(1, "")]
	public void OnlyACameraAlarmOnALevelLostOnAlarmLoses(int level, string cameraAlarm) {
		// Level 0 does not lose even with the camera alarm on, and level 1 does not lose on false
		// or an empty argument; none of these shows Lose within 200 steps.
		Gameplay(level, ObjectiveOk, Manager("setAlarm " + cameraAlarm), "step 200");
		Assert.False(On("Lose"));
	}

	// Ads and pause

	[Fact]
	public void RemoveAddsShowsNoAdsButTimeStillFreezes() {
		// With Remove Adds at 1, no Ads line is printed, yet pausing and winning still freeze
		// time.
		PlayerPrefs.SetInt("Remove Adds", 1);
		string output = Gameplay(0, ObjectiveOk, Manager("OnPause"), "step 30");
		Assert.Equal(0, Time.timeScale);
		output += Run(Manager("OnResume"), Manager("OnGameDecision Win"), "step 30");
		Assert.Equal(0, Time.timeScale);
		Assert.DoesNotContain("Ads:", output);
	}

	[Fact]
	public void PauseIsIgnoredWhileTheObjectiveShows() {
		// Without ObjectiveOk the objective is still open, and OnPause then shows neither Pause
		// nor its items.
		Gameplay(0, Manager("OnPause"), "step");
		Assert.False(On("Pause"));
		Assert.False(On("PauseItems"));
	}

	// Player

	[Fact]
	public void AnEmptyGunClicksOnceReloadsOnTheNextPullAndLettingGoFiresAtOnce() {
		// With the gun empty, 8 steps of held fire click once and then reload to 3 bullets with
		// the reload bool set. Ads lines are stripped because the scene start prints one.
		string output = Gameplay(0, ObjectiveOk, "call Player PlayerWeaponManager stateSetup Gun", "set Player HandleShooting _currentBullts 0",
			State("_shoot true"), "step 8");
		Assert.Equal("GeneralAudio: Empty_Gun\nGeneralAudio: ReloadGun\n", Regex.Replace(output, "Ads.*\n", ""));
		Assert.Equal(3, Get<HandleShooting>("Player")._currentBullts);
		Assert.True(Get<Animator>("Player").GetBool(AnimatorHashes._reload));

		// Releasing fire and pulling again shoots within that one step.
		output = Run(State("_shoot false"), "step", State("_shoot true"), "step");
		Assert.Equal("ShootingAudio: Shoot\n", output);
	}

	[Fact]
	public void FootstepsSoundAtTheCrouchWalkAndRunThresholdsAndCycleTheClips() {
		string step = "call Player CharacterAudioManager footStepsSoundManager";
		// Footstep calls print nothing while crouched. Once uncrouched, each call prints the next
		// of three clips whether _walk is on or off, wrapping from Step3 back to Step1.
		Gameplay(0, State("_crouching true"));
		Assert.Equal("", Run(step, step));
		string output = Run(step, State("_crouching false"),
			State("_walk true"), step, step, State("_walk false"), step, step);
		Assert.Equal("FootstepsAudio: Step1\nFootstepsAudio: Step2\nFootstepsAudio: Step3\nFootstepsAudio: Step1\n", output);
	}

	[Fact]
	public void ForwardSpeedHoldsWhileFightingAndStrafesWhenThePlayerCantRun() {
		// Playing state 1 on layer 3 and dropping _vertical to 0 keeps forward at 1. With _canRun
		// false, the inputs pass straight through as forward 0.7 and sideways -0.4.
		Gameplay(0, ObjectiveOk, State("_vertical 1"), "step", "call Player Animator Play 1 3", State("_vertical 0"), "step");
		Animator animator = Get<Animator>("Player");
		Assert.Equal(1, animator.GetFloat(AnimatorHashes._forward));

		Run(State("_canRun false"), State("_horizontal -0.4"), State("_vertical 0.7"), "step");
		Assert.Equal(0.7f, animator.GetFloat(AnimatorHashes._forward));
		Assert.Equal(-0.4f, animator.GetFloat(AnimatorHashes._sideways));
	}

	[Fact]
	public void NoAttackWhileCrouchingOrTakingDown() {
		// OnWeapon is pressed once while crouched and once while taking down, and neither press
		// sets the punch combo.
		Gameplay(0, ObjectiveOk, Manager("OnCrouching"), Manager("OnWeapon"), Manager("OnCrouching"),
			State("_takingDown true"), Manager("OnWeapon"));
		Assert.False(Get<Animator>("Player").GetBool(AnimatorHashes._punchCombo));
	}
}
