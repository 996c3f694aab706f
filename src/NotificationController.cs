/*
 * Lists incoming life notifications from the static arrNotifications in a scroller. Show waits for
 * the open animation, then UpdateList sets the row count, refreshes the badge on the level map and
 * closes the panel when the list is empty. UpdateRowCallback fills each visible row with the
 * sender name, photo and type-specific text.
 */
using UnityEngine;
using System.Collections.Generic;

public class NotificationController : BaseMenu
{
    /// <summary>
    /// Static, so a single list serves the whole program; the level map badge also reads its count.
    /// </summary>
    public static List<Notification> arrNotifications = new List<Notification>();
    public MidBasedScroller midBasedScroller;
    public Shader shader;

    void Start()
    {
        midBasedScroller.UpdateRowCallback += UpdateRowCallback;
    }

    public void UpdateList()
    {
        //Update only when is showing or not facebook notifications can mess up with the screen
        if(bShowing)
            midBasedScroller.totalItens = arrNotifications.Count;

        // The level map badge is refreshed even while this panel is hidden.
        mainMenuController.levelSelectController.UpdateNotifications();

        // No rows left means nothing to show, so the panel closes itself.
        if(midBasedScroller.totalItens == 0)
            Hide();
    }

    public override void Show()
    {
        base.Show();
        this.Invoke("UpdateList", ANIM_DURATION);
    }

    public void OnClickClose()
    {
        if(this.IsInvoking("UpdateList"))
        {
            this.CancelInvoke("UpdateList");
        }

        Hide();
        // Resetting to zero leaves no stale rows for the next Show.
        midBasedScroller.totalItens = 0;
    }

    public void UpdateRowCallback(GameObject pRow, int pIndex)
    {
        MenuItemNotification menuItemNotifiaction = pRow.GetComponent<MenuItemNotification>();
        menuItemNotifiaction.notification = arrNotifications[pIndex];
        menuItemNotifiaction.fntName.text = menuItemNotifiaction.notification.sender.name;

        if(menuItemNotifiaction.notification.sender.photo != null)
        {
            // Each fill with a photo creates a new material holding that texture.
            Material material = new Material(shader);
            material.mainTexture = menuItemNotifiaction.notification.sender.photo;
            menuItemNotifiaction.sprPhoto.material = material;
        }
        else
        {
            // A pooled row drops the photo of the sender it showed before.
            menuItemNotifiaction.sprPhoto.material = null;
        }

        // Both types use the heart sprite; only the description and button text differ.
        switch(menuItemNotifiaction.notification.type)
        {
            case Notification.Type.LIFE:
                menuItemNotifiaction.sprIcon.spriteName = "sprHeart";
                menuItemNotifiaction.fntDescription.text = Localization.instance.Get("user_sent_life");
                menuItemNotifiaction.fntAccept.text = Localization.instance.Get("accept_life");
                break;
            case Notification.Type.ASK_LIFE:
                menuItemNotifiaction.sprIcon.spriteName = "sprHeart";
                menuItemNotifiaction.fntDescription.text = Localization.instance.Get("user_asked_life");
                menuItemNotifiaction.fntAccept.text = Localization.instance.Get("send_life");
                break;
        }
    }
}
