/*
 * Holds the shop name, company name and URL sent with the export.
 */
namespace ralraRex.Dictionary.Server.GoodsForMindBox
{
    class MindBoxShop
    {
        public string ShopName { get; set; }
        public string CompanyName { get; set; }
        public string Url { get; set; }
    }
}
