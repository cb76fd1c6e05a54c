// Stands in for the Vungle SDK for Unity (AdFinishedEventArgs): how an ad ended, given to onAdFinishedEvent.
using System;

public class AdFinishedEventArgs : EventArgs
{
    public bool WasCallToActionClicked { get; set; }
    public bool IsCompletedView { get; set; }
}
