// Stand-in for ProAptekaEntity's MarketingEvent (a data class of the ProApteka partner API): passed on
// whole to the integration message; the callers read none of its members: it carries what the partner
// sends, as sent (PassedOnEntity).
namespace ProAptekaEntity
{
    public class MarketingEvent : PassedOnEntity
    {
    }
}
