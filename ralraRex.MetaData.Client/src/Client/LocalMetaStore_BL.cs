/*
 * Keeps user-interface metadata objects in the database table META_INTERFACE, using
 * MetaStoreBase's ReadAll, Write and Remove overrides as the storage operations. All SQL goes
 * through the IDataService given at construction, by default a DataService_BL. Each row holds an
 * id, a name and the object serialized to XML. Reading rebuilds MetaUserInterface objects from
 * that XML and writing upserts the row. Removal only stamps DATE_DELETED, so removed rows drop out
 * of ReadAll but stay in the table. IsAvailable lets a caller check that the table exists before
 * using the store.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Enums;
using ralraRex.MetaData.Core.Interfaces;
using ralraRex.MetaData.Server;

namespace ralraRex.MetaData.Client
{
    /// <summary>
    /// Интерфейсы пользователей, заведённые в базе аптеки (таблица META_INTERFACE).
    /// </summary>
    public class LocalMetaStore_BL : MetaStoreBase
    {
        /// <summary>
        /// Shared by every query in this class and set once in the constructor.
        /// </summary>
        private readonly IDataService dataService;

        public LocalMetaStore_BL()
            : this(new DataService_BL())
        {
        }

        public LocalMetaStore_BL(IDataService dataService)
        {
            this.dataService = dataService;
        }

        /// <summary>
        /// Доступна ли база с таблицей интерфейсов.
        /// </summary>
        public bool IsAvailable()
        {
            // Any failure, such as no connection or no rights, is logged and reported as false, so
            // this check never throws.
            try
            {
                // OBJECT_ID gives NULL when no object named META_INTERFACE exists, so the query
                // yields 0 or 1.
                return Utils.GetBool(dataService.ExecuteScalar("SELECT CASE WHEN OBJECT_ID('META_INTERFACE') IS NULL THEN 0 ELSE 1 END"));
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return false;
            }
        }

        protected override List<MetaTypedObject> ReadAll()
        {
            List<MetaTypedObject> list = new List<MetaTypedObject>();
            // Rows that Remove has marked with DATE_DELETED are skipped.
            DataSet ds = dataService.Execute("SELECT ID_INTERFACE, NAME, XMLDATA FROM META_INTERFACE WHERE DATE_DELETED IS NULL");
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                MetaUserInterface userInterface = new MetaUserInterface();
                string xml = row.GetString("XMLDATA");
                // Empty XMLDATA leaves the object in its default state, but Id and Name are still
                // filled from the columns.
                if (!string.IsNullOrEmpty(xml))
                {
                    XmlDocument doc = new XmlDocument();
                    // With no resolver, the stored XML cannot pull in external DTDs or entities.
                    doc.XmlResolver = null;
                    doc.LoadXml(xml);
                    userInterface.Deserialize(doc.DocumentElement);
                }
                // Id and Name are set after Deserialize, so the column values override any values
                // inside the XML.
                userInterface.Id = row.GetGuid("ID_INTERFACE").ToString();
                userInterface.Name = row.GetString("NAME");
                list.Add(userInterface);
            }
            return list;
        }

        protected override void Write(MetaTypedObject metaObject)
        {
            // Only MetaUserInterface fits these columns, so any other type is rejected before
            // anything is written.
            if (!(metaObject is MetaUserInterface))
                throw new NotSupportedException("В базе хранятся только интерфейсы пользователей");
            XmlDocument doc = new XmlDocument();
            // The object is serialized under a root node named XML, and the whole document text
            // goes into XMLDATA.
            XmlNode node = doc.AddNode("XML");
            metaObject.Serialize(node);
            List<MetaParameter> parameters = new List<MetaParameter>();
            parameters.Add(Param("@ID_INTERFACE", Utils.GetGuid(metaObject.Id)));
            // A null name is stored as an empty string.
            parameters.Add(Param("@NAME", metaObject.Name ?? string.Empty));
            parameters.Add(Param("@XMLDATA", doc.OuterXml));
            // A single batch does the upsert. An existing row, even a deleted one, is updated and
            // its DATE_DELETED is cleared so it appears again; otherwise a new row is inserted.
            dataService.Execute(@"IF EXISTS (SELECT 1 FROM META_INTERFACE WHERE ID_INTERFACE = @ID_INTERFACE)
    UPDATE META_INTERFACE SET NAME = @NAME, XMLDATA = @XMLDATA, DATE_MODIFIED = GETDATE(), DATE_DELETED = NULL
    WHERE ID_INTERFACE = @ID_INTERFACE
ELSE
    INSERT INTO META_INTERFACE (ID_INTERFACE, NAME, XMLDATA, DATE_MODIFIED) VALUES (@ID_INTERFACE, @NAME, @XMLDATA, GETDATE())", parameters);
        }

        protected override void Remove(string id)
        {
            List<MetaParameter> parameters = new List<MetaParameter>();
            parameters.Add(Param("@ID_INTERFACE", Utils.GetGuid(id)));
            // This is a soft delete: the row stays and is hidden by the ReadAll filter. An unknown
            // id updates no rows.
            dataService.Execute("UPDATE META_INTERFACE SET DATE_DELETED = GETDATE(), DATE_MODIFIED = GETDATE() WHERE ID_INTERFACE = @ID_INTERFACE", parameters);
        }

        /// <summary>
        /// Every parameter here is built the same way, with EDbType.Object and the value in Value2.
        /// </summary>
        private static MetaParameter Param(string name, object value)
        {
            MetaParameter parameter = new MetaParameter();
            parameter.Name = name;
            parameter.Type = EDbType.Object;
            parameter.Value2 = value;
            return parameter;
        }
    }
}
