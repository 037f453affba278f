/*
 * Builds one invoice line from the current row of a DbDataReader. Create calls the private
 * constructor, then FromDataReader. FromDataReader copies named columns into fields through typed
 * helpers, which turn database nulls into an empty string, zero or DateTime.MinValue. The helpers
 * share a per-instance cache of column ordinals. Columns from billnum onward are read in groups
 * inside try blocks that discard any exception, so a reader lacking some of those columns still
 * yields an object, with the affected fields left unset.
 */
namespace ralraRex.MidaVel
{
    using System;
    using System.Collections.Generic;
    using System.Data.Common;

    public class DigitalInvoiceDataRow
    {
        private string ndoc;
        private DateTime datedoc;
        private string podrcd;
        private string name;
        private string firm;
        private double qnt;
        private double price2n;
        private int nds;
        private double sumnds10;
        private double sumpay;
        private string codepst;
        private string ser;
        private string sertif;
        private DateTime sertdate;
        private DateTime god_sert;
        private string sertorg;
        private DateTime gdate;
        private string numgtd;
        private string ean13;
        private double price1;
        private double apcode;
        private double supid;
        private string billnum;
        private DateTime billdt;
        private double prcopt;
        private string nkorob;
        private double whcylc;

        /// <summary>
        /// Column-name-to-ordinal cache filled lazily by GetColumn. It uses the default
        /// case-sensitive comparer, and reusing an instance with a reader whose column order
        /// differs would return stale ordinals.
        /// </summary>
        private Dictionary<string, int> columns = new Dictionary<string, int>();

        /// <summary>
        /// Private, so instances come only from Create and are always filled from a reader.
        /// </summary>
        private DigitalInvoiceDataRow()
        {
        }

        public double SUMNDS10 => sumnds10;

        public DateTime GOD_SERT => god_sert;

        public double APCODE => apcode;

        public double SUPID => supid;

        public string NDOC => ndoc;

        public DateTime DATEDOC => datedoc;

        public string PODRCD => podrcd;

        public string NAME => name;

        public string FIRM => firm;

        public double QNT => qnt;

        public double PRICE2N => price2n;

        public int NDS => nds;

        public double SUMPAY => sumpay;

        public string CODEPST => codepst;

        public string SER => ser;

        public string SERTIF => sertif;

        public DateTime SERTDATE => sertdate;

        public string SERTORG => sertorg;

        public DateTime GDATE => gdate;

        public string NUMGTD => numgtd;

        public string EAN13 => ean13;

        public double PRICE1 => price1;

        public string BILLNUM => billnum;

        public DateTime BILLDT => billdt;

        public double PRCOPT => prcopt;

        /// <summary>
        /// The only property with a public setter; every other value is set solely by
        /// FromDataReader.
        /// </summary>
        public string NKOROB
        {
            get => nkorob;
            set => nkorob = value;
        }

        public double WHCYLC => whcylc;

        public string ORDER_NUMBER { get; private set; }

        public string CONTR_NUM { get; private set; }

        public DateTime CONTR_DATE { get; private set; }

        public double SUMDOCSNDS { get; private set; }

        public double SUMSNDS { get; private set; }

        public bool IS_FULLDISCOUNT { get; private set; }

        public string PROTECT_CODE { get; private set; }

        public DateTime DATEZ { get; private set; }

        /// <summary>
        /// Nullable: stays null when pr_re_date is null or absent, instead of holding
        /// DateTime.MinValue.
        /// </summary>
        public DateTime? PRODUCER_RELEASE_DATE { get; private set; }

        public string KIZ_CODE_SUP { get; private set; }

        public string KIZ_CODE { get; private set; }

        public short? KizAcceptionType { get; private set; }

        public bool IsKiz { get; private set; }

        public string GTIN { get; private set; }

        /// <summary>
        /// Calls GetOrdinal only on the first lookup of a name. GetOrdinal throws when the reader
        /// has no such column, and the try blocks in FromDataReader rely on that exception.
        /// </summary>
        private int GetColumn(DbDataReader sr, string colname)
        {
            if (!columns.ContainsKey(colname))
            {
                int value = sr.GetOrdinal(colname);
                columns.Add(colname, value);
            }
            return columns[colname];
        }

        private string GetString(DbDataReader sr, string colname)
        {
            int column = GetColumn(sr, colname);
            // Null becomes an empty string, and either result is trimmed; the null-conditional
            // only matters if the provider's GetString itself returns null.
            return (sr.IsDBNull(column) ? string.Empty : sr.GetString(column))?.Trim();
        }

        private double GetDouble(DbDataReader sr, string colname)
        {
            int column = GetColumn(sr, colname);
            if (!sr.IsDBNull(column))
            {
                return sr.GetDouble(column);
            }
            return 0.0;
        }

        private int GetInt(DbDataReader sr, string colname)
        {
            int column = GetColumn(sr, colname);
            if (!sr.IsDBNull(column))
            {
                // Convert.ToInt32 accepts whatever numeric type the column holds, rounding halves
                // to even; a decimal 18.5 gives 18 and 19.5 gives 20.
                return Convert.ToInt32(sr.GetValue(column));
            }
            return 0;
        }

        private DateTime GetDateTime(DbDataReader sr, string colname)
        {
            int column = GetColumn(sr, colname);
            if (!sr.IsDBNull(column))
            {
                return sr.GetDateTime(column);
            }
            // MinValue serves as the null marker, which the pr_re_date step tests for.
            return DateTime.MinValue;
        }

        /// <summary>
        /// The reader must already be positioned on a row, for example after Read returned true.
        /// </summary>
        public static DigitalInvoiceDataRow Create(DbDataReader reader)
        {
            DigitalInvoiceDataRow digitalInvoiceDataRow = new DigitalInvoiceDataRow();
            digitalInvoiceDataRow.FromDataReader(reader);
            return digitalInvoiceDataRow;
        }

        public void FromDataReader(DbDataReader reader)
        {
            // These columns are read outside any try, so a missing one makes FromDataReader and
            // Create throw.
            ndoc = GetString(reader, "ndoc");
            datedoc = GetDateTime(reader, "datedoc");
            podrcd = GetString(reader, "podrcd");
            name = GetString(reader, "name");
            firm = GetString(reader, "firm");
            qnt = GetDouble(reader, "qnt");
            price2n = GetDouble(reader, "price2n");
            nds = GetInt(reader, "nds");
            sumpay = GetDouble(reader, "sumpay");
            codepst = GetString(reader, "codepst");
            ser = GetString(reader, "ser");
            sertif = GetString(reader, "sertif");
            sertdate = GetDateTime(reader, "sertdate");
            god_sert = GetDateTime(reader, "god_sert");
            sertorg = GetString(reader, "sertorg");
            gdate = GetDateTime(reader, "gdate");
            sumnds10 = GetDouble(reader, "sumnds10");
            numgtd = GetString(reader, "numgtd");
            ean13 = GetString(reader, "ean13");
            price1 = GetDouble(reader, "price1");
            apcode = GetDouble(reader, "apcode");
            supid = GetDouble(reader, "supid");
            // Each try is an all-or-nothing-from-here group: if prcopt is missing, billnum and
            // billdt are set, while prcopt, nkorob and whcylc keep their previous values (defaults
            // on a fresh object).
            try
            {
                billnum = GetString(reader, "billnum");
                billdt = GetDateTime(reader, "billdt");
                prcopt = GetDouble(reader, "prcopt");
                nkorob = GetString(reader, "nkorob");
                whcylc = GetDouble(reader, "whcylc");
            }
            catch
            {
            }
            try
            {
                // Read as an integer and then converted to text, so a null numz gives "0" rather
                // than an empty string.
                ORDER_NUMBER = GetInt(reader, "numz").ToString();
                CONTR_NUM = GetString(reader, "contr_num");
                CONTR_DATE = GetDateTime(reader, "contr_date");
            }
            catch
            {
            }
            try
            {
                SUMDOCSNDS = GetDouble(reader, "sumdocsnds");
                SUMSNDS = GetDouble(reader, "sumsnds");
                // A positive nm_action marks a full discount; null or zero gives false.
                IS_FULLDISCOUNT = GetInt(reader, "nm_action") > 0;
            }
            catch
            {
            }
            try
            {
                PROTECT_CODE = GetString(reader, "protectlot");
            }
            catch
            {
            }
            try
            {
                DATEZ = GetDateTime(reader, "datez");
            }
            catch (Exception)
            {
            }
            try
            {
                DateTime dateTime = GetDateTime(reader, "pr_re_date");
                // MinValue here means the column was null, so the nullable property is left null.
                if (dateTime != DateTime.MinValue)
                {
                    PRODUCER_RELEASE_DATE = dateTime;
                }
            }
            catch
            {
            }
            try
            {
                KIZ_CODE = GetString(reader, "RECEIVID");
                KIZ_CODE_SUP = GetString(reader, "SUBJECID");
                // Convert.ToInt16 throws for a CONFIRM outside the short range; the catch then
                // leaves IsKiz and GTIN unset. A null CONFIRM yields 0, not null.
                KizAcceptionType = Convert.ToInt16(GetInt(reader, "CONFIRM"));
                // Any nonzero MARKED value, such as 1 or 2, gives true.
                IsKiz = Convert.ToBoolean(GetInt(reader, "MARKED"));
                GTIN = GetString(reader, "GTIN");
            }
            catch
            {
            }
        }
    }
}
