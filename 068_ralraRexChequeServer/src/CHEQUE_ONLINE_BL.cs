using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using ralraRex.Cheque.BusinessObjects;
using ralraRex.CommonEx;

namespace ralraRex.Cheque.Server
{
    /// <summary>
    /// Чеки (CHEQUE_ONLINE) в БД сервера: список по условию и запись чека целиком.
    /// </summary>
    public class CHEQUE_ONLINE_BL : MultiServerBL
    {
        private readonly ConnectionStateSqlLoader<CHEQUE_ONLINE> _chequeLoader = new ConnectionStateSqlLoader<CHEQUE_ONLINE>();
        private readonly ConnectionStateSqlLoader<CHEQUE_ONLINE_ITEM> _chequeItemLoader = new ConnectionStateSqlLoader<CHEQUE_ONLINE_ITEM>();

        /// <summary>
        /// Чеки по условию whereCheques на таблицу CHEQUE (псевдоним c); с непустым whereItems к ним
        /// загружаются позиции по условию на CHEQUE_ITEM (псевдоним ci), иначе чеки без позиций.
        /// Условия передаются в запрос как есть: их собирают из значений вызывающего (ParamSet).
        /// </summary>
        public List<CHEQUE_ONLINE> List(string whereCheques, string whereItems)
        {
            List<CHEQUE_ONLINE> cheques;
            var command = new SqlCommand("SELECT c.* FROM CHEQUE c" + Where(whereCheques));
            using (var ds = RunSqlCommand(ref command))
            {
                cheques = _chequeLoader.List(ds.Tables[0]);
            }

            if (!string.IsNullOrEmpty(whereItems) && cheques.Count > 0)
            {
                var itemsCommand = new SqlCommand("SELECT ci.* FROM CHEQUE_ITEM ci" + Where(whereItems));
                using (var ds = RunSqlCommand(ref itemsCommand))
                {
                    var items = _chequeItemLoader.List(ds.Tables[0]);
                    foreach (var cheque in cheques)
                    {
                        cheque.CHEQUE_ITEMS.AddRange(items.Where(i => i.ID_CHEQUE_GLOBAL == cheque.ID_CHEQUE_GLOBAL));
                    }
                }
            }
            return cheques;
        }

        /// <summary>
        /// Записывает чек с позициями, скидками и оплатами (его XML, GetXmlString) процедурой
        /// USP_CHEQUE_SAVE: имеющийся по ID_CHEQUE_GLOBAL обновляет, новый добавляет.
        /// </summary>
        public void AddOrUpdate(CHEQUE_ONLINE cheque)
        {
            if (cheque == null)
            {
                throw new ArgumentNullException("cheque");
            }
            var command = new SqlCommand("USP_CHEQUE_SAVE") { CommandType = CommandType.StoredProcedure };
            command.Parameters.Add(new SqlParameter("@XMLPARAM", SqlDbType.NText) { Value = cheque.GetXmlString() });
            using (RunSqlCommand(ref command))
            {
            }
        }

        private static string Where(string condition)
        {
            return string.IsNullOrWhiteSpace(condition) ? string.Empty : " WHERE " + condition;
        }
    }
}
