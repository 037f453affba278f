/*
 * Imports GARTEREX electronic invoices that arrive as zip archives holding two DBF tables, a
 * header table and an items table. Read first asks the database whether a file with the same name
 * and last write time was parsed before. If not, GetNaklData unpacks the archive into a sibling
 * folder, loads both tables through DBFReader and checks their columns, and SaveToDB turns the
 * rows into XML for a stored procedure; otherwise GetFromDB reloads the stored tables. Every
 * header row then registers its supplier pair, and only rows whose FIRMA equals the contractor's
 * import code become invoices with their matching items. All database calls go through the single
 * shared DataService_BL instance.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Xml;
using ralraRex.Common;
using ralraRex.Common.DigitalInvoice;
using ralraRex.Common.DigitalInvoice.Interfaces;
using ralraRex.DigitalInvoice;
using ralraRex.Dictionary.Server;
using ralraRex.Invoice.BusinessObjects;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.Interfaces;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using DevExpress.Compression;

#endregion

namespace BrameRio
{
    /// <summary>
    /// Registers the reader under the key "GARTEREX" together with the description text shown for
    /// it.
    /// </summary>
    [DigitalInvoiceReaderName("GARTEREX", "Электронные накладные формата: DBF GARTEREX")]
    public class GARTEREXReader : DigitalInvoiceReaderBase, IDigitalInvoiceReader
    {
        #region Properties

        /// <summary>
        /// Matches any file name, so rejecting files that are not GARTEREX archives rests on the
        /// existence and signature checks in GetNaklData, not on the mask.
        /// </summary>
        private string fileMask = "*.*";

        public override string FileMask
        {
            get { return fileMask; }
        }

        #endregion Properties

        /// <summary>
        /// Shared by CachedFileID, SaveToDB, GetFromDB, AddGARTEREXSupplier and GetSupplierCode;
        /// every query in the class runs through it.
        /// </summary>
        private DataService_BL bl = new DataService_BL();
        /// <summary>
        /// Used for every date written into the XML: year first, 24-hour clock, seconds kept, so
        /// all saved dates share one layout.
        /// </summary>
        private readonly string dateTimeFormatString = "yyyy-MM-dd HH:mm:ss";

        public GARTEREXReader(ImportArgs pSupplier) : base(pSupplier)
        {
        }

        private void LoadRecipientCodes(long idSupplier)
        {
            if (idSupplier == 0)
                return;
            var cpService = (CONTRACTOR_CODE_BL) BLProvider.Instance.GetBL(typeof (CONTRACTOR_CODE_BL));
            cpService.List(string.Format(" ([ID_CONTRACTOR_PROVIDER] = {0})", idSupplier));
        }
     
        /// <summary>
        /// Produces one invoice per header row that belongs to the supplier in data, each carrying
        /// the item rows with the same DOK and their summed amount.
        /// </summary>
        public override IList<IDigitalInvoice> Read(string filePath, ParentContextData data)
        {
            var rslt = new List<IDigitalInvoice>();
            var fi = new FileInfo(filePath);
            var fileModificationTime = fi.LastWriteTime;
            DataSet Header;
            DataSet Items;

            long CachedFileID = 0;
            // The cache key is the bare file name plus the last write time, so rewriting the file
            // changes the time and forces a fresh parse, while the directory part plays no role.
            CachedFileID = this.CachedFileID(filePath, fileModificationTime);
            if (CachedFileID == 0)
            {
                GetNaklData(filePath, out Header, out Items);
                // Renames the column to the spelling SaveToDB reads, before saving, so the
                // MDLPMARKED node is filled for freshly parsed files.
                foreach (DataColumn col in Items.Tables[0].Columns)
                    if (col.ColumnName == "MDLPMARKET") col.ColumnName = "MDLPMARKED";

                // Saving happens only on the first read of a given file; later reads of the
                // unchanged file take the GetFromDB branch instead.
                SaveToDB(filePath, fileModificationTime, Header, Items);
            }
            else
                GetFromDB(CachedFileID, out Header, out Items);

            // The contractor's invoice_import_code, compared below with each header's FIRMA to
            // decide which documents belong to this supplier.
            var supplierCode = GetSupplierCode(data.IdSupplier);

            foreach (DataRow dr in Header.Tables[0].Rows)
            {
                var KPLA = dr.Field<string>("KPLA");
                var FIRMA = dr.Field<string>("FIRMA");

                // Runs for every header row, including those of other suppliers, so all FIRMA
                // values seen in the file are recorded before the filter applies.
                AddGARTEREXSupplier(KPLA, FIRMA);
                if (FIRMA == supplierCode)
                {
                    var garterex_inv = new BrameRio(dr);
                    decimal sum = 0M;
                    foreach (DataRow dr_Item in Items.Tables[0].Rows)
                    {
                        // Items are linked to a header only by equal DOK text; every header
                        // rescans the whole items table, so the work grows with headers times
                        // items.
                        if ((string) dr_Item["DOK"] != garterex_inv.DocumentNumber) continue;
                        var garterex_item = new BrameRioItem(dr_Item);

                        garterex_inv.Items.Add(garterex_item);
                        // SumByItems is the total of the attached items, e.g. items with
                        // SupplierSumVat 100.50 and 20.00 give 120.50; it is kept separate from
                        // the header totals.
                        sum += garterex_item.SupplierSumVat;
                    }
                    garterex_inv.SumByItems = sum;
                    rslt.Add(garterex_inv);
                }
            }

            return rslt;
        }

        /// <summary>
        /// Builds one document with a root XML element, a HEADER element from the first header row
        /// only and a DOC_ITEMS element with one DOC_ITEM per item row, then passes the whole text
        /// to USP_GARTEREX_DOC_SAVE.
        /// </summary>
        private void SaveToDB(string filePath, DateTime ModifyDate, DataSet Header, DataSet Items)
        {
            var h = Header.Tables[0].Rows[0];
            var doc = new XmlDocument();
            var xml = ralraRex.MetaData.Core.Utils.AddNode(doc, "XML");
            var hnode = ralraRex.MetaData.Core.Utils.AddNode(xml, "HEADER");

            // FILE_NAME and FILE_DATE carry the same bare file name and last write time that
            // CachedFileID searches for.
            ralraRex.MetaData.Core.Utils.AddNode(hnode, "FILE_NAME", Path.GetFileName(filePath));
            ralraRex.MetaData.Core.Utils.AddNode(hnode, "FILE_DATE", ModifyDate.ToString(this.dateTimeFormatString));
            ralraRex.MetaData.Core.Utils.AddNode(hnode, "DOK", h["DOK"].ToString());
            var dt = h.Field<DateTime>("DD");
            // A date equal to DateTime.MinValue produces no node at all, so the element is absent
            // instead of holding that value; the same rule applies to every date below.
            if (dt != DateTime.MinValue) ralraRex.MetaData.Core.Utils.AddNode(hnode, "DD", dt.ToString(this.dateTimeFormatString));
            ralraRex.MetaData.Core.Utils.AddNode(hnode, "KPLA", h["KPLA"].ToString());
            ralraRex.MetaData.Core.Utils.AddNode(hnode, "FIRMA", h["FIRMA"].ToString());
            ralraRex.MetaData.Core.Utils.AddNode(hnode, "APTEKA", h["APTEKA"].ToString());
            // Decimal text follows the current culture, so under a comma-separator culture 12,5 is
            // written as 12.5, giving the XML one decimal separator whatever the machine settings.
            ralraRex.MetaData.Core.Utils.AddNode(hnode, "SUM_NDS", h["SUM_NDS"].ToString().Replace(",", "."));
            ralraRex.MetaData.Core.Utils.AddNode(hnode, "SUM_NP", h["SUM_NP"].ToString().Replace(",", "."));
            ralraRex.MetaData.Core.Utils.AddNode(hnode, "SUM_AC", h["SUM_AC"].ToString().Replace(",", "."));
            ralraRex.MetaData.Core.Utils.AddNode(hnode, "SUMMA", h["SUMMA"].ToString().Replace(",", "."));
            ralraRex.MetaData.Core.Utils.AddNode(hnode, "SUMNDSO", h["SUMNDSO"].ToString().Replace(",", "."));
            ralraRex.MetaData.Core.Utils.AddNode(hnode, "SUMO", h["SUMO"].ToString().Replace(",", "."));
            ralraRex.MetaData.Core.Utils.AddNode(hnode, "VID_OTG", h["VID_OTG"].ToString());
            ralraRex.MetaData.Core.Utils.AddNode(hnode, "KOL_OTS", h["KOL_OTS"].ToString());
            ralraRex.MetaData.Core.Utils.AddNode(hnode, "N_DOG", h["N_DOG"].ToString());
            dt = h.Field<DateTime>("D_DOG");
            if (dt != DateTime.MinValue) ralraRex.MetaData.Core.Utils.AddNode(hnode, "D_DOG", dt.ToString(this.dateTimeFormatString));
            ralraRex.MetaData.Core.Utils.AddNode(hnode, "IST_FIN", h["IST_FIN"].ToString());
            ralraRex.MetaData.Core.Utils.AddNode(hnode, "PRIM", h["PRIM"].ToString());
            ralraRex.MetaData.Core.Utils.AddNode(hnode, "KD", h["KD"].ToString());
            dt = h.Field<DateTime>("DZ");
            if (dt != DateTime.MinValue) ralraRex.MetaData.Core.Utils.AddNode(hnode, "DZ", dt.ToString(this.dateTimeFormatString));
            dt = h.Field<DateTime>("DP");
            if (dt != DateTime.MinValue) ralraRex.MetaData.Core.Utils.AddNode(hnode, "DP", dt.ToString(this.dateTimeFormatString));
            ralraRex.MetaData.Core.Utils.AddNode(hnode, "KND", h["KND"].ToString());
            ralraRex.MetaData.Core.Utils.AddNode(hnode, "NZU", h["NZU"].ToString());
            ralraRex.MetaData.Core.Utils.AddNode(hnode, "POLUCH", h["POLUCH"].ToString());
            ralraRex.MetaData.Core.Utils.AddNode(hnode, "NINVOICE", h["NINVOICE"].ToString());
            dt = h.Field<DateTime>("DINVOICE");
            if (dt != DateTime.MinValue) ralraRex.MetaData.Core.Utils.AddNode(hnode, "DINVOICE", dt.ToString(this.dateTimeFormatString));

            var inodes = ralraRex.MetaData.Core.Utils.AddNode(xml, "DOC_ITEMS");
            foreach (DataRow dr in Items.Tables[0].Rows)
            {
                var inode = ralraRex.MetaData.Core.Utils.AddNode(inodes, "DOC_ITEM");
                ralraRex.MetaData.Core.Utils.AddNode(inode, "DOK", dr["DOK"].ToString());
                dt = dr.Field<DateTime>("DD");
                if (dt != DateTime.MinValue) ralraRex.MetaData.Core.Utils.AddNode(inode, "DD", dt.ToString(this.dateTimeFormatString));
                ralraRex.MetaData.Core.Utils.AddNode(inode, "FIRMA", dr["FIRMA"].ToString());
                ralraRex.MetaData.Core.Utils.AddNode(inode, "APTEKA", dr["APTEKA"].ToString());
                // The only value passed as a typed number rather than text; the cast requires the
                // IDPOS column to hold Int64 values.
                ralraRex.MetaData.Core.Utils.AddNode(inode, "IDPOS", (long) dr["IDPOS"]);
                ralraRex.MetaData.Core.Utils.AddNode(inode, "NP", dr["NP"].ToString());
                ralraRex.MetaData.Core.Utils.AddNode(inode, "EI", dr["EI"].ToString());
                ralraRex.MetaData.Core.Utils.AddNode(inode, "IDPRO", dr["IDPRO"].ToString());
                ralraRex.MetaData.Core.Utils.AddNode(inode, "NAME_PRO", dr["NAME_PRO"].ToString());
                ralraRex.MetaData.Core.Utils.AddNode(inode, "NAME_COU", dr["NAME_COU"].ToString());
                ralraRex.MetaData.Core.Utils.AddNode(inode, "KOL", dr["KOL"].ToString().Replace(",", "."));
                dt = dr.Field<DateTime>("DATA_R");
                if (dt != DateTime.MinValue) ralraRex.MetaData.Core.Utils.AddNode(inode, "DATA_R", dt.ToString(this.dateTimeFormatString));
                ralraRex.MetaData.Core.Utils.AddNode(inode, "CENA_R", dr["CENA_R"].ToString().Replace(",", "."));
                ralraRex.MetaData.Core.Utils.AddNode(inode, "CENA", dr["CENA"].ToString().Replace(",", "."));
                ralraRex.MetaData.Core.Utils.AddNode(inode, "NDS", dr["NDS"].ToString());
                ralraRex.MetaData.Core.Utils.AddNode(inode, "SUM_NDS", dr["SUM_NDS"].ToString().Replace(",", "."));
                ralraRex.MetaData.Core.Utils.AddNode(inode, "SUM_NP", dr["SUM_NP"].ToString().Replace(",", "."));
                ralraRex.MetaData.Core.Utils.AddNode(inode, "SUM_AC", dr["SUM_AC"].ToString().Replace(",", "."));
                ralraRex.MetaData.Core.Utils.AddNode(inode, "SUMMA", dr["SUMMA"].ToString().Replace(",", "."));
                ralraRex.MetaData.Core.Utils.AddNode(inode, "CENO", dr["CENO"].ToString().Replace(",", "."));
                ralraRex.MetaData.Core.Utils.AddNode(inode, "SUMNDSO", dr["SUMNDSO"].ToString().Replace(",", "."));
                ralraRex.MetaData.Core.Utils.AddNode(inode, "SUMO", dr["SUMO"].ToString().Replace(",", "."));
                ralraRex.MetaData.Core.Utils.AddNode(inode, "NN", dr["NN"].ToString());
                ralraRex.MetaData.Core.Utils.AddNode(inode, "SERIY", dr["SERIY"].ToString());
                ralraRex.MetaData.Core.Utils.AddNode(inode, "NOM_SERT", dr["NOM_SERT"].ToString());
                dt = dr.Field<DateTime>("DAT_SERT");
                if (dt != DateTime.MinValue) ralraRex.MetaData.Core.Utils.AddNode(inode, "DAT_SERT", dt.ToString(this.dateTimeFormatString));
                dt = dr.Field<DateTime>("GOD_SERT");
                if (dt != DateTime.MinValue) ralraRex.MetaData.Core.Utils.AddNode(inode, "GOD_SERT", dt.ToString(this.dateTimeFormatString));
                ralraRex.MetaData.Core.Utils.AddNode(inode, "ORG_SERT", dr["ORG_SERT"].ToString());
                // GTIN, MDLPMARKED and OWN_SERT are each guarded, so a table without one of these
                // columns just leaves that node out instead of aborting the save; the other
                // columns have no such guard.
                try { ralraRex.MetaData.Core.Utils.AddNode(inode, "GTIN", dr["GTIN"].ToString()); }
                catch (Exception) { }
                try { ralraRex.MetaData.Core.Utils.AddNode(inode, "MDLPMARKED", dr["MDLPMARKED"].ToString()); }
                catch (Exception) { }
                try { ralraRex.MetaData.Core.Utils.AddNode(inode, "OWN_SERT", dr["OWN_SERT"].ToString()); }
                catch (Exception) { }
                dt = dr.Field<DateTime>("DG");
                if (dt != DateTime.MinValue) ralraRex.MetaData.Core.Utils.AddNode(inode, "DG", dt.ToString(this.dateTimeFormatString));
                dt = dr.Field<DateTime>("DZ");
                if (dt != DateTime.MinValue) ralraRex.MetaData.Core.Utils.AddNode(inode, "DZ", dt.ToString(this.dateTimeFormatString));
                ralraRex.MetaData.Core.Utils.AddNode(inode, "DECL", dr["DECL"].ToString());
                ralraRex.MetaData.Core.Utils.AddNode(inode, "BARCOD", dr["BARCOD"].ToString());
                ralraRex.MetaData.Core.Utils.AddNode(inode, "VH", dr["VH"].ToString());
                ralraRex.MetaData.Core.Utils.AddNode(inode, "KO", dr["KO"].ToString());
                ralraRex.MetaData.Core.Utils.AddNode(inode, "KD", dr["KD"].ToString());
                ralraRex.MetaData.Core.Utils.AddNode(inode, "CODE", dr["CODE"].ToString());
                ralraRex.MetaData.Core.Utils.AddNode(inode, "CENA_Z", dr["CENA_Z"].ToString().Replace(",", "."));
                ralraRex.MetaData.Core.Utils.AddNode(inode, "CENA_L", dr["CENA_L"].ToString().Replace(",", "."));
                ralraRex.MetaData.Core.Utils.AddNode(inode, "N_SERT_M", dr["N_SERT_M"].ToString());
                dt = dr.Field<DateTime>("D_SERT_M");
                if (dt != DateTime.MinValue) ralraRex.MetaData.Core.Utils.AddNode(inode, "D_SERT_M", dt.ToString(this.dateTimeFormatString));
                ralraRex.MetaData.Core.Utils.AddNode(inode, "BARCOD1", dr["BARCOD1"].ToString());
                ralraRex.MetaData.Core.Utils.AddNode(inode, "ISLIVE", dr["ISLIVE"].ToString());
                ralraRex.MetaData.Core.Utils.AddNode(inode, "CENA_V", dr["CENA_V"].ToString().Replace(",", "."));
                ralraRex.MetaData.Core.Utils.AddNode(inode, "VALUTA", dr["VALUTA"].ToString());
                ralraRex.MetaData.Core.Utils.AddNode(inode, "EXCH_RATE", dr["EXCH_RATE"].ToString().Replace(",", "."));
                dt = dr.Field<DateTime>("DECL_DATE");
                if (dt != DateTime.MinValue) ralraRex.MetaData.Core.Utils.AddNode(inode, "DECL_DATE", dt.ToString(this.dateTimeFormatString));
                ralraRex.MetaData.Core.Utils.AddNode(inode, "CENO_Z", dr["CENO_Z"].ToString().Replace(",", "."));
                ralraRex.MetaData.Core.Utils.AddNode(inode, "URL_SERT", dr["URL_SERT"].ToString());
            }

            // The XML is embedded in a quoted T-SQL string literal, so every single quote is
            // doubled, e.g. a value a'b becomes a''b inside the statement.
            string inner = doc.InnerXml.Replace("'", "''");
            // The returned DataSet is disposed at once; only the side effect of the procedure is
            // used here.
            using (this.bl.Execute(string.Format("exec USP_GARTEREX_DOC_SAVE '{0}'", inner))) { }
        }

        /// <summary>
        /// USP_GARTEREX_DOC_LOAD must return the header rows as its first table and the items as
        /// its second, in the same shape Read expects from the DBF files.
        /// </summary>
        private void GetFromDB(long FileID, out DataSet Header, out DataSet Items)
        {
            string sql = string.Format("exec USP_GARTEREX_DOC_LOAD {0}", FileID);
            var ds = this.bl.Execute(sql);
            Header = new DataSet();
            Items = new DataSet();

            // Copies are needed because a DataTable can belong to only one DataSet, and the
            // originals still belong to ds.
            Header.Tables.Add(ds.Tables[0].Copy());
            Items.Tables.Add( ds.Tables[1].Copy());
        }

        private long CachedFileID(string filePath, DateTime ModifyDate)
        {
            // Quotes in the file name are doubled for the string literal, and the time is written
            // to whole seconds, so any fractional part of the last write time is dropped before
            // the comparison.
            string sql = string.Format("select ID_GARTEREX_NDOC from GARTEREX_NDOC where FILE_NAME='{0}' and FILE_DATE = '{1:yyyyMMdd HH:mm:ss}'", Path.GetFileName(filePath).Replace("'", "''"), ModifyDate);
            using (var ds = this.bl.Execute(sql))
            {
                var dt = ds.Tables[0];
                // Zero means "not cached" to Read; otherwise the first matching id is returned,
                // and the cast requires the column to hold Int64 values.
                if (dt.Rows.Count == 0) return 0;
                return (long)dt.Rows[0][0];
            }
        }

        private void GetNaklData(string filePath, out DataSet Header, out DataSet Items)
        {
            Header = new DataSet();
            Items = new DataSet();

            // The zip extension is used only to derive the extraction folder: for ..\in\a.dbf the
            // archive is read from a.dbf itself and unpacked into ..\in\a.
            string fileNakl = Path.ChangeExtension(filePath, "zip");
            string folderUnzip = Path.Combine(Path.GetDirectoryName(fileNakl), Path.GetFileNameWithoutExtension(fileNakl));
            string dbfHeaderFile = Path.Combine(folderUnzip, "NDOK.dbf");
            string dbfItemsFile = Path.Combine(folderUnzip, "NS_DOK.dbf");
            try
            {
                // This throw and the format check below are caught further down, which moves the
                // file into DeletedError1 and leaves Header and Items as empty DataSets.
                if (!File.Exists(filePath))
                    throw new FileNotFoundException("Архив файлов не найден", filePath);
                if (!FileIsZipArchive(filePath))
                    throw new FormatException("Файл не является накладной GARTEREX");

                // Создать подкаталог если его нет
                if (!Directory.Exists(folderUnzip))
                    Directory.CreateDirectory(folderUnzip);

                // Распаковать файлы                
                try
                {
                    using (var archive = ZipArchive.Read(filePath)) // File will be opened here
                    {
                        foreach (var znpItem in archive)
                        {
                            // Each entry must resolve to a path under folderUnzip; an entry such
                            // as ..\x resolves outside it and stops the whole extraction.
                            if (!IsInsideFolder(folderUnzip, znpItem.Name))
                                throw new IOException(String.Format("Недопустимое имя файла в архиве: {0}", znpItem.Name));
                            znpItem.Extract(folderUnzip);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any extraction failure is rewrapped with the archive path; as a plain
                    // Exception it is not caught below, so the file stays in place and the error
                    // leaves the method after cleanup.
                    throw new Exception(String.Format("Ошибка при распаковке архива {0} : {1}", filePath, ex.Message), ex);
                }
                
                // The archive must hold NDOK.dbf and NS_DOK.dbf at its root; a missing one sends
                // the file to DeletedError1 like the checks above.
                if (!File.Exists(dbfHeaderFile))
                    throw new FileNotFoundException("Файл накладной не найден", dbfHeaderFile);
                if (!File.Exists(dbfItemsFile))
                    throw new FileNotFoundException("Файл строк накладной не найден", dbfItemsFile);

                // Both tables are read fully into memory here, before the finally block deletes
                // the files they came from.
                Header = GetDBFData(dbfHeaderFile);
                Items = GetDBFData(dbfItemsFile);
            }
            catch (FileNotFoundException)
            {
                MoveToDeleted(filePath);
            }
            catch (FormatException)
            {
                MoveToDeleted(filePath);
            }
            finally
            {
                // Удалить временные файлы
                try { File.Delete(dbfHeaderFile); } catch (Exception) { }
                // Cleanup runs on every path, and its own errors are swallowed so that they never
                // replace the exception already in flight.
                try { File.Delete(dbfItemsFile); } catch (Exception) { }
                try { Directory.Delete(folderUnzip, true); } catch (Exception) { }
            }
            // Only the listed columns are required, and only in the first table of each set; extra
            // columns are allowed.
            if (!isValidHeaderStruct(Header.Tables[0]) || !isValidItemsStruct(Items.Tables[0]))
                throw new FormatException("Файл не является файлом эл. накладной GARTEREX");
        }

        /// <summary>
        /// Inserts the pair only when no row with this FIRMA exists yet, so a later KPLA for a
        /// known FIRMA is never stored.
        /// </summary>
        private void AddGARTEREXSupplier(string KPLA, string FIRMA)
        {
            string sql = @"
if not exists(select top 1 1 from GARTEREX_SUPPLIER where FIRMA = '{0}')
	insert into GARTEREX_SUPPLIER (KPLA, FIRMA)
	values ('{1}', '{0}')
";
            // Quotes are removed rather than doubled here, so a code a'b is stored and looked up
            // as ab.
            using (this.bl.Execute(string.Format(sql, FIRMA.Replace("'", ""), KPLA.Replace("'",""))))
            {
            }
        }

        /// <summary>
        /// Takes the first column of the first row, so a contractor row with this id has to exist.
        /// </summary>
        private string GetSupplierCode(long IdSupplier) 
        {
            using (var ds = bl.Execute(string.Format("select invoice_import_code from contractor where id_contractor = {0}", IdSupplier)))
            {
                var dt = ds.Tables[0];
                return dt.Rows[0][0].ToString();
            }
        }

        /// <summary>
        /// Moves the file into a DeletedError1 subfolder next to it, creating the folder if needed.
        /// </summary>
        private static void MoveToDeleted(string filePath)
        {
            var deletedDir = Path.Combine(Path.GetDirectoryName(filePath), "DeletedError1");
            if (!Directory.Exists(deletedDir))
                Directory.CreateDirectory(deletedDir);

            string fullNameDeleted = Path.Combine(deletedDir, Path.GetFileName(filePath));
            // File.Move fails when the target exists, so an earlier rejected file with the same
            // name is deleted and replaced.
            if (File.Exists(fullNameDeleted))
                File.Delete(fullNameDeleted);

            File.Move(filePath, fullNameDeleted);
        }

        /// <summary>
        /// Returns true only when the combined, fully resolved entry path lies strictly under the
        /// folder, compared without regard to case.
        /// </summary>
        private static bool IsInsideFolder(string folder, string entryName)
        {
            string baseFull = Path.GetFullPath(folder);
            // The trailing separator stops a sibling such as C:\t\ab passing as inside C:\t\a; it
            // also makes an empty or null entry name, which resolves to the folder itself, return
            // false.
            if (!baseFull.EndsWith(Path.DirectorySeparatorChar.ToString()))
                baseFull += Path.DirectorySeparatorChar;
            string targetFull = Path.GetFullPath(Path.Combine(folder, entryName ?? string.Empty));
            return targetFull.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Reads only the first two bytes; a file shorter than that is rejected, and longer files
        /// are accepted when both bytes equal the two constants.
        /// </summary>
        private bool FileIsZipArchive(string filePath)
        {
            byte[] firstBytes = new byte[2];
            using (var fileStream = File.OpenRead(filePath))
            {
                int bytesRead = fileStream.Read(firstBytes, 0, 2);
                if (bytesRead != 2)
                    return false;
            }
            return firstBytes[0] == 0x50 && firstBytes[1] == 0x4b;
        }

        /// <summary>
        /// Text fields are decoded with code page 866; the whole table is returned as the reader's
        /// DataSource.
        /// </summary>
        private DataSet GetDBFData(string DBFFileName) 
        {
            var rdr = new DBFReader(DBFFileName, Encoding.GetEncoding(866));
            return rdr.DataSource;
        }

        private bool isValidItemsStruct(DataTable items)
        {
            // Any listed column missing from the items table rejects the whole file; column order
            // does not matter.
            if (!items.Columns.Contains("DOK") ||
                !items.Columns.Contains("DD") ||
                !items.Columns.Contains("FIRMA") ||
                !items.Columns.Contains("IDPOS") ||
                !items.Columns.Contains("NP") ||
                !items.Columns.Contains("EI") ||
                !items.Columns.Contains("IDPRO") ||
                !items.Columns.Contains("NAME_PRO") ||
                !items.Columns.Contains("NAME_COU") ||
                !items.Columns.Contains("KOL") ||
                !items.Columns.Contains("DATA_R") ||
                !items.Columns.Contains("CENA_R") ||
                !items.Columns.Contains("CENA") ||
                !items.Columns.Contains("CENA_Z") ||
                !items.Columns.Contains("NDS") ||
                !items.Columns.Contains("SUM_NDS") ||
                !items.Columns.Contains("SUMMA") ||
                !items.Columns.Contains("CENO") ||
                !items.Columns.Contains("SUMNDSO") ||
                !items.Columns.Contains("SUMO") ||
                !items.Columns.Contains("NN") ||
                !items.Columns.Contains("SERIY") ||
                !items.Columns.Contains("NOM_SERT") ||
                !items.Columns.Contains("DAT_SERT") ||
                !items.Columns.Contains("GOD_SERT") ||
                !items.Columns.Contains("ORG_SERT") ||
                !items.Columns.Contains("DG") ||
                !items.Columns.Contains("DZ") ||
                !items.Columns.Contains("DECL") ||
                !items.Columns.Contains("BARCOD") ||
                !items.Columns.Contains("N_SERT_M") ||
                !items.Columns.Contains("D_SERT_M") ||
                !items.Columns.Contains("GTIN")
                )
                return false;
            return true;
        }

        private bool isValidHeaderStruct(DataTable header)
        {
            // Same rule for the header table: every listed column must be present, others are
            // ignored.
            if (!header.Columns.Contains("DOK") ||
                !header.Columns.Contains("DD") ||
                !header.Columns.Contains("KPLA") ||
                !header.Columns.Contains("FIRMA") ||
                !header.Columns.Contains("APTEKA") ||
                !header.Columns.Contains("SUM_NDS") ||
                !header.Columns.Contains("SUMMA") ||
                !header.Columns.Contains("N_DOG") ||
                !header.Columns.Contains("D_DOG") ||
                !header.Columns.Contains("POLUCH") 
                )
                return false;
            return true;
        }
    }
}
