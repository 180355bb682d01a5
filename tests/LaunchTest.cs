/*
 * Starts the game on a new data folder and checks where it lands: scene 1, the room start menu, a
 * User and main character, title music, the start button and a saved PlayerPrefs string. A run
 * into the pause menu and back home must then reuse the same Game object and log no engine errors.
 */
using UnityEngine;
using Xunit;

public class LaunchTest
{
	[Fact]
	public void LaunchBuildsTheLastingObjectsOnceAndOpensTheTitleMenu()
	{
		if (Session.isolate()) return;
		Session.start();

		Game game = Session.game;
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(Game.STATE_IN_ROOM, game.myGameState);
		Assert.Equal(Game.MENU_STATE_ROOM_START_MENU, game.myMenuState);
		Assert.NotNull(game.myUser);
		Assert.NotNull(game.myMainChar);
		Assert.True(game.mySoundManager.myMusicSource.isPlaying);
		Assert.Equal("myTitleMusic", game.mySoundManager.myMusicSource.clip.name);
		Assert.Contains("button btnStart ", Session.screen());
		Assert.Equal("100042", PlayerPrefs.GetString("KEY_SPALS_ID"));

		// Going home loads scene 1 again on the same lasting Game.
		Session.play("click btnStart", "click BtnClose", "wait 4", "click btnPause", "click BtnHome", "wait 1");
		Assert.Same(game, Session.game);
		Assert.Equal(Game.STATE_IN_ROOM, game.myGameState);
		Assert.Equal(Game.MENU_STATE_ROOM_START_MENU, game.myMenuState);
		Assert.Empty(Engine.ERRORS);
	}
}
