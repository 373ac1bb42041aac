// Stand-in for the game server's account, start-up, baby and tutorial handlers (and DEV group 0).
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	public partial class Server
	{
		const int SUCCESS = 0, FAIL = 1, FAIL_WRONG_NICK = 6, FAIL_HAVE_CALBENIX_ACCOUNT_INTERLOCKED = 11;

		// change_guest_social: guest id -> the social id that the guest was told to go ahead with.
		readonly Dictionary<string, string> m_pLinking = new Dictionary<string, string>();

		// Reads the credentials block (a41 account, a13 password) and finds the signed-in account.
		Account Auth(PacketIn r)
		{
			string id = r.A(41), pw = r.A(13);
			var a = State.Find(id);
			return a != null && a.Password == pw ? a : null;
		}

		static long Sec(DateTime t) { return Math.Max(0, (long)(DateTime.Now - t).TotalSeconds); }
		static int Left(DateTime end) { return Math.Max(0, (int)Math.Ceiling((end - DateTime.Now).TotalSeconds)); }

		static string RandomText(int n)
		{
			const string c = "abcdefghijkmnpqrstuvwxyz23456789";
			var rnd = new Random();
			return new string(Enumerable.Range(0, n).Select(_ => c[rnd.Next(c.Length)]).ToArray());
		}

		// name, serial, sex, happy, constell, costume, health, int, ten, charm, 5 nutrients, 4 heart
		// times, 4 flow seconds (game_data and create_baby share this run).
		static void WriteBaby(PacketOut o, Baby b, bool withHappy)
		{
			b = b ?? new Baby();
			o.W(b.Name, 13).I32(b.Serial).I32(b.Sex);
			if (withHappy) o.I32(b.Happy);
			o.I32(b.Constell).I32(b.Costume);
			foreach (var v in b.Stat) o.I32(v);
			foreach (var v in b.Nutri) o.I32(v);
		}

		static void WriteHeartAndFlows(PacketOut o, Baby b)
		{
			b = b ?? new Baby { LastCare = Enumerable.Repeat(DateTime.Now, 4).ToArray() };
			foreach (var v in b.AddHeartTime) o.I32(v);
			foreach (var t in b.LastCare) o.I64(Sec(t));
		}

		static void WriteProps(PacketOut o, Account a)
		{
			for (int e = 0; e < 5; ++e)
				o.I32(e).I32(a.Props[e].Lv).I32(a.Props[e].Exp).I32(a.Props[e].AddSlot);
		}

		void RegisterAccount()
		{
			// DEV group 0: test echoes the fields back; change_sex sets the baby's sex (the client
			// sets the baby profile's m_eSex from the reply).
			On(0, 0, (r, o) => o.I32(SUCCESS).I64(r.I64()).A(r.A(41), 41).W(r.W(19), 19).I32(r.I32()).F32(r.F32()).I16(r.I16()).U8(r.U8()));
			On(0, 2, (r, o) =>
			{
				var a = Auth(r); int sex = r.I32();
				if (a == null || a.Baby == null) { o.I32(FAIL); return; }
				a.Baby.Sex = sex;
				o.I32(SUCCESS).I32(sex);
			});

			On(1, 0, (r, o) => o.I32(SUCCESS).I32(State.Version));

			On(1, 2, (r, o) =>
			{
				var a = State.NewAccount("", RandomText(12));
				a.Id = "guest" + a.Serial;
				o.I32(SUCCESS).A(a.Id, 41).A(a.Password, 13);
			});

			// google_account_certify (253): the first certify of an id creates its account.
			On(1, 253, (r, o) =>
			{
				string id = r.A(41), pw = r.A(13);
				var a = State.Find(id);
				if (id.Length == 0 || (a != null && a.Password != pw)) { o.I32(FAIL); return; }
				if (a == null) a = State.NewAccount(id, pw);
				o.I32(SUCCESS).A(a.Id, 41).A(a.Password, 13);
			});

			On(1, 4, (r, o) =>
			{
				var a = Auth(r);
				if (a == null) { o.I32(FAIL); return; }
				a.LastJoin = DateTime.Now;
				var school = State.FindSchool(a.SchoolSerial);
				o.I32(SUCCESS).I64(a.Serial).W(a.Nick, 19).A(a.RandomAccount, 11).U8(a.Sex)
					.I32(a.Lv).I32(a.Exp).I32(a.Coin).I32(a.Cash).I32(a.ShowWin).I32(a.ShowLose).I32(a.ShowDraw);
				foreach (var v in a.NeedCount) o.I32(v);
				o.I32(a.PlayCount).Bool(a.QuizFinished).Bool(State.ContestStep == 1).Bool(a.Baby == null);
				WriteBaby(o, a.Baby, true);
				WriteHeartAndFlows(o, a.Baby);
				WriteProps(o, a);
				for (int e = 0; e < 5; ++e)
				{
					var list = a.Schedules.Where(s => s.Prop == e).Take(4).ToList();
					for (int s = 0; s < 4; ++s)
					{
						if (s < list.Count) o.I32(list[s].RowIndex).I32(list[s].Code).I32(Left(list[s].End) - (s > 0 ? Left(list[s - 1].End) : 0));	// a queued one: its own time
						else o.I32(-1).I32(-1).I32(0);
					}
				}
				o.I32(a.RefriBuyCount).I32(State.Mails.Count(m => m.To == a.Serial && !m.IsRead));
				o.I64(school == null ? -1 : a.SchoolSerial).I32(school == null ? 2 : school.Master == a.Serial ? 0 : 1).I64(a.JoinRequestingSchool == 0 ? -1 : a.JoinRequestingSchool);	// -1: none
				o.U8(a.TutoStep).Bool(a.CalbenixInterlocked);
				for (int i = 0; i < 8; ++i) o.I32(0);	// granulations from friends / school per need
				o.I32(0).I32(0).I32(0).I64(0);			// coin from friends / school, contest rank, flow sec
				o.I32(a.Friends.Count).I32(a.SchoolVs[0]).I32(a.SchoolVs[1]).I32(a.SchoolVs[2]).I32(0);
				o.I32(school == null ? 0 : school.Win).I32(school == null ? 0 : school.Lose).I32(school == null ? 0 : school.Draw);
			});

			On(1, 6, (r, o) =>
			{
				var a = Auth(r);
				int constell = r.I32(); string name = r.W(13); int sex = r.I32(); string nick = r.W(19);
				if (a == null || a.Baby != null) { o.I32(FAIL); return; }
				if (State.IsNickTaken(name, a)) { o.I32(FAIL_WRONG_NICK); return; }
				a.Baby = new Baby { Name = name, Serial = (int)State.NewSerial(), Sex = sex, Constell = constell };
				for (int i = 0; i < 4; ++i) a.Baby.LastCare[i] = DateTime.Now;
				if (nick.Length > 0) a.Nick = nick;
				o.I32(SUCCESS);
				WriteBaby(o, a.Baby, true);
				WriteHeartAndFlows(o, a.Baby);
				o.W(a.Nick, 19);
			});

			On(1, 32, (r, o) =>
			{
				var a = Auth(r); int e = r.I32();
				if (a == null || a.Baby == null || e < 0 || e > 3) { o.I32(FAIL); return; }
				a.Baby.LastCare[e] = DateTime.Now.AddSeconds(-NeedTime(a, e)[0]);	// the need comes due: its heart time starts
				o.I32(SUCCESS).I32(e).I64(NeedTime(a, e)[0]);
			});

			On(1, 34, (r, o) =>
			{
				var a = Auth(r); byte step = r.U8();
				if (a == null) { o.I32(FAIL); return; }
				a.TutoStep = step;
				o.I32(SUCCESS).U8(step);
			});

			On(1, 36, (r, o) =>
			{
				var a = Auth(r); byte sex = r.U8();
				if (a == null) { o.I32(FAIL); return; }
				a.Sex = sex;
				o.I32(SUCCESS).U8(sex);
			});

			// nickname_duplication_check: offset 1 checks (10 = free), offset 3 changes the nickname
			// to the full name (31 = done); a taken name fails with the same three fields.
			On(1, 176, (r, o) =>
			{
				string id = r.A(41), pw = r.A(13), name = r.W(19), full = r.W(19); int off = r.I32();
				var a = State.Find(id);
				if (a != null && a.Password != pw) a = null;
				if (name.Trim().Length == 0 || State.IsNickTaken(name, a)) { o.I32(FAIL_WRONG_NICK).W(name, 19).I32(off).I32(0); return; }
				if (off == 3)
				{
					if (a == null) { o.I32(FAIL).W(name, 19).I32(off).I32(0); return; }
					a.Nick = full;
					o.I32(SUCCESS).W(name, 19).I32(31).I32(0);
					return;
				}
				o.I32(SUCCESS).W(name, 19).I32(10).I32(0);
			});

			// Naver_account_interlock (160): flag 5 is the start-up probe; otherwise links the id.
			On(1, 160, (r, o) =>
			{
				var a = Auth(r); string naver = r.A(41), key = r.A(16); int flag = r.I32(), off = r.I32();
				if (a == null) { o.I32(FAIL).I32(0).A("", 41).I32(5); return; }
				if (flag != 5)
				{
					if (naver.Length == 0) { o.I32(FAIL).I32(1).A("", 41).I32(flag); return; }
					if (key.Length == 0) { o.I32(FAIL).I32(2).A("", 41).I32(flag); return; }
					a.NaverAccount = naver;
					a.CalbenixInterlocked = true;
				}
				o.I32(SUCCESS).I32(off).A(a.NaverAccount, 41).I32(flag);
			});

			On(1, 251, (r, o) =>
			{
				var a = Auth(r); string id = r.A(41), pw = r.A(16);
				if (a == null || id.Length == 0) { o.I32(FAIL); return; }
				if (a.CalbenixInterlocked) { o.I32(FAIL_HAVE_CALBENIX_ACCOUNT_INTERLOCKED); return; }
				a.CalbenixInterlocked = true;
				o.I32(SUCCESS);
			});

			// change_guest_social (166). The client re-sends flag 1/2 whenever a reply carries 1/2, so:
			// flag 1/2 first: the social id held by another account -> 7 (the player picks), else the
			// flag (go ahead), remembered; the re-send -> the guest takes the social id, 4. Flag 3: the
			// player keeps the existing social account, 3. Flag 4: the guest's data takes the social
			// id (the old holder loses it), 4. The reply carries the kept account's nick, level, cash.
			On(1, 166, (r, o) =>
			{
				string gid = r.A(41), gpw = r.A(13), sid = r.A(41), spw = r.A(13); int serial = r.I32(), flag = r.I32();
				var a = State.Find(gid);
				var other = State.Find(sid);
				if (a == null || a.Password != gpw || sid.Length == 0 || other == a || flag < 1 || flag > 4) { o.I32(FAIL); return; }
				var kept = a;
				if (flag <= 2 && other != null) { flag = 7; kept = other; }
				else if (flag <= 2 && m_pLinking.GetValueOrDefault(gid) != sid) m_pLinking[gid] = sid;
				else if (flag == 3 && other != null) kept = other;
				else
				{
					if (other != null) { other.Id = ""; other.Password = RandomText(12); }
					a.Id = sid; a.Password = spw;
					flag = 4;
				}
				if (flag >= 3) m_pLinking.Remove(gid);
				o.I32(SUCCESS).A(gid, 41).A(gpw, 13).A(sid, 41).A(spw, 13).I32((int)kept.Serial).I32(flag).I32(kept.Lv).I32(kept.Cash).I32(0).W(kept.Nick, 301);
			});

			On(1, 168, (r, o) =>
			{
				r.I32(); int off = r.I32();
				o.I32(SUCCESS).I32(State.AppleBtn[0]).I32(State.AppleBtn[1]).I32(State.AppleBtn[2]).I32(State.AppleBtn[3]).I32(off);
			});

			On(1, 164, (r, o) => o.I32(SUCCESS).W(State.RunEventName, 129).I32(0).I32(State.RunEventName.Length > 0 ? 1 : 0));

			On(1, 242, (r, o) =>
			{
				var a = Auth(r);
				if (a == null) { o.I32(FAIL); return; }
				if (a.LastAttendance.Date != DateTime.Now.Date) { a.AttendanceCount++; a.LastAttendance = DateTime.Now; }
				o.I32(SUCCESS).I32(1).I32(a.AttendanceCount);
			});

			On(1, 162, (r, o) =>
			{
				var a = Auth(r); r.I32(); int off = r.I32();
				if (a == null) { o.I32(FAIL); return; }
				o.I32(SUCCESS).I32(off);
			});
		}
	}
}
