// Stand-in for the Facebook SDK (a sign-in and friends service). It signs in the test player of
// StubData/FacebookAccounts.json and answers the Graph queries FacebookController makes from that
// account: the player, the friends (with whether they have the game), a blank picture, and the app
// requests waiting for the player. App requests sent are kept for their receiver; feed posts are
// logged.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

public delegate void InitDelegate();
public delegate void FacebookDelegate(FBResult result);

namespace Facebook
{
	public enum HttpMethod { GET, DELETE }
}

public class FBResult
{
	public string Text { get; internal set; }
	public Texture2D Texture { get; internal set; }
}

public static class FB
{
	class Account { public string id, name, email; public bool installed; }
	class Request { public string id, from, to, data, message; }
	class Accounts { public Account player; public List<Account> friends; public List<Request> requests; }

	static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
	static Accounts accounts;
	static int lastRequest;

	public static bool IsLoggedIn { get; private set; }
	public static string UserId { get; private set; }

	public static void Init(InitDelegate onInitComplete)
	{
		if(accounts == null)
			accounts = JsonSerializer.Deserialize<Accounts>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "StubData", "FacebookAccounts.json")), options);
		onInitComplete();
	}

	public static void Login(string scope, FacebookDelegate callback)
	{
		IsLoggedIn = true;
		UserId = accounts.player.id;
		Debug.Log("[Facebook] logged in as " + accounts.player.name);
		callback(new FBResult());
	}

	public static void Logout()
	{
		IsLoggedIn = false;
		UserId = string.Empty;
		Debug.Log("[Facebook] logged out");
	}

	/// <summary>The Graph queries: /me, /me/friends, /{id}/picture, /me/apprequests, DELETE /{request id}.</summary>
	public static void API(string query, Facebook.HttpMethod method, FacebookDelegate callback)
	{
		string path = query.Split('?')[0];
		FBResult result = new FBResult();
		if(method == Facebook.HttpMethod.DELETE)
			result.Text = (accounts.requests.RemoveAll(r => "/" + r.id == path) > 0).ToString().ToLower();
		else if(path == "/me")
			result.Text = JsonSerializer.Serialize(accounts.player, options);
		else if(path == "/me/friends")
			result.Text = JsonSerializer.Serialize(new { data = accounts.friends }, options);
		else if(path == "/me/apprequests")
			result.Text = JsonSerializer.Serialize(new { data = accounts.requests.FindAll(r => r.to == UserId).ConvertAll(r => new { r.id, from = new { id = r.from }, r.data, r.message }) });
		else if(path.EndsWith("/picture"))
			result.Texture = new Texture2D(50, 50) { name = "picture" + path.Substring(0, path.Length - "/picture".Length).Replace('/', '_') };
		callback(result);
	}

	public static void AppRequest(string message, string[] to = null, string data = "", string title = "", FacebookDelegate callback = null)
	{
		Request request = new Request { id = "request_" + ++lastRequest, from = UserId, to = to[0], data = data, message = message };
		accounts.requests.Add(request);
		Debug.Log("[Facebook] request to " + request.to + ": " + data + " \"" + message + "\"");
		callback(new FBResult());
	}

	public static void Feed(string linkName = "", string linkDescription = "", FacebookDelegate callback = null)
	{
		Debug.Log("[Facebook] feed: " + linkName + " - " + linkDescription);
	}
}
