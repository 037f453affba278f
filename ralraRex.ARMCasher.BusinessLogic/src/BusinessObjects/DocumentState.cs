using System.ComponentModel;
using ralraRex.Common;

namespace ralraRex.ARMCasher.BusinessObjects
{
    /// <summary>
    /// Состояние чека; в БД хранится код (CHEQUE.DOCUMENT_STATE), те же коды, что у серверного чека.
    /// </summary>
    public enum DocumentState
    {
        [Description("Сохранен")]
        [EnumDbStoreValue("SAVE")]
        Save = 0,

        [Description("Отработан")]
        [EnumDbStoreValue("PROC")]
        PROC = 1,

        [Description("Напечатан")]
        [EnumDbStoreValue("PRINTED")]
        Printed = 2,

        [Description("Сохранен на сервер")]
        [EnumDbStoreValue("SAVE_SERVER")]
        SaveServer = 3,

        [Description("Отложен")]
        [EnumDbStoreValue("DEPOSITED")]
        Deposite = 4,

        /// <summary>Отложенный чек (то же, что Deposite).</summary>
        Deferred = Deposite,

        [Description("Интернет-заказ")]
        [EnumDbStoreValue("INTERNET_ORDER")]
        InternetOrder = 5,

        [Description("Предпросмотр")]
        [EnumDbStoreValue("PREVIEW")]
        Preview = 6,

        [Description("Интернет-магазин")]
        [EnumDbStoreValue("ESHOP")]
        EShop = 7,

        /// <summary>Чек редактируется кассиром, ещё не сохранён (то же, что Save).</summary>
        Edit = Save,

        /// <summary>Отложенный чек, уже не провизора: обычный сохранённый (то же, что Save).</summary>
        NonProvisor = Save,

        /// <summary>Чек пробит на ККМ (то же, что Printed).</summary>
        Prepared = Printed,

        /// <summary>Чек пробит онлайн-кассой банка и готов к выгрузке на сервер (то же, что Printed).</summary>
        AllowSend = Printed,

        /// <summary>Чек, пробитый онлайн-кассой без печати на ККМ, загружен в БД кассы (то же, что Printed).</summary>
        Loaded = Printed
    }
}
