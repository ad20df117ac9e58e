/*
 * Each test starts from Fresh(), opens a start scene through Load, Click and console commands,
 * then checks which scene is active, either right away or after a stretch of game time.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;
using static TestKit;

/// <summary>
/// The start's first scenes: register and login lead to MENU; LOAD_GAME picks the stage by mode.
/// </summary>
public class LoginTests
{
	[Fact]
	public void RegisterLeadsToTheMenu()
	{
		Fresh();
		Load("LOGIN");
		Assert.True(Commands.Run("set userId pilot"));
		Assert.True(Commands.Run("set password1 secret"));
		Assert.True(Commands.Run("set password2 secret"));
		Click("registerUser");
		Assert.Equal("MENU", Engine.ActiveSceneName);
	}

	[Fact]
	public void LoginLeadsToTheMenu()
	{
		Fresh();
		Load("LOGIN");
		Click("confirmLogin");
		Assert.Equal("MENU", Engine.ActiveSceneName);
	}

	[Theory]
	[InlineData(0, "STAGE_NORMAL")]
	[InlineData(1, "STAGE_VS_BOSS")]
	public void LoadGamePicksTheStageByMode(int mode, string stage)
	{
		Fresh();
		ObscuredPrefs.SetInt(Header.GAME_MODE, mode);
		Load("LOAD_GAME");
		// With the next assert, this pins the switch to the stage between 1.4 and 1.6 seconds of
		// game time.
		Engine.RunGameSeconds(1.4f);
		Assert.Equal("LOAD_GAME", Engine.ActiveSceneName);
		Engine.RunGameSeconds(0.2f);
		Assert.Equal(stage, Engine.ActiveSceneName);
	}
}
