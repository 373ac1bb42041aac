using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Player;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>
	/// Boots the game through its own start (the Player's scene builders) against the server stand-in,
	/// which runs in the test process on a free loopback port, and drives it with the engine's input calls.
	/// </summary>
	public sealed class Game : IDisposable
	{
		public static readonly GameServer.Server Server = StartServer();
		public readonly Shell Shell = new Shell(TextWriter.Null, false);
		/// <summary> The folder above the save folder: the guest account's Data.txt goes there, as on Android. </summary>
		public readonly string Home;

		// The server starts before the first game does (a static constructor makes the initializer run then).
		static Game() { }

		static GameServer.Server StartServer()
		{
			GameServer.Server server = new GameServer.Server(0);
			server.Start();
			Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.Url);
			Environment.SetEnvironmentVariable("HTTP_PROXY", "http://127.0.0.1:" + server.Port);
			return server;
		}

		/// <summary> Starts the game on a phone whose saves are in home (a new phone when null); saves runs before the start. </summary>
		public Game(string home = null, Action saves = null)
		{
			Home = home ?? Directory.CreateTempSubdirectory("game").FullName;
			Engine.Reset();
			Application.persistentDataPath = Path.Combine(Home, "files");
			saves?.Invoke();
			Scenes.Register();
			SceneManager.LoadScene(Scenes.First);
		}

		public void Dispose()
		{
			Engine.Reset();
		}

		/// <summary> Runs frames until the condition holds; replies arrive in real time, so the bound is in real seconds. </summary>
		public bool Until(Func<bool> condition, double seconds = 60)
		{
			Stopwatch sw = Stopwatch.StartNew();
			while (!condition())
			{
				if (sw.Elapsed.TotalSeconds > seconds)
					return false;
				Shell.Frame();
				Thread.Sleep(1);
			}
			return true;
		}

		public void Wait(float seconds)
		{
			Shell.Wait(seconds);
		}

		public bool Visible(eUI e)
		{
			return UiMgr.ins != null && UiMgr.ins.IsVisible(e);
		}

		public void Show(eUI e)
		{
			Assert.True(Until(() => Visible(e)), e + " never showed; visible: " + Player.Shell.Show());
		}

		public GameObject Find(string path)
		{
			GameObject go = Shell.FindPath(path);
			Assert.True(go != null, "no object " + path);
			return go;
		}

		/// <summary> Clicks as a person does: half a second after the last action. </summary>
		public void Click(string path)
		{
			Wait(0.5f);
			Assert.True(UICamera.Click(Find(path)), "not clickable: " + path + "\n" + Shell.Show());
			Shell.Frame();
		}

		public void Type(string path, string text)
		{
			Assert.True(UICamera.Type(Find(path), text), "no input: " + path);
			Shell.Frame();
		}

		public string Label(string path)
		{
			return Find(path).GetComponent<UILabel>().text;
		}

		/// <summary> J01: the prologue skipped and the terms agreed, up to the title. </summary>
		public void ToTitle()
		{
			Show(eUI.IntroSceneUI);
			Click("IntroSceneUI/SkipAllButton");
			Show(eUI.AgreeSceneUI);
			Click("AgreeSceneUI/LeftToggleBtn");
			Click("AgreeSceneUI/RightToggleBtn");
			Click("AgreeSceneUI/ConfirmButton");
			Show(eUI.TitleSceneUI);
		}

		/// <summary> J02: a new guest account, up to the baby creation. </summary>
		public void NewGuest()
		{
			ToTitle();
			Click("TitleSceneUI/GuestLoginBtn");
			Show(eUI.MsgBoxUI);
			Click("MsgBoxUI/Panel/Two/OkBtn");
			Show(eUI.BabyCreateSceneUI);
		}

		/// <summary> Clicks the tutorial box's next button once it takes input. </summary>
		public void Next()
		{
			float shown = 0;
			Assert.True(Until(() => (shown = Visible(eUI.TutoBoxUI) && Find("TutoBoxUI/NextBtn").activeInHierarchy ? shown + Shell.Step : 0) > 1.2f), Player.Shell.Show());
			Click("TutoBoxUI/NextBtn");
		}

		/// <summary> J07: daddy, a boy of the third constellation, the name, and the confirm popup's OK. </summary>
		public void CreateBaby(string name)
		{
			Show(eUI.IsDaddyOrMamBoxUI);
			Click("IsDaddyOrMamBoxUI/Panel/DaddyBtn");
			Assert.True(Until(() => !Visible(eUI.NetWaitUI) && !Visible(eUI.IsDaddyOrMamBoxUI)));
			Next();
			Next();
			Click("BabyCreateSceneUI/MaleBtn");
			Click("BabyCreateSceneUI/ScrollView/e_3");
			Type("BabyCreateSceneUI/NameInput", name);
			Click("BabyCreateSceneUI/CreateBtn");
			Assert.True(Until(() => Find("BabyCreateSceneUI/ConfirmPopup").activeInHierarchy), Player.Shell.Show());
			Click("BabyCreateSceneUI/ConfirmPopup/OkBtn");
			Show(eUI.LivingRoomSceneUI);
		}

		/// <summary>
		/// A guest who has a baby and has finished the tutorial starts the game again: it goes straight to the
		/// living room, and on to the notice, whose download closes the wait screen. setup may change the account on
		/// the server first.
		/// </summary>
		public static Game Returning(Action<GameServer.Account> setup = null)
		{
			GameServer.Account a;
			lock (Server.State)
			{
				a = Server.State.NewAccount("", NewName());
				a.Id = "guest" + a.Serial;
				a.Nick = NewName();
				a.TutoStep = 3;
				a.Baby = new GameServer.Baby { Name = NewName(), Serial = (int)Server.State.NewSerial(), LastCare = Enumerable.Repeat(DateTime.Now, 4).ToArray() };
				setup?.Invoke(a);
			}
			Game game = Login(a);
			game.Show(eUI.NoticeUI);
			return game;
		}

		/// <summary> The guest a (its id "guest" and its serial, past the tutorial, with a baby) starts the game. </summary>
		public static Game Login(GameServer.Account a)
		{
			string home = Directory.CreateTempSubdirectory("game").FullName;
			File.WriteAllText(Path.Combine(home, "Data.txt"), a.Id + "," + a.Password + "\n");
			Game game = new Game(home, () =>
			{
				PlayerPrefs.SetString("Account", a.Id);
				PlayerPrefs.SetString("Password", a.Password);
				PlayerPrefs.SetString("LastAgreeDate", DateTime.Now.ToShortDateString());
				PlayerPrefs.SetInt("WatchedPrologue", 1);
			});
			game.Show(eUI.LivingRoomSceneUI);
			return game;
		}

		public static string NewName()
		{
			return "B" + Guid.NewGuid().ToString("N").Substring(0, 6);
		}
	}
}
