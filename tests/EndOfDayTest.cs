/*
 * Tests the end of a day: losing it, paying notes to continue, retrying, going home, clearing the
 * day for its bonus and a harder next day, and the day reported to the leaderboard.
 */
using UnityEngine;
using Xunit;

public class EndOfDayTest
{
	/// <summary>
	/// Starts a day and runs into the next obstacle with 1 HP left.
	/// </summary>
	static void loseTheDay(Game game)
	{
		Session.play("wait 3.6");
		game.myHP = 1;
		// Runs the player in 0.05 s steps, at most 600 of them (30 s), until the state is game
		// over. A further 0.1 s is then played before the menus are read.
		for (int i = 0; i < 600 && game.myGameState != Game.STATE_GAMEOVER; i++)
		{
			Session.PLAYER.run(0.05f);
		}
		Session.play("wait 0.1");
	}

	[Fact]
	public void GameOverShowsTheDayThenContinuesForRisingNotesRetriesAndGoesHome()
	{
		if (Session.isolate()) return;
		Session.start(Session.savedProfile("KEY_GAME_NOTE", 1));
		Game game = Session.game;
		Session.play("click btnStart", "click BtnClose");
		loseTheDay(game);
		Assert.Equal(Game.MENU_STATE_GAMEOVER_MENU, game.myMenuState);
		string screen = Session.screen();
		Assert.Contains(Session.label(LocalizationManager.COIN_COLLECTED_EN), screen);
		Assert.Contains(Session.label(game.myCoinsCollectedToday.ToString()), screen);
		Assert.Contains(Session.label(LocalizationManager.CONTINUE_FOR_EN), screen);

		// With one saved note, the click at 319, 601 continues the day. The note is spent and the
		// continue price in myContinueNotes rises to 2, so the next loss can't be paid.
		Session.play("click 319 601");
		Assert.Equal(Game.STATE_PLAY, game.myGameState);
		Assert.Equal(0, game.myUser.myGameNote);
		Assert.Equal(2, game.myContinueNotes);
		loseTheDay(game);
		Session.play("click 319 601");
		Assert.Equal(Game.STATE_GAMEOVER, game.myGameState);
		Assert.Contains(Session.label(LocalizationManager.NOT_ENOUGH_NOTES_EN), Session.screen());
		// From the not-enough-notes screen the bank opens, and going home from the bank returns to
		// the game-over menu rather than the room.
		Session.play("click btnBank");
		Assert.Equal(Game.MENU_STATE_BANK_MENU, game.myMenuState);
		Session.play("click BtnHome");
		Assert.Equal(Game.MENU_STATE_GAMEOVER_MENU, game.myMenuState);

		Session.play("click btnRetry");
		Assert.Equal(1, game.myDay);
		Assert.Equal(GlobalRes.CONTINUE_NOTE, game.myContinueNotes);
		loseTheDay(game);
		Session.play("click BtnHome", "wait 1");
		Assert.Equal(Game.STATE_IN_ROOM, game.myGameState);
		Assert.Contains("button btnStart ", Session.screen());
	}

	[Fact]
	public void DayClearPaysTheDayBonusAndNextStartsALongerFasterDay()
	{
		if (Session.isolate()) return;
		Game game = Session.playing();
		Runner.playDay(true, true);
		Assert.Equal(Game.STATE_DAY_CLEAR, game.myGameState);
		string screen = Session.screen();
		Assert.Contains("texture imageSuccess ", screen);
		Assert.Contains(Session.label(LocalizationManager.END_DAY_BONUS_EN), screen);
		Assert.Contains(Session.label("100"), screen);
		Assert.Contains(Session.label(LocalizationManager.ACHIEVEMENT_TEXT[0]), screen);
		Assert.True(game.myUser.myNewAchievement[0]);

		// A new profile has no coins: what is saved is today's coins and the day bonus.
		Assert.Equal(game.myCoinsCollectedToday + 100, PlayerPrefs.GetInt("KEY_COIN"));
		Session.play("click btnNext", "wait 1");
		Assert.Equal(2, game.myDay);
		Assert.Equal(Game.STATE_PLAY, game.myGameState);
		Assert.Equal(GlobalRes.FORWARD_SPEED + GlobalRes.FORWARD_SPEED_DAY_CONSTANT, game.myMoveSpeed);
		Assert.Equal(GlobalRes.LEVEL_ONE_DAY_WORLD_PART_COUNT + 1, game.myOneDayWorldPartCount);
	}

	[Fact]
	public void GameOverReportsTheDayReachedToTheLeaderboard()
	{
		if (Session.isolate()) return;
		Session.start();
		Game game = Session.game;
		Session.play("click btnStart", "click BtnClose");
		// No max-day score exists before the first loss; losing on day 1 reports 1.
		Assert.False(GameCenterBinding.SCORES.ContainsKey(GlobalRes.GAME_CENTER_MAX_DAY));
		loseTheDay(game);
		Assert.Equal(1, GameCenterBinding.SCORES[GlobalRes.GAME_CENTER_MAX_DAY]);
	}
}
