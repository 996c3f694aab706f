// Stand-in for the NGUI user-interface library: the widgets, tweeners, checkboxes, sliders, panels
// and localization that the scripts use, and the button the scenes wire to a panel. Widgets keep
// their state and draw nothing; a tweener runs on real time and tells its receiver when it ends; a
// checkbox or slider tells its receiver each new value; a button tells its target when clicked.
using System.Collections.Generic;
using AnimationOrTween;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
	public int lineWidth;
}

public class UISprite : UIWidget
{
	public string spriteName = string.Empty;
	public float fillAmount = 1;
}

public class UITexture : UIWidget
{
	public Material material;
}

public class UITweener : MonoBehaviour
{
	public float duration = 1;
	public GameObject eventReceiver;
	public string callWhenFinished;
	internal float factor;
	float sign = 1;

	public Direction direction { get { return sign < 0 ? Direction.Reverse : Direction.Forward; } }

	/// <summary>Plays from where it stands toward the end (forward) or the start.</summary>
	public void Play(bool forward)
	{
		sign = forward ? 1 : -1;
		enabled = true;
	}

	/// <summary>Back to the start of the current direction.</summary>
	public void Reset()
	{
		factor = direction == Direction.Forward ? 0 : 1;
	}

	void Update()
	{
		factor += duration > 0 ? sign * Engine.frameStep / duration : sign;
		if(factor > 0 && factor < 1)
			return;
		factor = factor >= 1 ? 1 : 0;
		enabled = false;
		if(eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished, this);
	}
}

public class UICheckbox : MonoBehaviour
{
	public GameObject eventReceiver;
	public string functionName;
	// Checkboxes sharing a root are one radio group: ticking one unticks the others.
	public Transform radioButtonRoot;
	bool value;

	public bool isChecked
	{
		get { return value; }
		set
		{
			if(this.value == value)
				return;
			this.value = value;
			if(value && radioButtonRoot != null)
				foreach(UICheckbox other in radioButtonRoot.GetComponentsInChildren<UICheckbox>())
					if(other != this && other.radioButtonRoot == radioButtonRoot)
						other.isChecked = false;
			if(eventReceiver != null && !string.IsNullOrEmpty(functionName))
				eventReceiver.SendMessage(functionName, value);
		}
	}
}

public class UISlider : MonoBehaviour
{
	public GameObject eventReceiver;
	public string functionName;
	float value = 1;

	public float sliderValue
	{
		get { return value; }
		set
		{
			value = Mathf.Clamp01(value);
			if(this.value == value)
				return;
			this.value = value;
			if(eventReceiver != null && !string.IsNullOrEmpty(functionName))
				eventReceiver.SendMessage(functionName, value);
		}
	}
}

public class UIDrawCall
{
	public enum Clipping { None, HardClip, AlphaClip, SoftClip }
}

public class UIPanel : MonoBehaviour
{
	public UIDrawCall.Clipping clipping;
	public Vector4 clipRange;
}

public class UIButtonScale : MonoBehaviour { }

/// <summary>A button that sends functionName to its target when clicked.</summary>
public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick()
	{
		target.SendMessage(functionName);
	}
}

public class UIAnchor : MonoBehaviour { }

public static class NGUIDebug
{
	public static void Log(string text)
	{
		Debug.Log(text);
	}
}

/// <summary>
/// Texts by key in the current language, read from the "&lt;Language&gt;" text resource of
/// `key = value` lines. A language with no resource reads the English one; a missing key reads as
/// the key itself.
/// </summary>
public class Localization : MonoBehaviour
{
	static Localization current;
	string language;
	Dictionary<string, string> texts = new Dictionary<string, string>();

	public static Localization instance
	{
		get
		{
			if(current == null)
				current = new GameObject("Localization").AddComponent<Localization>();
			return current;
		}
	}

	void Awake()
	{
		if(current == null)
			current = this;
		DontDestroyOnLoad(gameObject);
	}

	public string currentLanguage
	{
		get
		{
			if(language == null)
				currentLanguage = "English";
			return language;
		}
		set
		{
			language = value;
			TextAsset asset = Resources.Load(value, typeof(TextAsset)) as TextAsset;
			if(asset == null)
			{
				Debug.LogWarning("Language not found: " + value);
				asset = Resources.Load("English", typeof(TextAsset)) as TextAsset;
			}
			texts.Clear();
			foreach(string line in asset.text.Split('\n'))
			{
				int eq = line.IndexOf('=');
				if(eq > 0)
					texts[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
			}
		}
	}

	public string Get(string key)
	{
		string text;
		if(language == null)
			currentLanguage = "English";
		return texts.TryGetValue(key, out text) ? text : key;
	}
}
