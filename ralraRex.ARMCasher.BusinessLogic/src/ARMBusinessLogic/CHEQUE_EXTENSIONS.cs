using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.CommonEx;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Дозагрузка списков чеков (списки грузятся одними шапками): оплаты и строки чеков.
    /// </summary>
    public static class CHEQUE_EXTENSIONS
    {
        /// <summary>Загружает оплаты чеков списка и пересчитывает их суммы по видам оплаты.</summary>
        public static void Fill(IList cheques, ServerType serverType, CHEQUE_BL chequeBl, CHEQUE_PAYMENT_BL paymentBl)
        {
            if (cheques == null)
                return;
            foreach (CHEQUE cheque in cheques.OfType<CHEQUE>())
            {
                if (cheque.CHEQUE_PAYMENTS == null || !cheque.CHEQUE_PAYMENTS.Any())
                    cheque.SetChequePayments(paymentBl.List(cheque.ID_CHEQUE_GLOBAL, serverType));
            }
        }

        /// <summary>Загружает строки чеков списка, у которых строк ещё нет.</summary>
        public static void FillItems(IEnumerable<CHEQUE> cheques, ServerType serverType, CHEQUE_BL chequeBl)
        {
            if (cheques == null)
                return;
            foreach (CHEQUE cheque in cheques.Where(c => c.CHEQUE_ITEMS.Count == 0))
            {
                cheque.CHEQUE_ITEMS.AddRange(chequeBl.ListChequeItem(cheque.ID_CHEQUE_GLOBAL, serverType));
                cheque.CalculateFields();
            }
        }
    }

    /// <summary>Дисконтные карты и полисы (DISCOUNT2_CARD и карты, применённые в чеках).</summary>
    public class DISCOUNT2_CARD_POLICY_BL
    {
        private const string CardSelect = "SELECT c.* FROM DISCOUNT2_CARD c";

        /// <summary>
        /// Поиск карт: по началу штрихкода barcode, по номеру телефона владельца phone или по
        /// маске номера/штрихкода mask (% — любые символы); без условий — все действующие карты.
        /// error — текст ошибки (список тогда пуст).
        /// </summary>
        public List<DISCOUNT2_CARD_POLICY> List(string barcode, string phone, string mask, out string error)
        {
            error = null;
            List<string> where = new List<string> { "c.DATE_DELETED IS NULL" };
            if (!string.IsNullOrEmpty(barcode)) where.Add("c.BARCODE LIKE @barcode + '%'");
            if (!string.IsNullOrEmpty(phone)) where.Add("c.MEMBER_PHONE = @phone");
            if (!string.IsNullOrEmpty(mask)) where.Add("(c.NUMBER LIKE @mask OR c.BARCODE LIKE @mask)");
            try
            {
                return ArmDb.Query<DISCOUNT2_CARD_POLICY>(ServerType.Local,
                    CardSelect + " WHERE " + string.Join(" AND ", where) + " ORDER BY c.NUMBER", new { barcode, phone, mask });
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                error = ex.Message;
                return new List<DISCOUNT2_CARD_POLICY>();
            }
        }

        /// <summary>Карта типа idCardTypeGlobal со штрихкодом barcode (Guid.Empty — не найдена).</summary>
        public System.Guid FindAnyDiscountCardByType(string barcode, System.Guid idCardTypeGlobal)
        {
            return ArmDb.Query<System.Guid?>(ServerType.Local,
                "SELECT TOP 1 c.ID_DISCOUNT2_CARD_GLOBAL FROM DISCOUNT2_CARD c WHERE c.BARCODE = @barcode " +
                "AND c.ID_DISCOUNT2_CARD_TYPE_GLOBAL = @idCardTypeGlobal AND c.DATE_DELETED IS NULL",
                new { barcode, idCardTypeGlobal }).FirstOrDefault() ?? System.Guid.Empty;
        }

        /// <summary>Карты, предъявленные в чеке idChequeGlobal.</summary>
        public List<DISCOUNT2_CARD_POLICY> ListChequeDiscountCard(System.Guid idChequeGlobal)
        {
            ServerType serverType = MultiServerBL.OnlineState == OnlineState.Online ? ServerType.Server : ServerType.Local;
            return ArmDb.Query<DISCOUNT2_CARD_POLICY>(serverType,
                CardSelect + " JOIN CHEQUE_DISCOUNT2_CARD cc ON cc.ID_DISCOUNT2_CARD_GLOBAL = c.ID_DISCOUNT2_CARD_GLOBAL " +
                "WHERE cc.ID_CHEQUE_GLOBAL = @idChequeGlobal", new { idChequeGlobal });
        }
    }

    /// <summary>
    /// Доверительные письма (оплата по письму организации), общие для касс аптеки.
    /// </summary>
    public class TrustLetterArmShared
    {
        /// <summary>Снимает доверительное письмо с чека idChequeGlobal (при возврате по чеку).</summary>
        public void Delete(System.Guid idChequeGlobal)
        {
            ArmDb.Execute(ServerType.Server,
                "UPDATE TRUST_LETTER SET ID_CHEQUE_GLOBAL = NULL, DATE_MODIFIED = GETDATE() WHERE ID_CHEQUE_GLOBAL = @idChequeGlobal",
                new { idChequeGlobal });
        }
    }
}
