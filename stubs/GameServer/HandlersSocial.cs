// Stand-in for the game server's friend, mail, chat, news, user search, school and contest handlers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	public partial class Server
	{
		const int FAIL_HAVE_SCHOOL = 7, FAIL_SCHOOL_MAX_MEMBER = 8, FAIL_CONTEST_NOT_OPEN = 9, FAIL_SCHOOL_MEMBER_LACK = 12,
			FAIL_NOT_FOUND_VSSCHOOL = 13, FAIL_MAX_FRIEND_LIMIT = 18, FAIL_MAX_FRIEND_LIMIT_TO_RECVER = 19,
			FAIL_ALREADY_FRIEND_REQUEST = 22, MAX_FRIEND = 20, MAX_MEMBER = 30, FAIL_MAX_FRIEND_REQ = 16, CHECK_FRIEND_REQ_COUNT = 21;

		long m_lNextRow { get { return State.NextRow; } set { State.NextRow = value; } }	// kept with the state, so rows stay unique across restarts

		Mail FriendReq(long from, long to)
		{
			return State.Mails.FirstOrDefault(m => m.Type == 1 && m.From == from && m.To == to);
		}

		// define.eRelationShip: 0 others, 1 friend request pending, 2 friend.
		int Rs(Account me, Account x)
		{
			if (me.Friends.Contains(x.Serial)) return 2;
			return FriendReq(me.Serial, x.Serial) != null || FriendReq(x.Serial, me.Serial) != null ? 1 : 0;
		}

		static void WriteDate(PacketOut o, DateTime t) { o.I16(t.Year).U8(t.Month).U8(t.Day).U8(t.Hour).U8(t.Minute); }

		string Nick(long serial) { var a = State.Find(serial); return a == null ? "" : a.Nick; }

		void WriteSchool(PacketOut o, School s)
		{
			o.I64(s.Serial).I64(s.Master).W(s.Name, 13).U8(s.Members.Count).I64(s.WeekTogetherCoin).I64(s.WeekCoin).I64(s.TotalCoin)
				.I16(s.Win).I16(s.Lose).I16(s.Draw).I16(0).I16(0).I16(0).U8(s.Emblem);
		}

		void WriteChats(PacketOut o, List<Chat> list)
		{
			foreach (var c in list)
			{
				var f = State.Find(c.From);
				o.I64(c.RowIndex).I32(c.Type).I64(c.From).W(Nick(c.From), 19).W(c.Msg, 49).U8(f == null ? 0 : f.Lv)
					.I32(f == null ? 0 : (int)Sec(f.LastJoin));
				WriteDate(o, c.Time);
			}
		}

		void WriteFriendChats(PacketOut o, List<Chat> list)
		{
			foreach (var c in list)
			{
				o.I64(c.RowIndex).I64(c.From).I64(c.To).W(Nick(c.From), 19).W(Nick(c.To), 19).W(c.Msg, 49);
				WriteDate(o, c.Time);
			}
		}

		// visit (friend or school member): the other's baby and props.
		void Visit(PacketIn r, PacketOut o)
		{
			var a = Auth(r); long serial = r.I64();
			var x = State.Find(serial);
			if (a == null || x == null) { o.I32(FAIL); return; }
			o.I32(SUCCESS).I64(serial).Bool(x.Baby != null);
			WriteBaby(o, x.Baby, false);
			WriteProps(o, x);
		}

		// care of another's baby (friend or school member) in its heart time: the carer's items go to the baby, whose need
		// restarts; the carer gets the coin, and the baby's player a notice mail in the form FriendMailListUI reads.
		void OtherGranul(PacketIn r, PacketOut o)
		{
			var a = Auth(r); long serial = r.I64(); int need = r.I32(); var codes = Codes(r);
			var x = State.Find(serial);
			if (a == null || x == null || x.Baby == null || need < 0 || need > 3 || !Has(a, codes) || LeftHeart(x)[need] <= 0) { o.I32(FAIL); return; }
			var gain = new int[9];	// health, int, ten, charm, 5 nutrients
			int coin = Care(a, x.Baby, need, codes, gain);
			a.Coin += coin;
			string[] grade = { "일반", "브론즈", "실버", "골드", "다이아" }, stat = { "건강", "지능", "끈기", "매력" };
			State.Mails.Add(new Mail { RowIndex = State.NewSerial(), Type = 2, From = a.Serial, To = x.Serial, FromName = a.Nick,
				Subject = a.Nick + "님이 " + new[] { "수면", "식사", "용변", "목욕" }[need] + "활동 " + grade[codes.Max(c => State.Price(c, 4))] + "아이템으로 돌봐줬어요."
					+ string.Concat(stat.Select((n, i) => "," + n + " +" + gain[i])) });
			int flowAt = (int)Sec(x.Baby.LastCare[need]);
			x.Baby.LastCare[need] = DateTime.Now;
			o.I32(SUCCESS).I64(serial).I32(need);
			foreach (var c in codes) o.I32(c);
			o.I32(coin);
			foreach (var v in gain) o.I32(v);
			o.I32(flowAt);
		}

		// The seconds of heart time left per need: after the need's cycle, for its fever and the added time.
		int[] LeftHeart(Account x)
		{
			var left = new int[4];
			for (int j = 0; j < 4 && x.Baby != null; ++j)
			{
				long flow = Sec(x.Baby.LastCare[j]);
				int[] t = NeedTime(x, j);
				if (flow > t[0])
					left[j] = (int)Math.Max(0, t[0] + t[1] + x.Baby.AddHeartTime[j] - flow);
			}
			return left;
		}

		void WriteUsers(PacketOut o, Account me, List<Account> list, bool randomFirst)
		{
			foreach (var x in list)
			{
				o.I64(x.Serial).W(x.Nick, 19).I32(x.Lv).I32(Rs(me, x));
				if (randomFirst) o.A(x.RandomAccount, 11).I64(Sec(x.LastJoin));
				else o.I64(Sec(x.LastJoin)).A(x.RandomAccount, 11);
			}
		}

		void RegisterSocial()
		{
			// friends; friend_request to user serial 1 is the client's count query of the requests sent.
			On(1, 40, (r, o) =>
			{
				var a = Auth(r); long to = r.I64();
				var x = State.Find(to);
				int count = a == null ? 0 : State.Mails.Count(m => m.Type == 1 && m.From == a.Serial);
				if (a != null && to == 1) { o.I32(CHECK_FRIEND_REQ_COUNT).I32(count).I64(to); return; }
				if (a == null || x == null || x == a) { o.I32(FAIL); return; }
				if (a.Friends.Contains(to) || FriendReq(a.Serial, to) != null) { o.I32(FAIL_ALREADY_FRIEND_REQUEST); return; }
				if (count >= MAX_FRIEND) { o.I32(FAIL_MAX_FRIEND_REQ).I32(count).I64(to); return; }
				if (a.Friends.Count >= MAX_FRIEND) { o.I32(FAIL_MAX_FRIEND_LIMIT).I32(count).I64(to); return; }
				if (x.Friends.Count >= MAX_FRIEND) { o.I32(FAIL_MAX_FRIEND_LIMIT_TO_RECVER).I32(count).I64(to); return; }
				State.Mails.Add(new Mail { RowIndex = State.NewSerial(), Type = 1, From = a.Serial, To = to, FromName = a.Nick, Subject = a.Nick });	// kept serials: rows stay unique across restarts
				o.I32(SUCCESS).I32(count + 1).I64(to);
			});

			// friend_respone: 1 accepts the request mail, 0 refuses it.
			On(1, 42, (r, o) =>
			{
				var a = Auth(r); long row = r.I64(), to = r.I64(); byte yes = r.U8();
				var m = State.Mails.FirstOrDefault(x => x.RowIndex == row && x.Type == 1);
				var from = m == null ? null : State.Find(m.From);
				if (a == null || m == null || m.To != a.Serial || from == null) { o.I32(FAIL); return; }
				if (yes == 1 && (a.Friends.Count >= MAX_FRIEND || from.Friends.Count >= MAX_FRIEND)) { o.I32(FAIL_MAX_FRIEND_LIMIT); return; }
				State.Mails.Remove(m);
				if (yes == 1) { a.Friends.Add(from.Serial); from.Friends.Add(a.Serial); }
				o.I32(SUCCESS).I64(row).I64(from.Serial).U8(yes).I32(from.Lv).A(from.RandomAccount, 41);
			});

			On(1, 44, (r, o) =>
			{
				var a = Auth(r); byte req = r.U8(); int off = r.I32();
				if (a == null) { o.I32(FAIL); return; }
				var list = a.Friends.Select(s => State.Find(s)).Where(x => x != null).Skip(off).Take(5).ToList();
				o.I32(SUCCESS).U8(req).I32(off).I32(a.Friends.Count).I32(list.Count);
				foreach (var x in list)
				{
					o.I64(x.Serial).W(x.Nick, 19).U8(x.Lv).I32(x.Exp).A(x.RandomAccount, 11).I64(Sec(x.LastJoin)).I32(0);
					foreach (var v in LeftHeart(x)) o.I32(v);
				}
			});

			On(1, 46, (r, o) =>
			{
				var a = Auth(r); long s = r.I64();
				var x = State.Find(s);
				if (a == null || !a.Friends.Remove(s)) { o.I32(FAIL); return; }
				if (x != null) x.Friends.Remove(a.Serial);
				o.I32(SUCCESS).I64(s);
			});

			On(1, 48, Visit);
			On(1, 50, OtherGranul);

			On(1, 172, (r, o) =>
			{
				var a = Auth(r); long s = r.I64();
				var m = a == null ? null : FriendReq(a.Serial, s);
				if (m == null) { o.I32(FAIL); return; }
				State.Mails.Remove(m);
				o.I32(SUCCESS);
			});

			// user_find_from_request: offset 1 lists the requests received, 2 those sent.
			On(1, 174, (r, o) =>
			{
				var a = Auth(r); int off = r.I32();
				if (a == null) { o.I32(FAIL); return; }
				var list = State.Mails.Where(m => m.Type == 1 && (off == 2 ? m.From == a.Serial : m.To == a.Serial))
					.Select(m => State.Find(off == 2 ? m.To : m.From)).Where(x => x != null).Take(20).ToList();
				o.I32(SUCCESS).W("", 19).I32(off).I32(list.Count);
				WriteUsers(o, a, list, false);
			});

			// mail, news, friend chat
			On(1, 28, (r, o) =>
			{
				var a = Auth(r); int type = r.I32(), off = r.I32();
				if (a == null) { o.I32(FAIL); return; }
				var list = State.Mails.Where(m => m.To == a.Serial && m.Type == type).Skip(off).Take(5).ToList();
				o.I32(SUCCESS).I32(type).I32(off).I32(list.Count);
				foreach (var m in list)
				{
					o.I64(m.RowIndex).I32(m.Type).I64(m.From).I64(m.To).W(m.FromName, 19).W(m.Subject, 149).Bool(m.IsGet).Bool(m.IsRead).I32((int)Sec(m.Time));
					m.IsRead = true;
				}
			});

			On(1, 60, (r, o) =>
			{
				var a = Auth(r); int off = r.I32();
				if (a == null) { o.I32(FAIL); return; }
				var list = State.News.Skip(off).Take(5).ToList();
				o.I32(SUCCESS).I32(off).I32(list.Count);
				foreach (var n in list)
				{
					o.I64(n.RowIndex).A(n.Url, 65).W(n.Desc, 301).I32(n.Type);
					WriteDate(o, n.Time);
				}
			});

			On(1, 62, (r, o) =>
			{
				var a = Auth(r); int off = r.I32();
				if (a == null) { o.I32(FAIL); return; }
				var list = State.FriendChats.Where(c => c.From == a.Serial || c.To == a.Serial).Reverse().Skip(off).Take(5).ToList();
				o.I32(SUCCESS).I32(off).I32(list.Count);
				WriteFriendChats(o, list);
			});

			On(1, 64, (r, o) =>
			{
				var a = Auth(r); long to = r.I64(); string msg = r.W(49);
				if (a == null || !a.Friends.Contains(to)) { o.I32(FAIL); return; }
				State.FriendChats.Add(new Chat { RowIndex = State.NewSerial(), From = a.Serial, To = to, Msg = msg });
				var list = State.FriendChats.Where(c => (c.From == a.Serial && c.To == to) || (c.From == to && c.To == a.Serial)).Reverse().Take(5).ToList();
				o.I32(SUCCESS).I64(to).I32(0).I32(list.Count);
				WriteFriendChats(o, list);
			});

			// user list and search
			On(1, 100, (r, o) =>
			{
				var a = Auth(r); int off = r.I32();
				if (a == null) { o.I32(FAIL); return; }
				var list = State.Accounts.Where(x => x != a && x.Nick.Length > 0).Skip(off).Take(5).ToList();
				o.I32(SUCCESS).I32(off).I32(list.Count);
				WriteUsers(o, a, list, true);
			});

			On(1, 102, (r, o) =>
			{
				var a = Auth(r); var x = State.Find(r.A(41));
				if (a == null) { o.I32(FAIL); return; }
				o.I32(SUCCESS).Bool(x != null);
				if (x != null) o.A(x.Id, 41).I64(x.Serial).W(x.Nick, 19).I32(x.Lv).I32(Rs(a, x));
			});

			On(1, 104, (r, o) =>
			{
				var a = Auth(r); string nick = r.W(19); int off = r.I32();
				if (a == null) { o.I32(FAIL); return; }
				var list = State.Accounts.Where(x => x != a && x.Nick.Length > 0 && x.Nick.Contains(nick)).Skip(off).Take(5).ToList();
				o.I32(SUCCESS).W(nick, 19).I32(off).I32(list.Count);
				WriteUsers(o, a, list, false);
			});

			RegisterSchool();
			RegisterContest();
		}

		void RegisterSchool()
		{
			On(1, 66, (r, o) =>
			{
				var a = Auth(r); int emblem = r.I32(); string name = r.W(13), desc = r.W(65);
				if (a == null || name.Trim().Length == 0 || State.Schools.Any(s => s.Name == name) || a.Coin < 500000) { o.I32(FAIL); return; }
				if (State.FindSchool(a.SchoolSerial) != null) { o.I32(FAIL_HAVE_SCHOOL); return; }
				a.Coin -= 500000;	// the price; the client takes the same from its coins
				var sc = new School { Serial = State.NewSerial(), Master = a.Serial, Name = name, Desc = desc, Emblem = emblem };
				sc.Members.Add(a.Serial);
				State.Schools.Add(sc);
				a.SchoolSerial = sc.Serial;
				a.JoinRequestingSchool = 0;
				o.I32(SUCCESS).I32(emblem).W(name, 13).W(desc, 65).I64(sc.Serial);
			});

			On(1, 68, (r, o) =>
			{
				var a = Auth(r); byte mode = r.U8(); int off = r.I32();
				if (a == null) { o.I32(FAIL); return; }
				var list = State.Schools.Skip(off).Take(4).ToList();
				o.I32(SUCCESS).U8(mode).I32(off).I32(list.Count);
				foreach (var s in list) WriteSchool(o, s);
			});

			On(1, 70, (r, o) =>
			{
				var a = Auth(r); byte mode = r.U8(); string name = r.W(13); int off = r.I32();
				if (a == null) { o.I32(FAIL); return; }
				var list = State.Schools.Where(s => s.Name.Contains(name)).Skip(off).Take(5).ToList();
				o.I32(SUCCESS).U8(mode).W(name, 13).I32(off).I32(list.Count);
				foreach (var s in list) WriteSchool(o, s);
			});

			On(1, 72, (r, o) =>
			{
				var a = Auth(r); var s = State.FindSchool(r.I64());
				if (a == null || s == null) { o.I32(FAIL); return; }
				o.I32(SUCCESS).I64(s.Serial).W(s.Desc, 65);
			});

			On(1, 74, (r, o) =>
			{
				var a = Auth(r); var s = State.FindSchool(r.I64()); int off = r.I32();
				if (a == null || s == null) { o.I32(FAIL); return; }
				var list = s.Members.Select(m => State.Find(m)).Where(x => x != null).Skip(off).Take(3).ToList();
				o.I32(SUCCESS).I64(s.Serial).I32(off).I32(list.Count);
				foreach (var x in list)
				{
					o.I64(x.Serial).W(x.Nick, 19).U8(x.Lv).I32(x.Exp).I32(0).I32(0).I64(0).I64(Sec(x.LastJoin));
					foreach (var v in LeftHeart(x)) o.I32(v);
					o.I32(x.ShowWin).I32(x.ShowLose).I32(x.ShowDraw).I32(x.SchoolVs[0]).I32(x.SchoolVs[1]).I32(x.SchoolVs[2]);
				}
			});

			// school_join_request: shows in the school's chat as a join request.
			On(1, 76, (r, o) =>
			{
				var a = Auth(r); long serial = r.I64();
				var s = State.FindSchool(serial);
				if (a == null || s == null) { o.I32(FAIL); return; }
				if (State.FindSchool(a.SchoolSerial) != null) { o.I32(FAIL_HAVE_SCHOOL); return; }
				if (s.Members.Count >= MAX_MEMBER) { o.I32(FAIL_SCHOOL_MAX_MEMBER).I64(serial); return; }
				var prev = State.FindSchool(a.JoinRequestingSchool);	// a new request replaces the pending one
				if (prev != null && prev != s && prev.JoinRequests.Remove(a.Serial)) State.SchoolChats.RemoveAll(c => c.Type == 1 && c.From == a.Serial && c.To == prev.Serial);
				if (!s.JoinRequests.Contains(a.Serial))
				{
					s.JoinRequests.Add(a.Serial);
					State.SchoolChats.Add(new Chat { RowIndex = m_lNextRow++, Type = 1, From = a.Serial, To = serial });
				}
				a.JoinRequestingSchool = serial;
				o.I32(SUCCESS).I64(serial);
			});

			// school_join_respone (by the owner): 1 accepts, 0 refuses.
			On(1, 78, (r, o) =>
			{
				var a = Auth(r); long to = r.I64(); byte yes = r.U8();
				var s = a == null ? null : State.FindSchool(a.SchoolSerial);
				var x = State.Find(to);
				if (s == null || x == null || s.Master != a.Serial || !s.JoinRequests.Contains(to)) { o.I32(FAIL); return; }
				if (yes == 1 && State.FindSchool(x.SchoolSerial) != null) { o.I32(FAIL_HAVE_SCHOOL).I64(to).U8(yes); return; }
				if (yes == 1 && s.Members.Count >= MAX_MEMBER) { o.I32(FAIL_SCHOOL_MAX_MEMBER).I64(to).U8(yes); return; }
				s.JoinRequests.Remove(to);
				State.SchoolChats.RemoveAll(c => c.Type == 1 && c.From == to && c.To == s.Serial);
				if (x.JoinRequestingSchool == s.Serial) x.JoinRequestingSchool = 0;
				if (yes == 1) { s.Members.Add(to); x.SchoolSerial = s.Serial; }
				State.SchoolChats.Add(new Chat { RowIndex = m_lNextRow++, Type = yes == 1 ? 2 : 3, From = to, To = s.Serial });
				o.I32(SUCCESS).I64(to).U8(yes);
			});

			// school (81): serial 0 asks for the player's own school.
			On(1, 80, (r, o) =>
			{
				var a = Auth(r); long serial = r.I64();
				var s = a == null ? null : State.FindSchool(serial == 0 ? a.SchoolSerial : serial);
				if (s == null) { o.I32(FAIL); return; }
				o.I32(SUCCESS).I64(s.Serial);
				WriteSchool(o, s);
				o.I32(s.Desc.Length + 1).W(s.Desc, s.Desc.Length + 1);	// length-prefixed, with its NUL
			});

			On(1, 82, (r, o) =>
			{
				var a = Auth(r);
				var s = a == null ? null : State.FindSchool(a.SchoolSerial);
				if (s == null) { o.I32(FAIL); return; }
				s.Members.Remove(a.Serial);
				a.SchoolSerial = 0;
				if (s.Members.Count == 0) State.Schools.Remove(s);
				else if (s.Master == a.Serial)
				{
					s.Master = s.Members[0];
					State.SchoolChats.Add(new Chat { RowIndex = m_lNextRow++, Type = 4, From = s.Master, To = s.Serial });
				}
				o.I32(SUCCESS);
			});

			On(1, 84, (r, o) =>
			{
				var a = Auth(r); long u = r.I64();
				var s = a == null ? null : State.FindSchool(a.SchoolSerial);
				var x = State.Find(u);
				if (s == null || x == null || s.Master != a.Serial || u == a.Serial || !s.Members.Remove(u)) { o.I32(FAIL); return; }
				x.SchoolSerial = 0;
				o.I32(SUCCESS).I64(u);
			});

			On(1, 86, Visit);
			On(1, 88, OtherGranul);

			On(1, 90, (r, o) =>
			{
				var a = Auth(r); byte req = r.U8(); int off = r.I32();
				var s = a == null ? null : State.FindSchool(a.SchoolSerial);
				if (s == null) { o.I32(FAIL); return; }
				var list = State.SchoolChats.Where(c => c.To == s.Serial).Reverse().Skip(off).Take(5).ToList();
				o.I32(SUCCESS).U8(req).I32(off).I32(list.Count);
				WriteChats(o, list);
			});

			On(1, 92, (r, o) =>
			{
				var a = Auth(r); string msg = r.W(49);
				var s = a == null ? null : State.FindSchool(a.SchoolSerial);
				if (s == null) { o.I32(FAIL); return; }
				State.SchoolChats.Add(new Chat { RowIndex = m_lNextRow++, From = a.Serial, To = s.Serial, Msg = msg });
				var list = State.SchoolChats.Where(c => c.To == s.Serial).Reverse().Take(5).ToList();
				o.I32(SUCCESS).I32(0).I32(list.Count);
				WriteChats(o, list);
			});

			// school battles: against the first other school; the results are the battles fought, with the schools' records.
			On(1, 94, (r, o) =>
			{
				var a = Auth(r); long serial = r.I64(); int title = r.I32();
				var s = State.FindSchool(serial); var vs = VsSchool(s);
				if (a == null || s == null) { o.I32(FAIL); return; }
				var list = s.Battles.Where(b => b.Title == title).Take(5).ToList();
				o.I32(SUCCESS).I64(serial).I32(title).W(vs == null ? "" : vs.Name, 13).I32(s.Win).I32(s.Lose).I32(s.Draw).I32(list.Count);
				foreach (var b in list) o.I64(b.Member).U8(b.Vs).W(Nick(b.Member), 19);
			});

			On(1, 96, (r, o) =>
			{
				var a = Auth(r); long serial = r.I64();
				var s = State.FindSchool(serial); var vs = VsSchool(s);
				if (a == null || s == null) { o.I32(FAIL); return; }
				o.I32(SUCCESS).I64(serial).W(vs == null ? "" : vs.Name, 13).I32(s.Win).I32(s.Lose).I32(s.Draw);
				for (int i = 0; i < 4; ++i) o.I32(i + 1).U8(s.RewardGot[i] ? 1 : 0);	// reward code (school_battle_reward.xml), received
				var list = s.Battles.Take(20).ToList();
				o.I32(list.Count);
				foreach (var b in list) o.I64(b.Member).U8(b.Vs).W(Nick(b.Member), 19).W(Nick(b.VsMember), 19).I32(b.Title);
			});

			On(1, 98, (r, o) =>
			{
				var a = Auth(r); int title = r.I32();
				var s = a == null ? null : State.FindSchool(a.SchoolSerial);
				if (s == null || title < 0 || title > 3) { o.I32(FAIL); return; }
				var vs = VsSchool(s);
				if (s.Members.Count < 1) { o.I32(FAIL_SCHOOL_MEMBER_LACK).I32(title); return; }
				if (vs == null) { o.I32(FAIL_NOT_FOUND_VSSCHOOL).I32(title); return; }
				// Each member meets the other school's member in the same place on the subject's stat (none there: 0);
				// the school with more members' wins wins. Both schools keep every row and their members the result.
				var mem = s.Members.Take(5).ToList();
				var fought = new List<Battle>(); int won = 0;
				Func<long, int> stat = m => { var x = State.Find(m); return x == null || x.Baby == null ? 0 : x.Baby.Stat[new[] { 0, 1, 3, 2 }[title]]; };
				for (int i = 0; i < mem.Count; ++i)
				{
					long v = i < vs.Members.Count ? vs.Members[i] : 0;
					int d = Math.Sign(stat(mem[i]).CompareTo(stat(v)));
					won += d;
					fought.Add(AddBattle(s, title, mem[i], v, d > 0 ? 0 : d < 0 ? 1 : 2));
					AddBattle(vs, title, v, mem[i], d > 0 ? 1 : d < 0 ? 0 : 2);	// an unopposed member's row too (member 0)
				}
				if (won > 0) { s.Win++; vs.Lose++; } else if (won < 0) { s.Lose++; vs.Win++; } else { s.Draw++; vs.Draw++; }
				o.I32(SUCCESS).I32(title).W(vs.Name, 13).I32(s.Win).I32(s.Lose).I32(s.Draw).I32(fought.Count);
				foreach (var b in fought) o.I64(b.Member).U8(b.Vs).W(Nick(b.Member), 19).W(Nick(b.VsMember), 19);
			});

			On(1, 124, (r, o) =>
			{
				var a = Auth(r); int title = r.I32(); int[] rw = null;
				var s = a == null ? null : State.FindSchool(a.SchoolSerial);
				if (s == null || title < 0 || title > 3 || s.RewardGot[title] || !State.SchoolRewards.TryGetValue(title + 1, out rw)) { o.I32(FAIL); return; }
				s.RewardGot[title] = true;	// sent as gifts: the item to the claimer, the coins to every member
				foreach (var x in s.Members.Select(m => State.Find(m)).Where(x => x != null))
					x.Gifts.Add(new Gift { RowIndex = m_lNextRow++, Title = s.Name, ItemCode = x == a ? rw[0] : -1, ItemCount = x == a ? rw[1] : 0, Coin = rw[2] });
				o.I32(SUCCESS).I32(title);
			});

			On(1, 170, (r, o) =>
			{
				var a = Auth(r); int serial = r.I32(); string desc = r.W(65);
				var s = a == null ? null : State.FindSchool(a.SchoolSerial);
				if (s == null || s.Master != a.Serial || (int)s.Serial != serial) { o.I32(FAIL); return; }
				s.Desc = desc;
				o.I32(SUCCESS);
			});
		}

		School VsSchool(School s) { return s == null ? null : State.Schools.FirstOrDefault(x => x != s); }

		Battle AddBattle(School s, int title, long member, long vs, int res)
		{
			var b = new Battle { Title = title, Member = member, VsMember = vs, Vs = res };
			s.Battles.Add(b);
			var x = State.Find(member);
			if (x != null) x.SchoolVs[res]++;
			return b;
		}

		void RegisterContest()
		{
			// contest: State.ContestStep is define.eContestStep (0 contest 1 open ... 3 contest 2 open; -1 no contest
			// open); the subject is the client's contest.xml one, (month - 1) % 4.
			On(1, 106, (r, o) =>
			{
				var a = Auth(r); int grade = r.I32();
				if (a == null) { o.I32(FAIL); return; }
				o.I32(SUCCESS).I32(grade).I32(State.ContestMonth).I32((State.ContestMonth + 3) % 4).U8(1).U8(11).U8(21).I32(0);
			});

			On(1, 108, (r, o) =>
			{
				var a = Auth(r); int grade = r.I32();
				if (a == null) { o.I32(FAIL); return; }
				var list = ContestRank().Take(10).ToList();
				o.I32(SUCCESS).I32(grade).I32(State.ContestMonth).I32((State.ContestMonth + 3) % 4);
				for (int i = 0; i < 3; ++i) o.U8(1 + i * 10).U8(9).U8(0);	// day, hour, minute
				o.I32(list.Count);
				foreach (var x in list) o.W(x.Nick, 19).W(SchoolName(x), 13);
			});

			On(1, 110, (r, o) =>
			{
				var a = Auth(r);
				if (a == null) { o.I32(FAIL); return; }
				if (State.ContestStep < 0) { o.I32(FAIL_CONTEST_NOT_OPEN); return; }
				o.I32(SUCCESS).I32(State.ContestStep).I32(State.ContestMonth);
			});

			On(1, 112, (r, o) =>
			{
				var a = Auth(r);
				if (a == null) { o.I32(FAIL); return; }
				if (State.ContestStep != 0) { o.I32(FAIL_CONTEST_NOT_OPEN); return; }
				a.ContestCoin = a.Baby == null ? 0 : a.Baby.Stat[new[] { 0, 1, 3, 2 }[(State.ContestMonth + 3) % 4]];	// the score: the subject's stat (Baby.Stat order)
				o.I32(SUCCESS).I32(a.Coin);
			});

			On(1, 114, (r, o) =>
			{
				var a = Auth(r); int off = r.I32();
				if (a == null) { o.I32(FAIL); return; }
				var rank = ContestRank();
				var page = rank.Skip(off).Take(6).ToList();
				o.I32(SUCCESS).I32(off).I32(rank.IndexOf(a) + 1).I32(Math.Max(0, a.ContestCoin)).I32(0).I32(0).I32(page.Count);
				foreach (var x in page) o.I64(x.Serial).W(x.Nick, 19).I32(x.ContestCoin).W(SchoolName(x), 13);
			});

			On(1, 116, (r, o) =>
			{
				var a = Auth(r); var sc = Codes(r); int total = r.I32();
				if (a == null) { o.I32(FAIL); return; }
				if (State.ContestStep != 3) { o.I32(FAIL_CONTEST_NOT_OPEN); return; }
				a.Contest2Score = sc.Concat(new[] { total }).ToArray();
				o.I32(SUCCESS);
				foreach (var v in a.Contest2Score) o.I32(v);
				o.I32(0);
			});

			On(1, 118, (r, o) =>
			{
				var a = Auth(r);
				if (a == null) { o.I32(FAIL); return; }
				o.I32(SUCCESS).Bool(a.Contest2Score != null);
				foreach (var v in a.Contest2Score ?? new int[5]) o.I32(v);
				o.I32(0);
			});

			On(1, 120, (r, o) => o.I32(Auth(r) == null ? FAIL : SUCCESS));

			On(1, 122, (r, o) =>
			{
				var a = Auth(r); int off = r.I32();
				if (a == null) { o.I32(FAIL); return; }
				var rank = State.Accounts.Where(x => x.Contest2Score != null).OrderByDescending(x => x.Contest2Score[4]).ToList();
				var first = rank.FirstOrDefault();
				var page = rank.Skip(off).Take(6).ToList();
				o.I32(SUCCESS).I32(off).I32(rank.IndexOf(a) + 1).I32(a.Contest2Score == null ? 0 : a.Contest2Score[4])
					.I32(first == null ? 0 : first.Lv).U8(first == null || first.Baby == null ? 0 : first.Baby.Sex)
					.I32(first == null || first.Baby == null ? -1 : first.Baby.Costume).I32(page.Count);
				foreach (var x in page) o.W(x.Nick, 19).W(SchoolName(x), 13).W("", 13).I32(x.Contest2Score[4]);
			});

			On(1, 248, (r, o) =>
			{
				var a = Auth(r); r.I32();
				if (a == null) { o.I32(FAIL); return; }
				o.I32(SUCCESS).I32(0).I32(0);
			});
		}

		List<Account> ContestRank()
		{
			return State.Accounts.Where(x => x.ContestCoin >= 0).OrderByDescending(x => x.ContestCoin).ToList();
		}
	}
}
