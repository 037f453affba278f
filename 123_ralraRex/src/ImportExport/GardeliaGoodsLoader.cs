/*
 * Publicly exposes the inherited Excel read, returning its DataSet, or null when the file is
 * missing.
 */
using System.Data;
using System.Data.OleDb;
using ralraRex.CommonEx.DataAccess;


namespace ralraRex.ImportExport
{
    public class GardeliaGoodsLoader : ExcelLoader
    {
        public DataSet Load(string uri)
        {
            return LoadFromFile(uri);
        }

    }
}
