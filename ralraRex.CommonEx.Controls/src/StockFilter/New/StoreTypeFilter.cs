using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Server;

namespace ralraRex.CommonEx.StockFilter.New
{
    /// <summary>
    /// Отбор складов по типу: выбранные типы включаются (IncludeSelectedStoreTypes) или
    /// исключаются.
    /// </summary>
    [Serializable]
    public class StoreTypeFilter
    {
        public StoreTypeFilter()
        {
            SelectedStoreTypes = new DataRowItem[0];
        }

        /// <summary>
        /// true - только склады выбранных типов, false - все, кроме них.
        /// </summary>
        public bool IncludeSelectedStoreTypes { get; set; }

        /// <summary>
        /// Выбранные типы складов (Guid - ID_STORE_TYPE_GLOBAL, Code - мнемокод).
        /// </summary>
        public DataRowItem[] SelectedStoreTypes { get; set; }

        public bool IsEmpty
        {
            get { return SelectedStoreTypes == null || SelectedStoreTypes.Length == 0; }
        }

        /// <summary>
        /// Подходит ли склад типа storeTypeMnemocode под отбор.
        /// </summary>
        public bool Accepts(string storeTypeMnemocode)
        {
            if (IsEmpty)
                return true;
            bool selected = SelectedStoreTypes.Any(t => t != null && string.Equals(t.Code, storeTypeMnemocode, StringComparison.OrdinalIgnoreCase));
            return IncludeSelectedStoreTypes ? selected : !selected;
        }

        /// <summary>
        /// Тип склада по мнемокоду из таблицы STORE_TYPE; null - такого нет.
        /// </summary>
        public static DataRowItem GetStoreType(string mnemocode)
        {
            using (SqlConnection connection = new SqlConnection(new DataService_BL().ConnectionString))
            using (SqlCommand command = new SqlCommand(
                "SELECT ID_STORE_TYPE_GLOBAL, MNEMOCODE, NAME FROM dbo.STORE_TYPE WHERE MNEMOCODE = @MNEMOCODE", connection))
            {
                command.Parameters.Add("@MNEMOCODE", SqlDbType.VarChar).Value = (object)mnemocode ?? DBNull.Value;
                connection.Open();
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    if (!reader.Read())
                        return null;
                    return new DataRowItem(0, reader.GetGuid(0), reader.GetString(1), reader.IsDBNull(2) ? null : reader.GetString(2));
                }
            }
        }
    }
}
