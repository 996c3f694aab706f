namespace NativeDialogModes
{
    public enum eModes
    {
        /// <summary>
        /// Zero is the default, so an unset mode selects the web view dialog.
        /// </summary>
        WEBVIEW_DIALOG_MODE = 0, // used to show the old dialog for before iOS 6/FB4iPhone5.2	
        FAST_APP_SWITCH_SHARE_DIALOG // used to show the new style media share dialog.
    }
}
