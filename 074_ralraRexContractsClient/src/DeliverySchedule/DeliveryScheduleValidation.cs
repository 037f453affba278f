/*
 * Checks a delivery schedule entry against the existing list and gathers every failed rule into
 * one text, one line per problem. An empty result means the entry passed. It checks for a missing
 * name, a name already used by another entry, a missing recipient, a start after the end, and a
 * period that overlaps another entry for the same contractor.
 */
using System.Text;
using ralraRex.Contracts.BusinessObjects;
using System.Collections.Generic;
using System.Linq;
namespace ralraRex.Contracts.Client.DeliverySchedule
{
    public static class DeliveryScheduleValidation
    {
        public static string Validate(List<CONTRACTS_DELIVERY> current, CONTRACTS_DELIVERY added)
        {
            var result = new StringBuilder();
            if (string.IsNullOrWhiteSpace(added.NAME))
            {
                result.AppendLine("Не задано наименование графика поставки.");
            }
            // Entries with the same global id as the one being checked are skipped, so an edited
            // record is not compared with its own saved copy.
            if (current.Any(c => c.ID_CONTRACTS_DELIVERY_GLOBAL != added.ID_CONTRACTS_DELIVERY_GLOBAL && c.NAME == added.NAME))
            {
                result.AppendLine($"Поставка с наименованием {added.NAME} уже существует.");
            }
            if (added.ID_CONTRACTOR == 0)
            {
                result.AppendLine("Не указан получатель.");
            }
            if (added.DATE_FROM > added.DATE_TO)
            {
                result.AppendLine("Начало периода не может начинаться раньше его окончания.");
            }
            // There is an overlap if the new start falls inside the other period, or if the new
            // period starts earlier and reaches the other start; for example, other 1–10 and new
            // 5–20 match the first test, and new 0–1 matches the second, because touching ends
            // count.
            if (current.Any(c => c.ID_CONTRACTS_DELIVERY_GLOBAL != added.ID_CONTRACTS_DELIVERY_GLOBAL
                    && c.ID_CONTRACTOR_GLOBAL == added.ID_CONTRACTOR_GLOBAL
                    && (added.DATE_FROM >= c.DATE_FROM && added.DATE_FROM <= c.DATE_TO
                     || added.DATE_FROM < c.DATE_FROM && c.DATE_FROM <= added.DATE_TO)))
            {
                result.AppendLine($"Указанный период {added.DATE_FROM:d}-{added.DATE_TO:d} пересекается с периодом другого графика поставки.");
            }
            // Trimming removes the line break left by the last AppendLine, so no errors gives an
            // empty string.
            return result.ToString().Trim(new[] { '\r', '\n' });
        }
    }
}
