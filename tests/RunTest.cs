/*
 * Plays days of the run through the player and the Runner helper, then checks game fields, the
 * drawn screen and the log of one-shot sounds. Most cases begin from Session.playing, past the tip
 * and countdown, and step time in fixed slices, so results follow from the fixed random seed.
 */
using UnityEngine;
using Xunit;

public class RunTest
{
	/// <summary>
	/// Counts how often a clip name was played as a one-shot on the effect source.
	/// </summary>
	static int oneShots(string clip)
	{
		return Session.game.mySoundManager.myEffectSource.ONE_SHOTS.FindAll(c => c == clip).Count;
	}

	/// <summary>
	/// Sound types are 1-based and clip names index from 0, so type 3 maps to "mySoundClip[2]".
	/// </summary>
	static string clip(int soundType)
	{
		return "mySoundClip[" + (soundType - 1) + "]";
	}

	[Fact]
	public void ADayShowsTheTipAndCountdownThenSprintingAndMovesCatchTheBus()
	{
		if (Session.isolate()) return;
		Session.start();
		Game game = Session.game;
		Session.play("click btnStart");
		// Start pauses the game while the tip shows; the tip text is picked by the 1-based tip
		// number.
		Assert.True(game.myPauseFlag);
		Assert.Contains(Session.label(LocalizationManager.TIP_TEXT[game.myUser.myTipNo - 1]), Session.screen());
		Session.play("click BtnClose", "wait 0.5");
		Assert.Contains("texture imageDay ", Session.screen());
		Session.play("wait 1.2");
		Assert.Contains("texture imageCount[2] ", Session.screen());
		Session.play("wait 2");
		Assert.Equal("myGameMusic", game.mySoundManager.myMusicSource.clip.name);
		Assert.Contains("texture imageTargetBus ", Session.screen());

		// A short tilt must shift the runner sideways by a positive offset no larger than half a
		// line's width.
		Session.play("tilt 0.5", "wait 0.3", "tilt 0");
		Assert.True(game.myMainChar.myCurrLineOffset > 0 && game.myMainChar.myCurrLineOffset <= GlobalRes.LINE_WIDTH / 2);
		Session.play("hold 60 796", "wait 1");
		Assert.True(game.isSprinting());
		float stamina = game.myStamina;
		Session.play("release", "wait 1");
		Assert.False(game.isSprinting());
		// Releasing stops the sprint, and stamina then rises within a second.
		Assert.True(game.myStamina > stamina);

		// Runner.playDay with gestures and sprinting plays until the day stops or 300 seconds
		// pass; the day must end cleared, with the runner at or past the bus's distance.
		Runner.playDay(true, true);
		Assert.Equal(Game.STATE_DAY_CLEAR, game.myGameState);
		Assert.True(game.myMainChar.getTotalDistanceMoved() >= game.myMainBus.getTotalDistanceMoved());
		Assert.Empty(Engine.ERRORS);
	}

	[Fact]
	public void AMatchedGestureMovesOverTheObstacleCountsTheComboAndPaysItsReward()
	{
		if (Session.isolate()) return;
		Game game = Session.playing();
		Runner.playDay(true, false, 25);
		// 25 seconds of matched gestures must build at least a two-move combo without losing any
		// HP.
		Assert.True(game.myComboCount >= 2);
		Assert.Equal(100, game.myHP);
		// Only the lazy vault is a jump the new profile may use; the reverse vault is locked.
		Assert.True(game.myUser.myAchievementPara[20] > 0);
		Assert.Equal(0, game.myUser.myAchievementPara[21]);
		int coins = game.myCoinsCollectedToday;
		// The reward is checked by a rise in the day's coins over the next three seconds of play.
		Session.play("wait 3");
		Assert.True(game.myCoinsCollectedToday > coins);
	}

	[Fact]
	public void ASecondComboWhileTheFirstShowsPaysEachComboItsOwnReward()
	{
		if (Session.isolate()) return;
		Game game = Session.playing();
		// She stands still, so no pickup adds coins.
		game.myMoveSpeed = 0;
		int coins = game.myCoinsCollectedToday;
		game.myUIInterface.myUIMainGame.showCombo(1, 10);
		Session.play("wait 0.5");
		game.myUIInterface.myUIMainGame.showCombo(2, 20);
		Session.play("wait 3");
		// The expected 35 is 10 from the first combo plus 25 from the second; a combo arriving
		// while the first still shows must not drop either payment.
		Assert.Equal(10 + 25, game.myCoinsCollectedToday - coins);
	}

	[Fact]
	public void WithoutAGestureTheBodyHitsKicksFlyPushersShoveAndPedestriansFall()
	{
		if (Session.isolate()) return;
		Game game = Session.playing(seed: 8);
		bool hit = false, kicked = false, pushed = false, walked = false, fell = false, vehicle = false;
		// 600 steps of 0.05 s give 30 seconds of play on seed 8 with no gestures, so every
		// obstacle is met without a move.
		for (int i = 0; i < 30 * 20; i++)
		{
			float hp = game.myHP;
			Session.PLAYER.run(0.05f);
			// Any HP loss must come with the hit animation and a combo reset to zero.
			if (game.myHP < hp)
			{
				hit = true;
				Assert.Equal(MainChar.ANIM_HIT, game.myMainChar.myCurrAnimID);
				Assert.Equal(0, game.myComboCount);
			}
			pushed |= game.myMainChar.myForceLineShift;
			vehicle |= game.myVehicleManager.myItemCount > 0;
			for (int k = 0; k < game.myObstacleManager.myItemCount; k++)
			{
				Item item = game.myObstacleManager.myItemArray[k];
				// An obstacle counts as kicked when its rigidbody is non-kinematic and it is
				// fading.
				kicked |= item.myGameObject.rigidbody && !item.myGameObject.rigidbody.isKinematic && item.myFadeFlag;
				walked |= item.myWalkFlag;
				fell |= item.getAnim() != null && (item.getAnim().IsPlaying(ObstacleManager.NPC_ANIM_FALL_FORWARD) || item.getAnim().IsPlaying(ObstacleManager.NPC_ANIM_FALL_BACKWARD));
			}
		}
		Assert.True(hit && kicked && pushed && walked && fell && vehicle);
		// Exactly one female hit sound plays over the whole 30 seconds.
		Assert.Equal(1, oneShots(clip(SoundManager.TYPE_CHAR_HIT_FEMALE)));
		// The final sideways offset must match LINE_WIDTH / 2 - 2 in size, on either side, to 3
		// decimal places.
		Assert.Equal(System.Math.Abs(GlobalRes.LINE_WIDTH / 2 - 2), System.Math.Abs(game.myMainChar.myCurrLineOffset), 3);
	}

	[Fact]
	public void PickupsAddCoinsHealthAndStaminaWithTheirSoundsAndAchievements()
	{
		if (Session.isolate()) return;
		Game game = Session.playing();
		// No moves, so no combo pays coins; the invincible effect keeps hits from hurting.
		game.myEffectTypeID = 10;
		game.myEffectDuration = 1000;
		game.myHP = 20;
		float healed = 0;
		// Up to 3600 steps of 1/60 s, one minute, stopping early if the day leaves the play state.
		for (int i = 0; i < 60 * 60 && game.myGameState == Game.STATE_PLAY; i++)
		{
			float hp = game.myHP;
			int drinks = oneShots(clip(SoundManager.TYPE_GET_ITEM_HP));
			Session.PLAYER.run(1 / 60f);
			// HP gained is only summed in steps where a health pickup sound played, so other HP
			// changes aren't counted.
			if (oneShots(clip(SoundManager.TYPE_GET_ITEM_HP)) > drinks)
			{
				healed += game.myHP - hp;
			}
		}
		Assert.True(oneShots(clip(SoundManager.TYPE_GET_ITEM_COINS)) > 0);
		Assert.True(game.myCoinsCollectedToday > 0);
		// The day's coins must already be part of the User's coin total.
		Assert.Equal(game.myCoinsCollectedToday, game.myUser.myCoin);
		Assert.True(oneShots(clip(SoundManager.TYPE_GET_ITEM_SP)) > 0);
		Assert.True(healed >= 10);
		int drunk = 0;
		// Ids 33 to 39 are 1-based, so indexes 32 to 38 are read; their sum must equal the count
		// of health, stamina and coin-bag pickup sounds.
		for (int id = 33; id <= 39; id++)
		{
			drunk += game.myUser.myAchievementPara[id - 1];
		}
		Assert.Equal(oneShots(clip(SoundManager.TYPE_GET_ITEM_HP)) + oneShots(clip(SoundManager.TYPE_GET_ITEM_SP)) + oneShots(clip(SoundManager.TYPE_GET_ITEM_COINS_BAGS)), drunk);
	}
}
