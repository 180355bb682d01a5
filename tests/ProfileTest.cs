/*
 * Checks what a profile keeps across a restart and how the system language picks texts. The
 * restart case plays on a saved profile, then runFresh calls AfterTheRestart in a new load
 * context, which starts the game again on the data folder named by the environment variable the
 * first start set. The language case starts with a Japanese LANG and checks the Japanese label
 * arrays.
 */
using System;
using UnityEngine;
using Xunit;

public class ProfileTest
{
	[Fact]
	public void CoinsLevelsAchievementsSoundAndTipSurviveARestart()
	{
		if (Session.isolate()) return;
		Session.start(Session.savedProfile("KEY_COIN", 3000));
		Game game = Session.game;
		Session.play("click btnUpgradeBooking", "click 319 256", "click 216 387", "click BtnHome");
		Session.play("click btnSetting", "wait 1", "click btnSoundOnMainMenu");
		Assert.Equal(2, game.myUser.mySound);
		Session.runFresh(typeof(ProfileTest), nameof(AfterTheRestart));
	}

	public void AfterTheRestart()
	{
		Session.start(Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH"));
		User user = Session.game.myUser;
		// The saved 3000 coins less the 1000 spent in the gym leave 2000; that purchase also sets
		// health level 1 and achievement index 11.
		Assert.Equal(2000, user.myCoin);
		Assert.Equal(1, user.myHealthLevel);
		Assert.Equal(1, user.myAchievement[11]);
		Assert.Equal(2, user.mySound);
		Assert.True(user.myTipNo > 0);
		Assert.False(user.myNeedShowTip);
		Assert.False(GameObject.Find("Main Camera").GetComponent<AudioListener>().enabled);
	}

	[Fact]
	public void AJapaneseSystemLanguageGivesJapaneseTipsAchievementsTutorialAndDialogs()
	{
		if (Session.isolate()) return;
		Session.start(lang: "ja_JP.UTF-8");
		Assert.Contains("Lang: ja", Session.OUT.ToString());
		Session.play("click btnAchievement");
		Assert.Contains(Session.label(LocalizationManager.ACHIEVEMENT_TEXT_JP[0]), Session.screen());
		Session.play("click BtnHome", "click btnCostume", "click 319 366", "click 425 617");
		Assert.Contains(Session.label(LocalizationManager.NOT_ENOUGH_NOTES_JP), Session.screen());
		Session.play("click BtnClose", "click BtnClose", "click BtnHome", "click btnSetting", "wait 1", "click btnTutorialMainMenu");
		Assert.Contains(Session.label(LocalizationManager.TUTORIAL_TEXT_JP[0]), Session.screen());
		Session.play("click BtnClose", "click btnStart");
		// The tip number is 1-based, hence the minus one when indexing TIP_TEXT_JP.
		Assert.Contains(Session.label(LocalizationManager.TIP_TEXT_JP[Session.game.myUser.myTipNo - 1]), Session.screen());
	}
}
