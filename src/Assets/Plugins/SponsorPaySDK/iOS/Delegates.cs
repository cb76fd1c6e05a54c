namespace SponsorPay
{
	/// <summary>
	/// Called when the result code is back from BrandEngage. Possible values are: RESULT_OK=1, RESULT_ERROR=2, RESULT_CLOSE=3.
	/// </summary>
	public delegate void BrandEngageResultHandler(string message);

	/// <summary>
	/// Called when a response is received from the BrandEngage server.
	/// </summary>
	public delegate void BrandEngageRequestResponseReceivedHandler(bool offersAvailable);

    /// <summary>
	/// Called when a request has failed.
	/// </summary>
	public delegate void BrandEngageRequestErrorReceivedHandler(string message);

	/// <summary>
	/// Called when an exception is thrown in native code. See Exceptions for a list of expected exceptions.
	/// </summary>
	public delegate void NativeExceptionHandler(string message);
}



namespace SponsorPay
{
	/// <summary>
	/// The offer wall result arrives as a string message, not a code.
	/// </summary>
	public delegate void OfferWallResultHandler(string message);
    
}


namespace SponsorPay {
	/// <summary>
	/// Only the availability check is a bool; close reasons and errors come through as plain
	/// strings, the same as for BrandEngage.
	/// </summary>
	public delegate void InterstitialRequestResponseReceivedHandler(bool offersAvailable);
	public delegate void InterstitialStatusCloseHandler(string closeReason);
	public delegate void InterstitialRequestErrorReceivedHandler(string message);
	public delegate void InterstitialStatusErrorHandler(string message);
}
