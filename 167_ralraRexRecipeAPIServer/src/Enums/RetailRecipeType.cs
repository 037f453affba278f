/*
 * Classifies a retail recipe as not a recipe, benefit or commercial, each with display text and a
 * stored code. The later aliases repeat the attributes of the member they equal, so either name
 * maps to the same code.
 */
using System.ComponentModel;
using ralraRex.Common;

namespace ralraRex.RecipeAPI.Server.Enums
{
    /// <summary>
    /// Тип рецепта
    /// </summary>
    public enum RetailRecipeType : int
    {
		/// <summary>
		/// Zero is the enum's default, so an unset type reads as not a recipe.
		/// </summary>
		[Description("")]
		[EnumDbStoreValue("IS_NOT_RECIPE")]
        IsNotRecipe = 0,

        [Description("Льготный")]
		[EnumDbStoreValue("BENEFIT")]
		Benefit = 1,

		[Description("Коммерческий")]
		[EnumDbStoreValue("COMMERCIAL")]
		Commercial = 2,
        // Синонимы (те же значения; хранимые коды и описания - основных имен).
        [Description("Льготный")]
        [EnumDbStoreValue("BENEFIT")]
        Electronic = Benefit,
        /// <summary>
        /// Aliases share the value of Benefit, so turning the number back into a name may yield any
        /// of them.
        /// </summary>
        [Description("Льготный")]
        [EnumDbStoreValue("BENEFIT")]
        Free = Benefit,
        [Description("Коммерческий")]
        [EnumDbStoreValue("COMMERCIAL")]
        Provision = Commercial,
    }
}
