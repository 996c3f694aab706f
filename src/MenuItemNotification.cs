/*
 * Accept button for one notification. A life request is answered by sending a life; any other type
 * is marked accepted, both through FacebookController.
 */
using UnityEngine;

public class MenuItemNotification : MonoBehaviour
{
	public UILabel fntName;
	public UITexture sprPhoto;
	public UISprite sprIcon;
	public UILabel fntAccept;
	public UILabel fntDescription;

	public Notification notification;

	public void OnClickAccept()
	{
		if(notification.type == Notification.Type.ASK_LIFE)
		{
			FacebookController.instance.SendLife(notification);
		}
		else
		{
			FacebookController.instance.SetNotificationAccepted(notification);
		}
	}
}
