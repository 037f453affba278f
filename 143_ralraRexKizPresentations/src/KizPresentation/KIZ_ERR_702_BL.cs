/*
 * Data access for KIZ_ERR_702 records through stored procedures. Delete, Restore and Load run EXEC
 * statements with the id formatted by BlUtils.GuidToString, and Save sends the entity as an XML
 * document. Load maps the first table through SqlLoader and returns its first row, or null when no
 * row comes back.
 */
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using ralraRex.CommonEx.Base.BlUtils;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.MetaData.Server;

namespace ralraRex.Kiz.Presentations.KizPresentation
{
    public class KIZ_ERR_702_BL
    {
        private readonly SqlLoader<KIZ_ERR_702> _loader;
        private readonly DataService_BL _dataService;

        public KIZ_ERR_702_BL()
        {
            _dataService = new DataService_BL();
            _loader = new SqlLoader<KIZ_ERR_702>(_dataService);
        }
        public void Delete(System.Guid id)
        {
            _dataService.Execute($@"EXEC USP_KIZ_ERR_702_DELETE {BlUtils.GuidToString(id)}");
        }

        public void Restore(System.Guid id)
        {
            _dataService.Execute($@"EXEC USP_KIZ_ERR_702_RESTORE {BlUtils.GuidToString(id)}");
        }

        public KIZ_ERR_702 Load(System.Guid entityId)
        {
            string query = $@"EXEC USP_KIZ_ERR_702_LOAD {BlUtils.GuidToString(entityId)}";
            DataSet ds = _dataService.Execute(query);
            // A null DataSet, a DataSet with no tables or an empty first table all yield null
            // rather than reaching the loader.
            if (ds == null || ds.Tables.Count < 1 || ds.Tables[0].Rows.Count < 1)
                return null;
            return _loader.GetList(ds.Tables[0])[0];
        }

        public void Save(KIZ_ERR_702 entity)
        {
            var xml = new XmlDocument();
            // The document has the shape XML/ROW, with the entity's fields under ROW, one row per
            // save.
            var rootNode = Kz.Xml.AddNode(xml, "XML");
            var rowNode = Kz.Xml.AddNode(rootNode, "ROW");
            entity.ToXml(rowNode);
            using (var conn = new SqlConnection(_dataService.ConnectionString))
            using (var cmd = new SqlCommandEx("USP_KIZ_ERR_702_SAVE", conn))
            {
                cmd.AddParameterIn("@XML_DATA", SqlDbType.NText, xml.InnerXml);
                cmd.CommandType = CommandType.StoredProcedure;
                conn.Open();
                cmd.ExecuteNonQuery();
            }
        }
    }
}
