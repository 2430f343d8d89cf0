// Stands in for the game's scoreboard backend: users, all-time and weekly scores, weekly leagues, on 127.0.0.1 only.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Web;

namespace ScoreServer
{
	public class User
	{
		public string Id = "", A = "", F = "", G = "", P = "", N = "", I = "", C = "";
		public int Best;
		public Dictionary<int, int> Weeks = new Dictionary<int, int>();
	}

	public class Server
	{
		// Fixed league bands: top weekly score of G, S, B and N (reported in mx); P is above G.
		public static int[] Max = { 39999, 14999, 4999, 999 };
		static readonly string[] Leagues = { "G", "S", "B", "N" };
		static readonly string[] Actions = { "user/create", "user/load", "user/update", "score/post", "score/postWeekly", "score/allTime", "score/weekly" };
		static readonly JsonSerializerOptions m_Json = new JsonSerializerOptions { IncludeFields = true };

		public int Week;
		public List<User> Users = new List<User>();
		public string Url { get { return "http://127.0.0.1:" + m_Port; } }
		int m_Port;
		string m_DataFile;
		HttpListener m_Listener;

		public Server(int port, string dataFile, int? week)
		{
			m_Port = port;
			m_DataFile = dataFile;
			Week = week ?? ISOWeek.GetWeekOfYear(DateTime.Today);
			if (dataFile != null && File.Exists(dataFile))
				Users = JsonSerializer.Deserialize<List<User>>(File.ReadAllText(dataFile), m_Json);
		}

		public void Start()
		{
			m_Listener = new HttpListener();
			m_Listener.Prefixes.Add(Url + "/");
			m_Listener.Start();
			new Thread(Loop) { IsBackground = true }.Start();
		}

		public void Stop()
		{
			m_Listener.Close();
		}

		void Loop()
		{
			while (true)
			{
				HttpListenerContext c;
				try { c = m_Listener.GetContext(); } catch (Exception) { return; }
				try
				{
					string[] seg = c.Request.Url.AbsolutePath.Trim('/').Split('/');
					string action = seg.Length < 2 ? "" : seg[seg.Length - 2] + "/" + seg[seg.Length - 1];
					NameValueCollection f = ReadForm(c.Request);
					object r;
					lock (Users) r = Answer(action, f);
					byte[] b = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(new { fR = r }));
					c.Response.ContentType = "application/json";
					c.Response.OutputStream.Write(b, 0, b.Length);
				}
				catch (Exception e)
				{
					Console.Error.WriteLine(e);
					c.Response.StatusCode = 500;
				}
				c.Response.Close();
			}
		}

		// The game's WWWForm posts its fields url-encoded.
		static NameValueCollection ReadForm(HttpListenerRequest q)
		{
			return HttpUtility.ParseQueryString(new StreamReader(q.InputStream, Encoding.UTF8).ReadToEnd());
		}

		Dictionary<string, object> Answer(string action, NameValueCollection f)
		{
			Dictionary<string, object> r = new Dictionary<string, object> { { "m", "success" } };
			User me = Users.FirstOrDefault(u => Is(u.Id, f["m"]) || Is(u.A, f["a"]) || Is(u.F, f["f"]) || Is(u.G, f["g"]) || Is(u.P, f["p"]));
			int s;
			int.TryParse(f["s"], out s);
			if (Array.IndexOf(Actions, action) < 0)
			{
				r["m"] = "unknown_action";
				return r;
			}
			if (action == "user/create")
			{
				if (me != null)
				{
					r["m"] = "account_exists";
					return r;
				}
				me = new User { Id = "u" + (Users.Count + 1) };
				Users.Add(me);
				r["u"] = me.Id;
			}
			else if (action == "score/allTime")
			{
				r["b"] = Users.Where(u => u == me || IsFriend(u, f)).OrderByDescending(u => u.Best).Select(u => Row(u, me, f, u.Best)).ToList();
				return r;
			}
			else if (action == "score/weekly")
			{
				Dictionary<string, object> b = new Dictionary<string, object>();
				foreach (string l in new[] { "P", "G", "S", "B", "N" })
					b[l] = Users.Where(u => League(u, Week) == l).OrderByDescending(u => u.Weeks[Week]).Select(u => Row(u, me, f, u.Weeks[Week])).ToList();
				r["b"] = b;
				r["cb"] = League(me, Week);
				r["lb"] = League(me, LastWeek());
				r["w"] = Week.ToString();
				r["mx"] = Enumerable.Range(0, 4).ToDictionary(i => Leagues[i], i => Max[i].ToString());
				return r;
			}
			else if (me == null)
			{
				r["m"] = "user_not_found";
				return r;
			}
			else if (action == "user/load")
			{
				r["u"] = new { mig = me.Id, n = me.N, i = me.I };
				return r;
			}
			else if (action == "score/post")
				me.Best = Math.Max(me.Best, s);
			else if (action == "score/postWeekly")
			{
				me.Weeks[Week] = Math.Max(me.Weeks.GetValueOrDefault(Week), s);
				me.C = Pick(me.C, f["c"]);
			}
			if (action.StartsWith("user/"))
			{
				me.A = Pick(me.A, f["a"]);
				me.F = Pick(me.F, f["f"]);
				me.G = Pick(me.G, f["g"]);
				me.P = Pick(me.P, f["p"]);
				me.N = Pick(me.N, f["n"]);
				me.I = Pick(me.I, f["i"]);
			}
			if (m_DataFile != null)
				File.WriteAllText(m_DataFile, JsonSerializer.Serialize(Users, m_Json));
			return r;
		}

		object Row(User u, User me, NameValueCollection f, int val)
		{
			return new { uid = u.Id, n = u.N, im = u.I, val = val.ToString(), fr = u == me ? "me" : IsFriend(u, f) ? "friend" : "none", bd = League(u, LastWeek()) };
		}

		int LastWeek()
		{
			return Week > 1 ? Week - 1 : ISOWeek.GetWeeksInYear(DateTime.Today.Year - 1);
		}

		static string League(User u, int week)
		{
			int s;
			if (u == null || !u.Weeks.TryGetValue(week, out s))
				return "U";
			for (int i = 3; i >= 0; i--)
				if (s <= Max[i])
					return Leagues[i];
			return "P";
		}

		static bool IsFriend(User u, NameValueCollection f)
		{
			return In(u.A, f["aF"]) || In(u.F, f["fF"]) || In(u.G, f["gF"]) || In(u.P, f["pF"]);
		}

		static bool In(string id, string list)
		{
			return id != "" && list != null && list.Split(',', StringSplitOptions.TrimEntries).Contains(id);
		}

		static bool Is(string mine, string sent)
		{
			return !string.IsNullOrEmpty(sent) && mine == sent;
		}

		static string Pick(string old, string sent)
		{
			return string.IsNullOrEmpty(sent) ? old : sent;
		}
	}
}
