/*
 * Checks that a muffin bought with a saved 1000 coins goes into the inventory, and that in a
 * backpack slot it is refused until HP is lowered to 50, then used once for 10 HP.
 */
using Xunit;

public class BackpackTest
{
	[Fact]
	public void ABoughtDrinkGoesInASlotAndIsUsedOnceWhenItHelps()
	{
		if (Session.isolate()) return;
		Session.start(Session.savedProfile("KEY_COIN", 1000));
		Game game = Session.game;
		User user = game.myUser;
		user.buyItem(ItemManager.ITEM_MUFFIN);
		// Inventory counts are indexed by item ID minus one.
		Assert.Equal(1, user.myInventory[ItemManager.ITEM_MUFFIN - 1]);
		Assert.Equal(0, user.myCoin);

		Session.play("click btnStart", "click BtnClose", "wait 3.6");
		game.setBackPackItem(0, ItemManager.ITEM_MUFFIN);
		Assert.False(game.canUseBackPackItem(0));
		game.myHP = 50;
		Assert.True(game.canUseBackPackItem(0));
		game.useBackPackItem(0);
		Assert.Equal(60, game.myHP);
		Assert.Equal(0, user.myInventory[ItemManager.ITEM_MUFFIN - 1]);
		Assert.Equal(0, game.myBackPackItemID[0]);
	}
}
