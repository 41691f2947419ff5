// A stand-in of the game's PHP server (the .php pages GameCtrl and InAppPurchaser post their WWWForms to).
// It listens on http://127.0.0.1:PORT/ (PORT = first argument) and answers each page from its own tables,
// in the reply format the game's coroutine parses. The tables live in a JSON file (second argument, default
// server.json beside the program), read at start and written back after every change.
// A server coupon is issued by editing a player's couponMode, couponStage, couponStar and couponDiamond in
// that file while the server is stopped (modes as the game reads them: 1 stage, 2 stars, 3 diamonds, 4 reset,
// 5 set stars and diamonds, 6 item recovery); GetServerCoupon.php hands it out, UpdateServerCoupon.php clears it.
// Modes 4 and 5 apply as they load, with no popup to claim them, so they are cleared once handed out.
// Set GAMESERVER_LOG=1 to print each request path.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;

namespace GameServer;

public class Player
{
	public string pid = "";
	public int stage, win, lose, itemnum, helmetnum, bodynum;
	public double power, defense, critical, delay;
	public int allitem, weaponset, cooltime;
	public double con = 1, exact = 1;
	public int star, diamond;
	public int online;
	public string contime = "";
	public string jewel = "0_0_0_0_0_0_0";
	public int couponMode, couponStage, couponStar, couponDiamond;
}

public class Territory
{
	public int rid;
	public string holder = "";
	public string time = "";
	public int count;
}

public class Purchase
{
	public string pid, productid, purchasedate, transactionid;
}

public class Tables
{
	public List<Player> players = new List<Player>();
	public List<Territory> territories = new List<Territory>();
	public Dictionary<string, string> itemPrefs = new Dictionary<string, string>();
	public List<Purchase> purchases = new List<Purchase>();
}

public static class Program
{
	static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
	static readonly JsonSerializerOptions Json = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };
	static Tables db;
	static string dbPath;

	public static int Main(string[] args)
	{
		if (args.Length < 1 || !int.TryParse(args[0], out int port))
		{
			Console.Error.WriteLine("usage: GameServer PORT [tables.json]");
			return 1;
		}
		Serve(port, args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "server.json"));
		Console.WriteLine("GameServer listening on http://127.0.0.1:" + port + "/");
		Console.Out.Flush();
		System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
		return 0;
	}

	// Starts answering on 127.0.0.1:port from the tables in path, on a background thread; Stop() ends it.
	public static HttpListener Serve(int port, string path)
	{
		dbPath = path;
		db = JsonSerializer.Deserialize<Tables>(File.ReadAllText(dbPath), Json);
		bool log = Environment.GetEnvironmentVariable("GAMESERVER_LOG") == "1";

		var listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		var thread = new System.Threading.Thread(() =>
		{
			while (listener.IsListening)
			{
				HttpListenerContext ctx;
				try { ctx = listener.GetContext(); } catch (HttpListenerException) { return; } catch (ObjectDisposedException) { return; }
				lock (db)
				{
					try
					{
						string page = ctx.Request.Url.AbsolutePath;
						if (log) { Console.WriteLine(page); Console.Out.Flush(); }
						string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
						string reply = Answer(Path.GetFileName(page), ParseForm(body));
						if (reply == null)
							ctx.Response.StatusCode = 404;
						byte[] bytes = Encoding.UTF8.GetBytes(reply ?? "not found");
						ctx.Response.ContentType = "text/plain; charset=utf-8";
						ctx.Response.ContentLength64 = bytes.Length;
						ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
					}
					catch (Exception e)
					{
						Console.Error.WriteLine(e.Message);
						try { ctx.Response.StatusCode = 500; } catch { }
					}
					ctx.Response.Close();
				}
			}
		}) { IsBackground = true };
		thread.Start();
		return listener;
	}

	static Dictionary<string, string> ParseForm(string body)
	{
		var form = new Dictionary<string, string>();
		foreach (string pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries))
		{
			int eq = pair.IndexOf('=');
			string key = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
			form[key] = WebUtility.UrlDecode(eq < 0 ? "" : pair.Substring(eq + 1));
		}
		return form;
	}

	// The reply body for one page, or null for a page this server does not have (404).
	static string Answer(string page, Dictionary<string, string> f)
	{
		string pid = Get(f, "pid");
		Player p = Find(pid);
		switch (page)
		{
			case "MakeID.php":
				// "1" tells the game the ID is taken; any other reply means the ID was made.
				if (p != null) return "1";
				p = new Player { pid = pid };
				Take(f, p);
				Take(f, "concheck", ref p.online);
				Take(f, "mode", ref p.couponMode);
				Take(f, "starcoupon", ref p.couponStar);
				Take(f, "diamondcoupon", ref p.couponDiamond);
				db.players.Add(p);
				Save();
				return "0";

			case "SaveMyInfo.php":
				if (p != null) { Take(f, p); Take(f, "concheck", ref p.online); Save(); }
				return "1";

			case "UpdateConnection.php":
				if (p != null) { Take(f, "check", ref p.online); Take(f, "contime", ref p.contime); Save(); }
				return "1";

			case "GetInfo.php":
			{
				// A pid with no record counts as 0 wins and 0 losses.
				int win = p?.win ?? 0, lose = p?.lose ?? 0;
				int rank = 1 + db.players.Count(q => q.win > win);
				return win + "," + lose + "," + rank;
			}

			case "GetRank.php":
			{
				var top = db.players.OrderByDescending(q => q.win).ThenBy(q => q.lose).ThenBy(q => q.pid, StringComparer.Ordinal)
					.Take(3).Select(q => q.pid + "," + q.win + "," + q.lose).ToList();
				while (top.Count < 3) top.Add(",,");
				return string.Join(",", top);
			}

			case "GetEnemyInfo.php":
			{
				// The game sends no pid here; it asks again when its own ID comes back.
				if (db.players.Count == 0) return "";
				Player e = db.players[Random.Shared.Next(db.players.Count)];
				return string.Join(",", Record(e));
			}

			case "SavePvPResult.php":
			{
				// The game sends both players' running totals, not a change.
				if (p != null) { Take(f, "win", ref p.win); Take(f, "lose", ref p.lose); }
				Player e = Find(Get(f, "pid_e"));
				if (e != null) { Take(f, "win_e", ref e.win); Take(f, "lose_e", ref e.lose); }
				Save();
				return "1";
			}

			case "GetDate.php":
			{
				DateTime now = DateTime.Now;
				return now.Day + "," + now.Month + "," + now.Year;
			}

			case "GetServerCoupon.php":
			{
				if (p == null) return "0,0,0,0";
				string coupon = p.couponMode + "," + p.couponStage + "," + p.couponStar + "," + p.couponDiamond;
				if (p.couponMode == 4 || p.couponMode == 5) Answer("UpdateServerCoupon.php", f);
				return coupon;
			}

			case "UpdateServerCoupon.php":
				if (p != null) { p.couponMode = p.couponStage = p.couponStar = p.couponDiamond = 0; Save(); }
				return "1";

			case "GetFieldBossList.php":
				return string.Concat(db.territories.Where(t => t.holder == pid).OrderBy(t => t.rid).Select(t => t.rid + ","));

			case "GetFieldBossName.php":
				return string.Concat(db.territories.OrderBy(t => t.rid).Select(t => t.holder + ","));

			case "GetFieldInfo.php":
			{
				Territory t = FindTerritory(f);
				return t == null ? "" : t.holder + "," + t.time + "," + t.count;
			}

			case "GetFieldBossInfo.php":
			{
				// The 14 fields of GetEnemyInfo with the online flag put in at index 13.
				if (p == null) return "";
				List<string> r = Record(p);
				r.Insert(13, p.online.ToString(Inv));
				return string.Join(",", r);
			}

			case "UpdateFieldInfo.php":
			{
				Territory t = FindTerritory(f);
				if (t != null) { t.holder = pid; Take(f, "time", ref t.time); Take(f, "count", ref t.count); Save(); }
				return "1";
			}

			case "UpdateDefenseCount.php":
			{
				Territory t = FindTerritory(f);
				if (t != null) { Take(f, "count", ref t.count); Save(); }
				return "1";
			}

			case "SaveItemPref.php":
				db.itemPrefs[pid] = Get(f, "pref");
				Save();
				return "1";

			case "ResetItemPref.php":
				return db.itemPrefs.TryGetValue(pid, out string pref) ? pref : "";

			case "SaveIAPInfo.php":
				db.purchases.Add(new Purchase { pid = pid, productid = Get(f, "productid"),
					purchasedate = Get(f, "purchasedate"), transactionid = Get(f, "transactionid") });
				Save();
				return "1";
		}
		return null;
	}

	// name, stage, wins, losses, item, helmet, body, power, defense, critical, delay, con, exact, jewel
	static List<string> Record(Player p)
	{
		return new List<string> { p.pid, N(p.stage), N(p.win), N(p.lose), N(p.itemnum), N(p.helmetnum), N(p.bodynum),
			N(p.power), N(p.defense), N(p.critical), N(p.delay), N(p.con), N(p.exact), p.jewel };
	}

	static string N(int n) => n.ToString(Inv);
	static string N(double d) => d.ToString(Inv);

	static Player Find(string pid) => db.players.FirstOrDefault(q => q.pid == pid);

	static Territory FindTerritory(Dictionary<string, string> f)
	{
		int rid = 0;
		Take(f, "rid", ref rid);
		return db.territories.FirstOrDefault(t => t.rid == rid);
	}

	static string Get(Dictionary<string, string> f, string key) => f.TryGetValue(key, out string v) ? v : "";

	// The player fields the game's MakeID.php and SaveMyInfo.php forms carry, by their form names.
	static void Take(Dictionary<string, string> f, Player p)
	{
		Take(f, "stage", ref p.stage);
		Take(f, "win", ref p.win);
		Take(f, "lose", ref p.lose);
		Take(f, "itemnum", ref p.itemnum);
		Take(f, "helmetnum", ref p.helmetnum);
		Take(f, "bodynum", ref p.bodynum);
		Take(f, "power", ref p.power);
		Take(f, "defense", ref p.defense);
		Take(f, "critical", ref p.critical);
		Take(f, "delay", ref p.delay);
		Take(f, "allitem", ref p.allitem);
		Take(f, "weaponset", ref p.weaponset);
		Take(f, "cooltime", ref p.cooltime);
		Take(f, "con", ref p.con);
		Take(f, "exact", ref p.exact);
		Take(f, "star", ref p.star);
		Take(f, "diamond", ref p.diamond);
		Take(f, "contime", ref p.contime);
		Take(f, "jewel", ref p.jewel);
	}

	// A field the form does not carry, or one that is not a number, leaves the stored value as it is.
	static void Take(Dictionary<string, string> f, string key, ref int v)
	{
		if (f.TryGetValue(key, out string s) && int.TryParse(s, NumberStyles.Integer, Inv, out int n)) v = n;
	}

	static void Take(Dictionary<string, string> f, string key, ref double v)
	{
		if (f.TryGetValue(key, out string s) && double.TryParse(s, NumberStyles.Float, Inv, out double d)) v = d;
	}

	static void Take(Dictionary<string, string> f, string key, ref string v)
	{
		if (f.TryGetValue(key, out string s)) v = s;
	}

	static void Save()
	{
		string tmp = dbPath + ".tmp";
		File.WriteAllText(tmp, JsonSerializer.Serialize(db, Json));
		File.Move(tmp, dbPath, true);
	}
}
