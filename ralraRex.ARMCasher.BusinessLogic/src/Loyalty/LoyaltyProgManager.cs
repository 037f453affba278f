using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.Loyalty
{
    /// <summary>
    /// Общие правила программ лояльности кассы: разнесение суммы (скидки, кредита) по позициям
    /// чека и тексты акций для чека.
    /// </summary>
    public static partial class LoyaltyProgManager
    {
        private const decimal Kopeck = 0.01m;

        /// <summary>
        /// Префикс номеров карт «Аптечного кошелька» (appSettings PharmacyWalletCardPrefix); не задан —
        /// таких карт нет ("-" не начинает ни один номер карты).
        /// </summary>
        public static string PharmacyWalletCardPrefix
        {
            get
            {
                string prefix = ConfigurationManager.AppSettings["PharmacyWalletCardPrefix"];
                return string.IsNullOrEmpty(prefix) ? "-" : prefix;
            }
        }

        /// <summary>
        /// Разносит amount по позициям пропорционально их суммам (total — сумма чека), с точностью
        /// до копейки: округлённый остаток достаётся позициям с большей суммой. Доля позиции не
        /// больше её суммы, а с keepKopeck — на позиции остаётся хотя бы копейка (позиция с нулевой
        /// суммой не пробивается на ККМ). Сумма, которую позиции не вмещают, не разносится.
        /// </summary>
        public static IDictionary<Guid, decimal> Distribute(IEnumerable<KeyValuePair<Guid, decimal>> items, decimal total, decimal amount, bool keepKopeck = true)
        {
            if (items == null)
                throw new ArgumentNullException("items");

            List<KeyValuePair<Guid, decimal>> list = items.ToList();
            Dictionary<Guid, decimal> result = list.ToDictionary(i => i.Key, i => 0m);
            Dictionary<Guid, decimal> limits = list.ToDictionary(i => i.Key, i => Math.Max(0m, i.Value - (keepKopeck ? Kopeck : 0m)));
            if (amount <= 0 || total <= 0)
                return result;

            amount = Math.Min(Math.Round(amount, 2), limits.Values.Sum());
            foreach (KeyValuePair<Guid, decimal> item in list)
                result[item.Key] = Math.Min(limits[item.Key], Math.Round(amount * item.Value / total, 2, MidpointRounding.AwayFromZero));

            decimal rest = amount - result.Values.Sum();
            foreach (KeyValuePair<Guid, decimal> item in list.OrderByDescending(i => i.Value))
            {
                if (rest == 0)
                    break;
                // Излишек (rest < 0) снимается, недостача добавляется в пределах суммы позиции.
                decimal change = rest > 0 ? Math.Min(rest, limits[item.Key] - result[item.Key]) : Math.Max(rest, -result[item.Key]);
                result[item.Key] += change;
                rest -= change;
            }
            return result;
        }

        /// <summary>
        /// Акции, применённые к чеку (названия программ дисконтирования со скидкой на позиции), по
        /// одной в строке; пустая строка — акций нет.
        /// </summary>
        public static string GetMarketingActionsText(CHEQUE cheque)
        {
            if (cheque == null)
                return string.Empty;
            return string.Join(Environment.NewLine, cheque.DiscountList
                .Where(d => d.AMOUNT > 0 && !string.IsNullOrWhiteSpace(d.DISCOUNT2_NAME))
                .Select(d => d.DISCOUNT2_NAME)
                .Distinct());
        }
    }
}
