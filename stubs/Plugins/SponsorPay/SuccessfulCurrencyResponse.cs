// Stands in for the SponsorPay (Fyber) Unity plugin (SponsorPay.SuccessfulCurrencyResponse): the argument of src's
// SuccessfulCurrencyResponseReceivedHandler delegate; nothing in the game reads it, so it has no members.
namespace SponsorPay
{
    public class SuccessfulCurrencyResponse
    {
    }
}
