/*
 * Popup that asks the player to sign in to Facebook; its fade backdrop appears once the open
 * animation ends and is removed on Hide.
 */
using UnityEngine;

public class MustLoginController : BaseMenu
{
    public GameObject goFade;

    public override void Show()
    {
        // Sets the shared duration on every show, so the fade is scheduled 0.25 seconds out.
        ANIM_DURATION = 0.25f;
        base.Show();
        this.Invoke("ShowFade", ANIM_DURATION);
    }

    public override void Hide()
    {
        // Cancelling keeps a pending fade from appearing after a quick close.
        if(this.IsInvoking("ShowFade"))
        {
            this.CancelInvoke("ShowFade");
        }

        goFade.SetActive(false);
        base.Hide();
    }

    public void ShowFade()
    {
        goFade.SetActive(true);
    }

    public void OnClickLogin()
    {
        FacebookController.instance.Login();
        Hide();
    }

    public void OnClickClose()
    {
        Hide();
    }
}
