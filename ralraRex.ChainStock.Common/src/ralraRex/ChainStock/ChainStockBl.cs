using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Dapper;

namespace ralraRex.ChainStock
{
    /// <summary>
    /// Работа с БД модуля "Остатки по сети": настройки, пользователи, поиск остатков.
    /// </summary>
    public class ChainStockBl
    {
        private const string SettingsOptionCode = "CHAIN_STOCK_SETTINGS";

        private readonly string _connectionString;

        public ChainStockBl(string connectionString)
        {
            _connectionString = connectionString;
        }

        /// <summary>
        /// Настройки из системной опции CHAIN_STOCK_SETTINGS; пустые настройки, если опции нет.
        /// </summary>
        public ChainStockSettings GetChainStockSettings()
        {
            string xml;
            using (var connection = new SqlConnection(_connectionString))
            {
                xml = connection.ExecuteScalar<string>("select VALUE from SYS_OPTION where CODE = @CODE",
                    new { CODE = SettingsOptionCode });
            }
            return ParseSettings(xml);
        }

        private static ChainStockSettings ParseSettings(string xml)
        {
            if (string.IsNullOrWhiteSpace(xml))
            {
                return new ChainStockSettings();
            }
            using (var reader = new StringReader(xml))
            {
                return (ChainStockSettings)new XmlSerializer(typeof(ChainStockSettings)).Deserialize(reader);
            }
        }

        /// <summary>
        /// Пользователь по хэш-коду пароля; null, если такого нет.
        /// </summary>
        public User GetUser(string hashcode)
        {
            using (var connection = new SqlConnection(_connectionString))
            {
                var name = connection.Query<string>("USP_GET_USER_BY_HASHCODE", new { hashcode },
                    commandType: CommandType.StoredProcedure).FirstOrDefault();
                return name == null ? null : new User(name);
            }
        }

        /// <summary>
        /// Остатки товара в аптеках сети по строке поиска.
        /// </summary>
        public List<ChainStockItem> FindLotsChainStock(SearchStockArgs args)
        {
            using (var connection = new SqlConnection(_connectionString))
            {
                return connection.Query<ChainStockItem>("USP_FIND_LOTS_CHAIN_STOCK", new { SEARCH_TEXT = args.SearchText },
                    commandType: CommandType.StoredProcedure).ToList();
            }
        }
    }
}
