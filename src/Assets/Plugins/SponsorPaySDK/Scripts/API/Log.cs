namespace SponsorPay
{
	/// <summary>
	/// Represents the severity of a log item.
	/// </summary>
	public enum SPLogLevel
	{
		/// <summary>
		/// Each level adds one to the previous, giving Verbose 0 through Off 6.
		/// </summary>
		Verbose=0,
		Debug=(Verbose+1),
		Info=(Debug+1),
		Warn=(Info+1),
		Error=(Warn+1),
		Fatal=(Error+1),
        Off=(Fatal+1)
	};
	
}
