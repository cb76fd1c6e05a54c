namespace SponsorPay
{
	/// <summary>
	/// Called when a request has failed.
	/// </summary>
	public delegate void ErrorHandler(RequestError error);
	
}
