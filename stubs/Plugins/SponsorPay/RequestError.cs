// Stands in for the SponsorPay (Fyber) Unity plugin (SponsorPay.RequestError): the argument of src's ErrorHandler
// delegate; nothing in the game reads it, so it has no members.
namespace SponsorPay
{
    public class RequestError
    {
    }
}
