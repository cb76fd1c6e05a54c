using System;

namespace SponsorPay
{
	/// <summary>
	/// Delegate for BrandEngage API SuccessfulCurrencyResponse
	/// </summary>
	public delegate void SuccessfulCurrencyResponseReceivedHandler(SuccessfulCurrencyResponse response);

	/// <summary>
	/// Delegate for DeltaOfCoins API SuccessfulCurrencyResponse
	/// </summary>
	public delegate void DeltaOfCoinsResponseReceivedHandler(double deltaOfCoins, string transactionId);
}
