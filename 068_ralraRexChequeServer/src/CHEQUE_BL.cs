using System;
using System.Collections;
using System.Data;
using ralraRex.Cheque.BusinessObjects;
using ralraRex.CommonEx.DocumentReserve;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.Cheque.Server
{
    /// <summary>
    /// Сведения о кассовом чеке в базе: продан ли он по льготному рецепту и есть ли в нём
    /// маркированный товар.
    /// </summary>
    public class CHEQUE_BL : ralraRex.Interfaces.ServerPluginBase
    {
        /// <summary>
        /// Чеки по условию ID_CHEQUE (так их ищут по BLProvider, например имя чека-основания акта
        /// возврата от покупателя); без этого условия - пусто.
        /// </summary>
        public override IList GetList(ralraRex.Interfaces.IParamSet Params)
        {
            ralraRex.Interfaces.ISingleParamSet idCheque = Params == null ? null : Params["ID_CHEQUE"];
            if (idCheque == null || idCheque.Value == null)
                return new ArrayList();
            DataSet ds = CustomDataService.ExecText("SELECT * FROM CHEQUE WHERE ID_CHEQUE = @ID_CHEQUE",
                CustomDataService.CreateSqlParameter("@ID_CHEQUE", SqlDbType.BigInt, Convert.ToInt64(idCheque.Value))).AsDataSet();
            return ds.Tables.Count == 0 ? new ArrayList() : new ArrayList(new SqlLoader<CHEQUE>().GetList(ds.Tables[0]));
        }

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
