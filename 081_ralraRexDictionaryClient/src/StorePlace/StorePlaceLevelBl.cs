/*
 * Data access for level or shelf partition schemes through stored procedures: Load reads one
 * object, Save sends it as XML with its id going in and coming back, and Delete and Restore pass
 * only an id.
 */
using System.Data.SqlClient;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Server;
using System.Data;

namespace ralraRex.Dictionary.Client.StorePlace
{
    /// <summary>
    /// Business Logic для схем разбиения уровня/полки на ячейки
    /// (таблица т_store_place_level)
    /// </summary>
    internal class StorePlaceLevelBl
    {
        /// <summary>
        /// Чтение схемы из базы
        /// </summary>
        /// <returns></returns>
        public StorePlaceLevel Load(long id, bool isCopy)
        {
            // Single takes the one object the reader yields; isCopy goes as the @IS_COPY bit, so
            // the procedure decides how a copy is loaded.
            return CustomDataService.ExecStoredProc(
                "USP_STORE_PLACE_LEVEL_LOAD",
                CustomDataService.CreateNullableSqlParameter("@ID", SqlDbType.BigInt, id),
                CustomDataService.CreateNullableSqlParameter("@IS_COPY", SqlDbType.Bit, isCopy)
                )
                .AsCustomDataServiceReader<GenericCollectionDataLoader<StorePlaceLevel>>()
                .Single;
        }

        /// <summary>
        /// Сохранение схемы в базе
        /// </summary>
        /// <param name="obj"></param>
        public void Save(StorePlaceLevel obj)
        {
            var idParam = CustomDataService.CreateNullableSqlParameter(
                "@ID", SqlDbType.BigInt, obj.Id);
            // InputOutput lets the procedure write the stored id back into this parameter, which
            // is read after the call.
            idParam.Direction = ParameterDirection.InputOutput;

            CustomDataService.ExecStoredProc(
                "USP_STORE_PLACE_LEVEL_SAVE",
                idParam,
                CustomDataService.CreateNullableSqlParameter("@XMLDATA", SqlDbType.NText, ObjectXmlSerializer.ToXml(obj).InnerXml))
                .AsNonQuery();

            // The cast needs a non-null bigint back; copying it into obj gives a newly saved
            // object its id for any later Save.
            obj.Id = (long)idParam.Value;
        }

        /// <summary>
        /// Пометка схемы на удаление
        /// </summary>
        /// <param name="row"></param>
        public void Delete(DataRowItem row)
        {
            // Only the id taken from the grid row is sent; the row's DATE_DELETED then governs its
            // red style and which of Delete or Restore is enabled.
            CustomDataService.ExecStoredProc(
                "USP_STORE_PLACE_LEVEL_DELETE",
                CustomDataService.CreateNullableSqlParameter("@ID", SqlDbType.BigInt, row.Id))
                .AsNonQuery();
        }

        public void Restore(DataRowItem row)
        {
            CustomDataService.ExecStoredProc(
                "USP_STORE_PLACE_LEVEL_RESTORE",
                CustomDataService.CreateNullableSqlParameter("@ID", SqlDbType.BigInt, row.Id))
                .AsNonQuery();
        }
    }
}
