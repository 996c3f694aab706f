/*
 * Shows a friend's profile photo on a map marker by building a material from the given shader with
 * the photo as its texture. Assigning playerInfo triggers SetInfos, which either applies a photo
 * that is already loaded or subscribes to the photo-loaded event and asks the Facebook controller
 * to fetch it. ClearInfos undoes that subscription.
 */
using Mitaza.Utils;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;

public class FriendOnMapPrefab : MonoBehaviour
{
	public Shader shader;
	public UITexture sprPhoto, sprBoard;
	
	private PlayerInfo _playerInfo;
	/// <summary>
	/// True while OnLoadedPhoto is subscribed to the current player's onPhotoLoaded event; it stops
	/// a second subscription and tells ClearInfos whether to unsubscribe.
	/// </summary>
	private bool bHandlersEnabled;
	
	public PlayerInfo playerInfo
	{
		set
		{
			// A null assignment is ignored, so the previous player and photo stay in place.
			if(value != null)
			{
				_playerInfo = value;
				SetInfos();
			}
		}
		
		get
		{
			return _playerInfo;
		}
	}
	
	public void SetInfos ( )
	{
		if(playerInfo.photo != null)
		{
			OnLoadedPhoto();
		}
		else if(!bHandlersEnabled)
		{
			bHandlersEnabled = true;
			
			_playerInfo.onPhotoLoaded += OnLoadedPhoto;
			
			FacebookController.instance.GetProfileImage(_playerInfo.id);
		}
	}
	
	public void ClearInfos()
	{
		if(bHandlersEnabled)
		{
			bHandlersEnabled = false;
			_playerInfo.onPhotoLoaded -= OnLoadedPhoto;
		}
	}
	
	public void OnLoadedPhoto()
	{
		// Without a shader nothing is applied; each call builds a new material rather than reusing
		// the previous one.
		if(shader != null)
		{
			Material mat = new Material(shader);
			mat.mainTexture = _playerInfo.photo;
			sprPhoto.material = mat;
		}
	}
}
