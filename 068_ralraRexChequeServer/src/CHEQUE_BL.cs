using System;
using System.Data;
using ralraRex.CommonEx.DocumentReserve;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.Cheque.Server
{
    /// <summary>
    /// Сведения о кассовом чеке в базе: продан ли он по льготному рецепту и есть ли в нём
    /// маркированный товар.
    /// </summary>
    public class CHEQUE_BL
    {
        /// <summary>Чек продан по льготному рецепту (у него есть серия и номер рецепта).</summary>
        public bool IsLgotaRecipe(Guid idChequeGlobal)
        {
            object count = CustomDataService.ExecText(
                "SELECT COUNT(*) FROM CHEQUE WHERE ID_CHEQUE_GLOBAL = @ID_CHEQUE_GLOBAL AND ISNULL(LGOTA_RECIPE_SERIA_NUMBER, '') <> ''",
                CustomDataService.CreateSqlParameter("@ID_CHEQUE_GLOBAL", SqlDbType.UniqueIdentifier, idChequeGlobal)).AsScalar();
            return Convert.ToInt32(count) > 0;
        }

        /// <summary>В чеке есть маркированный товар (коды маркировки его строк).</summary>
        public bool ContainsKiz(Guid idChequeGlobal)
        {
            object value = CustomDataService.ExecStoredProc("USP_CHEQUE_CONTAINS_KIZ",
                CustomDataService.CreateSqlParameter("@ID_CHEQUE_GLOBAL", SqlDbType.UniqueIdentifier, idChequeGlobal)).AsScalar();
            return Utils.GetBool(value);
        }

        /// <summary>Удаляет отложенный чек вместе с резервом его партий (отмена заказа интернет-магазина).</summary>
        public void DeleteChequeWithReserve(Guid idChequeGlobal)
        {
            new DocumentReserve_BL().ClearReserve(idChequeGlobal);
            CustomDataService.ExecStoredProc("USP_CHEQUE_DELETE",
                CustomDataService.CreateSqlParameter("@ID_CHEQUE_GLOBAL", SqlDbType.UniqueIdentifier, idChequeGlobal)).AsNonQuery();
        }
    }
}
