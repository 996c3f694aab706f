using UnityEngine;

public class VersionController : MonoBehaviour {

    private static VersionController _instance;

    public UILabel fntLabel;

    private string Version = "v0.99.04";
	
    /// <summary>
    /// Lazy access. If no instance exists, it creates a new GameObject, whose Awake registers it
    /// immediately.
    /// </summary>
    public static VersionController instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameObject("VersionController").AddComponent<VersionController>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Clears the static reference so that no access during shutdown revives a destroyed object.
    /// </summary>
    public void OnApplicationQuit()
    {
        _instance = null;
    }

    private void Awake()
    {
        _instance = this;
        // A lazily created instance has no label assigned, so it gets one of its own.
        if (fntLabel == null)
        {
            fntLabel = gameObject.AddComponent<UILabel>();
        }
        // Shows the bare version at startup.
        SetVersion(string.Empty);
    }

    /// <summary>
    /// Appends pText to the fixed version string, so an empty string shows only the version.
    /// </summary>
    public void SetVersion(string pText)
    {
        fntLabel.text = Version + pText;
    }
}
