/*
 * Drives a fresh game through guest login, baby creation and the first tutorial steps, then checks
 * the result both in the client (Framework.ins.GetMy()) and in the in-process server's account.
 * Each test opens its own Game and disposes it, which resets the engine. NewGuest must come first,
 * so that a guest account and the creation screen exist. Server state is read only under a lock on
 * Game.Server.State, because the server may change it while frames run.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary> J07 baby creation and J08 the tutorial, with the name rules they rest on. </summary>
	public class BabyTests
	{
		[Fact]
		public void J07_create_a_baby_and_arrive_in_the_living_room()
		{
			// The name is drawn before the game starts so that it can be compared on both sides.
			// NewName gives "B" plus six hex digits.
			string name = Game.NewName();
			using (Game game = new Game())
			{
				game.NewGuest();
				game.CreateBaby(name);
				Assert.Equal(name, Framework.ins.GetMy().GetBabyProfile().m_pName);
				lock (Game.Server.State)
				{
					// Preference.GetAccountId() is the id the client saved for this guest, so it
					// finds the same account on the server.
					GameServer.Account account = Game.Server.State.Find(Preference.GetAccountId());
					Assert.Equal(name, account.Baby.Name);
					Assert.Equal(0, account.Sex);
				}
			}
		}

		/// <summary>
		/// Fails the test unless a message box follows the create press, so it suits only names
		/// that are refused.
		/// </summary>
		static void TryName(Game game, string name)
		{
			game.Type("BabyCreateSceneUI/NameInput", name);
			game.Click("BabyCreateSceneUI/CreateBtn");
			game.Show(eUI.MsgBoxUI);
		}

		[Fact]
		public void J07_refused_names_say_why_and_create_nothing()
		{
			using (Game game = new Game())
			{
				game.NewGuest();
				// Mam here, where CreateBaby picks daddy; Until waits for the wait screen and the
				// box to close.
				game.Click("IsDaddyOrMamBoxUI/Panel/MamBtn");
				Assert.True(game.Until(() => !game.Visible(eUI.NetWaitUI) && !game.Visible(eUI.IsDaddyOrMamBoxUI)));
				game.Next();
				game.Next();
				game.Click("BabyCreateSceneUI/FemaleBtn");
				game.Click("BabyCreateSceneUI/ScrollView/e_1");
				XmlText text = Framework.ins.GetText().m_Text;

				TryName(game, "A");
				Assert.Equal(text.INVALID_BABYNAME, game.Label("MsgBoxUI/Panel/Msg"));
				// Each refusal's box is closed so that the next TryName waits for a new one.
				game.Click("MsgBoxUI/Panel/One/OkBtn");

				TryName(game, text.MAM);
				Assert.Equal(text.INVALID_NAME, game.Label("MsgBoxUI/Panel/Msg"));
				game.Click("MsgBoxUI/Panel/One/OkBtn");

				string taken = Game.NewName();
				// The player's own nick becomes "x", and another account takes the name, so the
				// clash is with that account alone.
				lock (Game.Server.State)
					Game.Server.State.Find(Preference.GetAccountId()).Nick = "x";
				lock (Game.Server.State)
					Game.Server.State.Accounts.Add(new GameServer.Account { Id = Game.NewName(), Nick = taken });
				TryName(game, taken);
				// A taken name brings no confirm popup, and the server keeps no baby.
				Assert.False(game.Find("BabyCreateSceneUI/ConfirmPopup").activeInHierarchy);
				lock (Game.Server.State)
					Assert.Null(Game.Server.State.Find(Preference.GetAccountId()).Baby);
			}
		}

		[Fact]
		public void J08_tutorial_steps_reach_three_on_the_server_and_in_User()
		{
			using (Game game = new Game())
			{
				game.NewGuest();
				game.CreateBaby(Game.NewName());
				// Step 1: the living room, then the baby room through e_3 (start_heart_time_for_tuto).
				game.Next();
				game.Click("LivingRoomSceneUI/Btns/e_3");
				game.Show(eUI.BabyRoomSceneUI);
				game.Next();
				Assert.True(game.Until(() => Framework.ins.GetMy().GetTutoStep() == define.eTutoStep.TUTO_STEP_2), Player.Shell.Show());
				// Step 2: back in the living room, the quest list.
				game.Next();
				game.Click("BabyRoomSceneUI/BackBtn");
				game.Show(eUI.LivingRoomSceneUI);
				game.Next();
				game.Click("LivingRoomSceneUI/QuestBtn");
				game.Show(eUI.QuestListUI);
				game.Next();
				// The client ends at NUM_OF_TUTOSTEP, while the server stores 3, the value
				// Game.Returning sets for a finished tutorial.
				Assert.True(game.Until(() => Framework.ins.GetMy().GetTutoStep() == define.eTutoStep.NUM_OF_TUTOSTEP), Player.Shell.Show());
				string id = Preference.GetAccountId();
				Assert.True(game.Until(() => { lock (Game.Server.State) return Game.Server.State.Find(id).TutoStep == 3; }));
			}
		}
	}
}
