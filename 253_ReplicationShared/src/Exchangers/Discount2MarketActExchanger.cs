using System;
using System.Data;

namespace ReplicationShared.Exchangers
{
    public class Discount2MarketActExchanger : ExchangerBase, IReplicationFileExchange
    {
        public Discount2MarketActExchanger()
        {
            m_FieldNameOfKey = "ID_DISCOUNT2_PROGRAM_GLOBAL";
            m_ColumnInfo = new[]
                {
                    // * TABLE [DISCOUNT2_STRUCT_MARKETACT] *
                    new ReplExchangeColumnInfo("MEMBERS", SqlDbType.Xml),
                    new ReplExchangeColumnInfo("GOODS", SqlDbType.Xml),
                };
        }

        /// <summary>
        /// Выполняет экспорт данных колонок таблицы aTableName в файлы.
        /// Экспортируются записи, переданные в aTabData.
        /// </summary>
        /// <param name="aWorkDir">Рабочая директория, в которой неоходимо выполнить экпорт. На выходе все необходимые файлы будут находится в этой директории</param>
        /// <param name="aTableName">Имя таблицы для которой выполняется выгрузка (Table Name)</param>
        /// <param name="aTabData">Выгружаемая таблица (список идентификаторов записей)</param>
        /// <returns>
        /// Список имен выгруженных файлов.
        /// Если не было выгружено ни одного файла, возвращается пустой массив; если рабочую директорию создать не удалось - null.
        /// </returns>
        public string[] Export(string aWorkDir, string aTableName, DataTable aTabData)
        {
            return InternalExportData(aWorkDir, aTableName, aTabData);
        }

        /// <summary>
        /// Выполняет импорт данных колонок таблицы aTableName из файлов.
        /// </summary>
        /// <param name="aIdSession">Идентификатор текущей репликации</param>
        /// <param name="aWorkDir">Рабочая директория, в которой находятся загруженные файлы</param>
        /// <param name="aTableName">Имя таблицы для которой выполняется загрузка (Table Name)</param>
        /// <param name="aFiles">Список загруженных файлов. Файлы находятся в директории aWorkDir. Формат файлов определяется внутри реализации этого метода</param>
        /// <param name="aCanUpdate">Признак возможности изменения существующих записей. Если true, то можно изменять данные в локальной базе из файлов.</param>
        public void Import(Guid aIdSession, string aWorkDir, string aTableName, string[] aFiles, bool aCanUpdate)
        {
            InternalImportData(aIdSession, aWorkDir, aTableName, aFiles, aCanUpdate);
        }
    }
}
