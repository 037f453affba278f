/*
 * Handles document checksums in the database. It lists document types and recalculates checksums
 * per type, raising progress messages as it goes. It sends checksum rows to import procedures,
 * reads them back from export and load procedures, and writes them to or reads them from an XML
 * file. It also converts contractor codes between the local long form and the global Guid form,
 * and stores exchange parameter XML. Every database call goes through CustomDataService, and
 * result tables become DOC_CHECKSUM_DOC lists via SqlLoader. SaveExport and GetImported share the
 * XML/DOC_CHECKSUM file layout, so a file written by one can be read by the other.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ReplicationShared.Exchangers.DbRevision
{
	public class DOC_CHECKSUM_BL : IMessageNotifier
    {
        /// <summary>
        /// A single loader, created once, is shared by Export and both Load overloads.
        /// </summary>
        private readonly SqlLoader<DOC_CHECKSUM_DOC> docLoader;

        public DOC_CHECKSUM_BL()
        {
            docLoader = new SqlLoader<DOC_CHECKSUM_DOC>();
        }

        public List<DOC_CHECKSUM_DOC_TYPE> LoadDocTypes()
        {
            SqlLoader<DOC_CHECKSUM_DOC_TYPE> loader = new SqlLoader<DOC_CHECKSUM_DOC_TYPE>();
            DataSet ds = CustomDataService.ExecStoredProc("CRC_DOC_DOC_TYPE_NAME").AsDataSet();
            // Returns null unless the procedure gives exactly one table; Export and Load follow
            // the same rule.
            if (ds.Tables.Count == 1)
                return loader.GetList(ds.Tables[0]);

            return null;
        }

        private void CRCDocFill(DOC_CHECKSUM_DOC_TYPE docType, long id_contractor)
        {
            // Uses the widest possible range; the other overload turns these two values into NULL
            // dates.
            CRCDocFill(docType, id_contractor, DateTime.MinValue, DateTime.MaxValue);
        }

        private void CRCDocFill(DOC_CHECKSUM_DOC_TYPE docType, long id_contractor, DateTime dateFrom, DateTime dateTo)
        {
            // Each optional filter is sent as DBNull when it holds its "unset" value: contractor
            // 0, DOC_ID Guid.Empty, dateFrom MinValue, dateTo MaxValue. String.Format turns a null
            // DOC_TYPE into an empty string, not DBNull.
            CustomDataService.ExecText(
                            "EXEC CRC_DOC_FILL @DOC_TYPE, @ID_CONTRACTOR, @DOC_ID, @DATE_FROM, @DATE_TO",
                            CustomDataService.CreateSqlParameter("@DOC_TYPE", SqlDbType.VarChar, String.Format("{0}", docType.DOC_TYPE)),
                            CustomDataService.CreateSqlParameter("@ID_CONTRACTOR", SqlDbType.BigInt, id_contractor == 0 ? DBNull.Value : (object)id_contractor),
                            CustomDataService.CreateSqlParameter("@DOC_ID", SqlDbType.UniqueIdentifier, docType.DOC_ID == Guid.Empty ? DBNull.Value : (object)docType.DOC_ID),
                            CustomDataService.CreateSqlParameter("@DATE_FROM", SqlDbType.DateTime, dateFrom == DateTime.MinValue ? DBNull.Value : (object)dateFrom),
                            CustomDataService.CreateSqlParameter("@DATE_TO", SqlDbType.DateTime, dateTo == DateTime.MaxValue ? DBNull.Value : (object)dateTo)
                            ).AsNonQuery();
        }

        public void Recalc(List<DOC_CHECKSUM_DOC_TYPE> docTypes, long id_contractor) 
        {
            // Passes the full date range, so CRC_DOC_FILL receives NULL for both dates.
            Recalc(docTypes, id_contractor, DateTime.MinValue, DateTime.MaxValue);
        }

        public void Recalc(List<DOC_CHECKSUM_DOC_TYPE> docTypes, long id_contractor, DateTime dateFrom, DateTime dateTo)
        {
            this.OnNotify(new MessageEventArgs("Пересчет контрольных сумм докуметов"));
            
            // With an empty list the loop never runs, so the division below never sees a zero
            // count; a null list throws here.
            int count = docTypes.Count;
            int i = 0;
            foreach (DOC_CHECKSUM_DOC_TYPE docType in docTypes) 
            {
                // The percentage is computed before that type is processed. With 3 types the
                // messages report 33, 66 and 100, integer division giving 1*100/3 = 33, so 100 is
                // reported before the last fill runs.
                int percentComplete = (++i) * 100 /count;
                OnNotify(new MessageEventArgs(percentComplete,
                    String.Format("Пересчет контрольных сумм: {0}. ({1})", String.Format("{0}", docType.DOC_TYPE_NAME), String.Format("{0}/{1}",i, count))));
                
                CRCDocFill(docType, id_contractor, dateFrom, dateTo);
            }
        }
        
        public event EventHandler<MessageEventArgs> NotifyMessage;
        /// <summary>
        /// The event is raised only when at least one handler is attached.
        /// </summary>
        private void OnNotify(MessageEventArgs e)
        {
            if (this.NotifyMessage != null)
                this.NotifyMessage(this, e);
        }

        public void Import(List<DOC_CHECKSUM_DOC> docs)
        {
            XmlDocument xmlDoc = new XmlDocument();
            XmlNode xmlRoot = xmlDoc.AddNode("XML");
            // Every row is wrapped in a CRC_DOC node, and the whole list goes to the procedure in
            // one call; an empty list sends just the root node.
            foreach (DOC_CHECKSUM_DOC doc in docs)
            {
                XmlNode docNode = xmlRoot.AddNode("CRC_DOC");
                doc.ToXml(docNode);
            }

            CustomDataService.ExecStoredProc("CRC_DOC_IMPORT",
                CustomDataService.CreateSqlParameter("@XMLDATA", SqlDbType.NText, xmlDoc.InnerXml)).AsNonQuery();
        }

        /// <summary>
        /// Экспорт контрольных сумм документов
        /// </summary>
        /// <param name="docTypes">Типы документов для экспорта</param>
        /// <param name="id_contractor">Код экспортируемого участника</param>
        /// <returns></returns>
        public List<DOC_CHECKSUM_DOC>    Export(List<DOC_CHECKSUM_DOC_TYPE> docTypes, Guid id_contractor)
        {
            XmlDocument xmlDoc = new XmlDocument();
            XmlNode xmlRoot = xmlDoc.AddNode("XML");
            // Adds one FILTER node per document type, each with the same contractor Guid attached.
            foreach (DOC_CHECKSUM_DOC_TYPE docType in docTypes)
            {
                XmlNode filterNode = xmlRoot.AddNode("FILTER");
                docType.ToXml(filterNode);
                filterNode.AddNode("ID_CONTRACTOR", id_contractor);
            }

            DataSet ds = CustomDataService.ExecStoredProc("CRC_DOC_EXPORT",
                CustomDataService.CreateSqlParameter("@XMLPARAM", SqlDbType.NText, xmlDoc.InnerXml)).AsDataSet();
            if (ds.Tables.Count == 1)
                return docLoader.GetList(ds.Tables[0]);

            return null;
        }

        /// <summary>
        /// Загрузка контрольных сумм документов
        /// </summary>
        /// <returns>Список загруженных контрольных сумм</returns>
        public List<DOC_CHECKSUM_DOC> Load()
        {
            return Load(null);
        }

        /// <summary>
        /// Загрузка контрольных сумм документов
        /// </summary>
        /// <param name="xmlDoc">Xml с фильтром</param>
        /// <returns>Список загруженных контрольных сумм</returns>
        public List<DOC_CHECKSUM_DOC> Load(XmlDocument xmlDoc) 
        {
            DataSet ds;
            if (xmlDoc == null)
                ds = CustomDataService.ExecStoredProc("CRC_DOC_LOAD").AsDataSet();
            else
                ds = CustomDataService.ExecStoredProc("CRC_DOC_LOAD",
                    CustomDataService.CreateSqlParameter("@XMLPARAM", SqlDbType.NText, xmlDoc.InnerXml)).AsDataSet();

            if (ds.Tables.Count == 1)
                return docLoader.GetList(ds.Tables[0]);

            return null;
        }

        public void SaveExport(List<DOC_CHECKSUM_DOC> exported, string fileName)
        {
            XmlDocument doc = new XmlDocument();
            XmlNode rootNode = doc.AddNode("XML");
            foreach (DOC_CHECKSUM_DOC doc_summ in exported)
            {
                // The file uses DOC_CHECKSUM nodes, which GetImported expects, not the CRC_DOC
                // nodes that Import sends to the database.
                XmlNode doc_summ_node = rootNode.AddNode("DOC_CHECKSUM");
                doc_summ.ToXml(doc_summ_node);
            }

            // A null encoding makes XmlTextWriter write UTF-8; the using block closes the file
            // even if Save throws.
            using (XmlTextWriter xmlWriter = new XmlTextWriter(fileName, null))
            {
                xmlWriter.Formatting = Formatting.Indented;
                doc.Save(xmlWriter);
            }
        }

        public List<DOC_CHECKSUM_DOC> GetImported(XmlDocument doc)
        {
            List<DOC_CHECKSUM_DOC> lstDecode = new List<DOC_CHECKSUM_DOC>();
            // берем корневой узел
            XmlNode rootNode = doc.SelectSingleNode("XML");
            // перебираем контрольные суммы
            XmlNodeList nodes = rootNode.SelectNodes("DOC_CHECKSUM");
            // Only the fields DOC_CHECKSUM_DOC.FromXml reads survive the round trip. If the
            // document has no XML root, rootNode is null and SelectNodes throws.
            foreach (XmlNode node in nodes)
            {
                DOC_CHECKSUM_DOC doc_summ = new DOC_CHECKSUM_DOC();
                doc_summ.FromXml(node);
                lstDecode.Add(doc_summ);
            }
            return lstDecode;
        }

        // возвращает локальный код участника
        public long ContractorLocal(Guid id_contractor) 
        {
            // An empty Guid is sent as NULL; Utils.GetLong converts the scalar result.
            object result = CustomDataService.ExecText(
                 "EXEC CRC_CONTRACTOR_LOCAL @ID_CONTRACTOR",
                 CustomDataService.CreateSqlParameter("@ID_CONTRACTOR", SqlDbType.UniqueIdentifier, id_contractor != Guid.Empty ? (object)id_contractor : DBNull.Value)
                ).AsScalar();

            return Utils.GetLong(result);
        }

        // возвращает глобальный код участника
        public Guid ContractorGlobal(long id_contractor)
        {
            // The local code is always sent as a value, including 0; Utils.GetGuid converts the
            // scalar result.
            object result = CustomDataService.ExecText(
                 "EXEC CRC_CONTRACTOR_GLOBAL @ID_CONTRACTOR",
                 CustomDataService.CreateSqlParameter("@ID_CONTRACTOR", SqlDbType.BigInt, id_contractor)
                ).AsScalar();

            return Utils.GetGuid(result);
        }

        // проверяет является ли участник локальным
        public bool IsContractorSelf(long id_contractor)
        {
            // Runs a scalar database function instead of a procedure; Utils.GetBool converts its
            // result.
            object result = CustomDataService.ExecText(
                "select dbo.is_contractor_self(@id_contractor)",
                CustomDataService.CreateNullableSqlParameter("@id_contractor", SqlDbType.BigInt, id_contractor)).AsScalar();
            return Utils.GetBool(result);
        }

        public bool ExportXmlParams(Guid g, out string contents)
        {
            // The out value is always assigned; the method returns true only when the stored text
            // is neither null nor empty.
            object contentRaw = CustomDataService.ExecText(
                    "EXEC CRC_EXCHANGE_GET_PARAMS @ID_GLOBAL",
                    CustomDataService.CreateSqlParameter("@ID_GLOBAL", SqlDbType.UniqueIdentifier, g)).AsScalar();
            contents = Utils.GetString(contentRaw);
            return !String.IsNullOrEmpty(contents);
        }

        public void ImportXmlParams(string contents, Guid id_global)
        {
            // The text is passed to the database as it is, without being parsed here.
            CustomDataService.ExecStoredProc("CRC_EXCHANGE_IMPORT_PARAMS",
                CustomDataService.CreateSqlParameter("@XMLDATA", SqlDbType.NText, contents),
                CustomDataService.CreateSqlParameter("@ID_GLOBAL", SqlDbType.UniqueIdentifier, id_global)
               ).AsNonQuery();
        }
    }
}
