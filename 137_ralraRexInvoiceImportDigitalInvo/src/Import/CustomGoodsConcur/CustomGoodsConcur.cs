/*
 * Matches supplier invoice lines ("links") to goods in the catalogue database and, where allowed,
 * creates missing goods and records supplier codes. Names are first normalized by collapsing
 * spaces, applying synonym and exclusion rules loaded from the database, and optionally
 * capitalizing. Matching runs in stages: by supplier code, by barcode, then by name similarity
 * against candidate lists fetched per supplier and first word and cached. Each stage fills only
 * links still without goods, so the caller's order of stages decides precedence. Every database
 * call opens its own connection. The synonym, exclusion and variant caches persist until Reset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Data.SqlClient;
using System.Data;
using ralraRex.MetaData.Server;
using ralraRex.MetaData.Core;
using System.Xml;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Args;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Import.CustomGoodsConcur
{
    /// <summary>
    /// Holds static state shared by all callers: the lazily loaded synonym and exclusion lists and
    /// the variants cache. Reset empties all three.
    /// </summary>
    public static class CustomGoodsConcur
    {
        /// <summary>
        /// Loaders that turn a DataTable into typed lists; bl runs the SQL and supplies the
        /// connection string used by every method here.
        /// </summary>
        private static readonly SqlLoader<InvoiceImportProducer> producerLoader = new SqlLoader<InvoiceImportProducer>();
        private static readonly SqlLoader<InvoiceImportCountry> countryLoader = new SqlLoader<InvoiceImportCountry>();
        private static readonly SqlLoader<INVOICE_IMPORT_SYNONIM> synLoader = new SqlLoader<INVOICE_IMPORT_SYNONIM>();
        private static readonly DataService_BL bl = new DataService_BL();

        /// <summary>
        /// Cached exclusion rules; null means not loaded yet, and LoadData(true) fills it on first
        /// use.
        /// </summary>
        private static List<INVOICE_IMPORT_SYNONIM> exclusions;

        /// <summary>
        /// Cached synonym rules; null means not loaded yet, and LoadData(false) fills it on first
        /// use.
        /// </summary>
        private static List<INVOICE_IMPORT_SYNONIM> synonims;

        /// <summary>
        /// Raised once for every link checked by code or barcode, with the candidates found for it,
        /// and always with a null sender.
        /// </summary>
        public static event EventHandler<GetDigitalInvoiceItemGoodsLinkArg> OnGetDigitalInvoiceItemGoodsLink;

        #region Work

        /// <summary>
        /// Drops every cache so the next normalization or variant lookup reads fresh rows from the
        /// database. AutoCreateGoods calls it before matching so that goods it creates can appear
        /// in later lookups.
        /// </summary>
        public static void Reset()
        {
            synonims = null;
            exclusions = null;
            if (variantsCache != null)
            {
                variantsCache.Clear();
            }
            variantsCache = null;
        }

        /// <summary>
        /// Checks the current user's permission through the security context; AutoCreateGoods
        /// returns an empty list when this is false.
        /// </summary>
        public static bool AutoCreateGoodsEnabled
        {
            get
            {
                return ralraRex.MetaData.Client.
                    SecurityContextEx.Context
                    .TryPermission(
                    "898e573a-1c53-40af-9983-20dddeec3692",
                    "0",
                    "6342526f-87fb-4ef9-8633-3c2d20a241d6"
                    );
            }
        }
        /// <summary>
        /// A second permission check; SaveLinks and DeleteGoodsCode require it in addition to the
        /// optional security object's flag.
        /// </summary>
        public static bool CanModifySupplierCode
        {
            get
            {
                return ralraRex.MetaData.Client.
                    SecurityContextEx.Context
                    .TryPermission(
                    "898e573a-1c53-40af-9983-20dddeec3692",
                    "0",
                    "1bf96608-50b6-420c-8360-f6b0c0d8c8ce"
                    );
            }
        }

        /// <summary>
        /// Reads the first cell of a scalar database function as a bool; any missing table or row
        /// gives false.
        /// </summary>
        public static bool WithEs()
        {
            DataSet ds = bl.Execute("SELECT DBO.FN_EXISTS_ES()");
            if (ds == null || ds.Tables.Count < 1 || ds.Tables[0].Rows.Count < 1) return false;
            return Utils.GetBool(ds.Tables[0].Rows[0][0]);
        }

        /// <summary>
        /// Normalizes a goods name: spaces are collapsed, spacing around hyphens is removed, then
        /// synonyms and exclusions are applied, each followed by the same spacing cleanup. Example:
        /// "ASPIRIN  CARDIO - 100" becomes "ASPIRIN CARDIO-100", and with initCap it becomes
        /// "Aspirin cardio-100". A null input returns null.
        /// </summary>
        public static string NormGoodsName(string s, bool useExclusions, bool useSynonims, bool initCap)
        {
            if (s == null) return null;
            string result = s;
            // Only the space character is collapsed here; tabs and other whitespace stay as they
            // are.
            result = Regex.Replace(result, "[ ]+", " ");
            result = Regex.Replace(result, "[ ]*-[ ]*", "-");
            // Synonyms run before exclusions, so an exclusion rule sees the text after synonym
            // replacement.
            if (useSynonims)
            {
                result = ReplaceSynonims(result);
                result = Regex.Replace(result, "[ ]+", " ");
                result = Regex.Replace(result, "[ ]*-[ ]*", "-");
            }
            if (useExclusions)
            {
                result = RemoveExclusions(result);
                result = Regex.Replace(result, "[ ]+", " ");
                result = Regex.Replace(result, "[ ]*-[ ]*", "-");
            }
            if (Regex.Match(result, @"[d]*-[\d ]*").Success)
            { 
                result = Regex.Replace(result, @"[d]-", "d -");
            }
            // An all-space input trims to "", and the early return keeps the capitalizing step
            // from indexing an empty char array.
            result = result.Trim();
            if (String.IsNullOrEmpty(result)) return result;
            // The whole string is lowercased and only its first character is uppercased.
            if (initCap)
            {
                result = result.ToLower();
                char[] chars = result.ToCharArray();
                chars[0] = Char.ToUpper(chars[0]);
                result = new String(chars);
            }
            return result;
        }

        public static string NormProducer(string s, bool initCap)
        {
            return NormString(s, initCap);
        }

        public static string NormCountry(string s, bool initCap)
        {
            return NormString(s, initCap);
        }

        /// <summary>
        /// Does the same spacing cleanup and optional capitalizing as NormGoodsName, without
        /// synonyms or exclusions; producer and country names both use it.
        /// </summary>
        public static string NormString(string s, bool initCap)
        {
            if (s == null) return null;
            string result = s;
            result = Regex.Replace(result, "[ ]+", " ");
            result = Regex.Replace(result, "[ ]*-[ ]*", "-");
            result = result.Trim();
            if (String.IsNullOrEmpty(result)) return result;
            if (initCap)
            {
                result = result.ToLower();
                char[] chars = result.ToCharArray();
                chars[0] = Char.ToUpper(chars[0]);
                result = new String(chars);
            }
            return result;
        }

        /// <summary>
        /// Returns the synonym list (false) or the exclusion list (true), loading it once from the
        /// list procedure with 0 or 1 as the flag. Later calls return the cached list until Reset.
        /// </summary>
        public static List<INVOICE_IMPORT_SYNONIM> LoadData(bool isExclusion)
        {
            if (!isExclusion && synonims != null) return synonims;
            if (isExclusion && exclusions != null) return exclusions;
            List<INVOICE_IMPORT_SYNONIM> result = synLoader.GetList(bl.Execute(String.Format("EXEC PL_INVOICE_IMPORT_SYNONIM_LIST {0}",
                isExclusion ? 1 : 0)).Tables[0]);
            if (isExclusion) exclusions = result;
            else synonims = result;
            return result;
        }

        /// <summary>
        /// Deletes every exclusion match from the text, ignoring case, applying the rules in the
        /// order the procedure returned them.
        /// </summary>
        private static string RemoveExclusions(string result)
        {
            List<INVOICE_IMPORT_SYNONIM> exs = LoadData(true);
            foreach (INVOICE_IMPORT_SYNONIM s in exs)
            {
                // Rules not marked as regex are escaped, so their text matches literally. For
                // example "TAB." removes only "TAB." and not "TABS".
                string word = s.USE_REGEX ? s.WORD : Regex.Escape(s.WORD);
                result = Regex.Replace(result, 
                    word, 
                    "", RegexOptions.IgnoreCase);
            }
            return result;
        }
        /// <summary>
        /// Replaces each synonym rule's matches with its SYNONIM text, case-insensitively and in
        /// list order, so each later rule sees the output of the earlier ones.
        /// </summary>
        private static string ReplaceSynonims(string result)
        {
            List<INVOICE_IMPORT_SYNONIM> syns = LoadData(false);
            string word = null;
            foreach (INVOICE_IMPORT_SYNONIM s in syns)
            {
                word = s.USE_REGEX ? s.WORD : Regex.Escape(s.WORD);
                // For regex rules, the SYNONIM text may contain placeholders such as \1.
                // Regex.Replace leaves them as literal text, and the loop below fills them with
                // the captured group values.
                if (s.USE_REGEX)
                { 
                    string newResult = Regex.Replace(result,
                        word,
                        s.SYNONIM, RegexOptions.IgnoreCase); //замена без учета использования обратных ссылок
                    MatchCollection matches = Regex.Matches(result,
                        word, RegexOptions.IgnoreCase);
                    if (matches.Count > 0)
                    { 
                        // After one match fills a placeholder such as \1, no later match finds it,
                        // so every placeholder ends up holding the group text from the first match
                        // in the text.
                        foreach (Match m in matches)
                        {
                            //match.Groups[0] - весь текст. далее группы из скобок
                            for (int i = 1; i < m.Groups.Count; i++)
                            {
                                newResult = newResult.Replace(String.Format(@"\{0}", i), m.Groups[i].Value);
                            }
                        }
                    }

                    result = newResult;
                }
                else
                { 
                    // Plain rules replace the escaped word directly; no placeholder handling is
                    // needed because no groups can exist.
                    result = Regex.Replace(result,
                        word,
                        s.SYNONIM, RegexOptions.IgnoreCase);
                }
            }
            return result;
        }

        /// <summary>
        /// Calls the ES lookup procedure for one GUID, supplier and invoice date, and maps every
        /// returned row to ConcurGoods.
        /// </summary>
        public static ConcurGoods[] 
            GetGoodsByEsGuid(Guid itemGuid, long idSupplier, DateTime invoiceDate)
        {
            List<ConcurGoods> result = new List<ConcurGoods>();
            using (SqlConnection conn = new SqlConnection(bl.ConnectionString))
            {
                using (SqlCommandEx comm = new SqlCommandEx("USP_INVOICE_IMPORT_GET_GOODS_BY_ES", conn))
                {
                    comm.Parameters.Add(new SqlParameter("@GUID_ES", SqlDbType.UniqueIdentifier)).Value = itemGuid;
                    comm.Parameters.Add(new SqlParameter("@ID_SUPPLIER", SqlDbType.BigInt)).Value = idSupplier;
                    comm.Parameters.Add(new SqlParameter("@INVOICE_DATE", SqlDbType.DateTime)).Value = invoiceDate;

                    comm.CommandType = CommandType.StoredProcedure;
                    conn.Open();
                    using (SqlDataReader reader = comm.SqlCommand.ExecuteReader())
                    {
                        // The column mapping is built once from the reader before the loop and
                        // reused for every row.
                        ConcurGoodsMapping cm = new ConcurGoodsMapping(reader);
                        while (reader.Read())
                        {
                            result.Add(ConcurGoods.FromMapping(cm));
                        }
                    }
                }
            }
            return result.ToArray();
        }
        public static string CreateGoodsByEs(Guid[] esGuids)
        {
            var xmlDoc = new XmlDocument();
            var root = Utils.AddNode(xmlDoc, "XML");
            string result = String.Empty;
            if (esGuids != null)
            {
                // An empty array also leaves allEmpty true, so both an empty array and one holding
                // only Guid.Empty return "" without touching the database.
                bool allEmpty = true;
                foreach (var itemGuid in esGuids)
                {
                    if (itemGuid != Guid.Empty) allEmpty = false;
                    Utils.AddNode(root, "GUID_ES", itemGuid);
                }
                if (allEmpty) return result;
            }
            using (SqlConnection conn = new SqlConnection(bl.ConnectionString))
            {
                using (SqlCommandEx comm = new SqlCommandEx("USP_CREATE_GOODS_BY_ES", conn))
                {
                    // A null array skips the guard above and calls the procedure with DBNull as
                    // the XML.
                    if (esGuids != null) comm.AddParameterIn(
                            "@XML_DATA", SqlDbType.NText, xmlDoc.InnerXml);
                    else comm.AddParameterIn("@XML_DATA", SqlDbType.NText, DBNull.Value);

                    comm.AddParameterIO("@MESSAGE", SqlDbType.NVarChar, 4000, DBNull.Value);

                    comm.CommandType = CommandType.StoredProcedure;
                    conn.Open();
                    comm.ExecuteNonQuery();
                    result = comm.Parameters["@MESSAGE"].Value.GetString();
                }
            }
            return result;
        }

        /// <summary>
        /// Builds one XML request with the supplier, the invoice date and one GOODS_CODE node per
        /// link, so every code is looked up in a single call.
        /// </summary>
        private static List<ConcurGoods> GetGoodsByCodeDefault(
            IEnumerable<DigitalInvoiceItemGoodsLink> links, long idSupplier, DateTime invoiceDate)
        {
            XmlDocument doc = new XmlDocument();
            XmlNode root = Utils.AddNode(doc, "XML");
            Utils.AddNode(root, "ID_SUPPLIER", idSupplier);
            Utils.AddNode(root, "INVOICE_DATE", invoiceDate);
            foreach (DigitalInvoiceItemGoodsLink link in links)
            {
                Utils.AddNode(root, "GOODS_CODE", link.InvoiceItemGoodsCode);
            }
            return GetList("USP_INVOICE_IMPORT_GET_GOODS_BY_CODE",
                delegate(SqlCommand comm)
                {
                    comm.Parameters.Add(new SqlParameter("@XMLPARAM", SqlDbType.NText)).Value = doc.InnerXml;
                    return;
                }
                );
        }
        /// <summary>
        /// Runs a stored procedure and maps all returned rows to ConcurGoods. The caller's delegate
        /// adds parameters to the inner SqlCommand before the connection opens.
        /// </summary>
        private static List<ConcurGoods> GetList(string procName, AddParametersDelegate addParameters)
        {
            List<ConcurGoods> result = new List<ConcurGoods>();
            using (SqlConnection conn = new SqlConnection(bl.ConnectionString))
            {
                using (SqlCommandEx comm = new SqlCommandEx(procName, conn))
                {
                    comm.CommandType = CommandType.StoredProcedure;
                    addParameters(comm.SqlCommand);
                    conn.Open();
                    SqlDataReader reader = comm.SqlCommand.ExecuteReader();
                    ConcurGoodsMapping goodsMapping = null;
                    while (reader.Read())
                    {
                        // The mapping is created on the first row, so an empty result never builds
                        // one.
                        if (goodsMapping == null)
                        {
                            goodsMapping = new ConcurGoodsMapping(reader);
                        }
                        result.Add(ConcurGoods.FromMapping(goodsMapping));
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Copies the event delegate to a local before the null check, so a subscriber removed
        /// between the check and the call is still invoked safely.
        /// </summary>
        private static void GetDigitalInvoiceItemGoodsLink(DigitalInvoiceItemGoodsLink aLink, List<ConcurGoods> aItems)
        {
            EventHandler<GetDigitalInvoiceItemGoodsLinkArg> handler = OnGetDigitalInvoiceItemGoodsLink;
            if (handler != null)
            {
                handler(null, new GetDigitalInvoiceItemGoodsLinkArg(aLink, aItems));
            }
        }
        /// <summary>
        /// Matches links that still have no goods by exact supplier code. It returns at once when
        /// the security object forbids matching by code, and a null security object allows it.
        /// </summary>
        public static void ConcurGoodsByCode(
            List<DigitalInvoiceItemGoodsLink> links, long idSupplier, DateTime invoiceDate
            , IDigitalInvoiceImportSecurity security)
        {
            if (security != null && !security.CanConcurByCode) return;
            List<ConcurGoods> goods;
            List<DigitalInvoiceItemGoodsLink> linksWODefault 
                = links.Where(delegate(DigitalInvoiceItemGoodsLink l) { return ConcurGoods.IsNullOrEmpty(l.ConcuredGoods); } )
                .ToList();
            // The security object can supply its own lookup; otherwise the default XML procedure
            // is used. Either lookup receives only the links without goods.
            if (security != null && security.GetGoodsByCode != null)
                goods = security.GetGoodsByCode(linksWODefault, idSupplier, invoiceDate);
            else
                goods = GetGoodsByCodeDefault(linksWODefault, idSupplier, invoiceDate);
            List<ConcurGoods> findedGoods;
            foreach (DigitalInvoiceItemGoodsLink link in linksWODefault)
            {
                // ES rows are ignored, and codes must be equal with ordinal, case-sensitive string
                // comparison.
                findedGoods = goods.FindAll(
                    delegate(ConcurGoods g) { return !g.IsEs && link.InvoiceItemGoodsCode == g.CODE; });
                // The event fires before the count check, for every link, including links with no
                // candidates or with several.
                GetDigitalInvoiceItemGoodsLink(link, findedGoods);
                // Only a single match is accepted. If two goods share a code, the link stays
                // unmatched and falls through to the later stages.
                if (findedGoods.Count == 1)
                {
                    link.ConcuredBy = ConcuredType.ByCode;
                    link.ConcuredGoods = findedGoods[0];
                }
            }
        }
        /// <summary>
        /// Matches links that still have no goods and carry a non-blank barcode, using one lookup
        /// for all their barcodes.
        /// </summary>
        public static void ConcurGoodsByBarcode(
            List<DigitalInvoiceItemGoodsLink> links, long idSupplier, DateTime invoiceDate
            , IDigitalInvoiceImportSecurity security)
        {
            if (security != null && !security.CanConcurByBarcode) return;

            DigitalInvoiceItemGoodsLink[] 
                noCodeLinks = links.Where(l => ConcurGoods.IsNullOrEmpty(l.ConcuredGoods) 
                    && !String.IsNullOrWhiteSpace(l.InvoiceItemGoodsBarcode))
                    .ToArray();
            // Distinct keeps a barcode shared by several lines from being sent twice; the matching
            // below still handles each link.
            string[] barcodes = noCodeLinks.Select(l => l.InvoiceItemGoodsBarcode).Distinct().ToArray();

            List<ConcurGoods> goods = GetGoodsByBarcode(barcodes, invoiceDate, idSupplier);

            List<ConcurGoods> findedGoods;
            foreach (DigitalInvoiceItemGoodsLink link in noCodeLinks)
            {
                // As with codes, ES rows are skipped, and a link is set only when exactly one
                // non-ES row has the same barcode.
                findedGoods = goods.FindAll(
                    delegate(ConcurGoods g) { 
                    return !g.IsEs && g.BARCODE == link.InvoiceItemGoodsBarcode; 
                    });

                GetDigitalInvoiceItemGoodsLink(link, findedGoods);
                if (findedGoods.Count == 1)
                {
                    link.ConcuredBy = ConcuredType.ByBarcode;
                    link.ConcuredGoods = findedGoods[0];
                }
            }
        }
        /// <summary>
        /// Serializes the barcodes to XML and passes the invoice date and supplier with them to the
        /// barcode procedure.
        /// </summary>
        private static List<ConcurGoods> GetGoodsByBarcode(
            string[] barcodes, DateTime invoiceDate, long idSupplier)
        {
            XmlDocument doc = ObjectXmlSerializer.ToXml(barcodes, "BARCODE");

            return GetList("USP_INVOICE_IMPORT_GET_GOODS_BY_BARCODE", 
                delegate (SqlCommand comm)
                {
                    comm.Parameters.Add(new SqlParameter("@XMLPARAM", SqlDbType.Xml)).Value = doc.InnerXml;
                    comm.Parameters.Add(new SqlParameter("@INVOICE_DATE", SqlDbType.DateTime)).Value = invoiceDate;
                    comm.Parameters.Add(new SqlParameter("@ID_SUPPLIER", SqlDbType.BigInt)).Value = idSupplier;
                    return;
                }
            );
        }
        /// <summary>
        /// Supplies a VAT rate per link. AutoCreateGoods treats a null dictionary as a signal to
        /// cancel and returns an empty list.
        /// </summary>
        public delegate Dictionary<DigitalInvoiceItemGoodsLink, decimal?> AssignVatDelegate(List<DigitalInvoiceItemGoodsLink> links);

        /// <summary>
        /// Fetches candidate goods for one supplier and first word; DefaultConcuredVariants calls
        /// it on a cache miss.
        /// </summary>
        internal delegate List<ConcurGoods> DefaultGetListdelegate(long idSupplier, string firstWord);
        /// <summary>
        /// Caches candidate lists per supplier and first word, so links that share a first word
        /// trigger only one database query.
        /// </summary>
        internal class DefaultConcuredVariants
        {
            /// <summary>
            /// Dictionary key made of a supplier id and a first word; two keys are equal when both
            /// parts match exactly, with case-sensitive comparison of the word.
            /// </summary>
            internal class VariantsKey : IEquatable<VariantsKey>
            {
                private readonly long idSupplier;
                private readonly string firstWord;

                public long IdSupplier
                {
                    get
                    {
                        return idSupplier;
                    }
                }

                public string FirstWord
                {
                    get
                    {
                        return firstWord; 
                    }
                }

                public VariantsKey(long idSupplier, string firstWord)
                {
                    this.idSupplier = idSupplier;
                    this.firstWord = firstWord;
                }

                /// <summary>
                /// An object that is not a VariantsKey falls back to reference equality.
                /// </summary>
                public override bool Equals(object obj)
                {
                    var key = obj as VariantsKey;
                    return key != null ? Equals(key) : base.Equals(obj);
                }

                /// <summary>
                /// Hashes the two parts joined as text. For example (12, "ABC") and (1, "2ABC")
                /// both hash "12ABC"; Equals still tells them apart.
                /// </summary>
                public override int GetHashCode()
                {
                    return String.Format("{0}{1}", idSupplier, firstWord).GetHashCode();
                }

                public bool Equals(VariantsKey other)
                {
                    return other.idSupplier == this.idSupplier && other.firstWord.Equals(this.firstWord);
                }
            }

            /// <summary>
            /// Maps each key to its fetched list; a key with no usable input maps to an empty list.
            /// </summary>
            readonly Dictionary<VariantsKey, List<ConcurGoods>> firstWords = new Dictionary<VariantsKey, List<ConcurGoods>>();

            /// <summary>
            /// Returns the candidates for a supplier and first word, calling getList only the first
            /// time a key is seen.
            /// </summary>
            public List<ConcurGoods> GetVariants(long idSupplier, string firstWord, DefaultGetListdelegate getList)
            {
                VariantsKey key = new VariantsKey(idSupplier, firstWord);
                if (!firstWords.ContainsKey(key))
                {
                    firstWords.Add(key, new List<ConcurGoods>());
                    // A supplier id of zero or less, or an empty first word, caches an empty list
                    // without querying. Later calls with that key also get no candidates.
                    if (idSupplier > 0 && !String.IsNullOrEmpty(firstWord))
                    {
                        firstWords[key] = getList(idSupplier, firstWord);
                    }
                }
                // The caller gets a new list holding the result of Clone for each cached item, so
                // adding or removing items in the returned list leaves the cache unchanged.
                var result = new List<ConcurGoods>(firstWords[key].Count);
                foreach (ConcurGoods g in firstWords[key])
                {
                    result.Add((ConcurGoods)g.Clone());
                }
                return result;
            }

            public void Clear() 
            {
                firstWords.Clear();
            }
        }

        /// <summary>
        /// Created on first use by RefreshVariantsDefault and set back to null by Reset.
        /// </summary>
        private static DefaultConcuredVariants variantsCache;

        /// <summary>
        /// Default candidate source: gets candidates through the variants cache, using the link's
        /// FirstWord. On a miss it sends the supplier, first word and invoice date as XML to the
        /// goods-matching procedure.
        /// </summary>
        private static List<ConcurGoods> RefreshVariantsDefault(DigitalInvoiceItemGoodsLink link, long idSupplier, DateTime invoiceDate)
        {
            if (variantsCache == null) variantsCache = new DefaultConcuredVariants();
            return variantsCache.GetVariants(idSupplier, link.FirstWord, delegate(long supplier, string firstWord) 
            {
                XmlDocument doc = new XmlDocument();
                XmlNode root = Utils.AddNode(doc, "XML");
                Utils.AddNode(root, "ID_SUPPLIER", supplier);
                Utils.AddNode(root, "FIRST_WORD", firstWord);
                Utils.AddNode(root, "INVOICE_DATE", invoiceDate);
                return GetList("USP_INVOICE_IMPORT_CONCUR_GOODS", delegate(SqlCommand comm)
                {
                    comm.Parameters.Add(new SqlParameter("@XMLPARAM", SqlDbType.NText)).Value = doc.InnerXml;
                    return;
                });
            });
        }

        /// <summary>
        /// Gets candidates for each link, from the security object if it provides a source or from
        /// the cache, computes similarity where the source left it at zero, and adds them to the
        /// link's Concursion.
        /// </summary>
        public static void RefreshVariants(
            List<DigitalInvoiceItemGoodsLink> links, long idSupplier, DateTime invoiceDate
            , IDigitalInvoiceImportSecurity security)
        {
            List<ConcurGoods> variants;
            foreach (DigitalInvoiceItemGoodsLink link in links)
            {
                if (security != null && security.RefreshVariants != null)
                    variants = security.RefreshVariants(link, idSupplier, invoiceDate);
                else
                    variants = RefreshVariantsDefault(link, idSupplier, invoiceDate);
                
                foreach (ConcurGoods variant in variants)
                {
                    // Rows that already carry a non-zero SimPercent keep it; only zero values are
                    // computed here.
                    if (variant.SimPercent == 0)
                    {
                        // Split() with no arguments splits on whitespace; an empty name still
                        // yields one empty word, so the word count used as a divisor is never
                        // zero.
                        List<string> notEmptyWords = new List<string>(link.NormalizedName.ToUpper().Split());
                        List<string> currentWords = new List<string>(variant.NormalizedName.ToUpper().Split());
                        List<string> notEmptyProducerWords = new List<string>(link.NormalizedProducer.ToUpper().Split());
                        List<string> currentProducerWords = new List<string>(variant.NormalizedProducer.ToUpper().Split());
                        int n = 0;
                        foreach (string word in currentWords)
                        {
                            if (notEmptyWords.Contains(word))
                                n++;
                        }
                        // Counts the candidate's words that appear in the link's name. Example:
                        // link "ASPIRIN TAB 500MG" and candidate "ASPIRIN TAB" give n = 2, so
                        // 200/3 = 66.67.
                        decimal simPercent = (n * 100M) / notEmptyWords.Count;
                        // Every candidate word is present, but the word counts differ. Example: a
                        // candidate "ASPIRIN TAB 500MG 10" against a three-word link gives 300/3 =
                        // 100, which becomes 99.99, so only an exact match scores 100.
                        if (simPercent == 100 && currentWords.Count != notEmptyWords.Count)
                            simPercent = 99.99M;
                        variant.SimPercent = simPercent;
                        // A full name match is refined by the producer. n keeps its name count and
                        // the producer matches are added to it before dividing by both word
                        // totals.
                        if (variant.SimPercent == 100)
                        {
                            foreach (string word in currentProducerWords)
                            {
                                if (notEmptyProducerWords.Contains(word))
                                    n++;
                            }
                            // Example: two name words and the producer "BAYER" on both sides give
                            // (2 + 1) * 100 / 3 = 100.
                            simPercent = (n * 100M) / (notEmptyWords.Count + notEmptyProducerWords.Count);
                            // Example: candidate producer "BAYER AG" against the link producer
                            // "BAYER" gives 3 * 100 / 3 = 100, but the counts differ, so the
                            // result becomes 99.99.
                            if (simPercent == 100 && currentProducerWords.Count != notEmptyProducerWords.Count && notEmptyProducerWords.Count > 0)
                                simPercent = 99.99M;
                            variant.SimPercent = simPercent;
                            // Once the name matches fully, any producer result other than 100 is
                            // raised to 99.99, so a producer mismatch never scores lower than
                            // that.
                            if (variant.SimPercent != 100)
                                variant.SimPercent = 99.99M;
                        }
                    }
                    // Keeps the candidate list free of repeats when RefreshVariants runs again on
                    // the same link.
                    if (!link.Concursion.Contains(variant)) link.Concursion.Add(variant);
                }
            }
            return;
        }

        /// <returns>Товары, для которых не смогли сохранить код поставщика. 
        /// Как правило, их нет вовсе, а если все-таки есть, то при ошибочных данных на вход.</returns>
        public static List<ConcurGoods> SaveLinks(List<DigitalInvoiceItemGoodsLink> links2Save
            , long idSupplier, DateTime invoiceDate, IDigitalInvoiceImportSecurity security)
        {
            // Both the optional security object and the user's permission must allow editing
            // supplier codes; otherwise nothing is saved and an empty list is returned.
            if (security != null && !security.CanModifySupplierCode)
                return new List<ConcurGoods>();
            if (!CanModifySupplierCode) return new List<ConcurGoods>();
            XmlDocument doc = new XmlDocument();
            XmlNode root = Utils.AddNode(doc, "XML");
            Utils.AddNode(root, "ID_SUPPLIER", idSupplier);
            Utils.AddNode(root, "INVOICE_DATE", invoiceDate);
            foreach (DigitalInvoiceItemGoodsLink link in links2Save)
            {
                // Links without goods are left out of the XML but are still passed to the log
                // below.
                if (ConcurGoods.IsNullOrEmpty(link.ConcuredGoods)) continue;
                XmlNode goodsCodeNode = Utils.AddNode(root, "GOODS_CODE");
                Utils.AddNode(goodsCodeNode, "CODE", link.InvoiceItemGoodsCode);
                Utils.AddNode(goodsCodeNode, "ID_GOODS", link.ConcuredGoods.ID_GOODS);
            }
            // The save procedure runs through GetList, so any rows it returns become the returned
            // list.
            var result = GetList("USP_INVOICE_IMPORT_GOODS_CODE_SAVE", 
                delegate(SqlCommand comm)
                {
                    comm.Parameters.Add(new SqlParameter("@XMLPARAM", SqlDbType.NText)).Value = doc.InnerXml;
                    return;
                }
            );
            // The log records every link in links2Save with the Create status, after the save has
            // run.
            SaveLinksLog(links2Save, idSupplier, GoodsCodeLinkStatus.Create);
            return result;
        }
        /// <summary>
        /// Wraps each link in a LinkLogDescription and writes the log. Exceptions are only logged,
        /// so a logging failure never reaches the caller.
        /// </summary>
        public static void SaveLinksLog(List<DigitalInvoiceItemGoodsLink> links2Save
            , long idSupplier, GoodsCodeLinkStatus status)
        {
            try
            {
                var logs = new List<LinkLogDescription>();
                foreach (var link in links2Save)
                {
                    logs.Add(new LinkLogDescription(link));
                }
                SaveLinksLog(logs, idSupplier, status);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }
        /// <summary>
        /// Builds one LINK node per entry and inserts them all through a single procedure call. Any
        /// error is caught and logged, not thrown.
        /// </summary>
        private static void SaveLinksLog(List<LinkLogDescription> links2Save
            , long idSupplier, GoodsCodeLinkStatus status)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                XmlNode root = Utils.AddNode(doc, "XML");

                foreach (LinkLogDescription link in links2Save)
                {
                    XmlNode linkNode = Utils.AddNode(root, "LINK");
                    Utils.AddNode(linkNode, "ID_CONTRACTOR", idSupplier);

                    // The link's own goods and names take priority; the values stored in the
                    // description are used only when the link has no goods, or an empty code or
                    // name.
                    Utils.AddNode(linkNode, "ID_GOODS", link.DigitalInvoiceItemGoodsLink.ConcuredGoods != null 
                        ? link.DigitalInvoiceItemGoodsLink.ConcuredGoods.ID_GOODS : link.IdGoods);

                    string goodsCode = !String.IsNullOrEmpty(link.DigitalInvoiceItemGoodsLink.ConcuredGoodsCode)
                        ? link.DigitalInvoiceItemGoodsLink.ConcuredGoodsCode : link.GoodsCode;
                    Utils.AddNode(linkNode, "GOODS_CODE", goodsCode);
                    string goodsName = !String.IsNullOrEmpty(link.DigitalInvoiceItemGoodsLink.ConcuredGoodsName)
                        ? link.DigitalInvoiceItemGoodsLink.ConcuredGoodsName : link.GoodsName;
                    Utils.AddNode(linkNode, "GOODS_NAME", goodsName);

                    Utils.AddNode(linkNode, "INVOICE_NAME", link.DigitalInvoiceItemGoodsLink.InvoiceItemGoodsName);
                    Utils.AddNode(linkNode, "INVOICE_CODE", link.DigitalInvoiceItemGoodsLink.InvoiceItemGoodsCode);

                    // Every row is stamped with the current user from the security context and
                    // with the status description.
                    Utils.AddNode(linkNode, "USER_ID", 
                        ralraRex.MetaData.Client.SecurityContextEx.ID_USER);
                    Utils.AddNode(linkNode, "STATUS", GoodsCodeLinkStatusUtils.GetDescription(status));

                    Utils.AddNode(linkNode, "INVOICE_COUNTRY", link.DigitalInvoiceItemGoodsLink.InvoiceItemGoodsCountry);
                    Utils.AddNode(linkNode, "INVOICE_PRODUCER", link.DigitalInvoiceItemGoodsLink.InvoiceItemGoodsProducer);
                    Utils.AddNode(linkNode, "INVOICE_BARCODE", link.DigitalInvoiceItemGoodsLink.InvoiceItem.Barcode);
                }
                using (SqlConnection conn = new SqlConnection(bl.ConnectionString))
                {
                    using (SqlCommandEx comm = new SqlCommandEx("INSERT_GOODS_CODE_LOG", conn))
                    {
                        comm.Parameters.Add(new SqlParameter("@XMLPARAM", SqlDbType.Xml)).Value = doc.InnerXml;
                        comm.CommandType = CommandType.StoredProcedure;
                        conn.Open();
                        comm.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }
        /// <summary>
        /// Removes one supplier-code-to-goods pairing, subject to the same two permission checks as
        /// SaveLinks, then logs the removal with the Delete status.
        /// </summary>
        public static void DeleteGoodsCode(DigitalInvoiceItemGoodsLink link, long idSupplier, IDigitalInvoiceImportSecurity security)
        {
            if (security != null && !security.CanModifySupplierCode)
                return;
            if (!CanModifySupplierCode) return;
            XmlDocument doc = new XmlDocument();
            XmlNode root = Utils.AddNode(doc, "XML");
            Utils.AddNode(root, "ID_SUPPLIER", idSupplier);
            XmlNode goodsCodeNode = Utils.AddNode(root, "GOODS_CODE");
            Utils.AddNode(goodsCodeNode, "CODE", link.InvoiceItemGoodsCode);
            // Reads ID_GOODS from link.ConcuredGoods directly, so the link must already have
            // goods.
            Utils.AddNode(goodsCodeNode, "ID_GOODS", link.ConcuredGoods.ID_GOODS);
            using (SqlConnection conn = new SqlConnection(bl.ConnectionString))
            {
                SqlCommandEx comm = new SqlCommandEx("USP_INVOICE_IMPORT_GOODS_CODE_DEL", conn);
                comm.Parameters.Add(new SqlParameter("@XMLPARAM", SqlDbType.NText)).Value = doc.InnerXml;
                comm.CommandType = CommandType.StoredProcedure;
                conn.Open();
                comm.ExecuteNonQuery();
            }
            // The log entry is written only after the delete procedure has returned without
            // throwing.
            List<LinkLogDescription> logs = new List<LinkLogDescription>() { new LinkLogDescription(link)};
            SaveLinksLog(logs, idSupplier, GoodsCodeLinkStatus.Delete);
        }

        /// <summary>
        /// Assigns to each unmatched link its first non-ES candidate scoring exactly 100, in
        /// Concursion order, and returns only the links it changed.
        /// </summary>
        public static List<DigitalInvoiceItemGoodsLink> ConcurGoodsByExactEquality(List<DigitalInvoiceItemGoodsLink> links, IDigitalInvoiceImportSecurity security)
        {
            List<DigitalInvoiceItemGoodsLink> result = new List<DigitalInvoiceItemGoodsLink>();
            if (security != null && !security.CanConcurByName)
                return result;
            foreach (DigitalInvoiceItemGoodsLink link in links)
            {
                // Links that already have goods are left unchanged and are not returned.
                if (!ConcurGoods.IsNullOrEmpty(link.ConcuredGoods)) continue;
                foreach (ConcurGoods g in link.Concursion)
                {
                    // ES candidates are never picked, even at 100.
                    if (g.IsEs) continue;
                    if (g.SimPercent == 100)
                    {
                        link.ConcuredBy = ConcuredType.ByName;
                        link.ConcuredGoods = g;
                        result.Add(link);
                        break;
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Sorts each unmatched link's candidates by SimPercent, highest first, and takes the best
        /// non-ES candidate if it reaches the threshold.
        /// </summary>
        public static List<DigitalInvoiceItemGoodsLink> ConcurGoodsBySimPercent(List<DigitalInvoiceItemGoodsLink> links, decimal percent
            , IDigitalInvoiceImportSecurity security)
        {
            List<DigitalInvoiceItemGoodsLink> result = new List<DigitalInvoiceItemGoodsLink>();
            if (security != null && !security.CanConcurByPercent)
                return result;
            foreach (DigitalInvoiceItemGoodsLink link in links)
            {
                if (!ConcurGoods.IsNullOrEmpty(link.ConcuredGoods)) continue;
                link.Concursion.Sort(new Comparison<ConcurGoods>(
                    delegate(ConcurGoods x, ConcurGoods y) { return y.SimPercent.CompareTo(x.SimPercent); })
                    );
                foreach (ConcurGoods g in link.Concursion)
                {
                    if (g.IsEs) continue;
                    // The list is sorted, so once a non-ES candidate falls below the threshold
                    // none after it can reach it. Example: with percent 80 and scores 95 (ES), 85,
                    // 70, the 85 row is chosen.
                    if (g.SimPercent < percent)
                        break;
                    link.ConcuredBy = ConcuredType.ByPercent;
                    link.ConcuredGoods = g;
                    result.Add(link);
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Matches the remaining links by exact name and creates new goods for any link that still
        /// has no match. It returns every link it matched or created goods for.
        /// </summary>
        public static List<DigitalInvoiceItemGoodsLink> AutoCreateGoods(
            List<DigitalInvoiceItemGoodsLink> links, ralraRex.Dictionary.BusinessObjects.CONTRACTOR supplier
            , DateTime invoiceDate, IDigitalInvoiceImportSecurity security, AssignVatDelegate assignVatDelegate)
        {
            // With no creation permission for the user, or for the security object, the method
            // returns before any caches are cleared.
            if (!AutoCreateGoodsEnabled) return new List<DigitalInvoiceItemGoodsLink>();

            List<DigitalInvoiceItemGoodsLink> result = new List<DigitalInvoiceItemGoodsLink>();
            if (security != null && !security.CanCreateGoods)
                return result;

            // Clears the caches so the lookups below see goods created earlier, including ones
            // created in this same run.
            Reset();
            List<DigitalInvoiceItemGoodsLink> concured = new List<DigitalInvoiceItemGoodsLink>();

            foreach (DigitalInvoiceItemGoodsLink link in links)
            { 
                if (ConcurGoods.IsNullOrEmpty(link.ConcuredGoods)) continue;
                concured.Add(link);
            }

            // The first pass uses the candidates the links already hold; links matched by it are
            // added to both the result and the matched list.
            List<DigitalInvoiceItemGoodsLink> links4Concur = 
                ConcurGoodsByExactEquality(links, security);
            result.AddRange(links4Concur);
            concured.AddRange(links4Concur);
            //повторно строим список для конкуренции
            List<DigitalInvoiceItemGoodsLink> links4TryAgain =
                links.FindAll(
                delegate(DigitalInvoiceItemGoodsLink a) { return !concured.Contains(a); }
                );
            // VAT rates are requested only for suppliers that do not use VAT and only for links
            // not matched yet. A null reply cancels the whole run.
            Dictionary<DigitalInvoiceItemGoodsLink, decimal?> vats = new Dictionary<DigitalInvoiceItemGoodsLink, decimal?>();
            if (!supplier.USE_VAT)
            {
                if (assignVatDelegate != null)
                {
                    vats = assignVatDelegate(links4TryAgain);
                    if (vats == null) return new List<DigitalInvoiceItemGoodsLink>();
                }
            }

            // Every link is processed again, including matched ones, which
            // ConcurGoodsByExactEquality skips and the Contains check below passes over.
            foreach (DigitalInvoiceItemGoodsLink link in links)
            {
                // Keys for a GoodsConcursion security object are updated from the invoice name
                // before the candidates are refreshed, so the new keys affect the similarity
                // scores.
                if (security is GoodsConcursion)
                    ((GoodsConcursion)security).UpdateKeys(link.InvoiceItemGoodsName);
                // A fresh candidate list is fetched per link, since goods created for earlier
                // links in this loop may now be matches.
                CustomGoodsConcur.RefreshVariants(new List<DigitalInvoiceItemGoodsLink>() { link }, supplier.ID_CONTRACTOR, invoiceDate, security);
                //конкурируем повторно "свежий" link
                List<DigitalInvoiceItemGoodsLink> lnk =
                    ConcurGoodsByExactEquality(new List<DigitalInvoiceItemGoodsLink>() { link }, security);
                concured.AddRange(lnk);
                result.AddRange(lnk);
                // Only a link still unmatched after the second pass leads to new goods being
                // created.
                if (concured.Contains(link)) continue;
                //Предыдущая конкуренция успешной не была - создаем новый товар
                long idGoods = CreateGoods(link, vats, supplier);
                //Обновим ключи для возведения новой пары к 100%
                if (security is GoodsConcursion)
                    ((GoodsConcursion)security).UpdateGoodsKeywordsLinks(idGoods);
                //Подтягиваем появившийся в MTR_GOODS товар
                ConcurGoods generatedConcurGoods = GetConcurGoodsFromGoods(idGoods, supplier.ID_CONTRACTOR, invoiceDate);
                // The newly created goods are read back and marked 100, so the link counts as a
                // name match to them.
                generatedConcurGoods.SimPercent = 100;
                if (security is GoodsConcursion)
                    ((GoodsConcursion)security).UpdateKeys(generatedConcurGoods.ID_GOODS);
                // The created goods become the link's match and are added to its candidates unless
                // already present.
                link.ConcuredGoods = generatedConcurGoods;
                link.ConcuredBy = ConcuredType.ByName;
                if (!link.Concursion.Contains(generatedConcurGoods))
                {
                    link.Concursion.Add(generatedConcurGoods);
                }
                result.Add(link);
            }
            return result;
        }

        /// <summary>
        /// Builds the new goods record from the link's normalized values and looked-up ids, inserts
        /// it, logs it with the AutoCreate status, and returns the new id from the output
        /// parameter.
        /// </summary>
        private static long CreateGoods(DigitalInvoiceItemGoodsLink link 
            , Dictionary<DigitalInvoiceItemGoodsLink, decimal?> vats, ralraRex.Dictionary.BusinessObjects.CONTRACTOR supplier)
        {
            //1. Insert into MTR_GOODS
            NewGoods4Serialize g = new NewGoods4Serialize();
            g.GOODS_NAME = link.NormalizedNameForCreate;
            g.ID_COUNTRY = ConcurCountryByName(link.NormalizedCountry);
            g.COUNTRY_NAME = link.NormalizedCountry;
            g.ID_PRODUCER = ConcurProducerByName(link.NormalizedProducer, g.ID_COUNTRY);
            g.PRODUCER_NAME = link.NormalizedProducer;
            // A rate supplied by the VAT delegate wins; a missing key or a null value falls back
            // to the invoice line's own rate.
            decimal rate = vats.ContainsKey(link) && vats[link].HasValue ? vats[link].Value : link.InvoiceItemVatRate;
            g.ID_TAX_TYPE = ConcurTaxType(rate);
            g.IMPORTANT = link.InvoiceItem.Important;
            g.REGISTER_PRICE = link.InvoiceItem.RegisterPrice;
            g.CODE = link.InvoiceItemGoodsCode;
            g.ID_SUPPLIER = supplier.ID_CONTRACTOR;
            XmlDocument xmlDoc = new XmlDocument();
            XmlNode parentNode = Utils.AddNode(xmlDoc, "XML");
            // The record is written as XML under the XML root and sent as one parameter to the
            // creation procedure.
            g.ToXml(parentNode);
            using (SqlConnection conn = new SqlConnection(bl.ConnectionString))
            {
                using (SqlCommandEx comm = new SqlCommandEx("USP_INVOICE_IMPORT_CREATE_GOODS", conn))
                {
                    comm.Parameters.Add(new SqlParameter("@XMLPARAM", SqlDbType.NText)).Value = xmlDoc.InnerXml;
                    comm.Parameters.Add(new SqlParameter("@ID_MODIFIER", SqlDbType.UniqueIdentifier)).Value = ralraRex.MetaData.Client.SecurityContextEx.USER_GUID;
                    SqlParameter prmIdGoods = new SqlParameter("@ID_GOODS", SqlDbType.BigInt);
                    prmIdGoods.Direction = ParameterDirection.Output;
                    comm.Parameters.Add(prmIdGoods);
                    comm.CommandType = CommandType.StoredProcedure;
                    conn.Open();
                    comm.ExecuteNonQuery();
                    //2. Save log
                    long idGoods = (long)prmIdGoods.Value;
                    // The log reuses the new id, the normalized name and the supplier code.
                    List<LinkLogDescription> logs = new List<LinkLogDescription>() 
                    { new LinkLogDescription(
                        link, idGoods, link.NormalizedNameForCreate, link.InvoiceItemGoodsCode)};
                    SaveLinksLog(logs, supplier.ID_CONTRACTOR, GoodsCodeLinkStatus.AutoCreate);
                    return idGoods;
                }
            }
        }
        /// <summary>
        /// Reads one goods row in the matching format for the given supplier and date; an empty
        /// result gives null, and only the first row is used when several come back.
        /// </summary>
        public static ConcurGoods GetConcurGoodsFromGoods(long idGoods, long idSupplier, DateTime invoiceDate)
        { 
            List<ConcurGoods> list = GetList("USP_INVOICE_IMPORT_GET_GOODS_2_CONCUR", delegate(SqlCommand comm) {
                comm.Parameters.Add(new SqlParameter("@ID_GOODS", SqlDbType.BigInt)).Value = idGoods;
                comm.Parameters.Add(new SqlParameter("@ID_SUPPLIER", SqlDbType.BigInt)).Value = idSupplier;
                comm.Parameters.Add(new SqlParameter("@INVOICE_DATE", SqlDbType.DateTime)).Value = invoiceDate;
            });
            if (list.Count <= 0) return null;
            return list[0];
        }
        /// <summary>
        /// Asks the tax-type procedure for the id of a VAT rate and returns the first cell, which
        /// must be a bigint.
        /// </summary>
        private static long ConcurTaxType(decimal rate)
        {
            DataSet ds = bl.Execute(String.Format(
                "EXEC USP_INVOICE_IMPORT_GET_TAX_TYPE {0}", Utils.SqlNumber(rate)));
            // The procedure is expected to return at least one row; the cast requires a long
            // value.
            return (long)ds.Tables[0].Rows[0][0];
        }
        /// <summary>
        /// Loads all countries and returns the id of the first one whose normalized name equals the
        /// text exactly, or 0 if none does.
        /// </summary>
        private static long ConcurCountryByName(string country)
        {
            DataSet ds = bl.Execute("EXEC USP_INVOICE_IMPORT_GET_COUNTRIES");
            List<InvoiceImportCountry> countries = countryLoader.GetList(ds.Tables[0]);
            foreach (InvoiceImportCountry c in countries)
            {
                if (c.NormalizedName.Equals(country)) return c.ID_COUNTRY;
            }
            return 0;
        }
        /// <summary>
        /// Returns the first producer with the same normalized name and country id, or 0. A country
        /// id of 0 matches only producers stored with country 0.
        /// </summary>
        private static long ConcurProducerByName(string producer, long idCountry)
        {
            DataSet ds = bl.Execute("EXEC USP_INVOICE_IMPORT_GET_PRODUCERS");
            List<InvoiceImportProducer> producers = producerLoader.GetList(ds.Tables[0]);
            foreach (InvoiceImportProducer p in producers)
            {
                if (p.NormalizedName.Equals(producer) && p.ID_COUNTRY == idCountry) return p.ID_PRODUCER;
            }
            return 0;
        }
        /// <summary>
        /// Lets GetList's callers add their own parameters to the command before it runs.
        /// </summary>
        internal delegate void AddParametersDelegate(SqlCommand comm);
        #endregion
    }
}
