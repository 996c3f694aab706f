// The start program. It plays Unity's part for the game's scripts: it supplies the scenes (built in
// Scenes.cs), steps the frames and turns the commands it reads into a player's input. It reads
// commands from standard input until the input ends or the game quits.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;

static class Program
{
	/// <summary>
	/// Reads "--prefs &lt;path&gt;" and "--fresh" in any order. A "--prefs" with no path after it
	/// is ignored, and other arguments are skipped. Returns 0 even when lines failed and were
	/// printed with "!".
	/// </summary>
	static int Main(string[] args)
	{
		string prefs = "PlayerPrefs.txt";
		bool fresh = false;
		for(int i = 0; i < args.Length; i++)
		{
			if(args[i] == "--prefs" && i + 1 < args.Length)
				prefs = args[++i];
			else if(args[i] == "--fresh")
				fresh = true;
		}
		// The server records sit beside the prefs file with its extension swapped:
		// "PlayerPrefs.txt" gives "PlayerPrefs.server.json", and "save/a.txt" gives
		// "save/a.server.json".
		string records = Path.ChangeExtension(prefs, ".server.json");
		// "--fresh" removes both files before anything reads them. File.Delete does not throw for
		// a file that is already missing.
		if(fresh)
		{
			File.Delete(prefs);
			File.Delete(records);
		}
		PlayerPrefs.Reset(prefs);
		Scenes.Register();
		// The server address comes from the Configuration asset that Scenes.Register has just
		// registered, so Register has to run before this.
		GameServer.Start((Resources.Load("Configuration/Configuration", typeof(GameObject)) as GameObject).GetComponent<Configuration>().getString("SERVER_URL"), records);
		Session session = new Session(Console.Out);
		session.Start();
		string line;
		// Engine.quit is tested before each read, so once "quit" runs or a step sets it, no
		// further line is consumed. End of input also ends the loop.
		while(!Engine.quit && (line = Console.ReadLine()) != null)
			session.Run(line);
		return 0;
	}
}

/// <summary>
/// The host's commands: each names objects by name or by a path of names ("Options/btnOk"); a
/// "#n" after it picks the n-th object of that name (from 0).
/// </summary>
class Session
{
	readonly TextWriter writer;

	public Session(TextWriter writer)
	{
		this.writer = writer;
		// Game output goes to the same writer as the command echoes, so it appears interleaved in
		// the order it happens.
		Engine.output = text => writer.WriteLine(text);
	}

	public void Start()
	{
		Engine.LoadNow(Scenes.First, false);
	}

	/// <summary>
	/// Blank lines and lines whose first word starts with "#" are skipped with no echo. Every other
	/// line is echoed as "&gt; line" and run. Any exception, such as an index error from a missing
	/// argument or a bad number, is printed as "! message", and the session goes on with the next
	/// line.
	/// </summary>
	public void Run(string line)
	{
		List<string> words = Split(line);
		if(words.Count == 0 || words[0].StartsWith("#"))
			return;
		writer.WriteLine("> " + line.Trim());
		try
		{
			Execute(words);
		}
		catch(Exception e)
		{
			writer.WriteLine("! " + e.Message);
		}
	}

	void Execute(List<string> w)
	{
		switch(w[0])
		{
			case "wait":
				// Seconds become whole frames by dividing by frameStep and rounding: with a
				// frameStep of 0.02, "wait 1" runs 50 steps and "wait 0.001" runs none. The loop
				// stops early if a step sets quit.
				int frames = (int)Math.Round(float.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture) / Engine.frameStep);
				for(int i = 0; i < frames && !Engine.quit; i++)
					Engine.Step();
				break;
			case "send":
				// "send target method [arg]": without a fourth word the argument is null, and Send
				// takes its no-argument path.
				Send(Find(w[1], true), w[2], w.Count > 3 ? w[3] : null);
				break;
			case "tick":
			case "untick":
				// One case serves both words: "tick" sets isChecked to true and "untick" sets it
				// to false.
				Find(w[1], true).GetComponent<UICheckbox>().isChecked = w[0] == "tick";
				break;
			case "slide":
				Find(w[1], true).GetComponent<UISlider>().sliderValue = Number(w[2]);
				break;
			case "key":
				// The key name is matched to a KeyCode ignoring case, then one frame is stepped
				// with it held down.
				Input.keysDown.Add((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true));
				Engine.Step();
				break;
			case "down":
				// "down target x y": "-" presses on nothing; otherwise the pointer is over the
				// target's collider. Down and held are both set before the single step.
				Input.pointed = w[1] == "-" ? null : Find(w[1], true).GetComponent<Collider>();
				Input.mousePosition = new Vector3(Number(w[2]), Number(w[3]), 0);
				Input.mouseDown = Input.mouseHeld = true;
				Engine.Step();
				break;
			case "drag":
				// A drag starts wherever the pointer is now and leaves the button flags as they
				// were, so it follows a "down". Because i starts at 1, the start point is not
				// repeated and the last step lands on the target. From (0,0) to (100,0) in 4 steps
				// the pointer moves to 25, 50, 75 and 100. The default is 10 steps.
				Vector3 from = Input.mousePosition, to = new Vector3(Number(w[1]), Number(w[2]), 0);
				int steps = w.Count > 3 ? int.Parse(w[3]) : 10;
				for(int i = 1; i <= steps; i++)
				{
					Input.mousePosition = Vector3.Lerp(from, to, i / (float)steps);
					Engine.Step();
				}
				break;
			case "up":
				// pointed is cleared only after the step, so the release frame still sees the
				// collider the press was on.
				Input.mouseHeld = false;
				Input.mouseUp = true;
				Engine.Step();
				Input.pointed = null;
				break;
			case "contact":
				// A contact is reported both ways: each object gets a trigger carrying the other's
				// collider.
				GameObject a = Find(w[1], true), b = Find(w[2], true);
				Engine.Trigger(a, b.GetComponent<Collider>());
				Engine.Trigger(b, a.GetComponent<Collider>());
				break;
			case "show":
				// "show" searches inactive objects too, so hidden panels can be listed.
				Show(Find(w[1], false).transform, 0);
				break;
			case "screen":
				// The screen size changes without stepping a frame; the next step is the first to
				// run with it.
				Screen.width = int.Parse(w[1]);
				Screen.height = int.Parse(w[2]);
				break;
			case "quit":
				Engine.quit = true;
				break;
			default:
				throw new Exception("unknown command " + w[0] + " (wait, send, tick, untick, slide, key, down, drag, up, contact, show, screen, quit)");
		}
	}

	static float Number(string s)
	{
		return float.Parse(s, System.Globalization.CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Splits on whitespace outside double quotes and drops the quotes themselves. A quote starts a
	/// word even if nothing follows it, so "" gives an empty word. For example, send Options "a b"
	/// gives the words send, Options and a b. An unclosed quote runs to the end of the line.
	/// </summary>
	static List<string> Split(string line)
	{
		List<string> words = new List<string>();
		StringBuilder word = null;
		bool quoted = false;
		foreach(char c in line.Trim())
		{
			if(c == '"')
			{
				quoted = !quoted;
				word = word ?? new StringBuilder();
			}
			else if(char.IsWhiteSpace(c) && !quoted)
			{
				if(word != null)
					words.Add(word.ToString());
				word = null;
			}
			else
			{
				word = (word ?? new StringBuilder()).Append(c);
			}
		}
		if(word != null)
			words.Add(word.ToString());
		return words;
	}

	public static GameObject Find(string spec, bool activeOnly)
	{
		// Only the last "#" counts, and only if it is not the first character. "btnOk#2" is the
		// third btnOk, "a#b#1" is a#b at index 1, and "#x" is a plain name. A non-number after "#"
		// throws from int.Parse.
		int index = 0, hash = spec.LastIndexOf('#');
		if(hash > 0)
		{
			index = int.Parse(spec.Substring(hash + 1));
			spec = spec.Substring(0, hash);
		}
		// Assets never match; the index counts matches in Engine.objects order.
		List<GameObject> found = Engine.objects.FindAll(go => !go.asset && (!activeOnly || go.activeInHierarchy) && Engine.PathMatches(go.transform, spec));
		if(index >= found.Count)
		{
			// The error says "is not active" when any non-asset object matches the path, active or
			// not, and "not found" otherwise. So btn#1 with one active btn and one inactive btn
			// reports "not active".
			bool inactive = activeOnly && Engine.objects.Exists(go => !go.asset && Engine.PathMatches(go.transform, spec));
			throw new Exception(spec + (inactive ? " is not active" : " not found"));
		}
		return found[index];
	}

	/// <summary>
	/// A button press: the message goes to the object the button is wired to, with the argument
	/// converted to the type the receiving method takes (an object is named by its path).
	/// </summary>
	static void Send(GameObject target, string method, string arg)
	{
		if(arg == null)
		{
			Engine.SendMessage(target, method, null, false);
			return;
		}
		object value = arg;
		// Takes the first MonoBehaviour with a one-parameter method of that name. A component
		// without one looks up typeof(void), finds nothing and is skipped. The parameter type
		// picks the conversion: a GameObject is found by path, a string passes unchanged, and
		// anything else goes through Convert.ChangeType, so "3" becomes 3 for an int. If no
		// component matches, the raw string is sent.
		foreach(Component c in target.GetComponents(typeof(MonoBehaviour)))
		{
			MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new Type[] { FindParameter(c.GetType(), method) ?? typeof(void) }, null);
			if(m == null)
				continue;
			Type type = m.GetParameters()[0].ParameterType;
			value = type == typeof(GameObject) ? Find(arg, true) : type == typeof(string) ? arg : Convert.ChangeType(arg, type, System.Globalization.CultureInfo.InvariantCulture);
			break;
		}
		Engine.SendMessage(target, method, value, true);
	}

	/// <summary>
	/// Returns the parameter type of the first method of that name with exactly one parameter, in
	/// GetMethods order; other overloads are not looked at.
	/// </summary>
	static Type FindParameter(Type type, string method)
	{
		foreach(MethodInfo m in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			if(m.Name == method && m.GetParameters().Length == 1)
				return m.GetParameters()[0].ParameterType;
		return null;
	}

	/// <summary>
	/// Indents two spaces per level. "(under an inactive parent)" is tested only for the object
	/// asked for, and "(inactive)" marks any object whose own flag is off. Position, rotation and
	/// scale appear only when they differ from the defaults.
	/// </summary>
	void Show(Transform t, int depth)
	{
		GameObject go = t.gameObject;
		StringBuilder line = new StringBuilder(new string(' ', depth * 2)).Append(go.name);
		if(!go.activeSelf)
			line.Append(" (inactive)");
		else if(depth == 0 && !go.activeInHierarchy)
			line.Append(" (under an inactive parent)");
		if(t.localPosition != Vector3.zero)
			line.Append(" pos=").Append(t.localPosition);
		if(t.localEulerAngles != Vector3.zero)
			line.Append(" rot=").Append(t.localEulerAngles);
		if(t.localScale != Vector3.one)
			line.Append(" scale=").Append(t.localScale);
		foreach(Component c in go.components)
			Describe(c, line);
		writer.WriteLine(line);
		foreach(Transform child in t.children)
			Show(child, depth + 1);
	}

	/// <summary>
	/// A disabled Behaviour is noted first. The else-if chain then adds details for the first type
	/// that matches, so a component gets at most one detail. Numbers print with two decimals, so
	/// 0.5 shows as "0.50". A label's width shows only when non-zero, and an Animation's clip and
	/// speed only while one plays. The last branch names MonoBehaviours whose type is in no
	/// namespace.
	/// </summary>
	static void Describe(Component c, StringBuilder line)
	{
		if(c is Behaviour && !((Behaviour)c).enabled)
			line.Append(" [").Append(c.GetType().Name).Append(" disabled]");
		if(c is UILabel)
			line.Append(" text=\"").Append(((UILabel)c).text).Append('"').Append(((UILabel)c).lineWidth != 0 ? " width=" + ((UILabel)c).lineWidth : string.Empty);
		else if(c is UISprite)
		{
			UISprite s = (UISprite)c;
			line.Append(" sprite=").Append(s.spriteName).Append(" color=").Append(s.color).Append(" fill=").Append(s.fillAmount.ToString("0.00"));
		}
		else if(c is UITexture)
		{
			UITexture tex = (UITexture)c;
			line.Append(" texture=").Append(tex.material == null || tex.material.mainTexture == null ? "none" : tex.material.mainTexture.name);
		}
		else if(c is UICheckbox)
			line.Append(((UICheckbox)c).isChecked ? " [x]" : " [ ]");
		else if(c is UISlider)
			line.Append(" value=").Append(((UISlider)c).sliderValue.ToString("0.00"));
		else if(c is UITweener)
			line.Append(" tween=").Append(((UITweener)c).factor.ToString("0.00"));
		else if(c is Renderer)
		{
			Renderer r = (Renderer)c;
			line.Append(r.enabled ? " renderer" : " renderer=off");
			foreach(KeyValuePair<string, float> f in r.material.floats)
				line.Append(' ').Append(f.Key).Append('=').Append(f.Value.ToString("0.00"));
		}
		else if(c is Rigidbody)
			line.Append(" velocity=").Append(((Rigidbody)c).velocity).Append(((Rigidbody)c).useGravity ? " gravity" : string.Empty);
		else if(c is ParticleSystem)
			line.Append(((ParticleSystem)c).isStopped ? " particles=stopped" : " particles=playing");
		else if(c is Animation)
		{
			Animation a = (Animation)c;
			if(a.playing != null)
				line.Append(" playing=").Append(a.playing).Append(" speed=").Append(a[a.playing].speed);
		}
		else if(c is Animator)
		{
			foreach(KeyValuePair<string, bool> b in ((Animator)c).bools)
				line.Append(' ').Append(b.Key).Append('=').Append(b.Value);
		}
		else if(c is MonoBehaviour && c.GetType().Namespace == null)
			line.Append(" <").Append(c.GetType().Name).Append('>');
	}
}
