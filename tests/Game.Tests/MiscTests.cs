/*
 * Covers account linking, the mall login's link, quests, graduation, settings and the status
 * screen, checked against the in-process server. Linking tests put a unique sign-in id in the
 * GAME_SIGNED_IN_ACCOUNT environment variable and clear it in finally. They seed server accounts
 * under the state's lock and walk Settings, guest and Google through LinkGoogle. Restart then
 * confirms the completion box and waits until the restarted client shows the living room of the
 * account with the expected serial. Quest tests seed a finished quest and claim it through
 * OpenQuest.
 */
using System;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary> J05 account linking, J48-J55 quests, graduation, settings, status and the rest. </summary>
	public class MiscTests
	{
		static void OpenSettings(Game game)
		{
			game.Click("LivingRoomSceneUI/SettingBtn");
			game.Show(eUI.SettingUI);
		}

		[Fact]
		public void J05_guest_picks_the_new_account_and_keeps_its_data_under_the_social_id()
		{
			// NewName makes the id unique, so each run creates its own server account.
			string sid = Game.NewName() + "@mail.example";
			long serial = 0;
			Environment.SetEnvironmentVariable("GAME_SIGNED_IN_ACCOUNT", sid);
			try
			{
				// The guest's serial is captured in the setup delegate, so the linked account can
				// be identified after the restart.
				using (Game game = Game.Returning(a => serial = a.Serial))
				{
					lock (Game.Server.State)
					{
						// An existing account under the same id is the duplicate that brings up
						// the account selection screen. Its password comes from the same
						// GetScretPasswordFrom that Signed stores in the prefs.
						GameServer.Account other = Game.Server.State.NewAccount(sid, Func.GetScretPasswordFrom(sid));
						other.Nick = "old"; other.Lv = 7;
					}
					LinkGoogle(game);
					game.Show(eUI.AccountSelectUI);
					Assert.Equal("old", game.Label("AccountSelectUI/Panel/nickname"));
					Assert.Equal("7", game.Label("AccountSelectUI/Panel/level"));
					// Choosing the new account keeps the guest's data. The final assertion shows
					// the guest's serial now sits under the social id.
					game.Click("AccountSelectUI/Panel/NewAccountBtn");
					game.Click("MsgBoxUI/Panel/Two/OkBtn");
					Restart(game, serial);
					lock (Game.Server.State)
						Assert.Equal(serial, Game.Server.State.Find(sid).Serial);
				}
			}
			finally { Environment.SetEnvironmentVariable("GAME_SIGNED_IN_ACCOUNT", null); }
		}

		/// <summary> Like Game.Returning, but the player signed in with the platform account sid (not a guest). </summary>
		static Game Signed(string sid)
		{
			lock (Game.Server.State)
			{
				GameServer.Account a = Game.Server.State.NewAccount(sid, Func.GetScretPasswordFrom(sid));
				a.Nick = Game.NewName();
				// A tutorial step, a baby and four care times of now are set, so the account can
				// be played straight away.
				a.TutoStep = 3;
				a.Baby = new GameServer.Baby { Name = Game.NewName(), Serial = (int)Game.Server.State.NewSerial(), LastCare = new[] { DateTime.Now, DateTime.Now, DateTime.Now, DateTime.Now } };
			}
			// A fresh temporary home directory for each game, so no stored prefs or files carry
			// over from other runs.
			string home = System.IO.Directory.CreateTempSubdirectory("game").FullName;
			System.IO.File.WriteAllText(System.IO.Path.Combine(home, "Data.txt"), "Login,1\n");
			Game game = new Game(home, () =>
			{
				// The prefs hold the id and its derived password, so the client logs in as that
				// account rather than as a guest, which J06 checks through m_GuestLogin.
				PlayerPrefs.SetString("Account", sid);
				PlayerPrefs.SetString("Password", Func.GetScretPasswordFrom(sid));
				PlayerPrefs.SetString("LastAgreeDate", DateTime.Now.ToShortDateString());
				PlayerPrefs.SetInt("WatchedPrologue", 1);
			});
			// Returns only once the living room shows.
			game.Show(eUI.LivingRoomSceneUI);
			return game;
		}

		[Fact]
		public void J06_signed_in_player_links_a_naver_account()
		{
			string sid = Game.NewName() + "@mail.example";
			Environment.SetEnvironmentVariable("GAME_SIGNED_IN_ACCOUNT", sid);
			try
			{
				using (Game game = Signed(sid))
				{
					// A signed-in player is not a guest, so the link goes straight to the ID and
					// key inputs.
					Assert.False(Framework.ins.m_GuestLogin);
					game.Click("LivingRoomSceneUI/CalbenixMallBtn");
					game.Show(eUI.CalbenixLoginUI);
					game.Click("CalbenixLoginUI/Panel/NaverLoginBtn");
					game.Type("CalbenixLoginUI/Panel/EasyIdInput", "naverid");
					game.Type("CalbenixLoginUI/Panel/EasyKeyInput", "key123");
					game.Click("CalbenixLoginUI/Panel/EasyLoingBtn");
					game.Click("MsgBoxUI/Panel/Two/OkBtn");
					Assert.True(game.Until(() => game.Find("CalbenixLoginUI/Panel/InterlockLayer/InterlockNaver").activeInHierarchy), Player.Shell.Show());
					// The label is the nickname in double quotes followed by the SIR text. For
					// example, a nickname Kim gives "\"Kim\"" + SIR.
					Assert.Equal("\"" + Framework.ins.GetMy().GetNickName() + "\"" + Framework.ins.GetText().m_Text.SIR, game.Label("CalbenixLoginUI/Panel/InterlockLayer/Name"));
					lock (Game.Server.State)
						Assert.Equal("naverid", Game.Server.State.Find(sid).NaverAccount);
				}
			}
			finally { Environment.SetEnvironmentVariable("GAME_SIGNED_IN_ACCOUNT", null); }
		}

		[Fact]
		public void J06_a_guest_is_sent_to_link_the_account_first()
		{
			using (Game game = Game.Returning())
			{
				game.Click("LivingRoomSceneUI/CalbenixMallBtn");
				game.Show(eUI.CalbenixLoginUI);
				game.Click("CalbenixLoginUI/Panel/NaverLoginBtn");
				game.Show(eUI.MsgBoxUI);
				// The guest is asked to link a Google account first. OK opens the account message
				// screen and closes the mall login, and the server's link field stays empty.
				Assert.Equal(Framework.ins.GetText().m_Text.CALBENIX_GUEST_ACCOUNT_GOOGLE, game.Label("MsgBoxUI/Panel/Msg"));
				game.Click("MsgBoxUI/Panel/Four/OkBtn");
				game.Show(eUI.AccountMessegeUI);
				Assert.False(game.Visible(eUI.CalbenixLoginUI));
				lock (Game.Server.State)
					Assert.Equal("", Game.Server.State.Find(Preference.GetAccountId()).NaverAccount);
			}
		}

		/// <summary> Once the game knows quest code finished, opens its row of the quest list and claims it. </summary>
		static void OpenQuest(Game game, int code, string row)
		{
			// The client marks a finished quest with m_bFinish == 1. Waiting for it keeps the list
			// from being opened before the quest state arrives.
			Assert.True(game.Until(() => Framework.ins.GetMy().GetQuestFromCode(code)?.m_bFinish == 1), Player.Shell.Show());
			game.Click("LivingRoomSceneUI/QuestBtn");
			game.Show(eUI.QuestListUI);
			// The row's ClearIcon marks a claimable quest, and the click is made only once it
			// shows.
			Assert.True(game.Until(() => game.Find("QuestListUI/Panel/ScrollView/Table/" + row + "/ClearIcon").activeInHierarchy), Player.Shell.Show());
			game.Click("QuestListUI/Panel/ScrollView/Table/" + row);
			game.Show(eUI.QuestDescUI);
			game.Click("QuestDescUI/Panel/Rotate/FinishBtn");
		}

		[Fact]
		public void J48_claiming_a_finished_quest_pays_its_reward_and_flips_to_the_next()
		{
			// Quest 1001 is seeded as finished but not yet claimed.
			using (Game game = Game.Returning(a => a.Quests[1001] = new GameServer.Quest { Finish = true }))
			{
				int coin = Framework.ins.GetMy().GetCoin();
				OpenQuest(game, 1001, "e_0");
				// After the claim, the description flips to the next quest, whose title starts
				// with "1-2.".
				Assert.True(game.Until(() => game.Label("QuestDescUI/Panel/Rotate/QuestTitle").StartsWith("1-2.")), Player.Shell.Show());
				// The client and the server must both show 100 more coins and one of item 20000.
				Assert.Equal(coin + 100, Framework.ins.GetMy().GetCoin());
				Assert.NotNull(Framework.ins.GetMy().GetItemFromInven(20000));
				lock (Game.Server.State)
				{
					GameServer.Account a = Game.Server.State.Find(Preference.GetAccountId());
					Assert.True(a.Quests[1001].GetReward);
					Assert.Equal(coin + 100, a.Coin);
					Assert.Equal(1, a.Inven[20000].Count);
				}
			}
		}

		[Fact]
		public void J49_the_graduation_quest_graduates_the_baby_and_asks_for_a_new_one()
		{
			// Stats of 40, 30, 20 and 10 are all distinct, so the result screen's Health (40) and
			// Charm (10) prove which stat lands where.
			using (Game game = Game.Returning(a => { a.Lv = 59; a.Exp = 177000; a.Baby.Stat = new[] { 40, 30, 20, 10 }; }))
			{
				string name = Framework.ins.GetMy().GetBabyProfile().m_pName;
				OpenQuest(game, 6803, "e_2");
				game.Show(eUI.GraduateUI);
				game.Click("GraduateUI/Panel/OkBtn");
				game.Show(eUI.GraduateResultUI);
				Assert.Equal(name, game.Label("GraduateResultUI/Panel/Name"));
				Assert.Equal("40", game.Label("GraduateResultUI/Panel/Health"));
				Assert.Equal("10", game.Label("GraduateResultUI/Panel/Charm"));
				game.Click("GraduateResultUI/Panel/OkBtn");
				game.Show(eUI.GraduateEndUI);
				// Lets the 5.5 s ending run before pressing EndBtn.
				game.Wait(5.5f);
				game.Click("GraduateEndUI/EndBtn");
				game.Click("MsgBoxUI/Panel/Two/OkBtn");
				game.Show(eUI.BabyCreateSceneUI);
				// After graduation the client's level is back to 1, and the server drops the baby,
				// the experience and every quest.
				Assert.Equal(1, Framework.ins.GetMy().GetLv());
				lock (Game.Server.State)
				{
					GameServer.Account a = Game.Server.State.Find(Preference.GetAccountId());
					Assert.Null(a.Baby);
					Assert.Equal(0, a.Exp);
					Assert.Empty(a.Quests);	// the new baby starts from the first quests
				}
			}
		}

		/// <summary> Settings, the guest button, the Google button: the link request with flag 1. </summary>
		static void LinkGoogle(Game game)
		{
			OpenSettings(game);
			game.Click("SettingUI/Panel/GuestBtn");
			game.Show(eUI.AccountMessegeUI);
			game.Click("AccountMessegeUI/Panel/GLoginBtn");
		}

		/// <summary> The completion box's OK restarts Main; waits for the living room of the account with that serial. </summary>
		static void Restart(Game game, long serial)
		{
			// Waits for the GUEST_LOGIN_COMPLETE box, whose OK restarts the client.
			Assert.True(game.Until(() => game.Visible(eUI.MsgBoxUI) && game.Label("MsgBoxUI/Panel/Msg") == Framework.ins.GetText().m_Text.GUEST_LOGIN_COMPLETE), Player.Shell.Show());
			game.Click("MsgBoxUI/Panel/One/OkBtn");
			// Framework.ins is tested first because the restart replaces it. The wait ends only on
			// the living room of the account with the expected serial.
			Assert.True(game.Until(() => Framework.ins != null && game.Visible(eUI.LivingRoomSceneUI) && Framework.ins.GetMy().GetUserSerial() == serial), Player.Shell.Show());
			Assert.False(Framework.ins.m_GuestLogin);
		}

		// Flag 1 goes ahead, the client's re-send converts (4) and the loop ends; flag 3 keeps the
		// existing social account and leaves the guest's data alone.
		[Fact]
		public void J05_link_without_a_duplicate_ends_and_picking_the_old_account_restarts_into_it()
		{
			string sid = Game.NewName() + "@mail.example", sid2 = Game.NewName() + "@mail.example";
			long serial = 0, guest2 = 0, old = 0;
			try
			{
				// No account exists under this id yet, so the link goes ahead without a selection
				// screen.
				Environment.SetEnvironmentVariable("GAME_SIGNED_IN_ACCOUNT", sid);
				using (Game game = Game.Returning(a => serial = a.Serial))
				{
					LinkGoogle(game);
					Restart(game, serial);
					lock (Game.Server.State)
						Assert.Equal(serial, Game.Server.State.Find(sid).Serial);
				}
				// The second id gets an account created before linking, so this pass meets the
				// duplicate and picks the old account.
				Environment.SetEnvironmentVariable("GAME_SIGNED_IN_ACCOUNT", sid2);
				using (Game game = Game.Returning(a => guest2 = a.Serial))
				{
					lock (Game.Server.State)
					{
						GameServer.Account a = Game.Server.State.NewAccount(sid2, Func.GetScretPasswordFrom(sid2));
						a.TutoStep = 3;
						a.Baby = new GameServer.Baby { Name = Game.NewName(), LastCare = new[] { DateTime.Now, DateTime.Now, DateTime.Now, DateTime.Now } };
						old = a.Serial;
					}
					LinkGoogle(game);
					game.Show(eUI.AccountSelectUI);
					game.Click("AccountSelectUI/Panel/OldAccountBtn");
					game.Click("MsgBoxUI/Panel/Two/OkBtn");
					// The restart lands in the old account, and the second guest's account still
					// has an id starting with "guest".
					Restart(game, old);
					lock (Game.Server.State)
						Assert.StartsWith("guest", Game.Server.State.Find(guest2).Id);
				}
			}
			finally { Environment.SetEnvironmentVariable("GAME_SIGNED_IN_ACCOUNT", null); }
		}

		[Fact]
		public void J50_settings_change_the_baby_sex_the_sound_and_the_alarms()
		{
			using (Game game = Game.Returning())
			{
				OpenSettings(game);
				game.Click("SettingUI/Panel/FemaleBtn");
				// Waits for the network wait to close and the client's baby to be female before
				// the server is checked.
				Assert.True(game.Until(() => !game.Visible(eUI.NetWaitUI) && Framework.ins.GetMy().GetBabyProfile().m_eSex == define.eSex.FEMALE), Player.Shell.Show());
				Assert.True(game.Find("SettingUI/Panel/FemaleBtn").GetComponent<UIToggle>().value);
				lock (Game.Server.State)
					Assert.Equal((int)define.eSex.FEMALE, Game.Server.State.Find(Preference.GetAccountId()).Baby.Sex);
				game.Click("SettingUI/Panel/BgSoundBtn");
				// The sound button changes the stored Preference at once, with no server round
				// trip.
				Assert.False(Preference.IsEnableBgSound());
				game.Click("SettingUI/Panel/AboutBtn");
				game.Show(eUI.AboutUI);
				game.Click("AboutUI/Panel/CloseBtn");
				game.Click("SettingUI/Panel/AlarmSettingBtn");
				game.Show(eUI.NotiSettingUI);
				game.Click("NotiSettingUI/Panel/GranulationAlarmBtn");
				Assert.False(Preference.IsEnableGranulationAlarm());
			}
		}

		[Fact]
		public void J52_status_shows_the_account_and_the_baby()
		{
			// Level 4 and 2 show-off wins are seeded, so the Lv and Vs labels can be checked.
			using (Game game = Game.Returning(a => { a.Lv = 4; a.ShowWin = 2; }))
			{
				game.Click("LivingRoomSceneUI/StateBtn");
				game.Show(eUI.StatusUI);
				lock (Game.Server.State)
				{
					GameServer.Account a = Game.Server.State.Find(Preference.GetAccountId());
					Assert.Equal(a.RandomAccount, game.Label("StatusUI/Panel/PlayerAccount"));
					Assert.Equal(a.Nick, game.Label("StatusUI/Panel/PlayerName"));
				}
				Assert.Equal("4", game.Label("StatusUI/Panel/Lv"));
				Assert.StartsWith("2", game.Label("StatusUI/Panel/Vs"));
				game.Click("StatusUI/Panel/CopyBtn");
				// The copy button puts the shown account string on the clipboard.
				Assert.Equal(game.Label("StatusUI/Panel/PlayerAccount"), UniClipboard.GetText());
			}
		}
	}
}
