using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using ralraRex.MetaData.Server;

namespace ralraRex.Export2Sst
{
    /// <summary>
    /// Выгрузка документа в XML: процедура выгрузки отдаёт текст XML документа (FOR XML, строками
    /// первого столбца), Save пишет его в файл с именем по ключу документа.
    /// </summary>
    public class Export2Invoice
    {
        private readonly List<string> fileNames = new List<string>();
        private string xml;
        private Guid idGlobal;

        /// <summary>
        /// Файлы, записанные последним Save.
        /// </summary>
        public List<string> FileNames
        {
            get { return fileNames; }
        }

        public void Export(string procedureName, Guid documentGuid)
        {
            idGlobal = documentGuid;
            DataSet data = CustomDataService.ExecStoredProc(procedureName,
                CustomDataService.CreateSqlParameter("@ID_GLOBAL", SqlDbType.UniqueIdentifier, documentGuid)).AsDataSet();
            StringBuilder text = new StringBuilder();
            if (data.Tables.Count > 0)
            {
                foreach (DataRow row in data.Tables[0].Rows)
                {
                    if (!row.IsNull(0))
                        text.Append(row[0]);
                }
            }
            xml = text.ToString();
        }

        /// <summary>
        /// Пишет выгруженный документ в каталог directory (создаёт его); пустая выгрузка файла не даёт.
        /// </summary>
        public void Save(string directory)
        {
            fileNames.Clear();
            if (string.IsNullOrEmpty(xml))
                return;
            Directory.CreateDirectory(directory);
            string fileName = Path.Combine(directory, idGlobal.ToString("D") + ".xml");
            File.WriteAllText(fileName, xml, Encoding.UTF8);
            fileNames.Add(fileName);
        }
    }
}
