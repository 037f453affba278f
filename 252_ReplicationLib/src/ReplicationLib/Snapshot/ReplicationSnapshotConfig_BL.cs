/*
 * Reads, writes and removes replication snapshot configurations through stored procedures on
 * ReplicationConnection. Both load methods return a multi-table DataSet, and LoadInternal maps it
 * by table position onto a REPLICATION_SNAPSHOT_CONFIG with its dictionary, document and SQL
 * script lists. Saving goes the other way: the object writes itself and its child rows into an XML
 * tree, and that text is passed to the save procedure as one parameter. Delete and Undelete send
 * only the identifier. The TYPE and SEQUENCE strings of a SQL script are read as enums by
 * comparing them with enum names.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.Replication;

namespace ReplicationLib.Snapshot
{
    public class ReplicationSnapshotConfig_BL
    {
        #region public static LoadDefaultByContractor()
        /// <summary>
        /// Завантаження
        /// <param name="aIdContractorConfig">ID_CONTRACTOR_GLOBAL</param>
        /// </summary>
        public static REPLICATION_SNAPSHOT_CONFIG LoadDefaultByContractor(Guid aIdContractorConfig = new Guid())
        {
            var cmd = new SqlCommand("USP_REPLICATION_SNAPSHOT_CONFIG_LOAD_DEFAULT");
            cmd.CommandType = CommandType.StoredProcedure;

            // The default argument is Guid.Empty, so a call with no argument sends the procedure
            // no @ID_CONTRACTOR_GLOBAL parameter at all.
            if (aIdContractorConfig != Guid.Empty)
            {
                cmd.Parameters.Add("@ID_CONTRACTOR_GLOBAL", SqlDbType.UniqueIdentifier).Value = aIdContractorConfig;
            }

            var ds = ReplicationConnection.Execute(cmd);

            // Loading by contractor and loading by id share the same result-set layout, so both
            // are mapped by LoadInternal.
            return LoadInternal(ds);
        }
        #endregion

        #region public static Load()
        /// <summary>
        /// Завантаження
        /// <param name="aIdReplicationSnapshotConfig">Ід. опису таблиць по яким треба множити знімок з таблиць бази 1Клієнт</param>
        /// </summary>
        public static REPLICATION_SNAPSHOT_CONFIG Load(Guid aIdReplicationSnapshotConfig)
        {
            var cmd = new SqlCommand("USP_REPLICATION_SNAPSHOT_CONFIG_LOAD");
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@ID_REPLICATION_SNAPSHOT_CONFIG", SqlDbType.UniqueIdentifier).Value = aIdReplicationSnapshotConfig;

            var ds = ReplicationConnection.Execute(cmd);

            return LoadInternal(ds);
        }
        #endregion

        private static REPLICATION_SNAPSHOT_CONFIG LoadInternal(DataSet aDs)
        {
            // If the first table yields no item, an empty config is returned instead of null, so
            // callers always get an object with non-null lists.
            var r = (new SqlLoaderEx<REPLICATION_SNAPSHOT_CONFIG>()).LoadItem(aDs.Tables[0]) ?? new REPLICATION_SNAPSHOT_CONFIG();
            // 0 - детальна інформація
            // 1 - довідники
            if (aDs.Tables.Count > 1)
                r.Dictionaries = (new SqlLoaderEx<REPLICATION_SNAPSHOT_CONFIG_TABLE>()).GetList(aDs.Tables[1]);

            // 2 - документи
            if (aDs.Tables.Count > 2)
                r.Documents = (new SqlLoaderEx<REPLICATION_SNAPSHOT_CONFIG_TABLE>()).GetList(aDs.Tables[2]);

            // 3 - SQL_BODY
            if (aDs.Tables.Count > 3)
                r.SqlBody = (new SqlLoaderEx<REPLICATION_SNAPSHOT_CONFIG_SQL>()).GetList(aDs.Tables[3]);

            return r;
        }

        #region public static void Save()
        /// <summary>
        /// Зберегти
        /// </summary>
        /// <param name="aReplicationSnapshotConfig">об'єкт</param>
        public static void Save(REPLICATION_SNAPSHOT_CONFIG aReplicationSnapshotConfig)
        {
            var aDoc = new XmlDocument();
            // The payload is rooted as XML/REPLICATION_SNAPSHOT_CONFIG, and the config's fields
            // and child rows go under the inner node.
            var xml = Utils.AddNode(aDoc, "XML");
            var node = Utils.AddNode(xml, "REPLICATION_SNAPSHOT_CONFIG");

            aReplicationSnapshotConfig.ToXml(node);

            Save(aDoc);
        }
        #endregion

        #region public static void Save(XmlDocument aDoc)
        /// <summary>
        /// Зберегти
        /// </summary>
        /// <param name="aDoc">Xml-документ</param>
        public static void Save(XmlDocument aDoc)
        {
            var cmd = new SqlCommand("USP_REPLICATION_SNAPSHOT_CONFIG_SAVE");
            cmd.CommandType = CommandType.StoredProcedure;
            // The whole document is sent as one NText string. The procedure, not this code,
            // unpacks it into rows.
            cmd.Parameters.Add("@XMLDATA", SqlDbType.NText).Value = aDoc.InnerXml;

            ReplicationConnection.Execute(cmd);
        }
        #endregion

        #region public static void Delete(System.Guid aIdReplicationSnapshotConfig)
        /// <summary>
        /// Помітити на видалення
        /// </summary>
        /// <param name="aIdReplicationSnapshotConfig">Ід. опису таблиць по яким треба множити знімок з таблиць бази 1Клієнт</param>
        public static void Delete(Guid aIdReplicationSnapshotConfig)
        {
            // This is a text command that calls the procedure through EXEC with a named @ID
            // parameter, instead of using the StoredProcedure command type. Undelete does the
            // same.
            var cmd = new SqlCommand("EXEC USP_REPLICATION_SNAPSHOT_CONFIG_DELETE @ID");
            cmd.CommandType = CommandType.Text;
            cmd.Parameters.Add("@ID", SqlDbType.UniqueIdentifier).Value = aIdReplicationSnapshotConfig;

            ReplicationConnection.Execute(cmd);
        }
        #endregion

        #region public static void Undelete(Guid aIdReplicationSnapshotConfig)
        /// <summary>
        /// Прибрати позначку видалення
        /// </summary>
        /// <param name="aIdReplicationSnapshotConfig">Ід. опису таблиць по яким треба множити знімок з таблиць бази 1Клієнт</param>
        public static void Undelete(Guid aIdReplicationSnapshotConfig)
        {
            var cmd = new SqlCommand("EXEC USP_REPLICATION_SNAPSHOT_CONFIG_UNDELETE @ID");
            cmd.CommandType = CommandType.Text;
            cmd.Parameters.Add("@ID", SqlDbType.UniqueIdentifier).Value = aIdReplicationSnapshotConfig;

            ReplicationConnection.Execute(cmd);
        }
        #endregion
    }

    public class REPLICATION_SNAPSHOT_CONFIG
    {
        [TableField]
        public Guid ID_REPLICATION_SNAPSHOT_CONFIG { get; set; }
        [TableField]
        public string NAME { get; set; }
        [TableField]
        public string DESCRIPTION { get; set; }

        [TableField]
        public DateTime DATE_INSERTED { get; set; }
        [TableField]
        public DateTime DATE_MODIFIED { get; set; }
        [TableField]
        public DateTime DATE_DELETED { get; set; }

        /// <summary>
        /// Filled from result table 2 on load. On save it is merged with Dictionaries under one
        /// TABLES element.
        /// </summary>
        public List<REPLICATION_SNAPSHOT_CONFIG_TABLE> Documents { get; set; }

        public List<REPLICATION_SNAPSHOT_CONFIG_TABLE> Dictionaries { get; set; }

        public List<REPLICATION_SNAPSHOT_CONFIG_SQL> SqlBody  { get; set; }

        /// <summary>
        /// All three lists start empty, so ToXml can read their Count without null checks.
        /// </summary>
        public REPLICATION_SNAPSHOT_CONFIG()
        {
            Documents = new List<REPLICATION_SNAPSHOT_CONFIG_TABLE>();
            Dictionaries = new List<REPLICATION_SNAPSHOT_CONFIG_TABLE>();
            SqlBody = new List<REPLICATION_SNAPSHOT_CONFIG_SQL>();
        }

        /// <summary>
        /// Chaining to this() keeps the child lists non-null when the object is built from a row.
        /// </summary>
        public REPLICATION_SNAPSHOT_CONFIG(DataRow row)
            : this()
        {
            this.ID_REPLICATION_SNAPSHOT_CONFIG = Utils.GetGuid(row, "ID_REPLICATION_SNAPSHOT_CONFIG");
            this.NAME = Utils.GetString(row, "NAME");
            this.DESCRIPTION = Utils.GetString(row, "DESCRIPTION");
            this.DATE_INSERTED = Utils.GetDate(row, "DATE_INSERTED");
            this.DATE_MODIFIED = Utils.GetDate(row, "DATE_MODIFIED");
            this.DATE_DELETED = Utils.GetDate(row, "DATE_DELETED");
        }

        public void ToXml(XmlNode aNode)
        {
            Utils.AddNode(aNode, "ID_REPLICATION_SNAPSHOT_CONFIG", this.ID_REPLICATION_SNAPSHOT_CONFIG);
            Utils.AddNode(aNode, "NAME", this.NAME);
            Utils.AddNode(aNode, "DESCRIPTION", this.DESCRIPTION);
            Utils.AddNode(aNode, "DATE_INSERTED", this.DATE_INSERTED);
            Utils.AddNode(aNode, "DATE_MODIFIED", this.DATE_MODIFIED);
            Utils.AddNode(aNode, "DATE_DELETED", this.DATE_DELETED);

            // TABLES is written only when at least one document or dictionary row exists.
            // Documents come first, then Dictionaries, as ROW elements of the same name, so the
            // XML does not say which list a row came from.
            if(Documents.Count + Dictionaries.Count > 0) 
            {
                var tables = Utils.AddNode(aNode, "TABLES");

                foreach (var item in Documents)
                {
                    var document = Utils.AddNode(tables, "ROW");
                    item.ToXml(document);
                }

                foreach (var item in Dictionaries)
                {
                    var document = Utils.AddNode(tables, "ROW");
                    item.ToXml(document);
                }
            }

            // SQL_BODY is left out entirely when there are no scripts.
            if(SqlBody.Count > 0) 
            {
                var body = Utils.AddNode(aNode, "SQL_BODY");

                foreach (var item in SqlBody)
                {
                    var node = Utils.AddNode(body, "ROW");
                    item.ToXml(node);
                }
            }
        }

        public override string ToString()
        {
            // Returns NAME as is, so an unnamed config shows as null.
            return NAME;
        }
    }

    public class REPLICATION_SNAPSHOT_CONFIG_SQL
    {
        [TableKeyField]
        public int ID { get; set; }

        [TableKeyField]
        public Guid ID_REPLICATION_SNAPSHOT_CONFIG { get; set; }

        [TableField]
        public string NAME { get; set; }

        [TableKeyField]
        public string TYPE { get; set; }

        /// <summary>
        /// Derived from EType, so an unknown TYPE is described as Text.
        /// </summary>
        public string TypeDescription
        {
            get { return EnumDescriptionLib.Description(EType); }
        }

        /// <summary>
        /// The getter compares TYPE with enum names using case-sensitive string equality. For
        /// example, "Function" gives Function, while "function", null or any other string falls
        /// through to Text. The setter stores the enum name, so values set through EType always
        /// round-trip.
        /// </summary>
        public SnapShotSqlType EType
        {
            get
            {
                if (TYPE == SnapShotSqlType.Procedure.ToString())
                  return SnapShotSqlType.Procedure;

                if (TYPE == SnapShotSqlType.Function.ToString())
                  return SnapShotSqlType.Function;

                if (TYPE == SnapShotSqlType.Triger.ToString())
                  return SnapShotSqlType.Triger;

                return SnapShotSqlType.Text;
            }
            set
            {
                TYPE = value.ToString();
            }
        }

        [TableKeyField]
        public string SEQUENCE { get; set; }

        public string SequenceDescription
        {
            get { return EnumDescriptionLib.Description(ESequence); }
        }

        /// <summary>
        /// Only the exact name "BeforeData" maps to BeforeData. Every other value, including null,
        /// is treated as AfteData.
        /// </summary>
        public SnapShotSqlSequence ESequence
        {
            get
            {
                if (SEQUENCE == SnapShotSqlSequence.BeforeData.ToString())
                    return SnapShotSqlSequence.BeforeData;

                return SnapShotSqlSequence.AfteData;
            }
            set
            {
                SEQUENCE = value.ToString();
            }
        }

        [TableKeyField]
        public string SQL_BODY { get; set; }

        public override string ToString()
        {
            // Formats as ID, name, type and sequence. For example, ID 3, NAME "Init", TYPE
            // "Procedure" and SEQUENCE "BeforeData" give "[3] Init (Procedure/BeforeData)".
            return string.Format("[{0}] {1} ({2}/{3})", ID, NAME, TYPE, SEQUENCE);
        }

        public void ToXml(XmlNode root)
        {
            // ID is widened to long before it is written. Every other column is written as stored,
            // including the raw TYPE and SEQUENCE strings.
            Utils.AddNode(root, "ID", (long)ID);
            Utils.AddNode(root, "ID_REPLICATION_SNAPSHOT_CONFIG", this.ID_REPLICATION_SNAPSHOT_CONFIG);
            Utils.AddNode(root, "NAME", this.NAME);
            Utils.AddNode(root, "TYPE", this.TYPE);
            Utils.AddNode(root, "SEQUENCE", this.SEQUENCE);
            Utils.AddNode(root, "SQL_BODY", this.SQL_BODY);
        }
    }

    public class REPLICATION_SNAPSHOT_CONFIG_TABLE
    {
        [TableKeyField]
        public int ID_TABLE { get; set; }

        [TableKeyField]
        public string TABLE_NAME { get; set; }
        [TableField]
        public string DOC_NAME { get; set; }

        [TableKeyField]
        public bool EXPORT { get; set; }

        public override string ToString()
        {
            // For example, DOC_NAME "Orders", ID_TABLE 12 and EXPORT true give "Orders (12) =
            // True".
            return string.Format("{0} ({1}) = {2}", DOC_NAME, ID_TABLE, EXPORT);
        }

        public void ToXml(XmlNode root)
        {
            // Only the table id and the export flag are saved. TABLE_NAME and DOC_NAME are not
            // written to the XML.
            Utils.AddNode(root, "ID_TABLE", (long)ID_TABLE);
            // The flag is written as the number 1 or 0, not as True/False.
            Utils.AddNode(root, "EXPORT", (long)(EXPORT ? 1 : 0));
        }
    }
}
