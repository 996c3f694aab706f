/// <summary>
/// The player's tunables, in units and seconds. A level may replace them with its own
/// (Level.useLevelPlayerAttributes).
/// </summary>
[System.Serializable]
public class PlatformerAttributes
{
	public float fRunSpeed = 8.0f;
	public float fJumpSpeed = 12.0f;
	public float fGravity = 30.0f;
	/// <summary>
	/// How far below the respawn point the player may fall before it counts as a hit.
	/// </summary>
	public float fFallLimit = 10.0f;
}
