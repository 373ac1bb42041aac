/*
 * Tests of the start, from first boot to the living room, and of the two HTTP network classes.
 * Each test starts its own Game, with its own temp home and a reset engine, and waits on UI state.
 * Tests that change shared settings (GAME_SIGNED_IN_ACCOUNT, the server's status, the default web
 * proxy) restore them in finally, since the tests run one at a time against the one static server.
 * The last test skips that server and uses a one-shot TCP listener that splits its reply, to check
 * that WebNetwork and WebCheckNetwork read the reply whole.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary> The start and the way in: J00-J04, and the Main scene's Framework. </summary>
	public class StartTests
	{
		[Fact]
		public void Main_scene_boots_to_the_intro()
		{
			// No home is given, so this is a new phone with no saves: a first launch.
			using (Game game = new Game())
			{
				game.Show(eUI.IntroSceneUI);
				// The intro screen's framework is the same Framework singleton.
				Assert.Same(Framework.ins, UiMgr.ins.Get(eUI.IntroSceneUI).GetFramework());
				Assert.False(game.Visible(eUI.TitleSceneUI));
			}
		}

		[Fact]
		public void J00_patch_downloads_both_bundles_and_ResMgr_finds_their_assets()
		{
			using (Game game = new Game())
			{
				game.Show(eUI.IntroSceneUI);
				Assert.Equal(1, PlayerPrefs.GetInt("BundleVersion0"));
				Assert.Equal(1, PlayerPrefs.GetInt("BundleVersion1"));
				TextAsset asset = ResMgr.Load<TextAsset>("Text/patched");
				Assert.NotNull(asset);
				Assert.False(string.IsNullOrEmpty(asset.text));
			}
		}

		[Fact]
		public void J01_prologue_and_terms_lead_to_the_title()
		{
			using (Game game = new Game())
			{
				game.Show(eUI.IntroSceneUI);
				game.Click("IntroSceneUI/SkipAllButton");
				game.Show(eUI.AgreeSceneUI);
				// The confirm button is disabled until both toggles are clicked.
				Assert.False(game.Find("AgreeSceneUI/ConfirmButton").GetComponent<UIButton>().isEnabled);
				game.Click("AgreeSceneUI/LeftToggleBtn");
				game.Click("AgreeSceneUI/RightToggleBtn");
				game.Click("AgreeSceneUI/ConfirmButton");
				game.Show(eUI.TitleSceneUI);
				// The stored date has the same short format that Game.Login writes to skip the
				// terms on a later start.
				Assert.Equal(DateTime.Now.ToShortDateString(), PlayerPrefs.GetString("LastAgreeDate"));
			}
		}

		[Fact]
		public void J02_new_guest_gets_a_random_account_and_goes_to_baby_creation()
		{
			using (Game game = new Game())
			{
				game.NewGuest();
				string account = Preference.GetAccountId();
				Assert.False(string.IsNullOrEmpty(account));
				Assert.True(Framework.ins.m_GuestLogin);
				lock (Game.Server.State)
					Assert.Contains(Game.Server.State.Accounts, a => a.Id == account);
			}
		}

		[Fact]
		public void J03_platform_login_certifies_the_signed_in_account()
		{
			string id = Game.NewName() + "@mail.example";
			// Set before the game starts so that platform login finds an account; cleared in
			// finally even if the test fails.
			Environment.SetEnvironmentVariable("GAME_SIGNED_IN_ACCOUNT", id);
			try
			{
				using (Game game = new Game())
				{
					game.ToTitle();
					game.Click("TitleSceneUI/GLoginBtn");
					game.Show(eUI.BabyCreateSceneUI);
					Assert.False(Framework.ins.m_GuestLogin);
					lock (Game.Server.State)
						Assert.Contains(Game.Server.State.Accounts, a => a.Id == id);
				}
			}
			finally { Environment.SetEnvironmentVariable("GAME_SIGNED_IN_ACCOUNT", null); }
		}

		[Fact]
		public void J03_platform_login_without_an_account_says_so()
		{
			// With no signed-in account, platform login fails, and the OK closes the application.
			using (Game game = new Game())
			{
				game.ToTitle();
				game.Click("TitleSceneUI/GLoginBtn");
				game.Show(eUI.MsgBoxUI);
				Assert.Equal(Framework.ins.GetText().m_Text.NOT_EXIST_EMAIL_ACCOUNT, game.Label("MsgBoxUI/Panel/Msg"));
				game.Click("MsgBoxUI/Panel/One/OkBtn");
				Assert.True(Application.isQuitting);
			}
		}

		[Fact]
		public void J04_returning_player_goes_straight_to_the_living_room()
		{
			string home;
			string name = Game.NewName();
			using (Game game = new Game())
			{
				game.NewGuest();
				game.CreateBaby(name);
				home = game.Home;
			}
			// The same home, and so the same files folder and Data.txt, makes this start look like
			// the same phone coming back.
			using (Game game = new Game(home))
			{
				game.Show(eUI.LivingRoomSceneUI);
				Assert.False(game.Visible(eUI.TitleSceneUI));
				game.Show(eUI.SceneTopUI);
				User my = Framework.ins.GetMy();
				// The top bar shows the coins with comma grouping, unlike cash and level.
				Assert.Equal(Func.GetCommaNumber(my.GetCoin()), game.Label("SceneTopUI/MoneyLayer/HeartCoin"));
				Assert.Equal(my.GetCash().ToString(), game.Label("SceneTopUI/MoneyLayer/Cash"));
				Assert.Equal(my.GetLv().ToString(), game.Label("SceneTopUI/ExpBar/Lv"));
				Assert.True(game.Find("SceneTopUI/SpringLayer/SleepBar/Bar").activeInHierarchy);
			}
		}

		[Fact]
		public void Server_off_shows_the_maintenance_box_and_quits()
		{
			// These are changed on the shared server; the status is put back to "on" in finally.
			Game.Server.ServerStatus = "off";
			Game.Server.StartTime = "2026-01-01 10:00:00";
			Game.Server.EndTime = "2026-01-01 12:00:00";
			try
			{
				using (Game game = new Game())
				{
					game.ToTitle();
					game.Click("TitleSceneUI/GuestLoginBtn");
					game.Click("MsgBoxUI/Panel/Two/OkBtn");
					// Any of these outcomes counts, as long as the start never reaches baby
					// creation.
					Assert.True(game.Until(() => Application.isQuitting || game.Visible(eUI.ServerCheckMsgBoxUI) || (game.Visible(eUI.MsgBoxUI) && !game.Visible(eUI.TitleSceneUI))), Player.Shell.Show());
					Assert.False(game.Visible(eUI.BabyCreateSceneUI));
				}
			}
			finally { Game.Server.ServerStatus = "on"; }
		}

		/// <summary> A one-shot HTTP server: after the request it sends the head, part of the body, and after a pause the rest (or drops the connection). </summary>
		static string ReplyInTwoChunks(byte[] body, int first, bool drop)
		{
			// Port 0 picks a free port; the URL is built from the one actually bound.
			TcpListener l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			Task.Run(() =>
			{
				using (TcpClient c = l.AcceptTcpClient())
				{
					NetworkStream s = c.GetStream();
					byte[] buf = new byte[4096];
					string head = "";
					while (!head.Contains("\r\n\r\n")) head += Encoding.ASCII.GetString(buf, 0, s.Read(buf, 0, buf.Length));
					// Content-Length gives the whole body, so the client must wait for more than
					// the first part.
					byte[] top = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
					s.Write(top, 0, top.Length);
					s.Write(body, 0, first);
					s.Flush();
					// The pause makes the first part arrive alone, so the client has to put the
					// body together from more than one read.
					Thread.Sleep(300);
					// When drop is set, the connection closes with the body short of its
					// Content-Length.
					if (!drop) s.Write(body, first, body.Length - first);
				}
				l.Stop();
			});
			return "http://127.0.0.1:" + ((IPEndPoint)l.LocalEndpoint).Port + "/";
		}

		[Fact]
		public void A_reply_in_two_chunks_is_read_whole_by_both_connections_and_a_dropped_one_reports_the_error()
		{
			IWebProxy proxy = WebRequest.DefaultWebProxy;
			WebRequest.DefaultWebProxy = null;	// straight to the one-shot server, past the game's proxy to the server stand-in
			try
			{
				byte[] body = { 12, 0, 1, 9, 7, 0, 0, 0, 9, 0, 0, 0 };	// size 12, group 1, msg 9, the ints 7 and 9
				foreach (bool drop in new[] { false, true })
				{
					// A new network object for each case, since each one-shot server answers only
					// one request.
					WebNetwork net = new WebNetwork(ReplyInTwoChunks(body, 8, drop));
					int second = -1, errors = 0;
					net.SetRecvCallback((g, m, r) => { r.ReadInt(); second = r.ReadInt(); });
					net.SetErrorCallback(e => errors++);
					net.Send(1, 9, new byte[0], 0);
					// Update is polled until a reply, an error, or 20 seconds.
					for (DateTime end = DateTime.Now.AddSeconds(20); second < 0 && errors == 0 && DateTime.Now < end; Thread.Sleep(10)) net.Update(0);
					// Whole reply: the callback sees 9 and no error. Dropped reply: the callback
					// never runs and exactly one error is reported.
					Assert.Equal(drop ? -1 : 9, second);
					Assert.Equal(drop ? 1 : 0, errors);
				}
				WebCheckNetwork check = new WebCheckNetwork(null, ReplyInTwoChunks(body, 8, false));
				int last = -1;
				// This callback skips two ints before the one it checks, unlike WebNetwork's
				// callback, which checks the second.
				check.SetRecvCallback(r => { r.ReadInt(); r.ReadInt(); last = r.ReadInt(); });
				check.SendServerStateCheck();
				for (DateTime end = DateTime.Now.AddSeconds(20); last < 0 && DateTime.Now < end; Thread.Sleep(10)) check.Update(0);
				Assert.Equal(9, last);
			}
			finally { WebRequest.DefaultWebProxy = proxy; }
		}
	}
}
