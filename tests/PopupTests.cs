/*
 * Checks the popups shown inside a level built by Level(): pausing, the game-over shield offer and
 * the revive after an ad. Each test steps frames through the host and reads Time.timeScale, the
 * ball's body and the popup objects PopupManager holds in static fields.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PopupTests : GameTest
{
	[Fact]
	public void J12_Pause()
	{
		HostScenes.Level level = Level();
		level.overlay.Pause();
		Host.Frame();
		GameObject pausa = PopupManager.popupPausa;
		Assert.True(pausa.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		// Input held during the pause must not move the ball.
		Host.Press(KeyCode.RightArrow);
		HostScenes.Play(level, 30);
		Assert.Equal(0f, level.body.velocity.x);
		Host.Release(KeyCode.RightArrow);

		// The countdown runs on unscaled time while the game stays paused.
		pausa.GetComponent<PopupPausa>().Resume();
		Assert.False(pausa.activeSelf);
		Host.Frame();
		Text digit = GameObject.Find("321(Clone)").GetComponent<CountDown>().text;
		Assert.Equal("3", digit.text);
		// The countdown goes from 3 to 2 after 60 frames and to 1 after 61 more, with timeScale
		// still 0. Another 61 frames later it is gone and time runs again.
		Host.Frames(60);
		Assert.Equal("2", digit.text);
		Host.Frames(61);
		Assert.Equal("1", digit.text);
		Assert.Equal(0f, Time.timeScale);
		Host.Frames(61);
		Assert.Null(GameObject.Find("321(Clone)"));
		Assert.Equal(1f, Time.timeScale);

		level.overlay.Pause();
		// Leaving for the main menu from the pause must also set timeScale back to 1.
		pausa.GetComponent<PopupPausa>().MainMenu();
		Host.Frame();
		Assert.Equal(Scenes.MAIN_MENU, scene);
		Assert.Equal(1f, Time.timeScale);
	}

	/// <summary>
	/// The offer shows only when there are no shields and at least 250 coins; 249 coins or a single
	/// shield hide it.
	/// </summary>
	[Theory]
	[InlineData(300, 0, true)]
	[InlineData(249, 0, false)]
	[InlineData(300, 1, false)]
	public void J13_GameOver(int coins, int shields, bool offered)
	{
		PlayerData data = Storage();
		HostScenes.Level level = Level();
		data.totalCoins = coins;
		data.totalShields = shields;
		level.controls.PopupGameOver();
		Host.Frame();
		Assert.Equal(0f, Time.timeScale);
		PopupGameOver over = PopupManager.popupGameOver.GetComponent<PopupGameOver>();
		Assert.Equal(offered, over.buttonMoreShields.activeSelf);
		if (!offered) return;

		// The offer turns 300 coins into 50 and 0 shields into 5 and saves the result. Restart
		// then spends one shield, 5 → 4, and resumes time.
		over.GetMoreShields();
		Assert.Equal(new[] { 50, 5 }, new[] { data.totalCoins, data.totalShields });
		Assert.False(over.buttonMoreShields.activeSelf);
		Assert.Contains("\"totalShields\":5", System.IO.File.ReadAllText(System.IO.Path.Combine(folder, StorageControl.jsonName)));
		over.Restart();
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(4, data.totalShields);
		Assert.False(PopupManager.popupGameOver.activeSelf);
	}

	[Fact]
	public void J14_Revive()
	{
		HostScenes.Level level = Level();
		level.controls.isShield1 = false;
		level.controls.hurt();
		HostScenes.Play(level, 70);
		PopupRevive revive = PopupManager.popupRevive.GetComponent<PopupRevive>();
		// Resume shows the rewarded revive ad. The level stays paused through the next 100 frames
		// and runs again by 200, with gravity and full opacity back.
		Assert.Contains("Ads: shown " + AdsManager.REWARDED_REVIVE, Logged(revive.Resume));
		Assert.False(revive.gameObject.activeSelf);
		Host.Frames(100);
		Assert.Equal(0f, Time.timeScale);
		Host.Frames(100);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(2f, level.body.gravityScale);
		Assert.Equal(1f, level.ball.GetComponent<SpriteRenderer>().color.a);

		// Invulnerable for 5 s after the revive, then the next hit ends the run.
		HostScenes.Play(level, 180);
		// Spikes met after 180 frames leave gravity at 2. After 130 more frames they drop it to 0,
		// and game over follows.
		HostScenes.Pass(level, level.spikes);
		Assert.Equal(2f, level.body.gravityScale);
		HostScenes.Play(level, 130);
		HostScenes.Pass(level, level.spikes);
		Assert.Equal(0f, level.body.gravityScale);
		HostScenes.Play(level, 70);
		Assert.True(PopupManager.popupGameOver.activeSelf);
	}
}
