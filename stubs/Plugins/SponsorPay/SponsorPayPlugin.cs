// Stands in for the SponsorPay (Fyber) Unity plugin (SponsorPay.SponsorPayPlugin): ControlManager only holds a field
// of it; the game starts no offer wall and registers no callbacks with it (its ads go through Vungle and Unity Ads),
// so it has no members.
namespace SponsorPay
{
    public class SponsorPayPlugin
    {
    }
}
