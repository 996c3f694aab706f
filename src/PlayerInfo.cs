/*
 * Holds one player's profile data, per-slot scores and photo, and raises onPhotoLoaded whenever
 * the photo is assigned.
 */
using UnityEngine;

public class PlayerInfo
{
	public string id = string.Empty;
	public string name = string.Empty;
	public string email = string.Empty;
	public int currentLevel = -1;
	/// <summary>
	/// -1 in each of the twenty slots marks that no score has been recorded.
	/// </summary>
	public int[] arrScores = new int[20] {-1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1};
	public bool bInstalled = false;
	
	private Texture2D _photo;
	public Texture2D photo
	{
		get
		{
			return _photo;
		}
		set
		{
			_photo = value;
			
			// dispara o evento
			if(onPhotoLoaded != null)
			{
				onPhotoLoaded();
			}
			else
				Debug.LogWarning("onPhotoLoaded is null, will not set photo!");
		}
	}

	// Eventos
	// Dispara quando a foto é carregada
	public event System.Action onPhotoLoaded;

	/// <summary>
	/// Starts one ASK_LIFE_TIME in the past, so a newly created player counts as asked that long
	/// ago.
	/// </summary>
	public System.DateTime lastTimeAsked = System.DateTime.Now.Subtract(Globals.ASK_LIFE_TIME);
}
