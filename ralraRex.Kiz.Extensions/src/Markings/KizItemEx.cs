using System;

namespace ralraRex.Kiz.Extensions.Markings
{
    /// <summary>
    /// КИЗ входящего документа в кеше документов.
    /// </summary>
    [Serializable]
    public class KizItemEx
    {
        public string Sgtin { get; set; }

        public string Sscc { get; set; }

        public decimal Cost { get; set; }

        public decimal Vat { get; set; }

        /// <summary>SGTIN, а для короба - SSCC.</summary>
        public string SgtinSscc
        {
            get { return !string.IsNullOrWhiteSpace(Sgtin) ? Sgtin : Sscc; }
        }

        /// <summary>Код для сопоставления с КИЗ документа.</summary>
        public string GetIdentifier()
        {
            return SgtinSscc;
        }
    }
}
