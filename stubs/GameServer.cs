// Stand-in for the game's web server (the PHP pages WWW posts to): answers in-process from JSON files in <persistentDataPath>/server.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.Script.Serialization;
using UnityEngine;

public static class GameServer {
	static readonly JavaScriptSerializer json = new JavaScriptSerializer();

	static string file(string name) {
		string dir = Path.Combine(Application.persistentDataPath, "server");
		Directory.CreateDirectory(dir);
		return Path.Combine(dir, name);
	}

	static List<Dictionary<string, object>> load(string name) {
		string path = file(name);
		if (!File.Exists(path)) return new List<Dictionary<string, object>>();
		return ((object[])json.DeserializeObject(File.ReadAllText(path))).Cast<Dictionary<string, object>>().ToList();
	}

	static void save(string name, object data) { File.WriteAllText(file(name), json.Serialize(data)); }

	static string field(Dictionary<string, string> fields, string key) {
		string v;
		return fields != null && fields.TryGetValue(key, out v) ? v : "";
	}

	/// <summary>The JSON answer of the page the url names; throws for an unknown page (WWW.error).</summary>
	public static string Respond(string url, Dictionary<string, string> fields) {
		switch (Path.GetFileName(new Uri(url).AbsolutePath)) {
		case "get_date.php":
			return json.Serialize(new[] { new Dictionary<string, object> { { "nowDay", int.Parse(DateTime.Now.ToString("yyyyMMdd")) } } });
		case "get_sysInfo.php":
			return json.Serialize(load("sysInfo.json"));
		case "upd_userTicket.php": {
			// tickets.json: [{"no": user number, "ticket": tickets received in total}]
			var list = load("tickets.json");
			var rec = list.FirstOrDefault(r => r["no"].ToString() == field(fields, "no"));
			if (rec == null) list.Add(rec = new Dictionary<string, object> { { "no", field(fields, "no") }, { "ticket", 0 } });
			rec["ticket"] = Convert.ToInt32(rec["ticket"]) + int.Parse(field(fields, "ticket"));
			save("tickets.json", list);
			return "{\"result\":\"success\"}";
		}
		case "get_lastAppReward.php":
		case "upd_lastAppReward.php": {
			// lastAppReward.json: [{"id", "pass", "rank", "getFlg", "teamName", "teamIni", "player1".."player12"}]
			var list = load("lastAppReward.json");
			var rec = list.FirstOrDefault(r => r["id"].ToString() == field(fields, "id") && r["pass"].ToString() == field(fields, "pass"));
			if (rec == null) return "[]";
			if (url.EndsWith("upd_lastAppReward.php")) {
				rec["getFlg"] = 1;
				save("lastAppReward.json", list);
				return "{\"result\":\"success\"}";
			}
			return json.Serialize(new[] { rec.Where(p => p.Key != "pass").ToDictionary(p => p.Key, p => p.Value) });
		}
		default:
			throw new Exception("404 Not Found: " + url);
		}
	}
}
