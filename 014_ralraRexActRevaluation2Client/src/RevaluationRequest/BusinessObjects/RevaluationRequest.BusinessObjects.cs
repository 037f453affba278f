/*
 * Declares the revaluation request type, where NotSet and Unknown are both 0, and a three-state
 * print-price flag whose Description attributes carry its display text.
 */
using System.ComponentModel;
using ralraRex.MetaData.Core;

namespace ralraRex.ActRevaluation2.Client.RevaluationRequest.BusinessObjects
{
    public enum RevaluationRequestType
    {
        Unknown = 0,
        Price = 1,
        Adprice = 2,

        // Синоним: тип не задан.
        NotSet = Unknown
    }

    public enum ERevaluationRequestPrintPrice
    {
        [Description("Не задано")] None = -1,
        [Description("Нет")] No = 0,
        [Description("Да")] Yes = 1
    }
}
