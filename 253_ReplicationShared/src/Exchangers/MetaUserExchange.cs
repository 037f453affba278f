/*
 * Replicates user interface definitions as XML files. Export gathers the distinct ID_INTERFACE
 * values from the rows and loads each once through MetaInterfaceStoreDb_BL. It saves every
 * interface that loaded as "<id>.xml" under workDir/tableName, with an XML root element. Import
 * loads each file, deserializes its XML root into a MetaUserInterface and saves it through the
 * same store. Errors are written to Trace and the item is skipped, so one bad interface does not
 * stop the rest.
 */
using System;
using System.Data.SqlTypes;
using System.Diagnostics;
using System.Resources;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ReplicationShared.Exchangers
{
    public class MetaUserExchange : IReplicationFileExchange
    {
        /// <summary>
        /// One store instance, created in the constructor, serves both Export and Import.
        /// </summary>
        private readonly MetaInterfaceStoreDb_BL _bl;
        public MetaUserExchange()
        {
            _bl = new MetaInterfaceStoreDb_BL();
        }
        public string[] Export(string workDir, string tableName, DataTable tabData)
        {
            // Keyed by interface ID so each interface is loaded once; a null value means not
            // loaded yet, or the load failed.
            var storeDb = new Dictionary<string, MetaUserInterface>();
            
            foreach (DataRow dataRow in tabData.Rows)
            {
                string interfaceGuid = Utils.GetString(dataRow, "ID_INTERFACE");

                if (!storeDb.ContainsKey(interfaceGuid))
                {
                    storeDb.Add(interfaceGuid, null);
                }

                try
                {
                    // Loads only while the entry is still null, so later rows with the same ID
                    // reuse the first result. A failed load leaves null, so the next row with that
                    // ID tries again.
                    if (storeDb[interfaceGuid] == null)
                    {
                        storeDb[interfaceGuid] = (MetaUserInterface)_bl.Load(interfaceGuid, typeof(MetaUserInterface));
                    }
                }
                catch (Exception Ex)
                {
                    Trace.WriteLine(string.Format("Ошибка при экспорте пользовательского интерфейса: {0}", Ex.Message));
                }
            }

            var filesList = new List<string>();

            foreach (KeyValuePair<string, MetaUserInterface> keyValuePair in storeDb)
            {
                // Empty IDs and interfaces that never loaded produce no file.
                if(string.IsNullOrEmpty(keyValuePair.Key) || keyValuePair.Value == null)
                {
                    continue;
                }

                XmlDocument originDoc = new XmlDocument();

                XmlNode originNode = Utils.AddNode(originDoc, "XML");

                keyValuePair.Value.Serialize(originNode);

                // The bare file name is returned; Import combines it with workDir and tableName.
                var fileName = keyValuePair.Key + ".xml";

                string dir;
                // Runs for every interface; if the folder cannot be made, that interface is traced
                // and skipped while the loop goes on.
                if (!CreateWorkFolder(workDir, tableName, out dir))
                {
                    Trace.WriteLine(string.Format("\tНе удалось создать папку {0}", dir));
                    continue;
                }
                originDoc.Save(Path.Combine(dir, fileName));
                filesList.Add(fileName);
            }
            return filesList.ToArray();
        }

        /// <summary>
        /// Creates work/sub only when work already exists, then reports whether the subfolder
        /// exists. With a missing work folder it returns false and nothing is created.
        /// </summary>
        private  bool CreateWorkFolder(string work, string sub, out string dir)
        {
            dir = Path.Combine(work, sub);
            if (Directory.Exists(work))
                Directory.CreateDirectory(dir);

            return Directory.Exists(dir);
        }

        public void Import(Guid aIdSession, string workDir, string tableName, string[] files, bool canUpdate)
        {
            foreach (string fileName in files)
            {
                // Builds the same workDir/tableName folder that CreateWorkFolder uses during
                // export.
                var pathFile = Path.Combine(Path.Combine(workDir, tableName), fileName);
                if (!File.Exists(pathFile))
                {
                    Trace.WriteLine(string.Format("\tФайл '{0}'не существует", pathFile));
                    continue;
                }
                XmlDocument nodes;
                try
                {
                    nodes = new XmlDocument();
                    nodes.Load(pathFile);
                }
                catch
                {
                    Trace.WriteLine(string.Format("\tФайл '{0}' не является документом XML", pathFile));
                    continue;
                }

                // Picks up the "XML" root element that Export writes.
                XmlNode xmlNode = nodes.SelectSingleNode("XML");
                try
                {
                    var metaUserInterface = new MetaUserInterface();
                    metaUserInterface.Deserialize(xmlNode);
                    // canUpdate goes to the store's Save unchanged. Any exception from
                    // deserializing or saving is traced, and the loop moves on to the next file.
                    _bl.Save(metaUserInterface, canUpdate, true);
                }
                catch(Exception Ex)
                {
                    Trace.WriteLine(string.Format("\t{0}", Ex.Message));
                    Trace.WriteLine(string.Format("\tНе удалось импортировать пользовательский интерфейс из файла:\r\n\t'{0}'", pathFile));
                    continue;
                }
            }
        }
    }
}
