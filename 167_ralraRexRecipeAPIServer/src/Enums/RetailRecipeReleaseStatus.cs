/*
 * Lists the release states of a retail recipe; each member pairs its numeric value with display
 * text and a stored database code given by its attributes.
 */
using System.ComponentModel;
using ralraRex.Common;

namespace ralraRex.RecipeAPI.Server.Enums
{
    public enum RetailRecipeReleaseStatus : int
    {
		[Description("Не обслуживался")]
		[EnumDbStoreValue("NOT_RELEASED")]
        NotReleased = 0,

        [Description("Обслужен")]
        [EnumDbStoreValue("RELEASED")]
        Released = 1,

        [Description("Ошибка")]
        [EnumDbStoreValue("ERROR")]
        Error = 2,

        [Description("Отменен")]
        [EnumDbStoreValue("CANCELED")]
        Canceled = 3
    }
}
