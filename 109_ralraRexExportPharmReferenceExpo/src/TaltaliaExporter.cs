// Written for the build: the class was missing from the first commit. FrmTaltaliaExport and
// FrmTaltaliaExportEx create it with the form's worker and name the stored procedure that builds
// the lines; the lines are written by ExporterBase.Export2Txt. The request follows the XML the
// part's other export (FrmPriceRemainsTxt) sends: one STORE/ID_STORE node per store.
using System;
using System.ComponentModel;
using System.IO;
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.Export.PharmReferenceExport.Client
{
    /// <summary>
    /// Экспорт остатков в текстовый файл справочной (формат Протек)
    /// </summary>
    public class TaltaliaExporter : ExporterBase
    {
        /// <summary>
        /// Имя файла выгрузки в каталоге экспорта (выбрано при восстановлении класса).
        /// </summary>
        public const string ExportFileName = "spravka.txt";

        public TaltaliaExporter(BackgroundWorker worker)
            : base(worker)
        { }

        /// <summary>
        /// Хранимая процедура, возвращающая строки файла
        /// </summary>
        public string StoredProcedure { get; set; }

        public override void Export(string dbDirectoryPath, long[] storeId, long drugStoreId)
        {
            if (storeId == null || storeId.Length == 0)
                throw new Exception("NoRecords");
            // Export2Txt has already told the user when the procedure gave no rows.
            if (!Export2Txt(StoredProcedure, Xml(storeId, drugStoreId), Path.Combine(dbDirectoryPath, ExportFileName), null, null))
                throw new Exception("Экспорт данных не выполнен");
        }

        /// <summary>
        /// Запрос к процедуре: аптека и её склады
        /// </summary>
        public static string Xml(long[] storeId, long drugStoreId)
        {
            XmlDocument document = new XmlDocument();
            XmlNode root = document.CreateNode(XmlNodeType.Element, "XML", "");
            document.AppendChild(root);
            Utils.AddNode(root, "ID_CONTRACTOR", drugStoreId);
            foreach (long id in storeId)
                Utils.AddNode(Utils.AddNode(root, "STORE", ""), "ID_STORE", id);
            return document.InnerXml;
        }
    }
}
