/*
 * Buys, sells and uses items through the shop and inventory screens, and checks coins and counts
 * both on client labels and on the server account. Start waits out the living room's opening.
 * ToShop and ToInven walk to a screen and tab. Buy and Confirm press OK and then wait for the
 * reply, so Account and Count read the server only after it has changed. Each test seeds its own
 * coins and inventory in the setup delegate, and prices follow from the seeded coins and the
 * amounts left.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary> D. Money and items: the shops (J16-J19), the TV ad (J20) and the inventory (J21-J24). </summary>
	public class ShopTests
	{
		/// <summary> A returning player once the living room's opening sequence (about 3 s) has run. </summary>
		static Game Start(System.Action<GameServer.Account> setup = null)
		{
			Game game = Game.Returning(setup);
			// Four seconds covers the roughly 3 s opening, so the first clicks are not lost to it.
			game.Wait(4);
			return game;
		}

		static GameServer.Account Account()
		{
			lock (Game.Server.State)
				return Game.Server.State.Find(Preference.GetAccountId());
		}

		/// <summary>
		/// Returns 0 when the code is absent, so a sold-out item is asserted as 0. Account() takes
		/// the same lock again, which Monitor allows on the same thread.
		/// </summary>
		static int Count(int code)
		{
			lock (Game.Server.State)
			{
				GameServer.Item it;
				return Account().Inven.TryGetValue(code, out it) ? it.Count : 0;
			}
		}

		/// <summary> LR e_6 to the world map, its shop button: the shop opens on the granulation tab. </summary>
		static void ToShop(Game game)
		{
			game.Click("LivingRoomSceneUI/Btns/e_6");
			game.Show(eUI.WorldMapSceneUI);
			game.Click("WorldMapSceneUI/ShopBtn");
			game.Show(eUI.ShopGranulationItemBuyUI);
			game.Wait(1);	// the tabs come up a moment after the screen shows
		}

		static void ToInven(Game game, string tab)
		{
			game.Click("LivingRoomSceneUI/InvenBtn");
			game.Show(eUI.InvenUI);
			game.Wait(1);	// the tabs come up a moment after the screen shows
			game.Click("InvenUI/Tabs/" + tab);
			Assert.True(game.Until(() => !game.Visible(eUI.NetWaitUI)));	// the toolbox fills in after a moment
		}

		/// <summary> The buy box's OK, then waits for the purchase reply to close it. </summary>
		static void Buy(Game game)
		{
			game.Show(eUI.BuyBoxUI);
			game.Click("BuyBoxUI/Panel/OkBtn");
			// Both the buy box and the network wait must be gone, so the counts are read after the
			// purchase reply.
			Assert.True(game.Until(() => !game.Visible(eUI.BuyBoxUI) && !game.Visible(eUI.NetWaitUI)), Player.Shell.Show());
		}

		/// <summary> The message box's OK (of OK/cancel), then waits for the reply. </summary>
		static void Confirm(Game game)
		{
			game.Show(eUI.MsgBoxUI);
			game.Click("MsgBoxUI/Panel/Two/OkBtn");
			Assert.True(game.Until(() => !game.Visible(eUI.NetWaitUI) && !game.Visible(eUI.MsgBoxUI)), Player.Shell.Show());
		}

		[Fact]
		public void J16_two_bottles_bought_take_coins_and_fill_the_inventory()
		{
			using (Game game = Start(a => a.Coin = 900))
			{
				ToShop(game);
				game.Click("ShopGranulationItemBuyUI/ScrollView/Table/e_2");
				Assert.Equal("젖병", game.Label("ShopGranulationItemBuyUI/ItemName"));
				// One increment makes the count 2. The coins drop from 900 to 500, so each costs
				// 200.
				game.Click("ShopGranulationItemBuyUI/BuyCountLayer/IncCountBtn");
				game.Click("ShopGranulationItemBuyUI/BuyBtn");
				Buy(game);
				Assert.Equal(2, Count(21000));
				Assert.Equal(500, Account().Coin);
				Assert.Equal("500", game.Label("ShopGranulationItemBuyUI/LeftCoin"));
				Assert.Equal("2", game.Label("ShopGranulationItemBuyUI/ScrollView/Table/e_2/HaveCountLabel"));
			}
		}

		[Fact]
		public void J17_an_ingredient_bought_in_the_food_shop_shows_in_its_counts()
		{
			using (Game game = Start(a => a.Coin = 900))
			{
				ToShop(game);
				game.Click("ShopSceneUI/Tabs/e_2");
				game.Show(eUI.ShopFoodStuffItemBuyUI);
				game.Click("ShopFoodStuffItemBuyUI/MaterialPanel/Materials/_2");
				Assert.Equal("당근", game.Label("ShopFoodStuffItemBuyUI/Detail/ItemName"));
				game.Click("ShopFoodStuffItemBuyUI/Down/BuyBtn");
				Buy(game);
				Assert.Equal(1, Count(60120));
				// 900 - 870 = 30 for one ingredient.
				Assert.Equal("870", game.Label("ShopFoodStuffItemBuyUI/Down/LeftCoin"));
				Assert.Equal("1", game.Label("ShopFoodStuffItemBuyUI/MaterialPanel/Materials/_2/HaveCountLabel"));
			}
		}

		[Fact]
		public void J18_a_costume_bought_is_marked_owned_and_cannot_be_bought_again()
		{
			using (Game game = Start(a => a.Coin = 1500))
			{
				ToShop(game);
				game.Click("ShopSceneUI/Tabs/e_3");
				Assert.True(game.Until(() => game.Visible(eUI.ShopEquipItemBuyUI) && !game.Visible(eUI.NetWaitUI)));
				// RightBtn moves to the next costume, the one that gets bought.
				game.Click("ShopEquipItemBuyUI/RightBtn");
				Assert.Equal("곰돌이 옷", game.Label("ShopEquipItemBuyUI/ItemName"));
				game.Click("ShopEquipItemBuyUI/BuyBtn");
				Buy(game);
				Assert.Equal(1, Count(70010));
				// 1500 - 500 = 1000 for the costume.
				Assert.Equal(500, Account().Coin);
				Assert.True(game.Find("ShopEquipItemBuyUI/MiddleLayer/OwnMark").activeInHierarchy);
				// Once the costume is owned, the own mark shows and the buy button is disabled.
				Assert.False(game.Find("ShopEquipItemBuyUI/BuyBtn").GetComponent<UIButton>().isEnabled);
			}
		}

		[Fact]
		public void J19_the_diamond_shortcut_opens_the_item_in_the_shop_and_a_guest_is_asked_to_link()
		{
			using (Game game = Start())
			{
				int cash = Account().Cash;
				game.Click("SceneTopUI/ChargeBtn");
				game.Show(eUI.CashChargeUI);
				game.Click("CashChargeUI/Panel/ChargeBBtn");
				game.Show(eUI.DiaItemBuyUI);
				// The first diamond item adds 10 cash.
				Assert.Equal("+10", game.Label("DiaItemBuyUI/Panel/ScrollView/Table/e_0/IncCash"));
				game.Click("DiaItemBuyUI/Panel/ScrollView/Table/e_0");
				game.Show(eUI.ShopGranulationItemBuyUI);
				Assert.True(game.Until(() => game.Label("ShopGranulationItemBuyUI/ItemName") == "야채죽(다이아)"), Player.Shell.Show());
				// A guest's diamond item needs a linked account: no ad, no buy box, no cash.
				game.Click("ShopGranulationItemBuyUI/BuyBtn");
				game.Show(eUI.MsgBoxUI);
				// The fourth button's title is the interlock text. The buy box never opens and
				// cash stays unchanged.
				Assert.Equal(Framework.ins.GetText().m_Text.BUTTON_TEXT_INTERLOCK, game.Label("MsgBoxUI/Panel/Four/OkBtn/Title"));
				Assert.False(game.Visible(eUI.BuyBoxUI));
				Assert.Equal(cash, Account().Cash);
			}
		}

		[Fact]
		public void J20_the_tv_ad_gives_two_items()
		{
			using (Game game = Start())
			{
				Assert.True(game.Until(() => game.Find("LivingRoomSceneUI/TvBtn").activeInHierarchy));	// shown once a second check finds an ad
				game.Click("LivingRoomSceneUI/TvBtn");
				game.Show(eUI.ItemMsgBoxUI);
				Assert.Equal("분유", game.Label("ItemMsgBoxUI/Panel/ScrollView/Table/e_0/Name"));
				Assert.Equal("기저귀", game.Label("ItemMsgBoxUI/Panel/ScrollView/Table/e_1/Name"));
				Assert.True(game.Until(() => !game.Visible(eUI.NetWaitUI)));
				Assert.Equal(1, Count(20000));
				// The server holds one of each item, and the client's own count for 30000 agrees.
				Assert.Equal(1, Count(30000));
				Assert.Equal(1, Framework.ins.GetMy().GetItemCountFromInven(30000));
			}
		}

		[Fact]
		public void J21_selling_two_need_items_gives_their_price()
		{
			// 100 coins and 5 items are seeded to sell from.
			using (Game game = Start(a => { a.Coin = 100; a.Inven[20000] = new GameServer.Item { Count = 5 }; }))
			{
				ToInven(game, "e_1");
				game.Show(eUI.InvenGranulationUI);
				game.Click("InvenGranulationUI/ScrollView/Table/e_0");
				// One increment sells 2 items: 5 becomes 3 and 100 coins become 200, so each sells
				// for 50.
				game.Click("InvenGranulationUI/SellCountLayer/IncCountBtn");
				game.Click("InvenGranulationUI/SellBtn");
				Confirm(game);
				Assert.Equal(3, Count(20000));
				Assert.Equal(200, Account().Coin);
				Assert.Equal("200", game.Label("InvenGranulationUI/LeftCoin"));
				Assert.Equal("3", game.Label("InvenGranulationUI/ScrollView/Table/e_0/Count"));
			}
		}

		[Fact]
		public void J22_the_refrigerator_sells_a_dish_and_grows_for_coins()
		{
			using (Game game = Start(a => { a.Coin = 1000; a.Inven[20020] = new GameServer.Item { Count = 3 }; }))
			{
				ToInven(game, "e_2");
				game.Show(eUI.InvenRefrigatorUI);
				// 3 of 50 slots are used before the sale.
				Assert.Equal("3/50", game.Label("InvenRefrigatorUI/Down/CapacityLabel"));
				game.Click("InvenRefrigatorUI/Down/SellBtn");
				Confirm(game);
				Assert.Equal(2, Count(20020));
				Assert.Equal("2/50", game.Label("InvenRefrigatorUI/Down/CapacityLabel"));
				game.Click("InvenRefrigatorUI/Down/IncCapacityBtn");
				game.Show(eUI.RefriCapBuyBoxUI);
				game.Click("RefriCapBuyBoxUI/Panel/OkBtn");
				Assert.True(game.Until(() => game.Label("InvenRefrigatorUI/Down/CapacityLabel") == "2/60"), Player.Shell.Show());
				// 1000 + 100 from the dish - 500 for the growth = 600, and the capacity grows from
				// 50 to 60.
				Assert.Equal(1000 + 100 - 500, Account().Coin);
				Assert.Equal("600", game.Label("InvenRefrigatorUI/Down/LeftCoin"));
			}
		}

		[Fact]
		public void J23_the_toolbox_sells_a_costume_that_is_not_worn()
		{
			using (Game game = Start(a =>
			{
				a.Coin = 0;
				// Two costumes are seeded, and RightBtn selects the second one to sell.
				a.Inven[70000] = new GameServer.Item { Count = 1 };
				a.Inven[70010] = new GameServer.Item { Count = 1 };
			}))
			{
				ToInven(game, "e_3");
				game.Show(eUI.InvenEquipUI);
				game.Click("InvenEquipUI/RightBtn");
				Assert.Equal("곰돌이 옷", game.Label("InvenEquipUI/Info/ItemName"));
				game.Click("InvenEquipUI/Info/SellBtn");
				Confirm(game);
				Assert.Equal(0, Count(70010));
				Assert.Equal(1, Count(70000));
				// The sale takes coins from 0 to 500, and the first costume stays.
				Assert.Equal(500, Account().Coin);
				Assert.Equal("500", game.Label("InvenEquipUI/LeftCoin"));
			}
		}

		[Fact]
		public void J24_a_stat_item_used_twice_on_a_chosen_stat_and_a_time_jump_stay_on_the_server()
		{
			using (Game game = Start(a => { a.Inven[132000] = new GameServer.Item { Count = 3 }; a.Inven[131000] = new GameServer.Item { Count = 1 }; a.Baby.Stat[1] = 50; }))
			{
				ToInven(game, "e_4");
				game.Show(eUI.InvenOthersUI);
				game.Click("InvenOthersUI/Tabs/e_4");
				game.Click("InvenOthersUI/ScrollView/Table/e_0");
				// A use count of 2 takes the stock from 3 to 1.
				game.Click("InvenOthersUI/UseCountLayer/IncCountBtn");
				game.Click("InvenOthersUI/InfoLayer/UseBtn");
				game.Show(eUI.SelectStatBoxUI);
				// Tab e_2 picks stat index 1, which the client reads as STAT_INT and the server as
				// Stat[1].
				game.Click("SelectStatBoxUI/Panel/Tabs/e_2");
				game.Click("SelectStatBoxUI/Panel/OkBtn");
				Assert.True(game.Until(() => Count(132000) == 1 && !game.Visible(eUI.NetWaitUI)), Player.Shell.Show());
				Assert.Equal("1", game.Label("InvenOthersUI/ScrollView/Table/e_0/Count"));
				Assert.Equal(60, Framework.ins.GetMy().GetBabyProfile().m_iStat[(int)define.eStat.STAT_INT]);	// +10% of 50 per item

				game.Click("InvenOthersUI/Tabs/e_3");	// the time jump brings the sleep's heart time now
				game.Click("InvenOthersUI/ScrollView/Table/e_0");
				game.Click("InvenOthersUI/InfoLayer/UseBtn");
				Confirm(game);
				Assert.True(game.Until(() => Framework.ins.IsHeartTime(define.eNeed.SLEEP)), Player.Shell.Show());
				lock (Game.Server.State)
				{
					Assert.Equal(60, Account().Baby.Stat[1]);
					Assert.True((System.DateTime.Now - Account().Baby.LastCare[0]).TotalSeconds >= 1800);	// the sleep's cycle, for the next login
				}
			}
		}

		[Fact]
		public void J24_a_plain_item_used_twice_in_a_row_reaches_the_server_both_times()
		{
			using (Game game = Start(a => a.Inven[133000] = new GameServer.Item { Count = 2 }))
			{
				ToInven(game, "e_4");
				game.Show(eUI.InvenOthersUI);
				game.Click("InvenOthersUI/Tabs/e_5");
				game.Click("InvenOthersUI/ScrollView/Table/e_0");
				game.Click("InvenOthersUI/InfoLayer/UseBtn");
				Confirm(game);
				// Each use is confirmed separately, so the counts go 2, then 1, then 0, and each
				// step shows the server received that use.
				Assert.Equal(1, Count(133000));
				game.Click("InvenOthersUI/InfoLayer/UseBtn");
				Confirm(game);
				Assert.Equal(0, Count(133000));
			}
		}

		// The rules the jobs rest on.

		[Fact]
		public void Buy_box_takes_a_discount_ticket_off_the_price_and_refuses_too_few_coins()
		{
			// 150 coins and one discount ticket are seeded.
			using (Game game = Start(a => { a.Coin = 150; a.Inven[120000] = new GameServer.Item { Count = 1 }; }))
			{
				ToShop(game);
				game.Click("ShopGranulationItemBuyUI/ScrollView/Table/e_1");
				Assert.Equal("분유", game.Label("ShopGranulationItemBuyUI/ItemName"));
				game.Click("ShopGranulationItemBuyUI/BuyCountLayer/IncCountBtn");
				game.Click("ShopGranulationItemBuyUI/BuyBtn");
				game.Show(eUI.BuyBoxUI);
				// Two items at 100 each show 200. One ticket takes 100 off, leaving 100, and 150 -
				// 100 = 50 coins remain.
				Assert.Equal("200", game.Label("BuyBoxUI/Panel/Coast"));
				game.Click("BuyBoxUI/Panel/DiscountLayer/IncCountBtn");
				Assert.Equal("100", game.Label("BuyBoxUI/Panel/Coast"));
				Buy(game);
				Assert.Equal(2, Count(20000));
				// The ticket is used up by the purchase.
				Assert.Equal(0, Count(120000));
				Assert.Equal(50, Account().Coin);
				// Without tickets two more cost 200 of the 50 coins left: refused before any request.
				game.Click("ShopGranulationItemBuyUI/BuyBtn");
				game.Show(eUI.BuyBoxUI);
				game.Click("BuyBoxUI/Panel/OkBtn");
				game.Show(eUI.AlertMsgBoxUI);
				Assert.Equal(Framework.ins.GetText().m_Text.LACK_COIN, game.Label("AlertMsgBoxUI/Panel/Msg"));
				// Waits a second, then checks that neither the count nor the coins moved.
				game.Wait(1);
				Assert.Equal(2, Count(20000));
				Assert.Equal(50, Account().Coin);
			}
		}

		[Fact]
		public void A_full_refrigerator_refuses_ingredients_and_grows_no_further_than_its_table()
		{
			// Five capacity purchases show a capacity of 100, matching 50 plus five steps of 10
			// (J22 shows one step). 100 dishes fill it exactly.
			using (Game game = Start(a => { a.RefriBuyCount = 5; a.Inven[20020] = new GameServer.Item { Count = 100 }; }))
			{
				XmlText text = Framework.ins.GetText().m_Text;
				ToInven(game, "e_2");
				game.Show(eUI.InvenRefrigatorUI);
				Assert.Equal("100/100", game.Label("InvenRefrigatorUI/Down/CapacityLabel"));
				game.Click("InvenRefrigatorUI/Down/IncCapacityBtn");
				game.Show(eUI.MsgBoxUI);
				Assert.Equal(text.MAX_REFRI_CAPACITY, game.Label("MsgBoxUI/Panel/Msg"));
				// At the table's limit the capacity buy box never opens, and RefriBuyCount stays
				// at 5.
				Assert.False(game.Visible(eUI.RefriCapBuyBoxUI));
				game.Click("MsgBoxUI/Panel/One/OkBtn");
				game.Click("InvenUI/CloseBtn");
				ToShop(game);
				game.Click("ShopSceneUI/Tabs/e_2");
				game.Show(eUI.ShopFoodStuffItemBuyUI);
				game.Click("ShopFoodStuffItemBuyUI/MaterialPanel/Materials/_1");
				game.Click("ShopFoodStuffItemBuyUI/Down/BuyBtn");
				game.Show(eUI.AlertMsgBoxUI);
				// A full refrigerator refuses the ingredient before any buy box opens.
				Assert.Equal(text.LACK_REFRI_CAPACITY, game.Label("AlertMsgBoxUI/Panel/Msg"));
				Assert.False(game.Visible(eUI.BuyBoxUI));
				Assert.Equal(5, Account().RefriBuyCount);
			}
		}

		[Fact]
		public void The_worn_costume_is_not_sold()
		{
			// The only costume is worn, so the sell button gets NOT_SELL_EQUIP_WEAR.
			using (Game game = Start(a => { a.Inven[70000] = new GameServer.Item { Count = 1 }; a.Baby.Costume = 70000; }))
			{
				ToInven(game, "e_3");
				game.Show(eUI.InvenEquipUI);
				Assert.Equal("파란 멜빵바지", game.Label("InvenEquipUI/Info/ItemName"));
				game.Click("InvenEquipUI/Info/SellBtn");
				game.Show(eUI.MsgBoxUI);
				Assert.Equal(Framework.ins.GetText().m_Text.NOT_SELL_EQUIP_WEAR, game.Label("MsgBoxUI/Panel/Msg"));
				game.Wait(1);
				// After a second's wait the worn costume is still in the inventory.
				Assert.Equal(1, Count(70000));
			}
		}
	}
}
