/*
 * Moves checksum-exchange sessions between databases as files. Export writes each CRC_EXCHANGE
 * row's session parameters to an XML file named by the row's id. For rows that answer a request,
 * it also recalculates document checksums and collects them into one CRC_DOC.xml. Import reverses
 * this: it loads each id-named file's parameters back through _bl, reloads the stored session and
 * recalculates its checksums when it carries a request id, and imports a CRC_DOC file as checksum
 * records. All database work goes through the single DOC_CHECKSUM_BL instance created in the
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Xml;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ReplicationShared.Exchangers.DbRevision;

namespace ReplicationShared.Exchangers
{
    public class CrcExchanger : IReplicationFileExchange
    {
        /// <summary>
        /// Shared by every export and import call on this instance. It saves and loads session
        /// parameters, recalculates checksums, and reads and writes CRC_DOC content.
        /// </summary>
        private readonly DOC_CHECKSUM_BL _bl;

        public CrcExchanger()
        {
            _bl = new DOC_CHECKSUM_BL();
        }

        /// <summary>
        /// The subfolder is created only under an existing work directory, so a missing workDir
        /// gives false, which Export turns into null. An already existing subfolder counts as
        /// success.
        /// </summary>
        private bool CreateWorkFolder(string work, string sub, out string dir)
        {
            dir = Path.Combine(work, sub);
            if (Directory.Exists(work))
            {
                Directory.CreateDirectory(dir);
            }

            return Directory.Exists(dir);
        }

        // * Выгрузка *
        public string[] Export(string workDir, string tableName, DataTable tabData)
        {
            var result = new List<string>();

            // Any other table name returns an empty array without touching the disk.
            if (tableName == "CRC_EXCHANGE")
            {
                string dir;
                if (!CreateWorkFolder(workDir, tableName, out dir))
                {
                    return null;
                }

                //Выемка проверочных сумм для подписи файла экспорта
                var exportedDocuments = new List<DOC_CHECKSUM_DOC>();

                // Each row adds at most one parameter file, "{id}.xml", inside the CRC_EXCHANGE
                // subfolder. Only the bare file name goes into the result.
                foreach (DataRow dr in tabData.Rows)
                {
                    var id = Utils.GetGuid(dr, "ID_CRC_EXCHANGE");
                    var file = String.Format("{0}.xml", id);
                    var xmlFileName = Path.Combine(dir, file);

                    string xml;
                    // The name is listed only when _bl found parameters and the file exists
                    // afterwards. The returned XML text is reused below as the request's document
                    // list when it is non-empty.
                    if (ExportXmlParams(id, xmlFileName, out xml)) result.Add(file);
                    //----------------------------------------
                    if (Utils.GetGuid(dr, "ID_CRC_EXCHANGE_REQUEST") != Guid.Empty && !String.IsNullOrEmpty(xml))
                    {
                        //Парсинг параметров выгружаемой сессии.
                        var doc = new XmlDocument();
                        doc.LoadXml(xml); //получили xml из функции ExportXmlParams
                        // The row's sending contractor selects whose checksums are recalculated
                        // and exported for this request.
                        var idContractor = Utils.GetGuid(dr, "ID_CONTRACTOR_FROM");
                        exportedDocuments.AddRange(ExportCrcDoc(doc, idContractor));
                        //----------------------------------------
                    }
                }

                // Checksums from all answered requests go into one CRC_DOC.xml, written only when
                // at least one document was gathered. Import recognises the file by that base
                // name.
                if (exportedDocuments.Count > 0)
                {
                    var forExport = Path.Combine(dir, "CRC_DOC.xml");
                    _bl.SaveExport(exportedDocuments, forExport);
                    result.Add(Path.GetFileName(forExport));
                }
            }

            return result.ToArray();
        }

        // * Загрузка *
        public void Import(Guid aIdSession, string workDir, string tableName, string[] files, bool canUpdate)
        {
            var idContractor = Guid.Empty;

            // Each file is resolved under workDir\tableName, the same layout Export writes.
            foreach (var fileName in files)
            {
                var locFileName = Path.Combine(Path.Combine(workDir, tableName), fileName);
                var id = Guid.Empty;
                // A name that is not a Guid, such as CRC_DOC, throws inside the try. The empty
                // catch leaves id as Guid.Empty, so only the session branch is skipped.
                try
                {
                    id = new Guid(Path.GetFileNameWithoutExtension(locFileName));
                }
                catch
                {
                }
                if (id != Guid.Empty)
                {
                    string xml;
                    using (var sr = new StreamReader(locFileName))
                    {
                        xml = sr.ReadToEnd();
                    }

                    // The parameters are stored first. The CRC_EXCHANGE record is then loaded by
                    // the same id, and its XmlParams drive the recalculation.
                    ImportXmlParams(xml, id);

                    //Пересчет проверочных сумм для запроса.
                    var ce = new CRC_EXCHANGE_BL().Load(id);
                    RecalcShecksumIfNeeded(ce);


                    if (ce.ID_CRC_EXCHANGE_REQUEST != Guid.Empty && idContractor == Guid.Empty) 
                        idContractor = ce.ID_CONTRACTOR_FROM;
                }

                // This check is separate from the Guid branch: a file whose base name is CRC_DOC,
                // with any extension, is imported as checksum records.
                if (Path.GetFileNameWithoutExtension(fileName) == "CRC_DOC")
                {
                    ImportCrcDoc(locFileName);
                }
            }
        }

        //Пересчет проверочных сумм для объектов из параметров CRC_EXCHANGE - функция Recalc
        private void RecalcShecksumIfNeeded(CRC_EXCHANGE ce)
        {
            // Sessions without a request id are left without recalculation.
            if (ce.ID_CRC_EXCHANGE_REQUEST != Guid.Empty)
            {
                //Получаем список параметров выгрузки XmlParams.

                var cses = new CrcExchangeSession(ce.XmlParams);
                // * Формирование списка документов *
                var accessList = new List<DOC_CHECKSUM_DOC_TYPE>();

                // With no parameter collection, Recalc is not called at all, not even with an
                // empty list.
                if (cses.ParamCollection == null)
                {
                    return;
                }
                foreach (ICrcExchangeParamItem p in cses.ParamCollection)
                {
                    var locPAram = new DOC_CHECKSUM_DOC_TYPE();
                    // Each item is cast to the parameter class matching the session type.
                    // CHECKSUM_LIST items carry only a document type, so DOC_ID keeps its default.
                    switch (ce.SessionType)
                    {
                        case CrcExchangeSessionType.DOC_LIST:
                            var param1 = (DocListRequestParam)p;
                            locPAram.DOC_ID = param1.DOC_ID;
                            locPAram.DOC_TYPE = param1.DOC_TYPE;
                            break;
                        case CrcExchangeSessionType.CHECKSUM_LIST:
                            var param2 = (ChecksumListRequestParam)p;
                            locPAram.DOC_TYPE = param2.DOC_TYPE;
                            break;
                        case CrcExchangeSessionType.EXPORT_DOC_LIST:
                            var param3 = (ExportDocListRequestParam)p;
                            locPAram.DOC_ID = param3.DOC_ID;
                            locPAram.DOC_TYPE = param3.DOC_TYPE;
                            break;
                        case CrcExchangeSessionType.UNK:
                            // Inside the foreach, continue moves to the next item, so UNK items
                            // never reach accessList.
                            continue;
                    }

                    accessList.Add(locPAram);
                }

                // The session's contractor is mapped through ContractorLocal, and the date range
                // comes from the parsed session parameters.
                _bl.Recalc(accessList, _bl.ContractorLocal(ce.ID_CONTRACTOR_FROM), cses.DocDateFrom, cses.DocDateTo);
            }
        }

        // - - - - - - - - - -
        // - Парметры сессий -
        // - - - - - - - - - -
        private bool ExportXmlParams(Guid g, string filePath, out string xmlParams)
        {
            // When _bl reports no parameters for the id, no file is written and Export leaves the
            // name out of its result.
            if (!_bl.ExportXmlParams(g, out xmlParams))
            {
                return false;
            }
            // StreamWriter replaces any existing file at filePath.
            using (var writer = new StreamWriter(filePath))
            {
                writer.Write(xmlParams);
            }
            // Success is judged by the file being present after writing.
            return File.Exists(filePath);
        }

        private void ImportXmlParams(string contents, Guid idGlobal)
        {
            _bl.ImportXmlParams(contents, idGlobal);
        }

        // - - - - - - - - - - 
        // - Проверочные суммы -
        // - - - - - - - - - - 
        private IEnumerable<DOC_CHECKSUM_DOC> ExportCrcDoc(XmlDocument doc, Guid idContractor)
        {
            // DATE_FROM and DATE_TO are read from the root XML element of the session parameters.
            var xmlNode = doc.SelectSingleNode("/XML");
            var dateFrom = Utils.GetDate(xmlNode, "DATE_FROM");
            var dateTo = Utils.GetDate(xmlNode, "DATE_TO");
            // A missing DATE_TO reads as DateTime.MinValue and is widened to DateTime.MaxValue, so
            // the range has no upper bound.
            if (dateTo == DateTime.MinValue) dateTo = DateTime.MaxValue;
            var paramItems = doc.SelectNodes("/XML/PARAMS/PARAM_ITEM");
            var docs = new List<DOC_CHECKSUM_DOC_TYPE>();
            var docTypes = _bl.LoadDocTypes();
            if (paramItems != null)
            {
                //Парсинг параметров объекта в запросе в DOC_CHECKSUM_DOC_TYPE.
                foreach (XmlNode paramItem in paramItems)
                {
                    var dsdt = new DOC_CHECKSUM_DOC_TYPE();
                    dsdt.DOC_TYPE = Utils.GetString(paramItem, "DOC_TYPE");
                    dsdt.DOC_ID = Utils.GetGuid(paramItem, "DOC_ID");

                    // Only items whose DOC_TYPE appears in LoadDocTypes are kept, and each takes
                    // its DOC_TYPE_NAME from that list; unknown types are dropped silently. For
                    // example, three PARAM_ITEM nodes, one with an unlisted type, leave two
                    // entries in docs.
                    var rdsdt = docTypes.Find(a1 => a1.DOC_TYPE == dsdt.DOC_TYPE);
                    if (rdsdt != null)
                    {
                        //Если предкласс объекта будет найдет, вернется параметр DOC_TYPE_NAME.
                        dsdt.DOC_TYPE_NAME = rdsdt.DOC_TYPE_NAME;
                        docs.Add(dsdt);
                    }
                }
            }
            // Recalculation runs before Export, so Export reads values just computed for this
            // contractor and range. An empty docs list is still passed to both calls.
            _bl.Recalc(docs, _bl.ContractorLocal(idContractor), dateFrom, dateTo);
            return _bl.Export(docs, idContractor);
        }

        /// <summary>
        /// Loads the whole CRC_DOC file as XML and passes the records that GetImported parses from
        /// it to Import.
        /// </summary>
        private void ImportCrcDoc(string fileName)
        {
            var doc = new XmlDocument();
            doc.Load(fileName);
            _bl.Import(_bl.GetImported(doc));
        }
    }
}
