// Stand-in for the game server's care, props, shop, inventory, gift, quest, quiz, show-off and
// run-game handlers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	public partial class Server
	{
		const int FAIL_MIN_HAPPY_LACK = 10, FAIL_CAN_USE_AFTER_MORE_TIME_FLOW = 14;

		static Item Inv(Account a, int code)
		{
			Item it;
			return a.Inven.TryGetValue(code, out it) ? it : null;
		}

		static void AddItem(Account a, int code, int count)
		{
			if (code < 0 || count == 0) return;
			var it = Inv(a, code);
			if (it == null) a.Inven[code] = it = new Item();
			it.Count += count;
			if (it.Count <= 0 && it.RepairNeed <= 0) a.Inven.Remove(code);
		}

		// True when every code that is set (not -1) is in the inventory.
		static bool Has(Account a, IEnumerable<int> codes)
		{
			return codes.Where(c => c >= 0).All(c => Inv(a, c) != null && Inv(a, c).Count > 0);
		}

		static Cool CoolOf(Account a, int code)
		{
			return a.Cools.FirstOrDefault(c => c.Code == code && c.End > DateTime.Now);
		}

		int NewRow(Account a)
		{
			return a.Schedules.Count == 0 ? 1 : a.Schedules.Max(s => s.RowIndex) + 1;
		}

		static int[] Codes(PacketIn r) { return new[] { r.I32(), r.I32(), r.I32(), r.I32() }; }

		// The need's row of needtime.xml for the age of a's baby (1 from define.GROWN_LV 31): cycle, fever, exp, coin.
		int[] NeedTime(Account a, int need)
		{
			int[] t;
			return State.NeedTimes.TryGetValue(need * 100 + (a.Lv < 31 ? 0 : 1), out t) ? t : new int[4];
		}

		// a's care of the baby b with one of each item: the items' stats and nutrients go to b and are added
		// into gain (health, int, ten, charm, 5 nutrients), a recycled item is to be washed. Answers the coin
		// as the slot panels show it: the need's coin for the age of a's baby plus each item's coin.
		int Care(Account a, Baby b, int need, int[] codes, int[] gain)
		{
			int coin = NeedTime(a, need)[3];
			foreach (var c in codes)
			{
				int[] f;
				if (c < 0) continue;
				if (State.CareItems.TryGetValue(c, out f))
				{
					for (int i = 0; i < 9; ++i) gain[i] += f[1 + i];
					coin += f[10];
					if (f[0] == 1 && Inv(a, c) != null) Inv(a, c).RepairNeed++;	// recycled items need washing
				}
				AddItem(a, c, -1);
			}
			for (int i = 0; i < 4; ++i) b.Stat[i] += gain[i];
			for (int i = 0; i < 5; ++i) b.Nutri[i] += gain[4 + i];
			return coin;
		}

		// A prop's queue runs one schedule at a time: a new one starts when the last one queued ends.
		static DateTime QueueEnd(Account a, int e)
		{
			var end = a.Schedules.Where(s => s.Prop == e).Select(s => s.End).DefaultIfEmpty(DateTime.Now).Max();
			return end > DateTime.Now ? end : DateTime.Now;
		}

		void RegisterCare()
		{
			On(1, 8, (r, o) =>
			{
				var a = Auth(r); int code = r.I32(), e = r.I32();
				if (a == null || a.Baby == null || (code >= 0 && Inv(a, code) == null)) { o.I32(FAIL); return; }
				a.Baby.Costume = code;
				var s = a.Baby.Stat;
				o.I32(SUCCESS).I32(code).I32(e).I32(s[0]).I32(s[1]).I32(s[3]).I32(s[2]);
			});

			// granulation (care of a need): uses one of each item, restarts the need's time; gives the need's exp, and
			// the coin only in its heart time (LeftSlotUI); the level rises while the exp reaches exp.xml's need_exp.
			On(1, 10, (r, o) =>
			{
				var a = Auth(r); int need = r.I32(); var codes = Codes(r);
				if (a == null || a.Baby == null || need < 0 || need > 3 || !Has(a, codes)) { o.I32(FAIL); return; }
				var b = a.Baby;
				bool heart = LeftHeart(a)[need] > 0;
				a.Exp += NeedTime(a, need)[2];
				int coin = Care(a, b, need, codes, new int[9]), lvExp;
				if (!heart) coin = 0;
				a.Coin += coin;
				int lv = a.Lv; int[] reward;
				while (a.Lv < 59 && State.NeedExp.TryGetValue(a.Lv, out lvExp) && a.Exp >= lvExp) a.Lv++;	// define.MAX_LV
				if (a.Lv > lv && State.LevelRewards.TryGetValue(a.Lv, out reward)) AddItem(a, reward[0], reward[1]);	// LevelupUI's GetBtn gives the same
				int flowAt = (int)Sec(b.LastCare[need]);
				b.LastCare[need] = DateTime.Now;
				a.NeedCount[need]++;
				o.I32(SUCCESS).I32(need);
				foreach (var c in codes) o.I32(c);
				o.I32(a.Lv).I32(a.Exp).I32(a.Coin).I32(coin).I32(b.Happy);
				foreach (var v in b.Stat) o.I32(v);
				foreach (var v in b.Nutri) o.I32(v);
				o.I32(b.AddHeartTime[need]);
				foreach (var t in b.LastCare) o.I64(Sec(t));
				o.I32(-1).I32(flowAt);
			});

			// prop_process (washing): the item's repair need goes down by one; a schedule starts.
			On(1, 12, (r, o) =>
			{
				var a = Auth(r); int e = r.I32(), code = r.I32();
				var it = a == null ? null : Inv(a, code);
				if (it == null || e < 0 || e > 4 || a.Schedules.Count(s => s.Prop == e) >= 4) { o.I32(FAIL); return; }
				if ((e == 0 || e == 1 || e == 4) && it.RepairNeed > 0) it.RepairNeed--;
				var sc = new Schedule { RowIndex = NewRow(a), Prop = e, Code = code, End = QueueEnd(a, e).AddSeconds(State.PropSec) };
				a.Schedules.Add(sc);
				o.I32(SUCCESS).I32(e).I32(sc.RowIndex).I32(code).I32(State.PropSec);
			});

			On(1, 14, (r, o) =>
			{
				var a = Auth(r); int row = r.I32();
				var sc = a == null ? null : a.Schedules.FirstOrDefault(s => s.RowIndex == row);
				if (sc == null) { o.I32(FAIL); return; }
				// A finished schedule ends and gives its item (the washed item, or the dish); otherwise the time left.
				int left = Left(sc.End);
				if (left == 0) { a.Schedules.Remove(sc); AddItem(a, sc.Code, 1); }
				o.I32(SUCCESS).I32(row).I32(sc.Prop).I32(sc.Code).I32(left).I32(a.Props[sc.Prop].Lv).I32(a.Props[sc.Prop].Exp);
			});

			On(1, 16, (r, o) =>
			{
				// buy_slot: one more slot for the prop's next price (prop_slot_coast); the reply gives the slots added.
				var a = Auth(r); int e = r.I32(), cost = 0;
				if (a != null && e >= 0 && e <= 4) State.SlotCost.TryGetValue(e * 100 + a.Props[e].AddSlot + 1, out cost);
				if (a == null || e < 0 || e > 4 || cost > a.Coin) { o.I32(FAIL); return; }
				a.Coin -= cost;
				a.Props[e].AddSlot++;
				o.I32(SUCCESS).I32(e).I32(1);
			});

			On(1, 18, (r, o) =>
			{
				// buy_refri_capacity: the next n expansions at their prices (refri_capacity_coast); none past the table.
				var a = Auth(r); int n = r.I32(), cost = 0, c = 0;
				for (int th = 1; a != null && th <= n && State.RefriCost.TryGetValue(a.RefriBuyCount + th, out c); ++th) cost += c;
				if (a == null || n <= 0 || !State.RefriCost.ContainsKey(a.RefriBuyCount + n) || cost > a.Coin) { o.I32(FAIL); return; }
				a.Coin -= cost;
				a.RefriBuyCount += n;
				o.I32(SUCCESS).I32(n).I32(a.RefriBuyCount).I32(a.Coin);
			});

			On(1, 20, (r, o) =>
			{
				var a = Auth(r); int off = r.I32();
				if (a == null) { o.I32(FAIL); return; }
				var list = a.Gifts.Skip(off).Take(10).ToList();	// the year goes as year - 1792 (GiftUI adds 1792)
				o.I32(SUCCESS).I32(off).I32(list.Count);
				foreach (var g in list)
					o.I64(g.RowIndex).W(g.Title, 129).I32(g.ItemCode).I32(g.ItemCount).I32(g.Coin).I32(g.Cash)
						.U8(g.Time.Year - 1792).U8(g.Time.Month).U8(g.Time.Day).U8(g.Time.Hour).U8(g.Time.Minute).I32(g.LeftDay);
			});

			On(1, 22, (r, o) =>
			{
				var a = Auth(r); long row = r.I64();
				var g = a == null ? null : a.Gifts.FirstOrDefault(x => x.RowIndex == row);
				if (g == null) { o.I32(FAIL); return; }
				a.Gifts.Remove(g);
				AddItem(a, g.ItemCode, g.ItemCount);
				a.Coin += g.Coin; a.Cash += g.Cash;
				o.I32(SUCCESS).I64(row).I32(g.ItemCode).I32(g.ItemCount).I32(g.Coin).I32(g.Cash);
			});

			// item_buy: the client reads every field whatever the result. Price: the item table's
			// purchase (coins) per item, less one price per discount item used; add_cash items add cash.
			On(1, 24, (r, o) =>
			{
				var a = Auth(r); int code = r.I32(), count = r.I32(), dcode = r.I32(), dcount = r.I32();
				int res = SUCCESS, left = 0;
				int cost = State.Price(code, 0) * (count - (dcode >= 0 ? dcount : 0));
				var cool = a == null ? null : CoolOf(a, code);
				if (a == null || count <= 0) res = FAIL;
				else if (cool != null) { res = FAIL_CAN_USE_AFTER_MORE_TIME_FLOW; left = Left(cool.End); }
				else if (cost > a.Coin || (dcode >= 0 && dcount > 0 && (Inv(a, dcode) == null || Inv(a, dcode).Count < dcount))) res = FAIL;
				else
				{
					a.Coin -= Math.Max(0, cost);
					a.Cash += State.Price(code, 2) * count;
					AddItem(a, code, count);
					if (dcode >= 0) AddItem(a, dcode, -dcount);
					left = State.Price(code, 3);
					if (left > 0) a.Cools.Add(new Cool { Icc = 1, Code = code, End = DateTime.Now.AddSeconds(left) });
				}
				o.I32(res).I32(left).I32(code).I32(count).I32(dcode).I32(dcount).I32(a == null ? 0 : a.Coin).I32(a == null ? 0 : a.Cash);
			});

			On(1, 26, (r, o) =>
			{
				var a = Auth(r); int off = r.I32();
				if (a == null) { o.I32(FAIL); return; }
				var list = a.Inven.Skip(off).Take(99).ToList();
				o.I32(SUCCESS).I32(off).I32(list.Count);
				foreach (var kv in list) o.I32(kv.Key).I16(kv.Value.Count).I16(kv.Value.RepairNeed);
			});

			On(1, 38, (r, o) =>
			{
				var a = Auth(r); var codes = Codes(r);
				if (a == null || a.Baby == null || !Has(a, codes)) { o.I32(FAIL); return; }
				var cool = CoolOf(a, codes[0]);
				if (cool != null) { o.I32(FAIL_CAN_USE_AFTER_MORE_TIME_FLOW).I32(Left(cool.End)); foreach (var c in codes) o.I32(c); o.I32(a.Baby.Happy); return; }
				foreach (var c in codes) AddItem(a, c, -1);
				a.Baby.Happy += Math.Min(100, codes.Sum(c => State.ToyHappy.GetValueOrDefault(c)));	// the toys' happiness, at most +100 (as ToySlotUI shows it)
				if (State.ToyCoolSec > 0 && codes[0] >= 0)
					a.Cools.Add(new Cool { Icc = 0, Code = codes[0], End = DateTime.Now.AddSeconds(State.ToyCoolSec) });
				a.PlayCount++;
				o.I32(SUCCESS).I32(codes[0] >= 0 ? State.ToyCoolSec : 0);
				foreach (var c in codes) o.I32(c);
				o.I32(a.Baby.Happy);
			});

			// prop_process2 (cooking): the recipe's count of each material is used; a schedule starts whose code is the dish (cook_item normal).
			On(1, 52, (r, o) =>
			{
				var a = Auth(r); int e = r.I32(), cook = r.I32(); var mats = Codes(r);
				int[] rc = null;
				State.Recipes.TryGetValue(cook, out rc);
				if (a == null || rc == null || e < 0 || e > 4 || Enumerable.Range(0, 4).Any(i => mats[i] >= 0 && (Inv(a, mats[i]) == null || Inv(a, mats[i]).Count < rc[1 + i]))
					|| a.Schedules.Count(s => s.Prop == e) >= 4) { o.I32(FAIL); return; }
				for (int i = 0; i < 4; ++i) AddItem(a, mats[i], -rc[1 + i]);
				var sc = new Schedule { RowIndex = NewRow(a), Prop = e, Code = rc[0], End = QueueEnd(a, e).AddSeconds(State.PropSec) };
				a.Schedules.Add(sc);
				o.I32(SUCCESS).I32(e).I32(cook);
				foreach (var c in mats) o.I32(c);
				o.I32(sc.RowIndex).I32(sc.Code).I32(State.PropSec);
			});

			On(1, 230, (r, o) =>
			{
				var a = Auth(r); int off = r.I32();
				if (a == null) { o.I32(FAIL); return; }
				a.Cools.RemoveAll(c => c.End <= DateTime.Now);
				var list = a.Cools.Skip(off).Take(20).ToList();
				o.I32(SUCCESS).I32(off).I32(list.Count);
				foreach (var c in list) o.I32(c.Icc).I32(c.Code).I32(Left(c.End));
			});

			On(1, 232, (r, o) =>
			{
				var a = Auth(r); int code = r.I32(), count = r.I32(), stat = r.I32();
				var it = a == null ? null : Inv(a, code);
				if (it == null || count <= 0 || it.Count < count) { o.I32(FAIL); return; }
				AddItem(a, code, -count);
				// item_use: use_item.xml's effect as the client applies it from the reply. A heart-recovery or
				// time-jump item makes its need due now; a stat item adds its percent of the chosen stat per
				// item; a happy item sets happiness; a nutrient item fills the nutrients to the level's most.
				int[] u; var b = a.Baby;
				if (!State.UseItems.TryGetValue(code, out u) || b == null) u = new[] { -1, 0, 0, 0 };
				int need = u[0] > 3 ? -1 : u[0];
				if (need >= 0) b.LastCare[need] = DateTime.Now.AddSeconds(-NeedTime(a, need)[0]);
				int si = stat >= 0 && stat < 4 ? new[] { 0, 1, 3, 2 }[stat] : -1;	// define.eStat -> Baby.Stat
				if (u[1] != 0 && si >= 0) b.Stat[si] += (int)(b.Stat[si] * count * u[1] / 100f);
				if (u[2] != 0) b.Happy = 100 * (int)(u[2] / 100f);
				if (u[3] != 0) for (int i = 0; i < 5; ++i) b.Nutri[i] = a.Lv * 100;	// Framework.GetMaxNutri
				o.I32(SUCCESS).I32(code).I32(count).I32(stat).I32(need < 0 ? 0 : (int)Sec(b.LastCare[need])).I32(need < 0 ? 0 : b.AddHeartTime[need]);
			});

			On(1, 234, (r, o) => o.I32(Auth(r) == null ? FAIL : SUCCESS));

			On(1, 236, (r, o) =>
			{
				var a = Auth(r);
				if (a == null) { o.I32(FAIL); return; }
				o.I32(SUCCESS).I32(a.Cash).I32(0).I32(a.Coin).I32(0).I32(-1).I16(0).I16(0).I32(-1).I16(0).I16(0);
			});

			On(1, 238, (r, o) =>
			{
				var a = Auth(r); int code = r.I32(), count = r.I32();
				var it = a == null ? null : Inv(a, code);
				if (it == null || count <= 0 || it.Count < count) { o.I32(FAIL); return; }
				AddItem(a, code, -count);
				a.Coin += State.Price(code, 1) * count;
				o.I32(SUCCESS).I32(code).I32(count).I32(a.Coin);
			});

			// graduate: the baby leaves and the account starts over as a new baby's (coins and items stay); the next game_data asks for a new one.
			On(1, 240, (r, o) =>
			{
				var a = Auth(r);
				if (a == null || a.Baby == null) { o.I32(FAIL); return; }
				a.Baby = null;
				a.Lv = 1; a.Exp = 0;
				a.Quests.Clear();
				a.Graduated = true;
				o.I32(SUCCESS);
			});

			On(1, 228, (r, o) =>
			{
				var a = Auth(r);
				if (a == null) { o.I32(FAIL); return; }
				var v = State.VungleReward;
				AddItem(a, v[0], v[1]); AddItem(a, v[2], v[3]);
				o.I32(SUCCESS).I32(v[0]).I32(v[1]).I32(v[2]).I32(v[3]);
			});

			On(1, 140, (r, o) =>
			{
				var a = Auth(r); int off = r.I32();
				if (a == null) { o.I32(FAIL); return; }
				var list = a.Quests.Skip(off).Take(100).ToList();
				o.I32(SUCCESS).I32(off).I32(list.Count);
				foreach (var q in list) o.I32(q.Key).Bool(q.Value.Finish).Bool(q.Value.GetReward);
			});

			On(1, 142, (r, o) =>
			{
				var a = Auth(r); int code = r.I32();
				if (a == null) { o.I32(FAIL); return; }
				Quest q;
				if (!a.Quests.TryGetValue(code, out q)) a.Quests[code] = q = new Quest();
				q.Finish = true;
				o.I32(SUCCESS).I32(code).Bool(true).Bool(q.GetReward);
			});

			On(1, 144, (r, o) =>
			{
				var a = Auth(r); int code = r.I32();
				Quest q = null;
				if (a == null || !a.Quests.TryGetValue(code, out q) || !q.Finish || q.GetReward) { o.I32(FAIL); return; }
				q.GetReward = true;
				int[] w;
				if (!State.QuestRewards.TryGetValue(code, out w)) w = new[] { 0, -1, 0 };
				a.Coin += w[0];
				AddItem(a, w[1], w[2]);
				o.I32(SUCCESS).I32(code).I32(w[1]).I32(w[2]).I32(w[0]);
			});

			On(1, 136, (r, o) =>
			{
				var a = Auth(r); int quiz = r.I32(), answer = r.I32();
				if (a == null) { o.I32(FAIL); return; }
				a.QuizFinished = true;
				o.I32(SUCCESS).I32(quiz).I32(answer).I32(-1).I32(0).I32(0);
			});

			On(1, 130, (r, o) =>
			{
				var a = Auth(r);
				if (a == null) { o.I32(FAIL); return; }
				o.I32(SUCCESS).I32(a.ShowWin).I32(a.ShowLose).I32(a.ShowDraw);
				foreach (var f in a.ShowTitleFinished) o.Bool(f);
			});

			On(1, 132, (r, o) =>
			{
				var a = Auth(r);
				if (a == null) { o.I32(FAIL); return; }
				var list = State.Accounts.Where(x => x != a && x.Baby != null).Take(10).ToList();
				o.I32(SUCCESS).I32(list.Count);
				foreach (var x in list)
				{
					o.I64(x.Serial).I32(x.Lv).W(x.Nick, 19).I32(x.ShowWin).I32(x.ShowLose).I32(x.ShowDraw);
					o.I32(x.Baby.Stat[0]).I32(x.Baby.Stat[1]).I32(x.Baby.Stat[3]).I32(x.Baby.Stat[2]);	// define.eStat order
				}
			});

			On(1, 134, (r, o) =>
			{
				var a = Auth(r); int title = r.I32(), my = r.I32(), other = r.I32();
				if (a == null) { o.I32(FAIL); return; }
				if (my > other) a.ShowWin++; else if (my < other) a.ShowLose++; else a.ShowDraw++;
				if (title >= 0 && title < 4) a.ShowTitleFinished[title] = true;
				o.I32(SUCCESS).I32(title).I32(my).I32(other).I32(-1).I32(0).I32(0);
			});

			// run game
			On(1, 146, (r, o) =>
			{
				var a = Auth(r); byte req = r.U8(); int off = r.I32();
				if (a == null) { o.I32(FAIL); return; }
				// frame ranks: req 0-4 help, show-off wins, quiz, friends, cook (FrameRankAUI); 5-8 the baby's stats
				// (FrameRankBUI, define.eStat order); rows number from 0, the player's own rank from 1.
				Func<Account, int> score = x => req == 1 ? x.ShowWin : req == 2 ? (x.QuizFinished ? 1 : 0) : req == 3 ? x.Friends.Count
					: req >= 5 && req <= 8 && x.Baby != null ? x.Baby.Stat[new[] { 0, 1, 3, 2 }[req - 5]] : 0;
				var rank = State.Accounts.OrderByDescending(score).ToList();
				var page = rank.Skip(off).Take(10).ToList();
				o.I32(SUCCESS).U8(req).I32(off).I32(rank.IndexOf(a) + 1).W(a.Nick, 19).W(SchoolName(a), 13).I32(score(a)).A(a.RandomAccount, 11).I32(page.Count);
				foreach (var x in page) o.I32(rank.IndexOf(x)).W(x.Nick, 19).W(SchoolName(x), 13).I32(score(x)).A(x.RandomAccount, 11);
			});

			On(1, 148, (r, o) =>
			{
				var a = Auth(r); byte req = r.U8(); int hearts = r.I32(), sec = r.I32();
				if (a == null) { o.I32(FAIL); return; }
				// kind 2 (a start) saves the client's count and when its timer began; kinds 0 and 1 answer
				// the saved count, one heart back per 600 s since then (at most 5), and the seconds run.
				if (req == 2) { a.RunHearts = hearts; a.RunHeartsAt = DateTime.Now.AddSeconds(-sec); }
				double run = Math.Max(0, (DateTime.Now - a.RunHeartsAt).TotalSeconds);
				if (req != 2) { hearts = Math.Min(5, a.RunHearts + (int)(run / 600)); sec = hearts >= 5 ? 0 : (int)(run % 600); }
				o.I32(SUCCESS).U8(req).I32(hearts).I32(sec);
			});

			On(1, 150, (r, o) =>
			{
				var a = Auth(r); int tuto = r.I32();
				if (a == null) { o.I32(FAIL); return; }
				if (tuto != 0) a.RunTuto = tuto;	// step 0 is the client's query at login: the saved step answers it
				o.I32(SUCCESS).I32(a.RunTuto);
			});

			On(1, 244, (r, o) =>
			{
				var a = Auth(r); int score = r.I32(); r.I32(); int coin = r.I32();
				if (a == null) { o.I32(FAIL); return; }
				a.RunBest = Math.Max(a.RunBest, score);
				a.Coin += coin;
				o.I32(SUCCESS).I32(coin);
			});

			On(1, 246, (r, o) =>
			{
				var a = Auth(r); byte req = r.U8(); int off = r.I32();
				if (a == null) { o.I32(FAIL); return; }
				var rank = RunRank();
				var page = rank.Skip(off).Take(10).ToList();
				o.I32(SUCCESS).U8(req).I32(off).I32(page.Count).I32(rank.IndexOf(a) + 1).W(a.Nick, 19).I32(a.Lv).I32(a.RunBest);
				foreach (var x in page) o.I32(rank.IndexOf(x)).W(x.Nick, 19).I32(x.Lv).I32(x.RunBest);	// rows from 0, mine from 1
			});
		}

		List<Account> RunRank() { return State.Accounts.OrderByDescending(x => x.RunBest).ToList(); }

		string SchoolName(Account a)
		{
			var s = State.FindSchool(a.SchoolSerial);
			return s == null ? "" : s.Name;
		}
	}
}
