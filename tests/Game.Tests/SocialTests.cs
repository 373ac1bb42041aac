/*
 * Drives the client's friend, mail, visit, chat, gift, news and attendance screens end to end
 * against the in-process game server's state. Each test seeds accounts, mails, gifts or news
 * through the Game.Returning setup callback, then clicks hierarchy paths. It waits with Until
 * until the screen settles and the network wait overlay is gone, then checks both the labels and
 * the server records. The helpers Other, MakeFriends, ToFriends and DeleteOnlyFriend share setup
 * and navigation, and OnReceivedRequest hands back an open game that its caller disposes. Most
 * assertions pass Player.Shell.Show() as their failure message.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary> J25-J33: friends, requests, notice mail, visits, chat, gifts, news, notices and attendance. </summary>
	public class SocialTests
	{
		/// <summary>
		/// Every read of server records in the tests below is wrapped in lock (State).
		/// </summary>
		static GameServer.State State { get { return Game.Server.State; } }

		/// <summary> Another player with a baby (call under the state's lock); the user lists show only nicknames with daddy or mom. </summary>
		static GameServer.Account Other()
		{
			GameServer.Account x = State.NewAccount(Game.NewName(), "pw");
			// J26 searches with only the text before the first space, so the generated name and
			// this suffix must stay separated by exactly one space.
			x.Nick = Game.NewName() + " 엄마";
			x.Lv = 3;
			// All four care timestamps start at now, so every need reads as just met; J29
			// backdates index 1 to put the meal need into heart time.
			x.Baby = new GameServer.Baby { Name = Game.NewName(), Serial = (int)State.NewSerial(), LastCare = Enumerable.Repeat(DateTime.Now, 4).ToArray() };
			return x;
		}

		/// <summary>
		/// Friendship is stored on both sides as the other account's Serial. J25 checks that
		/// deleting from the client clears the friend's side as well.
		/// </summary>
		static void MakeFriends(GameServer.Account a, GameServer.Account b)
		{
			a.Friends.Add(b.Serial);
			b.Friends.Add(a.Serial);
		}

		/// <summary> The living room's main room door, then the phone: FriendUI on its friend list. </summary>
		static void ToFriends(Game game)
		{
			game.Click("LivingRoomSceneUI/Btns/e_5");
			game.Show(eUI.MainRoomSceneUI);
			game.Click("MainRoomSceneUI/PhoneBtn");
			game.Show(eUI.FriendListUI);
			// The friend list loads over the network, so rows and the count label are only read
			// once the wait overlay is gone.
			Assert.True(game.Until(() => !game.Visible(eUI.NetWaitUI)), Player.Shell.Show());
		}

		/// <summary> The friend list's first row: menu, delete, OK; waits for the empty list. </summary>
		static void DeleteOnlyFriend(Game game)
		{
			// This only works with exactly one friend: with more, the count never reaches "0/20"
			// and the Until check fails.
			game.Click("FriendListUI/ScrollView/Table/e_0/MenuBtn");
			game.Click("FriendListUI/ScrollView/Table/e_0/MenuBtn/MenuLayer/DeleteBtn");
			game.Show(eUI.MsgBoxUI);
			// OK is on the two-button layout of the confirmation box.
			game.Click("MsgBoxUI/Panel/Two/OkBtn");
			Assert.True(game.Until(() => game.Label("FriendListUI/Tabs/FriendCount") == "0/20" && !game.Visible(eUI.NetWaitUI)), Player.Shell.Show());
		}

		/// <summary>
		/// Looks up the client's own account by the id it saved in its preferences; call under the
		/// state's lock like the other reads.
		/// </summary>
		static GameServer.Account Me()
		{
			return State.Find(Preference.GetAccountId());
		}

		[Fact]
		public void J25_friend_list_shows_a_friend_and_delete_removes_them()
		{
			GameServer.Account friend = null;
			// friend is assigned inside the setup callback so the test body can compare against it
			// later.
			using (Game game = Game.Returning(a => { friend = Other(); MakeFriends(a, friend); }))
			{
				ToFriends(game);
				// The count reads current friends over a cap of 20; waiting for "1/20" makes sure
				// the row exists before its name is read.
				Assert.True(game.Until(() => game.Label("FriendListUI/Tabs/FriendCount") == "1/20"), Player.Shell.Show());
				Assert.Equal(friend.Nick, game.Label("FriendListUI/ScrollView/Table/e_0/Name"));
				DeleteOnlyFriend(game);
				// Deleting on the client must also remove the reverse link held on the friend's
				// account.
				lock (State)
					Assert.Empty(friend.Friends);
			}
		}

		[Fact]
		public void J26_find_a_user_by_name_and_send_a_friend_request()
		{
			GameServer.Account other = null;
			using (Game game = Game.Returning(a => other = Other()))
			{
				ToFriends(game);
				game.Click("FriendUI/Tabs/e_2");
				game.Show(eUI.FriendFindUI);
				Assert.True(game.Until(() => !game.Visible(eUI.NetWaitUI)), Player.Shell.Show());
				// For a nickname such as "abc 엄마" this types "abc", while the row below must show
				// the full nickname.
				game.Type("FriendFindUI/NameInput", other.Nick.Split(' ')[0]);
				game.Click("FriendFindUI/FindBtn");
				// The result row and its FriendBtn only exist once the search reply arrives, so
				// both are waited for before clicking.
				Assert.True(game.Until(() => Player.Shell.FindPath("FriendFindUI/ScrollView/Table/e_0/FriendBtn") != null
					&& game.Label("FriendFindUI/ScrollView/Table/e_0/Name") == other.Nick && !game.Visible(eUI.NetWaitUI)), Player.Shell.Show());
				game.Click("FriendFindUI/ScrollView/Table/e_0/FriendBtn");
				Assert.True(game.Until(() => game.Find("FriendFindUI/ScrollView/Table/e_0/Requesting").activeInHierarchy), Player.Shell.Show());
				// A friend request is stored on the server as a Type 1 mail from the sender's
				// Serial to the receiver's.
				lock (State)
					Assert.Contains(State.Mails, m => m.Type == 1 && m.From == Me().Serial && m.To == other.Serial);
			}
		}

		/// <summary> A returning player with a friend request from another player, on the received requests tab. </summary>
		static Game OnReceivedRequest(out GameServer.Account from)
		{
			GameServer.Account other = null;
			Game game = Game.Returning(a =>
			{
				other = Other();
				// Seeds a pending request the same way J26 produces one, with the requester's
				// nickname as both sender name and subject.
				State.Mails.Add(new GameServer.Mail { RowIndex = State.NewSerial(), Type = 1, From = other.Serial, To = a.Serial, FromName = other.Nick, Subject = other.Nick });
			});
			from = other;
			ToFriends(game);
			game.Click("FriendUI/Tabs/e_3");
			game.Show(eUI.FriendMailListUI);
			// The first row's AcceptBtn appears only after the received list has loaded.
			Assert.True(game.Until(() => Player.Shell.FindPath("FriendMailListUI/ScrollView2/Table/e_0/AcceptBtn") != null && !game.Visible(eUI.NetWaitUI)), Player.Shell.Show());
			// The caller owns the returned game and disposes it with using.
			return game;
		}

		[Fact]
		public void J27_accept_a_received_friend_request()
		{
			GameServer.Account other;
			using (Game game = OnReceivedRequest(out other))
			{
				Assert.Equal(other.Nick, game.Label("FriendMailListUI/ScrollView2/Table/e_0/Name"));
				Assert.False(game.Visible(eUI.MsgBoxUI), Player.Shell.Show());	// the sent-request count query is no error
				game.Click("FriendMailListUI/ScrollView2/Table/e_0/AcceptBtn");
				game.Show(eUI.MsgBoxUI);
				// The confirmation message names the requester.
				Assert.Contains(other.Nick, game.Label("MsgBoxUI/Panel/Msg"));
				// The request tab's count moving to "1/20" shows the acceptance reached the server
				// and came back.
				Assert.True(game.Until(() => game.Label("FriendMailListUI/ReqTab/FriendCount") == "1/20"), Player.Shell.Show());
				lock (State)
					Assert.Contains(Me().Serial, other.Friends);
			}
		}

		[Fact]
		public void J27_refusing_a_received_request_makes_no_friends()
		{
			GameServer.Account from;
			using (Game game = OnReceivedRequest(out from))
			{
				game.Click("FriendMailListUI/ScrollView2/Table/e_0/RefuseBtn");
				// NoReqMsg becomes active once the received list is empty.
				Assert.True(game.Until(() => game.Find("FriendMailListUI/NoReqMsg").activeInHierarchy && !game.Visible(eUI.NetWaitUI)), Player.Shell.Show());
				lock (State)
				{
					// Refusing deletes the request mail instead of keeping it around.
					Assert.DoesNotContain(State.Mails, m => m.Type == 1 && m.From == from.Serial);
					Assert.Empty(Me().Friends);
				}
			}
		}

		[Fact]
		public void J28_notice_mail_shows_its_title_and_body()
		{
			using (Game game = Game.Returning(a => State.Mails.Add(new GameServer.Mail { RowIndex = State.NewSerial(), Type = 2, To = a.Serial, FromName = "GM", Subject = "Title.Body" })))
			{
				ToFriends(game);
				game.Click("FriendUI/Tabs/e_4");
				game.Show(eUI.FriendMailListUI);
				Assert.True(game.Until(() => Player.Shell.FindPath("FriendMailListUI/ScrollView/Table/e_0/SubjectTitle") != null), Player.Shell.Show());
				// The list splits the subject after the period, so "Title.Body" becomes "Title."
				// (period kept) in SubjectTitle and "Body" in Subject.
				Assert.Equal("Title.", game.Label("FriendMailListUI/ScrollView/Table/e_0/SubjectTitle"));
				Assert.Equal("Body", game.Label("FriendMailListUI/ScrollView/Table/e_0/Subject"));
			}
		}

		[Fact]
		public void J29_visit_a_friend_feed_their_baby_in_heart_time_and_return()
		{
			GameServer.Account friend = null;
			using (Game game = Game.Returning(a =>
			{
				friend = Other();
				MakeFriends(a, friend);
				friend.Baby.LastCare[1] = DateTime.Now.AddSeconds(-1850);	// meal: past its 1800 s cycle, in heart time
				// The visitor gets three of each of two items, so a used item shows up as a drop
				// from 3 to 2.
				a.Inven[20000] = new GameServer.Item { Count = 3 };
				a.Inven[21000] = new GameServer.Item { Count = 3 };
			}))
			{
				ToFriends(game);
				game.Click("FriendListUI/ScrollView/Table/e_0/MenuBtn");
				game.Click("FriendListUI/ScrollView/Table/e_0/MenuBtn/MenuLayer/VisitBtn");
				game.Show(eUI.VisitTopUI);
				// While visiting, the top bar's title names the friend whose home is shown.
				Assert.Contains(friend.Nick, game.Label("VisitTopUI/MainTitle"));
				game.Click("LivingRoomSceneUI/Btns/e_1");
				game.Show(eUI.KitchenSceneUI);
				game.Click("KitchenSceneUI/MenusBtn");
				game.Show(eUI.LeftSlotUI);
				// Picks the first entry from slot e_1's list, then from slot e_2's list, and
				// closes the picker.
				game.Click("LeftSlotUI/Root/Slots/e_1");
				game.Click("LeftSlotUI/Root/ExpandLayer/ScrollView/Table/e_0");
				game.Click("LeftSlotUI/Root/Slots/e_2");
				game.Click("LeftSlotUI/Root/ExpandLayer/ScrollView/Table/e_0");
				game.Click("LeftSlotUI/Root/ExpandLayer/CloseBtn");
				Assert.Equal("30", game.Label("LeftSlotUI/Root/ExpandLayer/HeartCoin"));	// the meal's coin and the two items' coins
				game.Click("LeftSlotUI/Root/StartBtn");
				// Using one item drops slot e_1's count from 3 to 2, which marks the care as
				// finished.
				Assert.True(game.Until(() => game.Label("LeftSlotUI/Root/Slots/e_1/Count") == "2"), Player.Shell.Show());
				lock (State)
				{
					// The meal timestamp on the friend's baby is reset to now by the visitor's
					// care.
					Assert.True(DateTime.Now - friend.Baby.LastCare[1] < TimeSpan.FromMinutes(1));
					Assert.Equal(2, Me().Inven[20000].Count);
					// The 30 coins from the reward are added to the visitor's account, giving
					// 1030.
					Assert.Equal(1030, Me().Coin);
					Assert.Equal(2, friend.Baby.Stat[0]);	// the two items' health
					// The friend's notice mail list (FriendMailListUI) reads the need and the gains from its subject.
					Assert.Contains(State.Mails, m => m.Type == 2 && m.To == friend.Serial && m.Subject.Contains("식사활동") && m.Subject.Contains(",건강 +2"));
				}
				// The result screen repeats the coin reward and the health gain that the server
				// stored.
				game.Show(eUI.GranulResultUI);
				Assert.Equal("30", game.Label("GranulResultUI/Panel/RewardLayer/Table/e_2/Coin"));
				Assert.Equal("+2", game.Label("GranulResultUI/Panel/Health"));
				game.Click("GranulResultUI/Panel/GetBtn");
				// The client's cached coins match the server's after collecting.
				Assert.Equal(1030, Framework.ins.GetMy().GetCoin());
				game.Click("KitchenSceneUI/BackBtn");
				game.Show(eUI.LivingRoomSceneUI);
				game.Click("VisitTopUI/ReturnBtn");
				game.Show(eUI.FriendUI);
				// Returning from the visit leaves friend visit mode and lands back on FriendUI.
				Assert.False(Framework.ins.IsFriendVisitMode());
			}
		}

		[Fact]
		public void J29_a_friends_baby_can_not_be_cared_for_before_its_heart_time()
		{
			GameServer.Account friend = null;
			using (Game game = Game.Returning(a =>
			{
				friend = Other();	// its needs were just met: no heart time
				MakeFriends(a, friend);
				a.Inven[20000] = new GameServer.Item { Count = 3 };
				a.Inven[21000] = new GameServer.Item { Count = 3 };
			}))
			{
				ToFriends(game);
				// The row's Icon children show needs that are in heart time; with all needs just
				// met, none of them is active.
				Assert.False(game.Find("FriendListUI/ScrollView/Table/e_0/Icon").transform.Cast<Transform>().Any(t => t.gameObject.activeSelf), Player.Shell.Show());
				game.Click("FriendListUI/ScrollView/Table/e_0/MenuBtn");
				game.Click("FriendListUI/ScrollView/Table/e_0/MenuBtn/MenuLayer/VisitBtn");
				game.Show(eUI.VisitTopUI);
				game.Click("LivingRoomSceneUI/Btns/e_1");
				game.Show(eUI.KitchenSceneUI);
				game.Click("KitchenSceneUI/MenusBtn");
				game.Show(eUI.LeftSlotUI);
				game.Click("LeftSlotUI/Root/Slots/e_1");
				game.Click("LeftSlotUI/Root/ExpandLayer/ScrollView/Table/e_0");
				game.Click("LeftSlotUI/Root/Slots/e_2");
				game.Click("LeftSlotUI/Root/ExpandLayer/ScrollView/Table/e_0");
				game.Click("LeftSlotUI/Root/ExpandLayer/CloseBtn");
				// Slot e_2 keeps its count of 3 because nothing can be started.
				Assert.Equal("3", game.Label("LeftSlotUI/Root/Slots/e_2/Count"));
				// StartBtn can't be pressed: its collider is disabled.
				Assert.False(game.Find("LeftSlotUI/Root/StartBtn").GetComponent<Collider>().enabled, Player.Shell.Show());
			}
		}

		[Fact]
		public void J30_send_a_chat_message_to_a_friend()
		{
			GameServer.Account friend = null;
			using (Game game = Game.Returning(a => { friend = Other(); MakeFriends(a, friend); }))
			{
				game.Click("LivingRoomSceneUI/Btns/e_5");
				game.Show(eUI.MainRoomSceneUI);
				// The chat is reached from the PC through NewsUI, on tab e_2.
				game.Click("MainRoomSceneUI/PcBtn");
				game.Show(eUI.NewsUI);
				game.Click("NewsUI/Tabs/e_2");
				game.Show(eUI.FriendChatUI);
				game.Click("FriendChatUI/ToBtn");
				game.Show(eUI.FriendListPopUI);
				// The recipient picker lists friends, and its first row appears once the list has
				// loaded.
				Assert.True(game.Until(() => Player.Shell.FindPath("FriendListPopUI/Panel/ScrollView/Table/e_0") != null), Player.Shell.Show());
				game.Click("FriendListPopUI/Panel/ScrollView/Table/e_0");
				Assert.Equal(friend.Nick, game.Label("FriendChatUI/ToBtn/Title"));
				game.Type("FriendChatUI/ChatInput", "hello");
				game.Click("FriendChatUI/SendBtn");
				// The sent message appears as the first chat row once the server accepts it.
				Assert.True(game.Until(() => Player.Shell.FindPath("FriendChatUI/ScrollView/Table/e_0/Desc") != null
					&& game.Label("FriendChatUI/ScrollView/Table/e_0/Desc") == "hello"), Player.Shell.Show());
				lock (State)
					Assert.Contains(State.FriendChats, c => c.To == friend.Serial && c.Msg == "hello");
				// After the friend is deleted the chat's picker no longer lists them.
				game.Click("NewsUI/CloseBtn");
				// Closing NewsUI leaves the main room shown, so the phone opens the friend list
				// directly without ToFriends.
				game.Click("MainRoomSceneUI/PhoneBtn");
				game.Show(eUI.FriendListUI);
				Assert.True(game.Until(() => !game.Visible(eUI.NetWaitUI)), Player.Shell.Show());
				DeleteOnlyFriend(game);
				game.Click("FriendUI/CloseBtn");
				game.Click("MainRoomSceneUI/PcBtn");
				game.Click("NewsUI/Tabs/e_2");
				game.Click("FriendChatUI/ToBtn");
				game.Show(eUI.FriendListPopUI);
				// With no friends, the picker's first row object stays in the hierarchy but is
				// inactive.
				Assert.False(game.Find("FriendListPopUI/Panel/ScrollView/Table/e_0").activeSelf, Player.Shell.Show());
			}
		}

		[Fact]
		public void J31_receive_a_gift_adds_its_coins_and_cash()
		{
			// The gift adds 500 coins and 5 cash to 1000 and 10, which the top bar shows as
			// "1,500" (with a thousands separator) and "15".
			using (Game game = Game.Returning(a => { a.Coin = 1000; a.Cash = 10; a.Gifts.Add(new GameServer.Gift { RowIndex = 1, Title = "Gift", Coin = 500, Cash = 5 }); }))
			{
				game.Click("LivingRoomSceneUI/GiftBtn");
				game.Show(eUI.GiftUI);
				Assert.True(game.Until(() => Player.Shell.FindPath("GiftUI/Panel/ScrollView/Table/e_0/GetBtn") != null), Player.Shell.Show());
				Assert.Equal("6일 23시간 59분", game.Label("GiftUI/Panel/ScrollView/Table/e_0/Date"));	// sent just now: 6 days 23 hours 59 minutes left
				game.Click("GiftUI/Panel/ScrollView/Table/e_0/GetBtn");
				// EmptyMsg becomes active once the only gift is collected and the list is empty.
				Assert.True(game.Until(() => game.Find("GiftUI/Panel/EmptyMsg").activeInHierarchy), Player.Shell.Show());
				Assert.True(game.Until(() => game.Label("SceneTopUI/MoneyLayer/HeartCoin") == "1,500" && game.Label("SceneTopUI/MoneyLayer/Cash") == "15"), Player.Shell.Show());
			}
		}

		[Fact]
		public void J32_news_opens_from_the_alarm_panel_with_the_news_rows()
		{
			string desc = Game.NewName();
			lock (State)
				State.News.Insert(0, new GameServer.News { RowIndex = State.NewSerial(), Desc = desc });
			using (Game game = Game.Returning())
			{
				game.Click("LivingRoomSceneUI/AlarmBtn");
				game.Click("LivingRoomSceneUI/AlarmSlidePanel/NoticeBtn");
				game.Show(eUI.NewsListUI);
				Assert.True(game.Until(() => Player.Shell.FindPath("NewsListUI/ScrollView/Table/e_0/Desc") != null), Player.Shell.Show());
				Assert.Equal(desc, game.Label("NewsListUI/ScrollView/Table/e_0/Desc"));
			}
		}

		[Fact]
		public void J33_closing_the_notice_opens_attendance_with_todays_check()
		{
			using (Game game = Game.Returning())
			{
				// A returning login first shows the notice; closing it opens attendance.
				game.Show(eUI.NoticeUI);
				Assert.True(game.Until(() => !game.Visible(eUI.NetWaitUI)));
				game.Click("NoticeUI/Panel/CloseBtn");
				game.Show(eUI.AttendanceUI);
				// A fresh account's first login counts as day 1, so e_1 carries today's red check.
				Assert.True(game.Find("AttendanceUI/Panel/AttendCheckList/e_1/RedCheck").activeInHierarchy, Player.Shell.Show());
				lock (State)
					Assert.Equal(1, Me().AttendanceCount);
			}
		}

		[Fact]
		public void J33_a_count_of_50_shows_all_24_days_checked_and_dimmed_with_the_second_tier_icon_on_day_7()
		{
			// With the last attendance a day ago, this login counts again and takes the count from
			// 49 to 50.
			using (Game game = Game.Returning(a => { a.AttendanceCount = 49; a.LastAttendance = DateTime.Now.AddDays(-1); }))
			{
				game.Show(eUI.NoticeUI);
				Assert.True(game.Until(() => !game.Visible(eUI.NetWaitUI)));
				game.Click("NoticeUI/Panel/CloseBtn");
				game.Show(eUI.AttendanceUI);
				// Day 24 shows a green check, meaning it is already collected.
				Assert.True(game.Find("AttendanceUI/Panel/AttendCheckList/e_24/GreenCheck").activeInHierarchy, Player.Shell.Show());
				Assert.Equal(0.4f, game.Find("AttendanceUI/Panel/ItemList/e_24/ItemIcon").GetComponent<UISprite>().color.r);	// collected days are dimmed
				Assert.Equal("Item_Gold_2", game.Find("AttendanceUI/Panel/ItemList/e_7/ItemIcon").GetComponent<UISprite>().spriteName);
				// The server stores the incremented count.
				lock (State)
					Assert.Equal(50, Me().AttendanceCount);
			}
		}
	}
}
