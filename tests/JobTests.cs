using UnityEngine;
using Xunit;

/// <summary>
/// One test a job of ../shared/JOBS.md, through the scenes that the example builds.
/// </summary>
public class JobTests : SceneTest {

	[Fact]
	public void LevelStartPlacesThePlayerAndShowsTheObjectiveUntilOk() {
		string output = Gameplay(3);

		Transform player = Find("Player").transform, spawn = Find("Spawn4").transform;
		Assert.Equal(spawn.position, player.position);
		Assert.Equal(spawn.rotation, player.rotation);
		Assert.Equal(Vector3.one * 1.3f, Find("PlayerMapMark").transform.localScale);
		Assert.True(Get<Gamemanager>("GameManager")._loseOnAlarm);
		Assert.Equal("104", Get<UILabel>("Timer").text);
		Assert.Contains(Engine.objects, o => o.name == "Map4" && o.activeSelf);
		Assert.Equal("Level 4: reach the exit", Get<UILabel>("ObjectiveText").text);
		Assert.True(Find("ObjectiveItems").activeSelf);
		Assert.True(Find("NextButton").activeSelf);
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("Ads: hide custom banner", output);

		Run("call GameManager Gamemanager OnObjectiveOK", "step");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Find("Objective").activeSelf);
		Assert.True(Get<Camera_Follow>("CameraHold").enabled);
	}

	[Fact]
	public void NextInGameplayMovesTheMenuOnToTheNextLevel() {
		Gameplay(4, "call GameManager Gamemanager OnGameDecision Win", "step 30", "call GameManager Gamemanager OnNext", "step 2");

		Assert.False(Gamemanager._nextLevel);
		Assert.Equal(5, PlayerPrefs.GetInt("Level"));
		Assert.Equal("Gameplay", Application.loadedLevelName);
		Assert.Equal("Level 6: reach the exit", Get<UILabel>("ObjectiveText").text);
	}

	[Fact]
	public void AimingWithTheGunTurnsTheAimIkTowardsTheAimPoint() {
		Gameplay(0, "call GameManager Gamemanager OnObjectiveOK", "call Player PlayerWeaponManager stateSetup Gun", "step 10");
		IkHandler ik = Get<IkHandler>("Player");
		Animator animator = Get<Animator>("Player");
		Transform holder = Find("WeaponHolder").transform;
		Assert.True(ik._lookWeight < 0.01f);

		Run("set Player StateManager _aiming true", "set Player StateManager _lookPosition 0,1.5,10", "step 30");
		Assert.True(ik._lookWeight > 0.9f);
		Assert.Equal(ik._lookWeight, animator.GetIKPositionWeight(AvatarIKGoal.RightHand));
		Assert.Equal(Find("RightHandTarget").transform.position, animator.GetIKPosition(AvatarIKGoal.RightHand));
		Assert.Equal(Find("RightShoulder").transform.position, holder.position);
		Assert.True(Vector3.Angle(holder.forward, new Vector3(0, 1.5f, 10) - holder.position) < 5);

		Run("set Player StateManager _lookPosition 0,1.5,-10", "step 100");
		Assert.True(ik._lookWeight < 0.01f);

		Run("call Player PlayerWeaponManager stateSetup Fist", "set Player StateManager _lookPosition 0,1.5,10", "step 100");
		Assert.True(ik._lookWeight < 0.01f);
	}
}
