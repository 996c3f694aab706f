/// <summary>
/// AudioSubItemType describes what assets are held within a node.
/// Clip -- The assets that carry the sound are audio clips.
/// Item -- The assets that carry the sound are other audio nodes.
/// </summary>
public enum AudioSubItemType
{
	Clip = 0,
	Item = 1,
}
