// Stand-in for the game server's database: the small in-memory state that the replies are computed
// from. Public so that tests can look at it and set it up.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace GameServer
{
	public class Baby
	{
		public string Name = "";
		public int Serial, Sex, Happy, Constell, Costume = -1;
		public int[] Stat = new int[4];		// health, int, ten, charm (the replies' order; define.eStat has charm before ten)
		public int[] Nutri = new int[5];	// protein, fat, carbo, vitamin, mineral
		public int[] AddHeartTime = new int[4];
		public DateTime[] LastCare = new DateTime[4];	// per eNeed; the replies give the seconds since
	}

	public class Item { public int Count, RepairNeed; }

	public class Prop { public int Lv = 1, Exp, AddSlot; }

	public class Schedule { public int RowIndex, Prop, Code; public DateTime End; }

	public class Cool { public int Icc, Code; public DateTime End; }

	public class Gift
	{
		public long RowIndex;
		public string Title = "";
		public int ItemCode = -1, ItemCount, Coin, Cash, LeftDay = 7;
		public DateTime Time = DateTime.Now;
	}

	public class Mail
	{
		public long RowIndex, From, To;
		public int Type;	// define.eMail: 0 user, 1 friend request, 2 notice
		public string FromName = "", Subject = "";
		public bool IsGet, IsRead;
		public DateTime Time = DateTime.Now;
	}

	public class Chat
	{
		public long RowIndex, From, To;	// To: user serial (friend chat) or school serial (school chat)
		public int Type;	// define.eSchoolChat for school chats
		public string Msg = "";
		public DateTime Time = DateTime.Now;
	}

	public class Quest { public bool Finish, GetReward; }

	public class Battle { public int Title, Vs; public long Member, VsMember; }	// Vs: the member's 0 win, 1 lose, 2 draw

	public class School
	{
		public long Serial, Master;
		public string Name = "", Desc = "";
		public int Emblem, Win, Lose, Draw;
		public long WeekTogetherCoin, WeekCoin, TotalCoin;
		public List<long> Members = new List<long>();
		public List<long> JoinRequests = new List<long>();
		public bool[] RewardGot = new bool[4];	// battle rewards received, per subject
		public List<Battle> Battles = new List<Battle>();	// the members' battles fought, per subject
	}

	public class News
	{
		public long RowIndex;
		public string Url = "", Desc = "";
		public int Type;
		public DateTime Time = DateTime.Now;
	}

	public class Account
	{
		public string Id = "", Password = "", RandomAccount = "", Nick = "";
		public long Serial;
		public byte Sex, TutoStep;
		public int Lv = 1, Exp, Coin, Cash;
		public int[] NeedCount = new int[4];	// sleep, meal, toilet, clean
		public int PlayCount;
		public int ShowWin, ShowLose, ShowDraw;
		public bool[] ShowTitleFinished = new bool[4];
		public bool QuizFinished, CalbenixInterlocked;
		public string NaverAccount = "";
		public Baby Baby;	// null until create_baby
		public Prop[] Props = { new Prop(), new Prop(), new Prop(), new Prop(), new Prop() };
		public List<Schedule> Schedules = new List<Schedule>();
		public int RefriBuyCount;
		public SortedDictionary<int, Item> Inven = new SortedDictionary<int, Item>();
		public List<Cool> Cools = new List<Cool>();
		public List<Gift> Gifts = new List<Gift>();
		public HashSet<long> Friends = new HashSet<long>();
		public long SchoolSerial, JoinRequestingSchool;
		public SortedDictionary<int, Quest> Quests = new SortedDictionary<int, Quest>();
		public int ContestCoin = -1;			// contest 1 entry (-1: none)
		public int[] Contest2Score;			// contest 2 entry (null: none)
		public int RunHearts = 5, RunBest, RunTuto;
		public DateTime RunHeartsAt = DateTime.Now;	// when the saved run hearts' refill timer began
		public DateTime LastJoin = DateTime.Now;
		public int AttendanceCount;
		public DateTime LastAttendance;
		public bool Graduated;
		public int[] SchoolVs = new int[3];	// the player's school battles: win, lose, draw
	}

	public class State
	{
		public List<Account> Accounts = new List<Account>();
		public List<Mail> Mails = new List<Mail>();
		public List<Chat> FriendChats = new List<Chat>();
		public List<Chat> SchoolChats = new List<Chat>();
		public List<School> Schools = new List<School>();
		public List<News> News = new List<News>();
		// Item prices from the client's item table (code -> purchase, sell, add_cash, buy_cooltime, grade); see LoadTables.
		public Dictionary<int, int[]> Prices = new Dictionary<int, int[]>();
		public int Version = 80;			// define.VERSION
		public int StartCoin = 1000, StartCash = 10;
		public int PropSec = 60;			// how long a cooking/washing schedule runs
		public int ContestMonth = DateTime.Now.Month, ContestStep;
		public int NaverFlag = 5;			// 5: not interlocked
		public int[] AppleBtn = { 1, 1, 1, 1 };	// adpopcorn, landatix ad, minigame, calbenix buttons
		public string RunEventName = "";
		public int[] VungleReward = { 20000, 1, 30000, 1 };	// item code, count, item code, count
		public long NextSerial = 1000;
		public long NextRow = 1;			// school chats and gifts

		public long NewSerial() { return ++NextSerial; }

		public Account Find(string id) { return Accounts.FirstOrDefault(a => a.Id == id); }
		public Account Find(long serial) { return Accounts.FirstOrDefault(a => a.Serial == serial); }
		public School FindSchool(long serial) { return Schools.FirstOrDefault(s => s.Serial == serial); }

		public Account NewAccount(string id, string password)
		{
			var a = new Account { Id = id, Password = password, Serial = NewSerial(), Coin = StartCoin, Cash = StartCash };
			a.RandomAccount = "R" + a.Serial.ToString("D9");
			Accounts.Add(a);
			return a;
		}

		// A nickname is taken when another player or baby already goes by it (player nicknames are
		// "<name> <daddy|mom>", so their first word counts too).
		public bool IsNickTaken(string name, Account except)
		{
			return Accounts.Any(a => a != except && (a.Nick == name || a.Nick.Split(' ')[0] == name || (a.Baby != null && a.Baby.Name == name)));
		}

		// Care items from the client's granulation item table (code -> recycle 0/1, health, int, ten,
		// charm, protein, fat, carbo, vitamin, mineral, coin).
		public Dictionary<int, int[]> CareItems = new Dictionary<int, int[]>();
		public int ToyCoolSec;			// use cool time of the first toy played (0: none)
		public Dictionary<int, int> SlotCost = new Dictionary<int, int>();	// prop * 100 + nth bought slot -> coins (prop_slot_coast.xml)
		public Dictionary<int, int[]> Recipes = new Dictionary<int, int[]>();	// cook -> dish code (cook_item normal), count of material 1..4 (cook_recipe.xml)
		public Dictionary<int, int> ToyHappy = new Dictionary<int, int>();	// toy code -> happiness it gives (toy_item.xml)
		// Quest rewards from the client's quest table (code -> reward_coin, reward_code, reward_cnt).
		public Dictionary<int, int[]> QuestRewards = new Dictionary<int, int[]>();
		// Need times from the client's need time table (need * 100 + age -> cycle, fever, exp, coin).
		public Dictionary<int, int[]> NeedTimes = new Dictionary<int, int[]>();
		public Dictionary<int, int> NeedExp = new Dictionary<int, int>();	// level -> exp that ends it (exp.xml, counted from level 1)
		public Dictionary<int, int[]> LevelRewards = new Dictionary<int, int[]>();	// level -> item, count given on reaching it (levelup.xml)
		public Dictionary<int, int[]> SchoolRewards = new Dictionary<int, int[]>();	// school battle reward code -> item code, count, coin

		public Dictionary<int, int> RefriCost = new Dictionary<int, int>();	// nth fridge expansion -> coins (refri_capacity_coast.xml)
		public Dictionary<int, int[]> UseItems = new Dictionary<int, int[]>();	// use item -> the need it recovers or jumps (-1: none), propery_up, happy_up, nutri_up (use_item.xml)

		public int Price(int code, int i) { int[] p; return Prices.TryGetValue(code, out p) ? p[i] : 0; }

		static IEnumerable<Func<string, int>> Rows(string path)
		{
			foreach (var row in XDocument.Load(path).Descendants("row"))
				yield return n => { var t = ((string)row.Element(n) ?? "").Trim(); int v; return t == "true" ? 1 : int.TryParse(t, out v) ? v : 0; };
		}

		// Reads the client's tables (Resources/Text/Lang/ko/item.xml, granulation_item.xml): item
		// code, purchase, sell, add_cash, buy_cooltime; care item stats.
		public void LoadTables(string dir)
		{
			var p = Path.Combine(dir, "item.xml");
			if (File.Exists(p))
				foreach (var f in Rows(p)) Prices[f("code")] = new[] { f("purchase"), f("sell"), f("add_cash"), f("buy_cooltime"), f("grade") };
			p = Path.Combine(dir, "granulation_item.xml");
			if (File.Exists(p))
				foreach (var f in Rows(p))
					CareItems[f("code")] = new[] { "recycle", "health", "int", "ten", "charm", "protein", "fat", "carbo", "vitamin", "mineral", "coin" }.Select(f).ToArray();
			p = Path.Combine(dir, "prop_slot_coast.xml");
			if (File.Exists(p))
				foreach (var f in Rows(p)) SlotCost[f("type") * 100 + f("th")] = f("coast");
			var dish = new Dictionary<int, int>();
			p = Path.Combine(dir, "cook_item.xml");
			if (File.Exists(p))
				foreach (var f in Rows(p)) dish[f("index")] = f("normal");
			p = Path.Combine(dir, "cook_recipe.xml");
			if (File.Exists(p))
				foreach (var f in Rows(p)) Recipes[f("cook")] = new[] { dish.GetValueOrDefault(f("cook"), -1), f("count1"), f("count2"), f("count3"), f("count4") };
			p = Path.Combine(dir, "toy_item.xml");
			if (File.Exists(p))
				foreach (var f in Rows(p)) ToyHappy[f("code")] = f("happy");
			p = Path.Combine(dir, "quest.xml");
			if (File.Exists(p))
				foreach (var f in Rows(p)) QuestRewards[f("code")] = new[] { f("reward_coin"), f("reward_code"), f("reward_cnt") };
			p = Path.Combine(dir, "refri_capacity_coast.xml");
			if (File.Exists(p))
				foreach (var f in Rows(p)) RefriCost[f("th")] = f("coast");
			p = Path.Combine(dir, "use_item.xml");
			if (File.Exists(p))
				foreach (var f in Rows(p)) UseItems[f("code")] = new[] { f("heart_time_recovery") >= 0 ? f("heart_time_recovery") : f("cool_time_jump"), f("propery_up"), f("happy_up"), f("nutri_up") };
			p = Path.Combine(dir, "school_battle_reward.xml");
			if (File.Exists(p))
				foreach (var f in Rows(p)) SchoolRewards[f("code")] = new[] { f("item_code"), f("count"), f("coin") };
			p = Path.Combine(dir, "needtime.xml");
			if (File.Exists(p))
				foreach (var f in Rows(p)) NeedTimes[f("need") * 100 + f("age")] = new[] { f("cycle"), f("fever"), f("exp"), f("coin") };
			p = Path.Combine(dir, "exp.xml");
			if (File.Exists(p))
				foreach (var f in Rows(p)) NeedExp[f("lv")] = f("need_exp");
			p = Path.Combine(dir, "levelup.xml");
			if (File.Exists(p))
				foreach (var f in Rows(p)) LevelRewards[f("lv")] = new[] { f("item"), f("count") };
		}

		// Looks for the tables from GAME_RESOURCES (the client's setting), the working folder and the
		// program's folder upwards.
		public void LoadTablesIfFound()
		{
			foreach (var start in new[] { Environment.GetEnvironmentVariable("GAME_RESOURCES") ?? ".", Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
			{
				for (var d = new DirectoryInfo(start); d != null; d = d.Parent)
				{
					var p = Path.Combine(d.FullName, "Resources", "Text", "Lang", "ko");
					if (File.Exists(Path.Combine(p, "item.xml"))) { LoadTables(p); return; }
				}
			}
		}
	}
}
