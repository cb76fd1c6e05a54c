namespace NativeDialogModes {
    /**
     * Defines the available modes of showing a Facebook Native Dialog.
     *
     * Don't use this type directly.
     */
    public enum eModes {
        // WEBVIEW_DIALOG_MODE shows the native dialog as a native webview dialog.
        WEBVIEW_DIALOG_MODE = 0,
        // FAST_APP_SWITCH_SHARE_DIALOG uses Fast-App switch to show the native message or share dialog.
        FAST_APP_SWITCH_SHARE_DIALOG = 1
    }
}
