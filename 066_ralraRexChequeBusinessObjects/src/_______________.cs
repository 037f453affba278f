using System.ComponentModel;
using ralraRex.Common;

namespace ralraRex.Cheque.BusinessObjects
{
    /// <summary>
    /// All four kinds share the display text "Продажа", so only the stored code tells them apart.
    /// </summary>
    public enum SaleKind
    {
        [Description("Продажа")]
        [EnumDbStoreValue("USUAL")]
        Usual = 0,
        [Description("Продажа")]
        [EnumDbStoreValue("PROMO")]
        Promo = 1,
        [Description("Продажа")]
        [EnumDbStoreValue("ACCEL")]
        Accel = 2,
        [Description("Продажа")]
        [EnumDbStoreValue("ASSOC")]
        Assoc = 3
    }

    /// <summary>
    /// The states are stored by their string codes; the numeric values may be reordered only if
    /// nothing persists them as numbers.
    /// </summary>
    public enum DocumentState
    {
        /// <summary>
        /// Сохранен
        /// </summary>
        [Description("Сохранен")]
        [EnumDbStoreValue("SAVE")]
        Save = 0,

        /// <summary>
        /// Отработан
        /// </summary>
        [Description("Отработан")]
        [EnumDbStoreValue("PROC")]
        Proc = 1,

        /// <summary>
        /// Напечатан
        /// </summary>
        [Description("Напечатан")]
        [EnumDbStoreValue("PRINTED")]
        Printed = 2,

        /// <summary>
        /// Сохранен на сервер
        /// </summary>
        [Description("Сохранен на сервер")]
        [EnumDbStoreValue("SAVE_SERVER")]
        SaveServer = 3,

        /// <summary>
        /// Отложен
        /// </summary>
        [Description("Отложенный")]
        [EnumDbStoreValue("DEPOSITED")]
        Deposited = 4,
        /// <summary>
        /// Заказ из интернет магазина
        /// </summary>
        [Description("Интернет-заказ")]
        [EnumDbStoreValue("INTERNET_ORDER")]
        InternetOrder = 5,

        /// <summary>
        /// Ожидает подтверждения от оборудования
        /// </summary>
        [Description("Ожидает подтверждения от оборудования")]
        [EnumDbStoreValue("PREVIEW")]
        Preview = 6,

        /// <summary>
        /// Заказ из интернет магазина
        /// </summary>
        [Description("Интернет-заказ")]
        [EnumDbStoreValue("ESHOP")]
        EShop = 7,

        /// <summary>
        /// Чек интернет-заказа, скидки по которому ещё не рассчитаны
        /// </summary>
        [Description("Рецепт")]
        [EnumDbStoreValue("RECIPE")]
        RECIPE = 8,

        /// <summary>
        /// Чек онлайн-кассы к регистрации (скидки рассчитываются перед отправкой)
        /// </summary>
        [Description("К регистрации")]
        [EnumDbStoreValue("REPORT")]
        Report = 9,

        /// <summary>
        /// Регистрация чека подтверждена, чек сохранён
        /// </summary>
        [Description("Подтвержден")]
        [EnumDbStoreValue("CONFIRMED")]
        Confirmed = 10,

        /// <summary>
        /// Чек отработан в кассовой смене
        /// </summary>
        [Description("Отработан в смене")]
        [EnumDbStoreValue("PROCESSED")]
        Processed = 11,

        // Синоним (тот же код PROC), как состояние называет онлайн-касса (058).
        [Description("Отработан")]
        [EnumDbStoreValue("PROC")]
        PROC = Proc
    }

    /// <summary>
    /// These names match the first three PaymentType store codes but carry no attributes of their
    /// own.
    /// </summary>
    public enum TYPE_PAYMENT
    {
        TYPE1,
        TYPE2,
        TYPE3
    }

    /// <summary>
    /// None comes first, so it is the default value of the type.
    /// </summary>
    public enum PinpadType
    {
        None,
        Sber,
        MKB,
        Ingenico,
        CreditEuropeBank,
        OnlinePaymentPinpad
    }
}
