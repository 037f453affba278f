/*
 * Holds a recipe's processing status and an optional error reason, and renders them as one display
 * string.
 */
using ralraRex.RecipeAPI.Server.Enums;

namespace ralraRex.RecipeAPI.Server.Entities {
    /// <summary>
    /// Информация ор статусе обработки рецепта
    /// </summary>
    public class RetailRecipeReleaseStatusInfo {
        /// <summary>
        /// Both arguments are optional, so the parameterless call yields NotReleased with a null
        /// error; RetailRecipeSaleSave relies on this when no status is supplied.
        /// </summary>
        public RetailRecipeReleaseStatusInfo(RetailRecipeReleaseStatus releaseStatus = RetailRecipeReleaseStatus.NotReleased, string releaseError = null) {
            ReleaseStatus = releaseStatus;
            ReleaseError = releaseError;
        }
        
        /// <summary>
        /// Статус рецепта
        /// </summary>
        public RetailRecipeReleaseStatus ReleaseStatus { get; set; }

        /// <summary>
        /// Причина ошибки
        /// </summary>
        public string ReleaseError { get; set; }


        public override string ToString() {
            string s = ReleaseStatus.ToString();
            var error = ReleaseError;
            // The error is appended in parentheses only when non-empty: NotReleased with error "x"
            // gives "NotReleased (x)", while a null or empty error gives just the status name.
            if(!string.IsNullOrEmpty(error)) {
                return string.Format("{0} ({1})", s, error);
            }
            return s;
        }
    }
}
