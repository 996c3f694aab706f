/*
 * Map marker showing the player's own profile photo. SetInfos subscribes to the photo event and
 * requests the image, and ClearInfos unsubscribes. The flag limits each call to one effect, so
 * this marker never adds its handler twice.
 */
using UnityEngine;

public class SelfOnMapPrefab : MonoBehaviour
{
	public UITexture sprPhoto;

	private bool bHandlersEnabled = false;

	public void SetInfos()
	{
		//	Procura por uma imagem do perfil
		if(FacebookController.instance.myInfo != null && !bHandlersEnabled)
		{
			bHandlersEnabled = true;
			FacebookController.instance.myInfo.onPhotoLoaded += OnLoadedPhoto;
			
			// The handler is attached before the image is requested, so a photo that arrives
			// straight away is still caught.
			FacebookController.instance.GetProfileImage(FacebookController.instance.myInfo.id);
		}
	}
	
	public void ClearInfos()
	{
		if(FacebookController.instance.myInfo != null && bHandlersEnabled)
		{
			bHandlersEnabled = false;
			FacebookController.instance.myInfo.onPhotoLoaded -= OnLoadedPhoto;
		}
	}

	public void OnLoadedPhoto()
	{
		Shader s = Shader.Find("Unlit/Transparent Colored");
		// If the shader is not found, the photo is not applied.
		if(s != null)
		{
			// A new material per load keeps the photo on this widget's own material.
			Material mat = new Material(s);
			mat.mainTexture = FacebookController.instance.myInfo.photo;
			sprPhoto.material = mat;
			sprPhoto.color = Color.white;
		}
	}
}
