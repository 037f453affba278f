/*
 * Pairs an item id with a flag marking it valid.
 */
namespace ralraRex.DownloadManager.Common.Lgota.Validation
{
    public class SupplierOfferProjectionItem
    {
        public string Id { get; set; }
        public bool Valid { get; set; }
    }
}
