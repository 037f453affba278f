/*
 * Defines two lookup records, a producer and a country, whose NAME setters also compute a
 * normalized form through CustomGoodsConcur, plus the GoodsCodeLinkStatus enum.
 */
using System.Data.SqlClient;
using ralraRex.Common;
using ralraRex.CommonEx;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.Interfaces;
using ralraRex.Invoice.BusinessObjects;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Import;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Import.CustomGoodsConcur;
using ralraRex.MetaData.Server;
using Dapper;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Import
{
    internal class InvoiceImportProducer
    {
        public string NAME
        {
            get { return name; }
            // Setting NAME recomputes NormalizedName at once; a null result from NormProducer
            // becomes an empty string, so NormalizedName is never null.
            set { name = value;
                normalizedName = CustomGoodsConcur.CustomGoodsConcur.NormProducer(name, true) ?? string.Empty; 
            }
        }
        public string NormalizedName
        {
            // Read-only: the only way to change it is to assign NAME.
            get { return normalizedName; }
        }
        public long ID_COUNTRY { get; set; }
        public long ID_PRODUCER
        {
            get { return id_producer; }
            set { id_producer = value; }
        }
        private string name = "";
        private string normalizedName = "";
        private long id_producer = 0;
    }

    internal class InvoiceImportCountry
    {
        public string NAME
        {
            get { return name; }
            set { name = value;
                // Same scheme as the producer, using NormCountry; a null result is stored as an
                // empty string.
                normalizedName = CustomGoodsConcur.CustomGoodsConcur.NormCountry(name, true) ?? string.Empty; 
            }
        }
        public string NormalizedName
        {
            get { return normalizedName; }
        }
        public long ID_COUNTRY
        {
            get { return id_country; }
            set { id_country = value; }
        }
        private string name = "";
        private string normalizedName = "";
        private long id_country = 0;
    }
}

namespace ralraRex.Invoice.Import.DigitalInvoicesImport
{
    public enum GoodsCodeLinkStatus
    {
        /// <summary>
        /// Declaration order fixes the underlying values, Create 0, AutoCreate 1, OneTimeImport 2,
        /// Delete 3; reordering the members changes these numbers.
        /// </summary>
        Create,
        AutoCreate,
        OneTimeImport,
        Delete
    }
}
