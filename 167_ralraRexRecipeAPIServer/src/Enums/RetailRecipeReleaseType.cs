using System.ComponentModel;
using ralraRex.Common;

namespace ralraRex.RecipeAPI.Server.Enums
{
    /// <summary>
    /// How a prescription was handed over; the stored value comes from EnumDbStoreValue.
    /// </summary>
    public enum RetailRecipeReleaseType : int
    {
		[Description("Оффлайн")]
		[EnumDbStoreValue("OFFLINE")]
        Offline = 0,

        [Description("Самовывоз")]
        [EnumDbStoreValue("PICKUP")]
        Pickup = 1,

        [Description("Доставка")]
        [EnumDbStoreValue("DELIVERY")]
        Delivery = 2,

        /// <summary>Отпуск вручную на кассе (то же, что Offline).</summary>
        Manual = Offline,

        /// <summary>Выдача интернет-заказа (то же, что Pickup).</summary>
        Internet = Pickup,

    }
}
