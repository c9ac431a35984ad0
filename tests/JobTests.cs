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
}
