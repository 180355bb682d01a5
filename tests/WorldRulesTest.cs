/*
 * Checks the world's building blocks on a started game: how a path part moves a position along its
 * line or arc, how weighted picks spread over parts, items, obstacles and ad networks, how the
 * obstacle pool lends and takes back items, and which input arms a move. Pick counts are checked
 * within ranges over many draws, from seed 7 set by Session.start.
 */
using System;
using UnityEngine;
using Xunit;

public class WorldRulesTest
{
	[Fact]
	public void PartsMoveAlongTheirLineOrArcAndTurnTheNextHeading()
	{
		if (Session.isolate()) return;
		Session.start();
		WorldPartManager parts = Session.game.myWorldPartManager;
		// Clearing all parts lets the case place parts at known points and headings.
		parts.clearAll();
		WorldPart straight = (WorldPart)parts.addWorldPart(3, new Vector3(0, 0, 0), 180);
		Vector3 pos = straight.getStartPoint();
		float heading = 0;
		float percentage = 0;
		// Moving 30 along a straight part placed at heading 180 from the origin leaves nothing
		// over, puts x at -30, the percentage at 30 and the heading at -90, so the part is 100
		// long and the percentage equals the distance.
		Assert.Equal(0, straight.getMovePos(ref pos, ref heading, ref percentage, 30));
		Assert.Equal(-30, pos.x, 3);
		Assert.Equal(30, percentage, 3);
		Assert.Equal(-90, heading, 3);
		// A further 80 passes the 70 that remain: 10 comes back as leftover and the percentage
		// stops at 100.
		Assert.Equal(10, straight.getMovePos(ref pos, ref heading, ref percentage, 80), 3);
		Assert.Equal(100, percentage);
		Assert.Equal(180, straight.getNextRotation());

		WorldPart left = (WorldPart)parts.addWorldPart(1, straight.getEndPoint(), 180);
		// The left turn placed at the straight part's end starts at x -100, which confirms that
		// length.
		Assert.Equal(-100, left.getStartPoint().x, 3);
		pos = left.getStartPoint();
		percentage = 0;
		// The arc radius is 64, so a quarter circle is 64 * pi / 2, about 100.5.
		float quarterArc = (float)(Math.PI * 64 / 2);
		// Half the arc gives 50 percent with nothing over, 64 from the centre at 45 degrees: x
		// -100 - 64 * sqrt(0.5) and z -64 + 64 * sqrt(0.5), about -145.25 and -18.75.
		Assert.Equal(0, left.getMovePos(ref pos, ref heading, ref percentage, quarterArc / 2));
		Assert.Equal(50, percentage, 2);
		Assert.Equal(64, (pos - left.getCenter()).magnitude, 2);
		Assert.Equal(-100 - 64 * Math.Sqrt(0.5), pos.x, 0.01);
		Assert.Equal(-64 + 64 * Math.Sqrt(0.5), pos.z, 0.01);
		// Half the arc plus 0.5 returns the 0.5 left over and leaves the position exactly on the
		// end point.
		Assert.Equal(0.5f, left.getMovePos(ref pos, ref heading, ref percentage, quarterArc / 2 + 0.5f), 2);
		Assert.Equal(left.getEndPoint(), pos);
		// A left turn hands on 90 from heading 180 and 270 from heading 0, so it subtracts 90 and
		// wraps negatives into 0 to 359.
		Assert.Equal(90, left.getNextRotation());

		left.myRotation = 0;
		Assert.Equal(270, left.getNextRotation());
		WorldPart right = (WorldPart)parts.addWorldPart(2, new Vector3(0, 0, 0), 270);
		// A right turn adds 90 without wrapping: from 270 it gives 360, not 0, and from 0 it gives
		// 90.
		Assert.Equal(360, right.getNextRotation());
		right.myRotation = 0;
		Assert.Equal(90, right.getNextRotation());
	}

	[Fact]
	public void WeightedPicksFollowTheirWeightsAndLaterDaysFavourRarerParts()
	{
		if (Session.isolate()) return;
		Session.start();
		Game game = Session.game;
		int[] picks = new int[WorldPartManager.WORLD_PART_COUNT];
		// Type 0 asks for any part; over 8300 draws the start part never comes, and part 1 draws
		// about ten times as often as part 10 (850 to 1150 against 50 to 150).
		for (int i = 0; i < 8300; i++)
		{
			picks[game.myWorldPartManager.typeToIndex(0)]++;
		}
		Assert.Equal(0, picks[WorldPartManager.WORLD_PART_START - 1]);
		Assert.InRange(picks[1], 850, 1150);
		Assert.InRange(picks[10], 50, 150);
		// A given type is honoured: TYPE_START gives index 0, and TYPE_TURN_LEFT gives a part of
		// that type every time.
		Assert.Equal(0, game.myWorldPartManager.typeToIndex(WorldPartManager.TYPE_START));
		for (int i = 0; i < 100; i++)
		{
			Assert.Equal(WorldPartManager.TYPE_TURN_LEFT, WorldPartManager.WORLD_PART_RES[game.myWorldPartManager.typeToIndex(WorldPartManager.TYPE_TURN_LEFT)].myTypeID);
		}
		// By day 91 the weights shift so that part 10 draws 76 to 92 percent as often as part 1.
		game.myDay = 91;
		Array.Clear(picks, 0, picks.Length);
		for (int i = 0; i < 8300; i++)
		{
			picks[game.myWorldPartManager.typeToIndex(0)]++;
		}
		Assert.InRange(picks[10] * 100 / picks[1], 76, 92);

		int[] items = new int[ItemManager.ITEM_INFO_COUNT + 1];
		// Health draws give id 5 about half the time and id 7 about a tenth, never ids 0, 8 or 9;
		// the continue type gives 0.
		for (int i = 0; i < 1000; i++)
		{
			items[ItemManager.randomizeIDByType(ItemManager.TYPE_HEALTH)]++;
		}
		Assert.InRange(items[5], 420, 580);
		Assert.InRange(items[7], 60, 140);
		Assert.Equal(0, items[8] + items[9] + items[0]);
		Assert.Equal(0, ItemManager.randomizeIDByType(ItemManager.TYPE_CONTINUE));
		// A name of the wrong kind maps to 0, such as Taxi for items and Coin1 for obstacles.
		Assert.Equal(4, game.myItemManager.worldPartToID("CoinBag"));
		Assert.Equal(ItemManager.TYPE_STAMINA, game.myItemManager.worldPartToTypeID("SP"));
		Assert.Equal(0, game.myItemManager.worldPartToTypeID("Taxi"));
		Assert.Equal(6, game.myObstacleManager.typeToID("Taxi"));
		Assert.Equal(0, game.myObstacleManager.typeToID("Coin1"));

		// The ad networks of the reply: AdMob 60, Nend 40.
		int admob = 0;
		// Any shown banner not named nend counts as AdMob, and each rotation must show exactly one
		// banner.
		for (int i = 0; i < 1000; i++)
		{
			game.myAdvertisementManager.randomRotateAds();
			admob += AdBanners.SHOWN.Contains("nend") ? 0 : 1;
			Assert.Single(AdBanners.SHOWN);
		}
		Assert.InRange(admob, 540, 660);
	}

	[Fact]
	public void APoolRunsOutAndAnObstacleComesBackFromItWhole()
	{
		if (Session.isolate()) return;
		Session.start();
		ObstacleManager obstacles = Session.game.myObstacleManager;
		obstacles.clearAll();
		// Type 0 can be added OBSTACLE_CACHE_COUNT times, with world part indexes from 1 up; one
		// more add returns null and the pool reports no cached item.
		for (int i = 0; i < ObstacleManager.OBSTACLE_CACHE_COUNT; i++)
		{
			Assert.NotNull(obstacles.addObstacle(0, new Vector3(i, 0, 0), 0, i + 1));
		}
		Assert.Null(obstacles.addObstacle(0, new Vector3(0, 0, 0), 0, 9));
		Assert.False(obstacles.hasCachedItem(0));

		Item kicked = obstacles.myItemArray[1];
		// The second item is kicked by hand: made physical, pushed up, set fading and marked
		// collided, then given 2.5 s to fade to alpha 0.
		kicked.myGameObject.rigidbody.isKinematic = false;
		kicked.myGameObject.rigidbody.AddForceAtPosition(new Vector3(0, 5, 0), new Vector3(0, 0, 0), ForceMode.Impulse);
		kicked.startFade();
		kicked.myCollided = true;
		Session.play("wait 2.5");
		Assert.Equal(0, kicked.myGameObject.renderer.material.color.a, 3);
		// Deleting part 2's items removes the kicked one, closes the gap so the array reads 1, 3,
		// 4, and deactivates its object.
		obstacles.delAllItemByWorldPartIndex(2);
		Assert.Equal(new int[] { 1, 3, 4 }, new int[] { obstacles.myItemArray[0].myWorldPartIndex, obstacles.myItemArray[1].myWorldPartIndex, obstacles.myItemArray[2].myWorldPartIndex });
		Assert.False(kicked.myGameObject.activeSelf);

		// The next type 0 add reuses that same item, reset: active, kinematic, opaque, Diffuse
		// shader, flags cleared and at the new position.
		Item again = obstacles.addObstacle(0, new Vector3(5, 0, 5), 90, 7);
		Assert.Same(kicked, again);
		Assert.True(again.myGameObject.activeSelf);
		Assert.True(again.myGameObject.rigidbody.isKinematic);
		Assert.Equal(1, again.myGameObject.renderer.material.color.a);
		Assert.Equal("Diffuse", again.myGameObject.renderer.material.shader.name);
		Assert.False(again.myCollided || again.myFadeFlag);
		Assert.Equal(new Vector3(5, 0, 5), again.myGameObject.transform.position);

		// A part that takes all its obstacles at once skips the bin its empty pool can't give.
		WorldPart cross = (WorldPart)Session.game.myWorldPartManager.addWorldPart(0, new Vector3(0, 0, 100), 180);
		cross.addObstacleToPart(-2);
		// After the call the last obstacle in the array has id 17, and myCurrAddingObstacle is
		// back at -1.
		Assert.Equal(17, obstacles.myItemArray[obstacles.myItemCount - 1].myID);
		Assert.Equal(-1, cross.myCurrAddingObstacle);
	}

	[Fact]
	public void OnlyASwipeOfTheArmedDirectionOrATapArmsTheMoveAndLockedMovesAreNotPicked()
	{
		if (Session.isolate()) return;
		Game game = Session.playing();
		// The runner stands still in the first part, which has no obstacles of its own.
		game.myMoveSpeed = 0;
		Session.play("wait 1");
		MainChar runner = game.myMainChar;
		// Each row arms an obstacle by id, plays one input and says whether the move must start.
		// Ids 4 and 3 need opposite horizontal swipes, 5 a swipe from y 500 to 300 and 6 the
		// reverse, and 1 takes a tap or any swipe; a 5-pixel or diagonal swipe arms nothing.
		string[,] tries = {
			{ "4", "swipe 400 400 200 400", "True" }, { "4", "swipe 200 400 400 400", "False" },
			{ "3", "swipe 200 400 400 400", "True" }, { "5", "swipe 320 500 320 300", "True" },
			{ "5", "swipe 320 300 320 500", "False" }, { "6", "swipe 320 300 320 500", "True" },
			{ "1", "click 320 300", "True" }, { "1", "swipe 320 300 320 500", "True" },
			{ "4", "swipe 400 400 395 400", "False" }, { "4", "swipe 400 400 300 300", "False" } };
		for (int i = 0; i < tries.GetLength(0); i++)
		{
			runner.myPlayTriggerAnimFlag = false;
			game.myObstacleTrigger = new Item { myID = int.Parse(tries[i, 0]) };
			Session.play(tries[i, 1]);
			// The input is joined into both sides so that a failing row names itself.
			Assert.Equal(tries[i, 1] + " " + tries[i, 2], tries[i, 1] + " " + runner.myPlayTriggerAnimFlag);
		}
		runner.myPlayTriggerAnimFlag = false;
		// Holding for 0.9 s before moving doesn't count as a swipe.
		Session.play("hold 400 400", "wait 0.9", "hold 200 400", "release");
		Assert.False(runner.myPlayTriggerAnimFlag);

		for (int i = 0; i < 30; i++)
		{
			// With only the base move owned, every jump is the vault.
			runner.playAnimByType(MainChar.ANIM_TYPE_JUMP);
			Assert.Equal(MainChar.ANIM_VAULT, runner.myCurrAnimID);
		}
		// Setting unlocked-anim index 1 makes the dive roll a possible jump, but VAULT2 must still
		// never be picked.
		game.myUser.myUnlockedAnim[1] = 1;
		bool dived = false;
		for (int i = 0; i < 30; i++)
		{
			runner.playAnimByType(MainChar.ANIM_TYPE_JUMP);
			Assert.NotEqual(MainChar.ANIM_VAULT2, runner.myCurrAnimID);
			dived |= runner.myCurrAnimID == MainChar.ANIM_DIVE_ROLL;
		}
		Assert.True(dived);
	}
}
