/*
 * Drives the achievement, costume, gym and bank screens on saved profiles and checks coins, notes,
 * unlocks and PlayerPrefs after each purchase or refusal. The click coordinates depend on where
 * the screens draw their rows and buttons, so those positions and these cases change together.
 */
using UnityEngine;
using Xunit;

public class ShopTest
{
	[Fact]
	public void AchievementsExpandOnATapAndPayACompletedOneOnce()
	{
		if (Session.isolate()) return;
		// The saved state 1 shows a reward button; after the claim the key reads 2, so 1 means
		// completed but unclaimed.
		Session.start(Session.savedProfile("KEY_ACHIEVEMENT0", 1, "KEY_ACHIEVEMENT_PARA0", 1));
		Game game = Session.game;
		Session.play("click btnAchievement");
		Assert.Contains(Session.label(LocalizationManager.ACHIEVEMENT_TEXT[0]), Session.screen());
		Assert.Contains("button btnReward ", Session.screen());

		// The same tap expands a row and collapses it again, which removes its progress label.
		Session.play("click 319 329");
		Assert.Contains(Session.label(LocalizationManager.ACHIEVEMENT_DESC_TEXT[1]), Session.screen());
		Assert.Contains(Session.label("0/5"), Session.screen());
		Session.play("click 319 329");
		Assert.DoesNotContain(Session.label("0/5"), Session.screen());

		Session.play("click btnReward");
		Assert.Equal(100, game.myUser.myCoin);
		Assert.Equal(2, PlayerPrefs.GetInt("KEY_ACHIEVEMENT0"));
		Assert.DoesNotContain("button btnReward ", Session.screen());
		Assert.Contains("texture imageTick ", Session.screen());
		// Claiming again through User directly pays nothing, so coins stay at 100.
		game.myUser.claimAchievementReward(1);
		Assert.Equal(100, game.myUser.myCoin);
	}

	[Fact]
	public void CostumesAreBoughtWithCoinsOrRefusedAndAnOwnedOneIsEquipped()
	{
		if (Session.isolate()) return;
		Session.start(Session.savedProfile("KEY_COIN", 15000));
		Game game = Session.game;
		Session.play("click btnCostume", "click 319 366", "click 216 617");
		Assert.Equal(1, game.myUser.myUnlockedCostumes[1]);
		// 15000 coins less the costume's price leave 5000, and the unlock is saved at once.
		Assert.Equal(5000, game.myUser.myCoin);
		Assert.Equal(1, PlayerPrefs.GetInt("KEY_UNLOCKED_COSTUMES1"));

		Session.play("click 320 657");
		Assert.Equal(1, game.myUser.myUseCostumes);
		Assert.Equal("MainChar0_1(Clone)", game.myMainChar.name);
		// Equipping swaps both the running and the intro character for the costume's prefab
		// clones.
		Assert.Equal("IntroChar0_1(Clone)", game.myIntroChar.name);

		Session.play("click 319 476", "click 216 617");
		Assert.Equal(0, game.myUser.myUnlockedCostumes[2]);
		// With 5000 coins the next costume is refused with the coins dialog, and the click at 425
		// 617 is refused with the notes dialog.
		Assert.Contains(Session.label(LocalizationManager.NOT_ENOUGH_COINS_EN), Session.screen());
		Session.play("click BtnClose", "click 425 617");
		Assert.Contains(Session.label(LocalizationManager.NOT_ENOUGH_NOTES_EN), Session.screen());
		Session.play("click btnBank");
		// btnBank, clicked from the refusal dialog, moves the menu state to the bank.
		Assert.Equal(Game.MENU_STATE_BANK_MENU, game.myMenuState);
	}

	[Fact]
	public void GymUpgradesAndMovesAreLearntForCoinsOrNotesOrRefused()
	{
		if (Session.isolate()) return;
		Session.start(Session.savedProfile("KEY_COIN", 5000, "KEY_GAME_NOTE", 1));
		Game game = Session.game;
		Session.play("click btnUpgradeBooking", "click 319 256", "click 216 387");
		Assert.Equal(1, game.myUser.myHealthLevel);
		Assert.Equal(4000, game.myUser.myCoin);
		// Level 1 gives max health 120; UserRulesTest has level 2 giving 140, so each level adds
		// 20.
		Assert.Equal(120, game.myUser.getMaxHealth());

		Session.play("click 319 406", "click 425 387");
		Assert.Equal(1, game.myUser.myEnduranceLevel);
		// The single saved note buys one endurance level, and the same purchase again is refused.
		Assert.Equal(0, game.myUser.myGameNote);
		Session.play("click 319 406", "click 425 387");
		Assert.Equal(1, game.myUser.myEnduranceLevel);
		Assert.Contains(Session.label(LocalizationManager.NOT_ENOUGH_NOTES_EN), Session.screen());
		Session.play("click BtnClose", "click BtnClose");

		// Scrolls the list to its end, where the moves are.
		Session.play("hold 320 700", "hold 320 200", "wait 0.3", "release", "wait 1", "click 319 460", "click 216 387");
		// The move costs all 4000 coins left; unlocked-anim index 6 enables the cartwheel
		// somersault and is saved under KEY_ANIM6.
		Assert.Equal(1, game.myUser.myUnlockedAnim[6]);
		Assert.Equal(0, game.myUser.myCoin);
		Assert.True(game.myUser.canUseAnim(MainChar.ANIM_CARTWHEEL_SOMERSAULT));
		Assert.Equal(1, PlayerPrefs.GetInt("KEY_ANIM6"));
		Session.play("click 319 580", "click 216 387");
		// With no coins left the next move is refused.
		Assert.Equal(0, game.myUser.myUnlockedAnim[7]);
		Assert.Contains(Session.label(LocalizationManager.NOT_ENOUGH_COINS_EN), Session.screen());
	}

	[Fact]
	public void TheBankStartsBillingWhichAnswersUnpaidAndOnlyAPaidPurchaseAddsNotes()
	{
		if (Session.isolate()) return;
		Session.start();
		Game game = Session.game;
		// The wait gives billing time to answer; the unpaid answer must leave notes at zero and
		// hide the progress dialog.
		Session.play("click btnBank", "click BtnBuy", "wait 0.5");
		Assert.Equal(InGamePurchase.myProductList[4], game.myInGamePurchase.myProductID);
		Assert.Contains("billing: purchase " + InGamePurchase.myProductList[4] + " not paid", Session.OUT.ToString());
		Assert.Contains("progress dialog hidden", Session.OUT.ToString());
		Assert.Equal(0, game.myUser.myGameNote);

		// Only a success callback adds notes: product list entry 1 gives 50, also stored in
		// PlayerPrefs.
		GameObject.Find("IABAndroidManager").GetComponent<IABAndroidManager>().purchaseSucceeded(InGamePurchase.myProductList[1]);
		Assert.Equal(50, game.myUser.myGameNote);
		Assert.Equal(50, PlayerPrefs.GetInt("KEY_GAME_NOTE"));
	}
}
