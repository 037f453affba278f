using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCommon.Log;
using ralraRex.Loyalty;
using ralraRex.Loyalty.Domestic;

namespace ralraRex.ARMCasher.Loyalty
{
    /// <summary>
    /// Собственная программа лояльности сети с картой покупателя: клиент её службы (часть 147,
    /// api/Ld/...). Баллы карты списываются в оплату чека до его печати (Debit) и начисляются за
    /// чек после печати (Charge); отмена транзакции чека (Rollback) откатывает в службе операции
    /// этой транзакции; при возврате служба возвращает списанные и отменяет начисленные по чеку
    /// продажи баллы (Refund). Скидка программы — списываемые баллы (DiscountSum карты).
    /// </summary>
    public class LoyaltyDomesticProgram : ILoyaltyProgram
    {
        private readonly LoyaltySettings _settings;
        private readonly LoyaltyDomestic _card;
        private readonly List<Guid> _transactions = new List<Guid>();
        private LoyaltyCardInfo _cardInfo;

        public LoyaltyDomesticProgram(LoyaltySettings settings, string clientId, string cardNumber)
        {
            _settings = settings;
            _card = new LoyaltyDomestic
            {
                BARCODE = clientId,
                NUMBER = string.IsNullOrEmpty(cardNumber) ? clientId : cardNumber,
                DCT_NAME = Name
            };
        }

        public string Name
        {
            get { return _settings != null && !string.IsNullOrWhiteSpace(_settings.NAME) ? _settings.NAME : LoyaltyType.ToString(); }
        }

        public LoyaltyType LoyaltyType
        {
            get { return LoyaltyType.Domestic; }
        }

        public Guid IdGlobal
        {
            get { return _settings != null ? _settings.ID_LOYALTY_SETTINGS_GLOBAL : Guid.Empty; }
        }

        public int SortOrder
        {
            get { return (int)LoyaltyType; }
        }

        /// <summary>Списываемые баллы — явная скидка карты (DiscountManager, LP_DOMESTIC).</summary>
        public bool IsExplicitDiscount
        {
            get { return true; }
        }

        /// <summary>Служба программы правил совместимости не ведёт.</summary>
        public bool IsCompatibleTo(Guid idDiscount)
        {
            return true;
        }

        /// <summary>Параметры программы из её настроек (XML Params; не заданы — null).</summary>
        public object GetLoyaltyParams()
        {
            if (_settings == null || string.IsNullOrWhiteSpace(_settings.SETTINGS))
                return null;
            using (var reader = new StringReader(_settings.SETTINGS))
                return new XmlSerializer(typeof(Params)).Deserialize(reader);
        }

        /// <summary>Списать можно не больше баланса карты и суммы чека.</summary>
        public void PreOrderCalculation(CHEQUE cheque)
        {
            _card.DiscountSum = Math.Max(0m, Math.Min(_card.DiscountSum, Math.Min(_card.BONUS_SUMM, cheque.SUMM)));
        }

        /// <summary>Карта в службе (GetClientCardInfo); её баланс становится балансом карты чека.</summary>
        public LoyaltyCardInfo GetLoyaltyCardInfo(bool refresh)
        {
            if (_cardInfo != null && !refresh)
                return _cardInfo;
            Card card = LoyaltyProgManager.CallLoyaltyDomestic<Card>("GetClientCardInfo?barcode=" + Uri.EscapeDataString(_card.BARCODE ?? string.Empty), null);
            _card.BONUS_SUMM = card.BALANCE;
            _cardInfo = new LoyaltyCardInfo
            {
                Balance = card.BALANCE,
                CardNumber = card.BARCODE,
                ClientName = string.Join(" ", new[] { card.LAST_NAME, card.FIRST_NAME, card.PATRONYMIC }.Where(n => !string.IsNullOrWhiteSpace(n))),
                Phone = card.PHONE,
                CardStatus = card.CARD_STATUS.ToString()
            };
            return _cardInfo;
        }

        public DISCOUNT2_CARD_POLICY GetLoyaltyCard()
        {
            return _card;
        }

        public void BeginTransaction()
        {
            _transactions.Clear();
        }

        public void Debit(CHEQUE cheque, decimal points)
        {
            if (points <= 0)
                return;
            try
            {
                ApiDebetResponce response = LoyaltyProgManager.CallLoyaltyDomestic<ApiDebetResponce>("Debit",
                    new ApiDebetRequest { CardNumber = _card.NUMBER, Cheque = ToApiCheque(cheque, points) });
                _transactions.Add(response.TransactionId);
            }
            catch (Exception ex)
            {
                throw new LoyaltyException(this, "Ошибка списания баллов", ex);
            }
        }

        /// <summary>
        /// Чек уже напечатан: ошибка службы только записывается в журнал (баллы не начислены), продажа
        /// состоялась.
        /// </summary>
        public void Charge(CHEQUE cheque)
        {
            try
            {
                ApiChargeResponce response = LoyaltyProgManager.CallLoyaltyDomestic<ApiChargeResponce>("Charge",
                    new ApiChargeRequest { CardNumber = _card.NUMBER, Cheque = ToApiCheque(cheque, _card.DiscountSum) });
                if (response.TransactionId != Guid.Empty)
                    _transactions.Add(response.TransactionId);
                _card.AcquiredBalanceChange = response.ChargedPoints;
            }
            catch (Exception ex)
            {
                ARMLogger.ErrorException(string.Format("Баллы по чеку {0} не начислены (карта {1})", cheque.ID_CHEQUE_GLOBAL, _card.NUMBER), ex);
            }
        }

        /// <summary>Операции транзакции остаются в службе.</summary>
        public void Commit()
        {
            _transactions.Clear();
        }

        /// <summary>
        /// Операции транзакции откатываются в службе, последняя первой; неудачный откат только
        /// записывается в журнал.
        /// </summary>
        public void Rollback()
        {
            for (int i = _transactions.Count - 1; i >= 0; i--)
            {
                try
                {
                    LoyaltyProgManager.CallLoyaltyDomestic<ApiRollbackResponce>("Rollback?transactionId=" + _transactions[i], null);
                }
                catch (Exception ex)
                {
                    ARMLogger.ErrorException(string.Format("Не удалось откатить транзакцию {0} собственной программы лояльности", _transactions[i]), ex);
                }
            }
            _transactions.Clear();
        }

        public ILpTransResult RefundDebit(CHEQUE baseCheque, CHEQUE returnCheque, List<CHEQUE> refundCheques)
        {
            return Refund(OperationType.DEBIT, baseCheque, returnCheque, "Возврат списанных баллов");
        }

        public ILpTransResult RefundCharge(CHEQUE baseCheque, CHEQUE returnCheque, List<CHEQUE> refundCheques)
        {
            return Refund(OperationType.CHARGE, baseCheque, returnCheque, "Отмена начисленных баллов");
        }

        /// <summary>
        /// Возврат операции чека продажи по чеку возврата; null — возвращать нечего (операции не было
        /// или она уже отменена).
        /// </summary>
        private ILpTransResult Refund(OperationType operation, CHEQUE baseCheque, CHEQUE returnCheque, string title)
        {
            ApiRefundResponce response;
            try
            {
                response = LoyaltyProgManager.CallLoyaltyDomestic<ApiRefundResponce>("Refund", new ApiRefundRequest
                {
                    CardNumber = _card.NUMBER,
                    OperationType = operation,
                    BaseChequeId = baseCheque.ID_CHEQUE_GLOBAL,
                    ChequeId = returnCheque.ID_CHEQUE_GLOBAL
                });
            }
            catch (Exception ex)
            {
                throw new LoyaltyException(this, title + ": ошибка службы программы", ex);
            }
            if (response.IsCanceled || response.RefundPoints == 0)
                return null;
            _transactions.Add(response.TransactionId);
            return new LpTransResult(Name, new[] { string.Format("{0}: {1:0.##}, баланс {2:0.##}", title, response.RefundPoints, response.Balance) });
        }

        private static ApiCheque ToApiCheque(CHEQUE cheque, decimal points)
        {
            return new ApiCheque { ChequeId = cheque.ID_CHEQUE_GLOBAL, Sum = cheque.SUMM, DiscountSum = points };
        }
    }
}
