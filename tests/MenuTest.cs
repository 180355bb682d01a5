/*
 * Drives the title menu with typed clicks and checks the menu state, drawn screen, PlayerPrefs and
 * game fields after each step. Every test first calls Session.isolate, which reruns it in a fresh
 * load context and returns true to the outer call, so only the rerun continues. The cases cover
 * the title's screen buttons, the settings panel, the tutorial's paging and the pause menu during
 * a run.
 */
using UnityEngine;
using Xunit;

public class MenuTest
{
	[Fact]
	public void TitleButtonsOpenTheirScreensAndTheSettingsSlideOut()
	{
		if (Session.isolate()) return;
		Session.start();
		Game game = Session.game;
		// Each row pairs a title button with the label its screen must show; BtnHome must restore
		// the room start menu state before the next row.
		string[,] screens = { { "btnAchievement", "Achievements" }, { "btnCostume", "Costumes" }, { "btnUpgradeBooking", "Gym Booking" }, { "btnBank", "VELMEZO Bank" } };
		for (int i = 0; i < screens.GetLength(0); i++)
		{
			Session.play("click " + screens[i, 0]);
			Assert.Contains(Session.label(screens[i, 1]), Session.screen());
			Session.play("click BtnHome");
			Assert.Equal(Game.MENU_STATE_ROOM_START_MENU, game.myMenuState);
		}

		// The wait comes before the panel's buttons are clicked; the more-apps link is checked
		// only through the player's output log.
		Session.play("click btnSetting", "wait 1", "click btnMoreApps");
		Assert.Contains("web view: http://apps.example/app/apps.php", Session.OUT.ToString());
		AudioListener listener = GameObject.Find("Main Camera").GetComponent<AudioListener>();
		Session.play("click btnSoundOnMainMenu");
		// A saved sound value of 2 goes with a disabled AudioListener on the main camera, and 1
		// goes with an enabled one.
		Assert.Equal(2, PlayerPrefs.GetInt("KEY_SOUND"));
		Assert.False(listener.enabled);
		Session.play("click btnSoundOffMainMenu");
		Assert.Equal(1, PlayerPrefs.GetInt("KEY_SOUND"));
		Assert.True(listener.enabled);
		Session.play("click btnTutorialMainMenu");
		Assert.True(game.myUIInterface.myUITutorial.enabled);
		// While the tutorial shows, the start button is not on the drawn screen.
		Assert.DoesNotContain("button btnStart ", Session.screen());

		Session.play("click BtnClose", "click btnStart");
		Assert.Equal(Game.STATE_PLAY, game.myGameState);
		Assert.Equal(1, game.myDay);
	}

	[Fact]
	public void TutorialPagesThroughNinePagesAndNextOnTheLastCloses()
	{
		if (Session.isolate()) return;
		Session.start();
		Session.play("click btnSetting", "wait 1", "click btnTutorialMainMenu");
		Assert.Contains(Session.label(LocalizationManager.TUTORIAL_TEXT[0]), Session.screen());
		Assert.DoesNotContain("btnBack", Session.screen());
		// Next, Next, Back leaves the tutorial on its second page, TUTORIAL_TEXT[1].
		Session.play("click btnNext", "click btnNext", "click btnBack");
		Assert.Contains(Session.label(LocalizationManager.TUTORIAL_TEXT[1]), Session.screen());
		// Seven more Next clicks take page 2 to page 9, the last one, shown by TUTORIAL_TEXT[8];
		// one more Next closes the tutorial instead of paging.
		for (int page = 3; page <= 9; page++)
		{
			Session.play("click btnNext");
		}
		Assert.Contains(Session.label(LocalizationManager.TUTORIAL_TEXT[8]), Session.screen());
		Session.play("click btnNext");
		Assert.False(Session.game.myUIInterface.myUITutorial.enabled);
		Assert.Contains("button btnStart ", Session.screen());

		// Close must disable the tutorial just as the last Next does.
		Session.play("click btnTutorialMainMenu", "click BtnClose");
		Assert.False(Session.game.myUIInterface.myUITutorial.enabled);
	}

	[Fact]
	public void PauseStopsTheRunAndItsMenuResumesTogglesSoundAndGoesHome()
	{
		if (Session.isolate()) return;
		Session.start();
		Game game = Session.game;
		Session.play("click btnStart", "click BtnClose", "wait 4", "click btnPause");
		Assert.True(game.myPauseFlag);
		// Distance is read while paused; it must stay the same over two seconds and grow after
		// resume.
		int distance = game.myMainChar.getTotalDistanceMoved();
		Session.play("wait 2");
		Assert.Equal(distance, game.myMainChar.getTotalDistanceMoved());
		// In the pause menu the sound buttons set the User's field: 2 after btnSoundOn, 1 after
		// btnSoundOff.
		Session.play("click btnSoundOn");
		Assert.Equal(2, game.myUser.mySound);
		Session.play("click btnSoundOff", "click btnTutorial");
		Assert.Equal(1, game.myUser.mySound);
		Assert.True(game.myUIInterface.myUITutorial.enabled);
		Session.play("click BtnClose", "click btnResume", "wait 1");
		Assert.False(game.myPauseFlag);
		Assert.True(game.myMainChar.getTotalDistanceMoved() > distance);

		// Suspending the app during the run pauses it; coming back leaves it paused.
		Session.play("suspend", "resume", "wait 1");
		Assert.True(game.myPauseFlag);
		// Going home from pause ends the run: room state, day back to 0 and the start button
		// shown.
		Session.play("click BtnHome", "wait 1");
		Assert.Equal(Game.STATE_IN_ROOM, game.myGameState);
		Assert.Equal(0, game.myDay);
		Assert.Contains("button btnStart ", Session.screen());
	}
}
