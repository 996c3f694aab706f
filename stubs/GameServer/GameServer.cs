// Stand-in for the game's server: a plain HTTP service on the loopback URL of the SERVER_URL setting.
// It keeps each player's record, keyed by Facebook id, as the form fields last posted for it, and
// writes the records to its file after each answer; where that file is not there yet, it starts with
// the test friends' records of StubData/ServerRecords.json. It answers
// ConnectionController's posts:
//   register  the record of that id, made from the fields sent if there is none yet;
//   save      the record with the fields sent (owned clothes are added to those it had);
//   purchase  whether the order sent is new to the record (credited), so it is credited once;
//   levels    the id and scores of each known player among the ids sent.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;
using UnityEngine;

public static class GameServer
{
	static HttpListener listener;
	static Dictionary<string, Dictionary<string, string>> records;
	static string file;

	public static void Start(string url, string recordsFile)
	{
		file = recordsFile;
		records = JsonSerializer.Deserialize<List<Dictionary<string, string>>>(File.ReadAllText(File.Exists(file) ? file : Path.Combine(AppContext.BaseDirectory, "StubData", "ServerRecords.json"))).ToDictionary(r => r["id"]);
		listener = new HttpListener();
		listener.Prefixes.Add(url);
		listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	public static void Stop()
	{
		listener.Close();
	}

	static void Serve()
	{
		while(true)
		{
			HttpListenerContext context;
			try
			{
				context = listener.GetContext();
			}
			catch(Exception)
			{
				return;
			}
			string action = context.Request.Url.Segments.Last();
			var form = System.Web.HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream).ReadToEnd());
			Debug.Log("[Server] " + action + " " + (form["id"] ?? form["ids"]));
			byte[] answer;
			lock(records)
			{
				answer = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(Answer(action, form.AllKeys.ToDictionary(k => k, k => form[k]))));
				File.WriteAllText(file, JsonSerializer.Serialize(records.Values));
			}
			context.Response.ContentType = "application/json";
			context.Response.OutputStream.Write(answer, 0, answer.Length);
			context.Response.Close();
		}
	}

	static object Answer(string action, Dictionary<string, string> form)
	{
		if(action == "levels")
			return form["ids"].Split(',').Where(records.ContainsKey).Select(id => new { id, scores = records[id]["scores"] }).ToList();
		Dictionary<string, string> record;
		if(records.TryGetValue(form["id"], out record) && action == "register")
			return record;
		if(action == "purchase")
		{
			bool credited = !record["orders"].Split(',').Contains(form["order"]);
			if(credited)
				record["orders"] += "," + form["order"];
			return new { credited };
		}
		records[form["id"]] = record = record ?? new Dictionary<string, string> { { "owned", string.Empty }, { "orders", string.Empty } };
		string owned = string.Join(",", record["owned"].Split(',', StringSplitOptions.RemoveEmptyEntries).Union(form["owned"].Split(',', StringSplitOptions.RemoveEmptyEntries)));
		foreach(KeyValuePair<string, string> field in form)
			record[field.Key] = field.Value;
		record["owned"] = owned;
		return record;
	}
}
