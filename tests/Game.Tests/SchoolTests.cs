/*
 * Tests of the school features. Each test seeds accounts and schools straight into the in-process
 * server's State inside the setup callback of Game.Returning or Signed, which runs under the State
 * lock. It then starts a game as the seeded player, walks the UI by object paths and checks both
 * the client's labels and the server's records. Other and NewSchool change State, so they are only
 * called from inside those callbacks. ToSchool is the common route from the living room into the
 * school scene. OpenFound runs a search and opens its single result. Tests that need a second
 * player start a second Game only after the first is disposed.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary> J34-J40: finding, creating and joining schools, the own school, visits, chat and battles. </summary>
	public class SchoolTests
	{
		/// <summary>
		/// Read anew on each use; the same object serves as the lock, because the server's thread
		/// writes to it while a test reads.
		/// </summary>
		static GameServer.State State { get { return Game.Server.State; } }

		/// <summary> Another player with a baby, in school s when given (call under the state's lock). </summary>
		static GameServer.Account Other(GameServer.School s = null)
		{
			// Every name comes from Game.NewName, so searches by name match only this test's rows.
			// The id has no "guest" prefix and TutoStep is left alone, so J40 sets both itself
			// before Game.Login can start as this account.
			GameServer.Account x = State.NewAccount(Game.NewName(), "pw");
			x.Nick = Game.NewName();
			// Four care times of now: the baby starts freshly cared for. J38 moves entry 0 back to
			// make it sleepy.
			x.Baby = new GameServer.Baby { Name = Game.NewName(), Serial = (int)State.NewSerial(), LastCare = Enumerable.Repeat(DateTime.Now, 4).ToArray() };
			// Membership is written on both sides, in the school's Members and in the account's
			// SchoolSerial, and the tests check both.
			if (s != null) { s.Members.Add(x.Serial); x.SchoolSerial = s.Serial; }
			return x;
		}

		/// <summary> A school founded by master (call under the state's lock). </summary>
		static GameServer.School NewSchool(GameServer.Account master)
		{
			// J34 checks this Desc on the info screen.
			GameServer.School s = new GameServer.School { Serial = State.NewSerial(), Master = master.Serial, Name = Game.NewName(), Desc = "desc", Emblem = 1 };
			// The master is also the first member, so a new school counts 1 member. With one Other
			// it shows "2/30", as J34 expects.
			s.Members.Add(master.Serial);
			master.SchoolSerial = s.Serial;
			// New schools go to the end of State.Schools; J40 depends on that order and moves the
			// rival's school to the front.
			State.Schools.Add(s);
			return s;
		}

		/// <summary> A returning player signed in with a platform account (guests may not found a school). </summary>
		static Game Signed(Action<GameServer.Account> setup)
		{
			// A mail-style id makes a platform account rather than a guest, which is what lets J35
			// found a school.
			string id = Game.NewName() + "@mail.example";
			GameServer.Account a;
			lock (State)
			{
				// The stored password is the one the game's Func.GetScretPasswordFrom gives for
				// this id.
				a = State.NewAccount(id, Func.GetScretPasswordFrom(id));
				a.Nick = Game.NewName();
				a.TutoStep = 3;
				a.Baby = new GameServer.Baby { Name = Game.NewName(), Serial = (int)State.NewSerial(), LastCare = Enumerable.Repeat(DateTime.Now, 4).ToArray() };
				setup(a);
			}
			// Set before the Game starts so the start sees a signed-in account. The finally clears
			// it even if the start or Show fails, so later games, such as J03's "without an
			// account" test, start with none.
			Environment.SetEnvironmentVariable("GAME_SIGNED_IN_ACCOUNT", id);
			try
			{
				// A fresh home; unlike Game.Login, no Data.txt is written here.
				Game game = new Game(Directory.CreateTempSubdirectory("game").FullName, () =>
				{
					// These go in the saves callback, which Game runs after Engine.Reset and
					// before the first scene loads, so the reset cannot wipe them and the start
					// skips the prologue and terms.
					PlayerPrefs.SetString("Account", id);
					PlayerPrefs.SetString("Password", a.Password);
					PlayerPrefs.SetString("LastAgreeDate", DateTime.Now.ToShortDateString());
					PlayerPrefs.SetInt("WatchedPrologue", 1);
				});
				game.Show(eUI.LivingRoomSceneUI);
				return game;
			}
			finally { Environment.SetEnvironmentVariable("GAME_SIGNED_IN_ACCOUNT", null); }
		}

		/// <summary> The living room's world map button, then the school on the map. </summary>
		static void ToSchool(Game game)
		{
			game.Click("LivingRoomSceneUI/Btns/e_6");
			game.Show(eUI.WorldMapSceneUI);
			game.Click("WorldMapSceneUI/SchoolBtn");
			game.Show(eUI.SchoolSceneUI);
		}

		/// <summary>
		/// Gives null both for a missing object and for an inactive one, so a test can assert that
		/// a list has no row past its end. Game.Label would fail the test in either case.
		/// </summary>
		static string Text(Game game, string path)
		{
			GameObject go = Player.Shell.FindPath(path);
			return go != null && go.activeInHierarchy ? go.GetComponent<UILabel>().text : null;
		}

		/// <summary>
		/// Joined with label checks inside Until, so a test goes on only after the reply has been
		/// handled and the wait screen has closed.
		/// </summary>
		static bool Idle(Game game)
		{
			return !game.Visible(eUI.NetWaitUI);
		}

		/// <summary> J34's search: the name in FindInput, FindBtn, then the first row. </summary>
		static void OpenFound(Game game, string name)
		{
			// For a player with no school, ToSchool leads on to the find screen.
			game.Show(eUI.SchoolFindUI);
			game.Type("SchoolFindUI/FindInput", name);
			game.Click("SchoolFindUI/FindBtn");
			// The names are unique to the test, so the first row must be the school searched for
			// and a second row must not exist.
			Assert.True(game.Until(() => Text(game, "SchoolFindUI/ScrollView/Table/e_0/Name") == name), Player.Shell.Show());
			Assert.Null(Text(game, "SchoolFindUI/ScrollView/Table/e_1/Name"));
			game.Click("SchoolFindUI/ScrollView/Table/e_0");
			game.Show(eUI.SchoolInfoUI);
		}

		[Fact]
		public void J34_search_finds_a_school_and_its_info_lists_the_members()
		{
			GameServer.School s = null;
			GameServer.Account owner = null, member = null;
			// Returning runs the setup before it returns, so s, owner and member are set by the
			// time the body reads them.
			using (Game game = Game.Returning(a => { owner = Other(); s = NewSchool(owner); member = Other(s); }))
			{
				ToSchool(game);
				OpenFound(game, s.Name);
				// The member's row is e_1 and the owner's is e_0, in the order NewSchool and Other
				// added them to Members.
				Assert.True(game.Until(() => Idle(game) && Text(game, "SchoolInfoUI/ScrollView/Table/e_1/Name") == member.Nick), Player.Shell.Show());
				Assert.Equal(owner.Nick, game.Label("SchoolInfoUI/ScrollView/Table/e_0/Name"));
				Assert.Equal(s.Name, game.Label("SchoolInfoUI/SchoolName"));
				Assert.Equal("desc", game.Label("SchoolInfoUI/SchoolDesc"));
				// Two members (owner plus one Other) out of the cap of 30 that the full-school
				// test fills.
				Assert.Equal("2/30", game.Label("SchoolInfoUI/MemberCount"));
				// The returning guest belongs to no school and has no pending request, so the join
				// button shows.
				Assert.True(game.Find("SchoolInfoUI/JoinBtn").activeInHierarchy);
			}
		}

		[Fact]
		public void J34_scrolling_to_the_end_of_a_search_brings_its_next_page()
		{
			string name = Game.NewName();
			// Six schools share the name prefix, with suffixes 0 to 5. The seventh keeps a random
			// name and must not appear among the results.
			using (Game game = Game.Returning(a => { for (int i = 0; i < 6; i++) NewSchool(Other()).Name = name + i; NewSchool(Other()); }))
			{
				ToSchool(game);
				game.Show(eUI.SchoolFindUI);
				game.Type("SchoolFindUI/FindInput", name);
				game.Click("SchoolFindUI/FindBtn");
				// The first page is waited for up to row e_4 before scrolling.
				Assert.True(game.Until(() => Idle(game) && Text(game, "SchoolFindUI/ScrollView/Table/e_4/Name") == name + 4), Player.Shell.Show());
				// Moving the scroll bar to its end is what asks for the next page.
				game.Find("SchoolFindUI/Scroll Bar").GetComponent<UIScrollBar>().value = 1f;
				Assert.True(game.Until(() => Idle(game) && Text(game, "SchoolFindUI/ScrollView/Table/e_5/Name") == name + 5), Player.Shell.Show());
				Assert.Null(Text(game, "SchoolFindUI/ScrollView/Table/e_6/Name"));
				// Row e_0 still holds the first school after the scroll, so the next page is added
				// to the list rather than replacing it.
				Assert.Equal(name + 0, Text(game, "SchoolFindUI/ScrollView/Table/e_0/Name"));
			}
		}

		[Fact]
		public void J35_creating_a_school_costs_500000_coins_and_makes_the_player_its_owner()
		{
			GameServer.Account me = null;
			string name = Game.NewName();
			// Worked number: 600000 coins minus the 500000 cost leaves the 100000 checked on the
			// client and on the server.
			using (Game game = Signed(a => { me = a; a.Coin = 600000; }))
			{
				ToSchool(game);
				// Tabs is the tab set of a player with no school; once the school is made, Tabs2
				// (a member's set) shows instead.
				game.Click("SchoolSceneUI/Tabs/e_2");
				game.Show(eUI.SchoolCreateUI);
				game.Type("SchoolCreateUI/NameInput", name);
				game.Type("SchoolCreateUI/DescInput", "hello");
				game.Click("SchoolCreateUI/CreateBtn");
				game.Show(eUI.MsgBoxUI);
				// Compared with the game's own text table, not a literal, so the check follows
				// whatever text the game loads.
				Assert.Equal(Framework.ins.GetText().m_Text.CREATED_SCHOOL, game.Label("MsgBoxUI/Panel/Msg"));
				game.Click("MsgBoxUI/Panel/One/OkBtn");
				Assert.True(game.Until(() => Idle(game) && Text(game, "SchoolInfoUI/SchoolName") == name), Player.Shell.Show());
				Assert.True(game.Find("SchoolSceneUI/Tabs2").activeInHierarchy);
				Assert.Equal(100000, Framework.ins.GetMy().GetCoin());
				lock (State)
				{
					GameServer.School s = State.Schools.Single(x => x.Name == name);
					Assert.Equal(me.Serial, s.Master);
					Assert.Equal(s.Serial, me.SchoolSerial);
					Assert.Equal(100000, me.Coin);
				}
			}
		}

		[Fact]
		public void J36_a_join_request_waits_until_the_owner_accepts_it_in_the_chat()
		{
			GameServer.School s = null;
			GameServer.Account joiner = null, first = null;
			// joiner is the returning guest itself; first, made by Other, founds the school.
			using (Game game = Game.Returning(a => { joiner = a; first = Other(); s = NewSchool(first); }))
			{
				ToSchool(game);
				OpenFound(game, s.Name);
				Assert.True(game.Until(() => Idle(game) && game.Find("SchoolInfoUI/JoinBtn").activeInHierarchy));
				game.Click("SchoolInfoUI/JoinBtn");
				// The wait button replacing the join button is the client's sign that the request
				// was stored.
				Assert.True(game.Until(() => Idle(game) && game.Find("SchoolInfoUI/WaitBtn").activeInHierarchy), Player.Shell.Show());
				lock (State)
				{
					Assert.Contains(joiner.Serial, s.JoinRequests);
					Assert.Equal(s.Serial, joiner.JoinRequestingSchool);
				}
			}
			// The owner of that school (the founder handed it over) sees the request in the chat and accepts it.
			using (Game game = Game.Returning(a => { s.Members.Remove(first.Serial); s.Members.Add(a.Serial); s.Master = a.Serial; a.SchoolSerial = s.Serial; }))
			{
				ToSchool(game);
				game.Click("SchoolSceneUI/Tabs2/e_3");
				game.Show(eUI.SchoolChatUI);
				// FindPath is checked for null first because Find asserts that the object exists,
				// and inside Until that would fail the test instead of waiting for the row.
				Assert.True(game.Until(() => Idle(game) && Player.Shell.FindPath("SchoolChatUI/ScrollView/Table/e_0/AcceptBtn") != null
					&& game.Find("SchoolChatUI/ScrollView/Table/e_0/AcceptBtn").activeInHierarchy), Player.Shell.Show());
				Assert.StartsWith(joiner.Nick, game.Label("SchoolChatUI/ScrollView/Table/e_0/Subject"));
				game.Click("SchoolChatUI/ScrollView/Table/e_0/AcceptBtn");
				// The accept button going away marks the accept as handled; then the request must
				// be gone and the joiner a member.
				Assert.True(game.Until(() => Idle(game) && !game.Find("SchoolChatUI/ScrollView/Table/e_0/AcceptBtn").activeInHierarchy), Player.Shell.Show());
				lock (State)
				{
					Assert.Contains(joiner.Serial, s.Members);
					Assert.Equal(s.Serial, joiner.SchoolSerial);
					Assert.Empty(s.JoinRequests);
				}
			}
		}

		[Fact]
		public void J36_a_new_join_request_replaces_the_pending_one_after_a_confirm()
		{
			GameServer.School first = null, second = null;
			GameServer.Account me = null;
			using (Game game = Game.Returning(a =>
			{
				me = a;
				first = NewSchool(Other());
				second = NewSchool(Other());
				// A pending request to first is seeded in all three places the server keeps it:
				// the school's list, a Type 1 chat row addressed to the school, and the account's
				// JoinRequestingSchool.
				first.JoinRequests.Add(a.Serial);
				State.SchoolChats.Add(new GameServer.Chat { RowIndex = State.NewSerial(), Type = 1, From = a.Serial, To = first.Serial });
				a.JoinRequestingSchool = first.Serial;
			}))
			{
				ToSchool(game);
				OpenFound(game, second.Name);
				Assert.True(game.Until(() => Idle(game) && game.Find("SchoolInfoUI/JoinBtn").activeInHierarchy));
				game.Click("SchoolInfoUI/JoinBtn");
				game.Show(eUI.MsgBoxUI);
				// With a request pending, the join button first asks through a two-button box; OK
				// replaces the old request.
				Assert.Equal(Framework.ins.GetText().m_Text.PREV_JOIN_CANCEL, game.Label("MsgBoxUI/Panel/Msg"));
				game.Click("MsgBoxUI/Panel/Two/OkBtn");
				Assert.True(game.Until(() => Idle(game) && game.Find("SchoolInfoUI/WaitBtn").activeInHierarchy), Player.Shell.Show());
				lock (State)
				{
					Assert.Equal(second.Serial, me.JoinRequestingSchool);
					Assert.Contains(me.Serial, second.JoinRequests);
					Assert.Empty(first.JoinRequests);
					// The old request's chat row is removed along with the list entry.
					Assert.DoesNotContain(State.SchoolChats, c => c.To == first.Serial);
				}
			}
		}

		[Fact]
		public void J37_the_owner_edits_the_description_kicks_a_member_and_leaves()
		{
			GameServer.School s = null;
			GameServer.Account me = null, member = null;
			using (Game game = Game.Returning(a => { me = a; s = NewSchool(a); member = Other(s); }))
			{
				ToSchool(game);
				// For a school member, ToSchool leads on to the school's info screen instead of
				// the find screen.
				game.Show(eUI.SchoolInfoUI);
				Assert.True(game.Until(() => Idle(game) && Text(game, "SchoolInfoUI/ScrollView/Table/e_1/Name") == member.Nick), Player.Shell.Show());
				Assert.Equal(s.Name, game.Label("SchoolInfoUI/SchoolName"));

				game.Click("SchoolInfoUI/EditBtn");
				game.Type("SchoolInfoUI/DescInput", "new words");
				game.Click("SchoolInfoUI/OkBtn");
				game.Show(eUI.MsgBoxUI);
				game.Click("MsgBoxUI/Panel/One/OkBtn");
				// Read right after the box closes, without Until.
				Assert.Equal("new words", game.Label("SchoolInfoUI/SchoolDesc"));
				lock (State)
					Assert.Equal("new words", s.Desc);

				game.Click("SchoolInfoUI/ScrollView/Table/e_1/MenuBtn");
				game.Click("SchoolInfoUI/ScrollView/Table/e_1/MenuBtn/OwnerMenuLayer/KickBtn");
				game.Show(eUI.MsgBoxUI);
				Assert.Equal(Framework.ins.GetText().m_Text.WHO_REALLY_KICK, game.Label("MsgBoxUI/Panel/Msg"));
				game.Click("MsgBoxUI/Panel/Two/OkBtn");
				// Worked number: 2 members minus the kicked one gives "1/30".
				Assert.True(game.Until(() => Idle(game) && game.Label("SchoolInfoUI/MemberCount") == "1/30"), Player.Shell.Show());
				Assert.Null(Text(game, "SchoolInfoUI/ScrollView/Table/e_1/Name"));
				lock (State)
				{
					// A SchoolSerial of 0 means the account is in no school.
					Assert.Equal(0, member.SchoolSerial);
					Assert.DoesNotContain(member.Serial, s.Members);
				}

				// With the member kicked the owner is the only one left, and leaving then removes
				// the school from State.Schools as well.
				game.Click("SchoolInfoUI/LeaveBtn");
				game.Show(eUI.MsgBoxUI);
				game.Click("MsgBoxUI/Panel/Two/OkBtn");
				Assert.True(game.Until(() => Idle(game) && game.Find("SchoolSceneUI/Tabs").activeInHierarchy), Player.Shell.Show());
				Assert.False(Framework.ins.GetMy().IsExistSchool());
				lock (State)
				{
					Assert.Equal(0, me.SchoolSerial);
					Assert.DoesNotContain(s, State.Schools);
				}
			}
		}

		[Fact]
		public void J38_a_visit_puts_a_members_baby_to_sleep_with_the_visitors_items()
		{
			GameServer.Account me = null, member = null;
			DateTime asleep = DateTime.Now.AddSeconds(-1900);	// past the 1800 s cycle, in the 600 s of heart time
			using (Game game = Game.Returning(a =>
			{
				me = a;
				// Three each of items 10000 and 11000; the visit uses one of each.
				a.Inven[10000] = new GameServer.Item { Count = 3 };
				a.Inven[11000] = new GameServer.Item { Count = 3 };
				// The member sits in a school founded by the visiting player, so the visit goes
				// through the owner's menu.
				member = Other(NewSchool(a));
				member.Baby.LastCare[0] = asleep;
			}))
			{
				ToSchool(game);
				Assert.True(game.Until(() => Idle(game) && Text(game, "SchoolInfoUI/ScrollView/Table/e_1/Name") == member.Nick), Player.Shell.Show());
				game.Click("SchoolInfoUI/ScrollView/Table/e_1/MenuBtn");
				game.Click("SchoolInfoUI/ScrollView/Table/e_1/MenuBtn/OwnerMenuLayer/VisitBtn");
				game.Show(eUI.VisitTopUI);
				// The flag holds during the visit and is checked to be off again after the return.
				Assert.True(Framework.ins.IsSchoolMemberVisitMode());
				Assert.True(game.Until(() => Idle(game) && game.Visible(eUI.LivingRoomSceneUI)));

				game.Click("LivingRoomSceneUI/Btns/e_3");
				game.Show(eUI.BabyRoomSceneUI);
				game.Click("BabyRoomSceneUI/MenusBtn");
				game.Show(eUI.RightSlotUI);
				// The first item listed goes into each of slots e_1 and e_2 before starting.
				game.Click("RightSlotUI/Root/BasicLayer/OpenBtn");
				game.Click("RightSlotUI/Root/Slots/e_1");
				game.Click("RightSlotUI/Root/ExpandLayer/ScrollView/Table/e_0");
				game.Click("RightSlotUI/Root/Slots/e_2");
				game.Click("RightSlotUI/Root/ExpandLayer/ScrollView/Table/e_0");
				game.Click("RightSlotUI/Root/StartBtn");
				// Reads the baby under the lock because the server's thread writes it; a later
				// care time means the sleep took place.
				Assert.True(game.Until(() => { lock (State) return member.Baby.LastCare[0] > asleep; }), Player.Shell.Show());
				lock (State)
					Assert.Equal(2, me.Inven[10000].Count);
				Assert.True(game.Until(() => Idle(game) && Framework.ins.GetMy().GetItemCountFromInven(11000) == 2));
				game.Show(eUI.GranulResultUI);
				Assert.Equal("30", game.Label("GranulResultUI/Panel/RewardLayer/Table/e_2/Coin"));	// the sleep's coin and the two items' coins
				game.Click("GranulResultUI/Panel/GetBtn");

				game.Click("BabyRoomSceneUI/BackBtn");
				game.Show(eUI.VisitTopUI);
				// Returning from the visit leads back to the school's info screen and ends visit
				// mode.
				game.Click("VisitTopUI/ReturnBtn");
				game.Show(eUI.SchoolInfoUI);
				Assert.False(Framework.ins.IsSchoolMemberVisitMode());
			}
		}

		[Fact]
		public void J35_guests_and_players_short_of_coins_found_no_school()
		{
			XmlText text = null;
			// This guest has more than enough coins, so the refusal that follows is because it is
			// a guest, not because of coins.
			using (Game game = Game.Returning(a => a.Coin = 600000))
			{
				ToSchool(game);
				game.Click("SchoolSceneUI/Tabs/e_2");
				game.Show(eUI.MsgBoxUI);
				// Kept for the second game, after this one's Dispose.
				text = Framework.ins.GetText().m_Text;
				Assert.Equal(text.GUEST_SCHOOL_CREATE_FAIL, game.Label("MsgBoxUI/Panel/Msg"));
				Assert.False(game.Visible(eUI.SchoolCreateUI));
			}
			GameServer.Account me = null;
			// 499999 is one coin short of the 500000 cost.
			using (Game game = Signed(a => { me = a; a.Coin = 499999; }))
			{
				ToSchool(game);
				game.Click("SchoolSceneUI/Tabs/e_2");
				game.Show(eUI.SchoolCreateUI);
				game.Type("SchoolCreateUI/NameInput", Game.NewName());
				game.Type("SchoolCreateUI/DescInput", "hello");
				game.Click("SchoolCreateUI/CreateBtn");
				game.Show(eUI.MsgBoxUI);
				Assert.Equal(text.LACK_COIN, game.Label("MsgBoxUI/Panel/Msg"));
				// No wait screen is left open, and the server's coins and school are unchanged.
				Assert.False(game.Visible(eUI.NetWaitUI));
				lock (State)
				{
					Assert.Equal(0, me.SchoolSerial);
					Assert.Equal(499999, me.Coin);
				}
			}
		}

		[Fact]
		public void J36_a_full_school_takes_no_join_request()
		{
			GameServer.School s = null;
			GameServer.Account me = null;
			// The owner plus 29 Others makes 30 members, the cap shown as "30/30".
			using (Game game = Game.Returning(a => { me = a; s = NewSchool(Other()); for (int i = 1; i < 30; ++i) Other(s); }))
			{
				ToSchool(game);
				OpenFound(game, s.Name);
				Assert.True(game.Until(() => Idle(game) && game.Label("SchoolInfoUI/MemberCount") == "30/30"), Player.Shell.Show());
				// The join button is still clickable when the school is full; the refusal comes as
				// a message box.
				game.Click("SchoolInfoUI/JoinBtn");
				game.Show(eUI.MsgBoxUI);
				Assert.Equal(Framework.ins.GetText().m_Text.MAX_MEMBER, game.Label("MsgBoxUI/Panel/Msg"));
				lock (State)
				{
					Assert.Empty(s.JoinRequests);
					Assert.Equal(0, me.JoinRequestingSchool);
				}
			}
		}

		[Fact]
		public void J38_a_member_without_a_baby_is_not_visited()
		{
			GameServer.Account member = null;
			// The baby is removed after Other made it, so the member is listed but has no baby to
			// visit.
			using (Game game = Game.Returning(a => { member = Other(NewSchool(a)); member.Baby = null; }))
			{
				ToSchool(game);
				Assert.True(game.Until(() => Idle(game) && Text(game, "SchoolInfoUI/ScrollView/Table/e_1/Name") == member.Nick), Player.Shell.Show());
				game.Click("SchoolInfoUI/ScrollView/Table/e_1/MenuBtn");
				game.Click("SchoolInfoUI/ScrollView/Table/e_1/MenuBtn/OwnerMenuLayer/VisitBtn");
				game.Show(eUI.MsgBoxUI);
				Text text = Framework.ins.GetText();
				// The expected text is built the way the game builds it, with the member's nick
				// put into the template.
				Assert.Equal(text.GetParamString(text.m_Text.FRIEND_NOT_EXIST_BABY, member.Nick), game.Label("MsgBoxUI/Panel/Msg"));
				Assert.False(Framework.ins.IsSchoolMemberVisitMode());
				Assert.True(game.Visible(eUI.SchoolInfoUI));
			}
		}

		[Fact]
		public void J39_a_school_chat_message_shows_at_the_top()
		{
			GameServer.School s = null;
			using (Game game = Game.Returning(a => { s = NewSchool(a); }))
			{
				ToSchool(game);
				game.Click("SchoolSceneUI/Tabs2/e_3");
				game.Show(eUI.SchoolChatUI);
				Assert.True(game.Until(() => Idle(game)));
				game.Type("SchoolChatUI/ChatInput", "hello all");
				game.Click("SchoolChatUI/SendBtn");
				// The newest message is the top row, e_0.
				Assert.True(game.Until(() => Idle(game) && Text(game, "SchoolChatUI/ScrollView/Table/e_0/Desc") == "hello all"), Player.Shell.Show());
				lock (State)
					Assert.Single(State.SchoolChats, c => c.To == s.Serial && c.Msg == "hello all");
			}
		}

		[Fact]
		public void J40_the_owner_starts_a_battle_in_a_free_subject_and_claims_its_reward()
		{
			GameServer.Account me = null, member = null, rival = null;
			GameServer.School s = null;
			// rival gets a guest id and TutoStep 3 so that Game.Login can start as it in the
			// second part.
			using (Game game = Game.Returning(a => { me = a; s = NewSchool(a); s.Win = 2; s.Lose = 1; member = Other(s); rival = Other(); rival.Id = "guest" + rival.Serial; rival.TutoStep = 3;
				var rs = NewSchool(rival); State.Schools.Remove(rs); State.Schools.Insert(0, rs);	// the first other school is the opponent
				// The same Stat[3] on all three babies.
				me.Baby.Stat[3] = member.Baby.Stat[3] = rival.Baby.Stat[3] = 100; }))
			{
				ToSchool(game);
				game.Click("SchoolSceneUI/Tabs2/e_2");
				game.Show(eUI.SchoolBattleConsoleUI);
				// A non-empty reward label marks the console as loaded.
				Assert.True(game.Until(() => Idle(game) && game.Label("SchoolBattleConsoleUI/Reward").Length > 0), Player.Shell.Show());
				Assert.Equal("N/A", game.Label("SchoolBattleConsoleUI/ResultLayer/e_1/Name"));	// no battle fought yet
				// Built from the seeded s.Win of 2 and s.Lose of 1.
				Assert.Equal("2승 1패", game.Label("SchoolBattleConsoleUI/TotalVs"));
				game.Click("SchoolBattleConsoleUI/TitleLayer/e_3");
				game.Click("SchoolBattleConsoleUI/TitleLayer/p_3");
				// The result rows list me as e_1 and member as e_2.
				Assert.True(game.Until(() => Idle(game) && Text(game, "SchoolBattleConsoleUI/ResultLayer/e_2/Name") == member.Nick), Player.Shell.Show());
				Assert.Equal(me.Nick, game.Label("SchoolBattleConsoleUI/ResultLayer/e_1/Name"));
				Assert.Equal("3승 1패", game.Label("SchoolBattleConsoleUI/TotalVs"));	// a draw of charm 100 and a win against no one
				// Once a subject's battle has started, its start button is disabled so it can't be
				// fought again.
				Assert.False(game.Find("SchoolBattleConsoleUI/TitleLayer/p_3").GetComponent<UIButton>().isEnabled);
				lock (State)
				{
					// The battle is recorded on both sides: in me's SchoolVs and as an entry in
					// the rival school's Battles.
					Assert.Equal(1, me.SchoolVs[2]);
					Assert.Single(State.Schools.First(x => x.Master == rival.Serial).Battles, b => b.VsMember == me.Serial && b.Vs == 2 && b.Title == 2);
				}

				game.Click("SchoolBattleConsoleUI/RewardGetBtn");
				game.Show(eUI.MsgBoxUI);
				Assert.Equal(Framework.ins.GetText().m_Text.REWARD_SEND_GIFT, game.Label("MsgBoxUI/Panel/Msg"));
				// Claiming disables the reward button, so the reward is sent only once.
				Assert.False(game.Find("SchoolBattleConsoleUI/RewardGetBtn").GetComponent<UIButton>().isEnabled);
				lock (State)
				{
					Assert.Single(me.Gifts, g => g.ItemCode == 10000 && g.ItemCount == 3 && g.Coin == 300);	// reward 3 of school_battle_reward.xml
					// The member's gift carries no item (ItemCode -1) and the same 300 coins as
					// the master's.
					Assert.Single(member.Gifts, g => g.ItemCode == -1 && g.Coin == 300);
				}
			}
			// The other school's console counts the unopposed member's row too: it lost, with no reward.
			using (Game game = Game.Login(rival))
			{
				ToSchool(game);
				game.Click("SchoolSceneUI/Tabs2/e_2");
				game.Show(eUI.SchoolBattleConsoleUI);
				game.Click("SchoolBattleConsoleUI/TitleLayer/e_3");
				// Row e_2's VsName is the member who had no opponent in the rival school.
				Assert.True(game.Until(() => Idle(game) && Text(game, "SchoolBattleConsoleUI/ResultLayer/e_2/VsName") == member.Nick), Player.Shell.Show());
				// The rival school starts with no record, so the single lost row gives 0 wins and
				// 1 loss.
				Assert.Equal("0승 1패", game.Label("SchoolBattleConsoleUI/TotalVs"));
				Assert.True(game.Find("SchoolBattleConsoleUI/ResultActionLayer/Lose").activeSelf);
				Assert.False(game.Find("SchoolBattleConsoleUI/RewardGetBtn").GetComponent<UIButton>().isEnabled);
			}
		}
	}
}
