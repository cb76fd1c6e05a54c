// Stands in for the Facebook SDK for Unity (Facebook.HideUnityDelegate): FB.Init's second callback, called when a
// Facebook dialog would hide the game. There are no dialogs here, so it is never called.
namespace Facebook
{
    public delegate void HideUnityDelegate(bool isGameShown);
}
