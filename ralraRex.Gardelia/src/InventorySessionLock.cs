using System;
using System.Data;
using System.Data.SqlClient;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.Gardelia
{
    /// <summary>
    /// Действие таблицы документа, запрещённое при открытой инвентаризационной сессии.
    /// Execute сначала проверяет, что открытой сессии нет (иначе исключение с сообщением
    /// для пользователя), и только потом вызывает InnerExecute; IsEnabled отдаёт InnerIsEnabled.
    /// Серверная логика документов вызывает ту же проверку перед сохранением.
    /// </summary>
    public abstract class InventorySessionLock : IPluginGridAction
    {
        /// <summary>
        /// Открытая сессия инвентаризации: сохранена (DOC_STATE SAVE, удалённая - DEL) и не
        /// закрыта (CLOSED пуст), как у действий Закрыть/Удалить формы INVENTORY_SESSION.
        /// </summary>
        private const string OpenedSessionQuery =
            "SELECT TOP 1 OPENED FROM INVENTORY_SESSION WHERE DOC_STATE = 'SAVE' AND CLOSED IS NULL ORDER BY OPENED";

        public void Execute(IGridController gridController, DataRow row)
        {
            CheckExistsOpenedInventorySession();
            InnerExecute(gridController, row);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return InnerIsEnabled(gridController, row);
        }

        protected abstract void InnerExecute(IGridController gridController, DataRow row);

        protected abstract bool InnerIsEnabled(IGridController gridController, DataRow row);

        /// <summary>
        /// Бросает исключение, если в базе есть открытая инвентаризационная сессия.
        /// </summary>
        public static void CheckExistsOpenedInventorySession()
        {
            using (SqlConnection connection = DataService_BL.CreateConnection())
            using (SqlCommand command = new SqlCommand(OpenedSessionQuery, connection))
            {
                connection.Open();
                object opened = command.ExecuteScalar();
                if (opened != null)
                {
                    string date = opened == DBNull.Value ? "" : String.Format(" от {0:dd.MM.yyyy HH:mm}", opened);
                    throw new Exception(String.Format(
                        "Открыта инвентаризационная сессия{0}. Операция с документами недоступна до закрытия сессии.", date));
                }
            }
        }
    }
}
