// Stand-in for ProAptekaEntity's MarketingEventProductPhoto (a data class of the ProApteka partner API):
// the photo of a product.
using System;

namespace ProAptekaEntity
{
    public class MarketingEventProductPhoto
    {
        public int IdProduct { get; set; }

        public Guid Guid_Es { get; set; }

        public byte[] FileData { get; set; }
    }
}
