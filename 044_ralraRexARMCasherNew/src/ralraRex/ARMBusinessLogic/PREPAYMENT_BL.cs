using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using Dapper;
using ralraRex.ARMCommon.Config;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Авансовый чек: ставки НДС для его позиции (из локальной БД кассы), комментарий его
    /// интернет-заказа и имена свойств для привязки списков формы.
    /// </summary>
    public static class PREPAYMENT_BL
    {
        /// <summary>Действующие ставки НДС по возрастанию.</summary>
        public static List<TaxType> GetTaxType()
        {
            using (var connection = new SqlConnection(AppConfigManager.LocalConnectionString))
            {
                return connection.Query<TaxType>(
                    "SELECT Name = NAME, Tax_Rate = TAX_RATE FROM TAX_TYPE WHERE DATE_DELETED IS NULL ORDER BY TAX_RATE")
                    .ToList();
            }
        }

        /// <summary>
        /// Комментарий интернет-заказа, по которому пробит чек предоплаты idChequeGlobal (заказ —
        /// документ-основание чека; из БД сервера аптеки); null — чек не по заказу.
        /// </summary>
        public static string GetInternetOrderComment(Guid idChequeGlobal)
        {
            using (var connection = new SqlConnection(AppConfigManager.ConnectionString))
            {
                return connection.Query<string>(
                    "SELECT IO.COMMENTS FROM CHEQUE C INNER JOIN INTERNET_ORDER IO ON IO.ID_INTERNET_ORDER_GLOBAL = C.ID_DOCUMENT_BASE_GLOBAL " +
                    "WHERE C.ID_CHEQUE_GLOBAL = @idChequeGlobal", new { idChequeGlobal })
                    .FirstOrDefault();
            }
        }

        /// <summary>Имя свойства из выражения вида x => x.Name (для DisplayMember).</summary>
        public static string GetPropertyName<T, TProperty>(Expression<Func<T, TProperty>> property)
        {
            var member = property.Body as MemberExpression;
            if (member == null)
                throw new ArgumentException("Ожидается обращение к свойству", "property");
            return member.Member.Name;
        }
    }
}
