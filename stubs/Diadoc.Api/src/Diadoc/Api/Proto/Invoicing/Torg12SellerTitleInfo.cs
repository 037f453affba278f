// Stand-in for the Diadoc SDK's Torg12SellerTitleInfo: the seller's data from which the service builds a
// TORG-12 seller's title.
namespace Diadoc.Api.Proto.Invoicing
{
    public class Torg12SellerTitleInfo
    {
    }
}
