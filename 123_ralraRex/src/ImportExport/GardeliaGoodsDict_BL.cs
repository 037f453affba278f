using System.Data;
using System.Data.SqlClient;
using System.Xml;
using ralraRex.MetaData;
using ralraRex.MetaData.Server;

namespace ralraRex.ImportExport
{
    /// <summary>
    /// Справочник товаров сети (ImportGardeliaGoodsForm): загрузка пачек строк справочника,
    /// выгрузка товаров, которых в нём нет, и счётчик мнемокодов товаров. Процедуры - по образцу
    /// IMP_GARDELIA_CODES той же формы; их имена наши.
    /// </summary>
    public class GardeliaGoodsDict_BL
    {
        /// <summary>
        /// Строки ROW под корнем XML (GardeliaGoodsDict.ToXml) заносятся в справочник.
        /// </summary>
        public void Load(XmlDocument doc)
        {
            Exec("IMP_GARDELIA_GOODS", new SqlParameter("@XMLPARAM", SqlDbType.NText) { Value = doc.InnerXml });
        }

        /// <summary>
        /// Товары справочника программы, чьих кодов (APCode под корнем XML) нет в файле сети: колонки
        /// GLOBAL, GOODS, PRODUCER, COUNTRY, GOODS_KIND, VAT_RATE, REQUIRED, IMPORTANT, IN_DRUG,
        /// BARCODE.
        /// </summary>
        public DataTable ExportNew(XmlDocument doc)
        {
            DataSet ds = Exec("EXP_GARDELIA_NEW_GOODS", new SqlParameter("@XMLPARAM", SqlDbType.NText) { Value = doc.InnerXml });
            return ds.Tables.Count > 0 ? ds.Tables[0] : new DataTable();
        }

        /// <summary>
        /// Новые товары получают мнемокоды после value (наибольшего кода сети).
        /// </summary>
        public void SetGoodsMnemocodeCounter(long value)
        {
            Exec("IMP_GARDELIA_SET_GOODS_COUNTER", new SqlParameter("@VALUE", SqlDbType.BigInt) { Value = value });
        }

        private static DataSet Exec(string procedure, SqlParameter parameter)
        {
            using (var connection = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
            using (var command = new SqlCommand(procedure, connection))
            {
                command.CommandType = CommandType.StoredProcedure;
                command.CommandTimeout = 600;
                command.Parameters.Add(parameter);
                connection.OpenConnection();
                var ds = new DataSet();
                new SqlDataAdapter(command).Fill(ds);
                return ds;
            }
        }
    }
}
