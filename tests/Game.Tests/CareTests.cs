using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary> Daily care at home: J09-J15 (meal, toilet and bath, sleep, cooking, washing, toys, costumes). </summary>
	public class CareTests
	{
		/// <summary> A returning player whose baby's four needs are all due, in their heart time, with three of each given item. </summary>
		static Game Due(params int[] codes)
		{
			return Home(a => Due(a, codes));
		}

		static void Due(GameServer.Account a, params int[] codes)
		{
			a.Baby.LastCare = Enumerable.Repeat(DateTime.Now.AddMinutes(-35), 4).ToArray();	// past the 30 min cycle, in the 10 min of heart time
			foreach (int c in codes)
				a.Inven[c] = new GameServer.Item { Count = 3 };
		}

		/// <summary> Game.Returning, once the inventory (asked for after the living room shows) has come. </summary>
		static Game Home(Action<GameServer.Account> setup)
		{
			Game game = Game.Returning(setup);
			int count = Server(a => a.Inven.Count);
			Assert.True(game.Until(() => Framework.ins.GetMy().GetInven().Count == count));
			return game;
		}

		/// <summary> Runs f on the player's server account under the state's lock. </summary>
		static T Server<T>(Func<GameServer.Account, T> f)
		{
			lock (Game.Server.State)
				return f(Game.Server.State.Find(Preference.GetAccountId()));
		}

		static bool Active(string path)
		{
			GameObject go = Player.Shell.FindPath(path);
			return go != null && go.activeInHierarchy;
		}

		/// <summary> Fills a care panel's two required slots with the first item it offers for each, starts, and waits for the reply; answers the coin the panel promised. </summary>
		static string Care(Game game, string panel)
		{
			game.Click(panel + "/Root/BasicLayer/OpenBtn");
			game.Click(panel + "/Root/ExpandLayer/ScrollView/Table/e_0");
			game.Click(panel + "/Root/Slots/e_2");
			game.Click(panel + "/Root/ExpandLayer/ScrollView/Table/e_0");
			string coin = game.Label(panel + "/Root/ExpandLayer/HeartCoin");
			game.Click(panel + "/Root/StartBtn");
			Assert.True(game.Until(() => !game.Visible(eUI.NetWaitUI)), Player.Shell.Show());
			return coin;
		}

		/// <summary> After the care's bar: the result panel with the coin and the exp gain; GetBtn closes it and gives the room's back button back. </summary>
		static void Result(Game game, string coin, string room)
		{
			game.Show(eUI.GranulResultUI);
			Assert.Equal(coin, game.Label("GranulResultUI/Panel/RewardLayer/Table/e_2/Coin"));
			Assert.Equal("+10", game.Label("GranulResultUI/Panel/Exp"));	// the need's exp in needtime.xml
			game.Click("GranulResultUI/Panel/GetBtn");
			Assert.False(game.Visible(eUI.GranulResultUI));
			Assert.True(Active(room + "/BackBtn"));
		}

		[Fact]
		public void J09_feeding_uses_the_slotted_food_and_bottle_and_restarts_the_meal_time()
		{
			using (Game game = Due(20000, 21000))
			{
				game.Click("LivingRoomSceneUI/Btns/e_1");
				game.Show(eUI.KitchenSceneUI);
				game.Click("KitchenSceneUI/MenusBtn");
				game.Show(eUI.LeftSlotUI);
				Assert.Equal("30", Care(game, "LeftSlotUI"));	// in heart time: the meal's coin and the two items' coins
				Assert.Equal(1, Server(a => a.NeedCount[(int)define.eNeed.MEAL]));
				Assert.Equal(2, Server(a => a.Inven[20000].Count));
				Assert.Equal(1, Server(a => a.Inven[21000].RepairNeed));	// the bottle is to be washed
				Assert.Equal("2", game.Label("LeftSlotUI/Root/Slots/e_1/Count"));
				Assert.True(Framework.ins.GetMy().GetBabyProfile().m_lFlowMealSec < 60);
				Result(game, "30", "KitchenSceneUI");
				Assert.Equal("1,030", game.Label("SceneTopUI/MoneyLayer/HeartCoin"));
				Assert.Equal("10/ 100", game.Label("SceneTopUI/ExpBar/Exp"));
				Assert.Equal(1030, Server(a => a.Coin));
			}
		}

		[Fact]
		public void J09_the_menu_closed_and_at_once_opened_again_stays_open()
		{
			using (Game game = Due(20000, 21000))
			{
				game.Click("LivingRoomSceneUI/Btns/e_1");
				game.Show(eUI.KitchenSceneUI);
				game.Click("KitchenSceneUI/MenusBtn");
				game.Show(eUI.LeftSlotUI);
				game.Click("KitchenSceneUI/MenusBtn");
				Assert.True(UICamera.Click(game.Find("KitchenSceneUI/MenusBtn")));	// a second tap within the 0.2 s slide-out
				game.Wait(0.5f);
				Assert.True(game.Visible(eUI.LeftSlotUI), Player.Shell.Show());
			}
		}

		[Fact]
		public void J10_toilet_and_bath_in_the_bathroom_and_the_bath_reaches_level_2()
		{
			using (Game game = Home(a => { Due(a, 30000, 31000, 40000, 41000); a.Exp = 85; }))
			{
				game.Click("LivingRoomSceneUI/Btns/e_2");
				game.Show(eUI.BathRoomSceneUI);
				game.Click("BathRoomSceneUI/MenusBtn");
				game.Show(eUI.RightSlotUI);
				Care(game, "LeftSlotUI");
				Result(game, "30", "BathRoomSceneUI");
				Assert.False(game.Visible(eUI.LevelupUI));
				game.Click("BathRoomSceneUI/MenusBtn");
				game.Show(eUI.RightSlotUI);
				Care(game, "RightSlotUI");
				Assert.Equal(1, Server(a => a.NeedCount[(int)define.eNeed.TOILET]));
				Assert.Equal(1, Server(a => a.NeedCount[(int)define.eNeed.CLEAN]));
				Assert.Equal(2, Server(a => a.Inven[41000].Count));
				// 85 + 10 + 10 passes level 1's 100 exp: the level-up box follows the result panel, with level 2's reward (levelup.xml).
				Result(game, "30", "BathRoomSceneUI");
				Assert.Equal(2, Server(a => a.Lv));
				game.Show(eUI.LevelupUI);
				Assert.Equal("2", game.Label("SceneTopUI/ExpBar/Lv"));
				int soap = Framework.ins.GetMy().GetItemCountFromInven(40000);
				game.Click("LevelupUI/Panel/GetBtn");
				Assert.False(game.Visible(eUI.LevelupUI));
				Assert.Equal(soap + 1, Framework.ins.GetMy().GetItemCountFromInven(40000));
				Assert.Equal(soap + 1, Server(a => a.Inven[40000].Count));	// the server gave it with the level: the next login agrees
			}
		}

		[Fact]
		public void J10_the_menu_closed_and_at_once_opened_again_keeps_both_panels()
		{
			using (Game game = Due(30000, 31000, 40000, 41000))
			{
				game.Click("LivingRoomSceneUI/Btns/e_2");
				game.Show(eUI.BathRoomSceneUI);
				game.Click("BathRoomSceneUI/MenusBtn");
				game.Show(eUI.RightSlotUI);
				game.Click("BathRoomSceneUI/MenusBtn");
				Assert.True(UICamera.Click(game.Find("BathRoomSceneUI/MenusBtn")));	// a second tap within the 0.2 s slide-out
				game.Wait(0.5f);
				Assert.True(game.Visible(eUI.LeftSlotUI) && game.Visible(eUI.RightSlotUI), Player.Shell.Show());
			}
		}

		[Fact]
		public void J11_the_baby_sleeps_in_the_baby_room_past_its_heart_time_for_no_coin()
		{
			using (Game game = Home(a => { Due(a, 10000, 11000); a.Baby.LastCare[(int)define.eNeed.SLEEP] = DateTime.Now.AddHours(-1); }))
			{
				game.Click("LivingRoomSceneUI/Btns/e_3");
				game.Show(eUI.BabyRoomSceneUI);
				game.Click("BabyRoomSceneUI/MenusBtn");
				game.Show(eUI.RightSlotUI);
				Assert.Equal("0", Care(game, "RightSlotUI"));
				Assert.Equal(1, Server(a => a.NeedCount[(int)define.eNeed.SLEEP]));
				Assert.True(Framework.ins.GetMy().GetBabyProfile().m_lFlowAwakenSec < 60);
				Result(game, "0", "BabyRoomSceneUI");
				Assert.Equal(1000, Server(a => a.Coin));
				Assert.Equal("10/ 100", game.Label("SceneTopUI/ExpBar/Exp"));
			}
		}

		[Fact]
		public void J12_cooking_uses_the_materials_and_the_dish_arrives_when_done()
		{
			using (Game game = Due(60110, 60120))
			{
				game.Click("LivingRoomSceneUI/Btns/e_1");
				game.Show(eUI.KitchenSceneUI);
				game.Click("KitchenSceneUI/RangeBtn");
				game.Show(eUI.CookUI);
				game.Click("CookUI/Recipes/e_1");
				game.Show(eUI.CookMaterialUI);
				game.Click("CookMaterialUI/Panel/CookBtn");
				Assert.True(game.Until(() => !game.Visible(eUI.CookMaterialUI) && !game.Visible(eUI.NetWaitUI)), Player.Shell.Show());
				Assert.Equal(20020, Server(a => a.Schedules.Single().Code));
				Assert.Equal(2, Server(a => a.Inven[60110].Count));
				Assert.Equal(1, Framework.ins.GetMy().GetPropScheduleCount(define.eProp.RANGE));
				// The open cook screen redraws on the cook reply: the dish in its slot and the time left.
				Assert.True(Active("CookUI/Slots/e_1/Icon"));
				Assert.True(Active("CookUI/LeftTime"));
				// The test's frames outrun the clock: the client asks when its own count runs out, the
				// server answers with the time left, and the client asks again when that runs out.
				PropSchedule pHead = Framework.ins.GetMy().GetPropSchedule(define.eProp.RANGE).Peek();
				Assert.True(game.Until(() => pHead.m_fLeftSec == 0));
				Assert.True(game.Until(() => pHead.m_fLeftSec > 0));
				Server(a => a.Schedules.Single().End = DateTime.Now);
				Assert.True(game.Until(() => Framework.ins.GetMy().GetItemCountFromInven(20020) == 1));
				Assert.Equal(1, Server(a => a.Inven[20020].Count));
				Assert.Equal(0, Framework.ins.GetMy().GetPropScheduleCount(define.eProp.RANGE));
			}
		}

		[Fact]
		public void J13_washing_a_used_bottle_in_the_sink()
		{
			using (Game game = Home(a => a.Inven[21000] = new GameServer.Item { Count = 1, RepairNeed = 1 }))
			{
				game.Click("LivingRoomSceneUI/Btns/e_1");
				game.Show(eUI.KitchenSceneUI);
				game.Click("KitchenSceneUI/SyncBtn");
				game.Show(eUI.WashUI);
				Assert.Equal("1", game.Label("WashUI/Panel/Items/e_1/Count"));
				game.Click("WashUI/Panel/Items/e_1");
				Assert.True(game.Until(() => !game.Visible(eUI.NetWaitUI)), Player.Shell.Show());
				Assert.Equal(0, Server(a => a.Inven[21000].RepairNeed));
				Assert.Equal(21000, Server(a => a.Schedules.Single(s => s.Prop == (int)define.eProp.SINK).Code));
				Assert.True(Active("WashUI/Panel/Slots/e_1/Icon"));
				Assert.False(Active("WashUI/Panel/Items/e_1/Icon"));
			}
		}

		[Fact]
		public void J14_playing_with_a_toy_makes_the_baby_happier_and_the_room_can_be_cleaned()
		{
			using (Game game = Due(50000))
			{
				game.Click("LivingRoomSceneUI/Btns/e_4");
				game.Show(eUI.PlayRoomSceneUI);
				game.Click("PlayRoomSceneUI/MenusBtn");
				game.Show(eUI.ToySlotUI);
				game.Click("ToySlotUI/Root/BasicLayer/OpenBtn");
				game.Click("ToySlotUI/Root/ExpandLayer/ScrollView/Table/e_0");
				game.Click("ToySlotUI/Root/StartBtn");
				Assert.True(game.Until(() => Active("PlayRoomSceneUI/CleanBtn")), Player.Shell.Show());
				Assert.Equal(10, Server(a => a.Baby.Happy));
				Assert.Equal(2, Server(a => a.Inven[50000].Count));
				Assert.Equal("10", game.Label("PlayRoomSceneUI/Happy"));
				game.Click("PlayRoomSceneUI/CleanBtn");
				Assert.True(game.Until(() => !Active("PlayRoomSceneUI/CleanBtn")));
				Assert.False(Preference.IsPlayedToy(50000));
			}
		}

		[Fact]
		public void J14_a_toy_still_cooling_down_on_the_phone_is_not_played()
		{
			using (Game game = Home(a => { Due(a, 50000); a.Cools.Add(new GameServer.Cool { Code = 50000, End = DateTime.Now.AddHours(1) }); }))
			{
				Assert.True(game.Until(() => Framework.ins.GetMy().GetItemCoolTimeSecFrom(50000) > 0));
				Server(a => a.Cools[0].End = DateTime.Now);	// over on the server while the phone slept: the phone still counts it
				game.Click("LivingRoomSceneUI/Btns/e_4");
				game.Show(eUI.PlayRoomSceneUI);
				game.Click("PlayRoomSceneUI/MenusBtn");
				game.Show(eUI.ToySlotUI);
				game.Click("ToySlotUI/Root/BasicLayer/OpenBtn");
				game.Click("ToySlotUI/Root/ExpandLayer/ScrollView/Table/e_0");
				game.Click("ToySlotUI/Root/StartBtn");
				game.Show(eUI.AlertMsgBoxUI);
				Assert.True(game.Until(() => !game.Visible(eUI.NetWaitUI)));
				Assert.Equal(0, Server(a => a.Baby.Happy));
				Assert.Equal(3, Server(a => a.Inven[50000].Count));
			}
		}

		[Fact]
		public void Care_refused_by_the_server_says_so_and_uses_nothing()
		{
			using (Game game = Due(20000, 21000))
			{
				game.Click("LivingRoomSceneUI/Btns/e_1");
				game.Show(eUI.KitchenSceneUI);
				game.Click("KitchenSceneUI/MenusBtn");
				game.Show(eUI.LeftSlotUI);
				Server(a => a.Inven.Remove(20000));	// used up on another phone
				Care(game, "LeftSlotUI");
				Assert.Equal(Framework.ins.GetText().m_Text.RADICAL_BABY, game.Label("MsgBoxUI/Panel/Msg"));
				Assert.Equal(0, Server(a => a.NeedCount[(int)define.eNeed.MEAL]));
				Assert.Equal(3, Server(a => a.Inven[21000].Count));
				Assert.Equal(3, Framework.ins.GetMy().GetItemCountFromInven(21000));
			}
		}

		[Fact]
		public void A_finished_wash_is_collected_at_the_next_start()
		{
			using (Game game = Game.Returning(a => a.Schedules.Add(new GameServer.Schedule { RowIndex = 1, Prop = (int)define.eProp.WASHER, Code = 41000, End = DateTime.Now.AddMinutes(-1) })))
			{
				Assert.True(game.Until(() => Framework.ins.GetMy().GetItemCountFromInven(41000) == 1), Player.Shell.Show());
				Assert.Equal(1, Server(a => a.Inven[41000].Count));
				Assert.Empty(Server(a => a.Schedules));
				Assert.False(game.Visible(eUI.MsgBoxUI));
			}
		}

		[Fact]
		public void Prop_slots_cost_the_next_price_on_both_sides_and_need_the_coins()
		{
			using (Game game = Game.Returning(a => { a.Props[(int)define.eProp.RANGE].AddSlot = 1; a.Coin = 700; }))
			{
				game.Click("LivingRoomSceneUI/Btns/e_1");
				game.Show(eUI.KitchenSceneUI);
				game.Click("KitchenSceneUI/RangeBtn");
				game.Show(eUI.CookUI);
				Assert.Equal("600", game.Label("CookUI/Slots/e_4/Coast"));
				game.Click("CookUI/Slots/e_4");
				game.Show(eUI.MsgBoxUI);
				game.Click("MsgBoxUI/Panel/Two/OkBtn");
				Assert.True(game.Until(() => !game.Visible(eUI.NetWaitUI)), Player.Shell.Show());
				Assert.Equal(100, Server(a => a.Coin));
				Assert.Equal(2, Server(a => a.Props[(int)define.eProp.RANGE].AddSlot));
				Assert.Equal(100, Framework.ins.GetMy().GetCoin());
				Assert.Equal(2, Framework.ins.GetMy().GetProp(define.eProp.RANGE).m_iAddSlot);
				Assert.True(Active("CookUI/Slots/e_4/Background"));

				// The sink's first extra slot costs 300: refused before any request.
				game.Click("CookUI/CloseBtn");
				game.Click("KitchenSceneUI/SyncBtn");
				game.Show(eUI.WashUI);
				game.Click("WashUI/Panel/Slots/e_3");
				game.Show(eUI.MsgBoxUI);
				Assert.Equal(Framework.ins.GetText().m_Text.LACK_COIN, game.Label("MsgBoxUI/Panel/Msg"));
				Assert.Equal(0, Server(a => a.Props[(int)define.eProp.SINK].AddSlot));
			}
		}

		[Fact]
		public void J15_the_wardrobe_puts_the_next_costume_on_the_baby()
		{
			using (Game game = Home(a => { a.Inven[70000] = new GameServer.Item { Count = 1 }; a.Inven[70010] = new GameServer.Item { Count = 1 }; }))
			{
				game.Click("LivingRoomSceneUI/Btns/e_3");
				game.Show(eUI.BabyRoomSceneUI);
				game.Click("BabyRoomSceneUI/CloseSetBtn");
				game.Show(eUI.ClothSetUI);
				game.Click("ClothSetUI/Panel/RightBtn");
				game.Click("ClothSetUI/Panel/OkBtn");
				Assert.True(game.Until(() => !game.Visible(eUI.ClothSetUI) && !game.Visible(eUI.NetWaitUI)), Player.Shell.Show());
				Assert.Equal(70010, Server(a => a.Baby.Costume));
				Assert.Equal(70010, Framework.ins.GetMy().GetBabyProfile().m_iEquipCostume);
			}
		}
	}
}
