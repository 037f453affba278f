// Stand-in for ProAptekaEntity's Company (a data class of the ProApteka partner API): a company of the
// partner (version 2 of the API); passed on whole to the integration message; the callers read none of its
// members: it carries what the partner sends, as sent (PassedOnEntity).
namespace ProAptekaEntity.v2
{
    public class Company : PassedOnEntity
    {
    }
}
