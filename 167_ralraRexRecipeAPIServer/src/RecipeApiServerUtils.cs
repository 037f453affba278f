using System;
using ralraRex.SyvoVex.Interfaces.Interfaces;

namespace ralraRex.RecipeAPI.Server {
    public class RecipeApiServerUtils {
        /// <summary>
        /// Проверка, что строка является правильным идентификатором рецепта GUID и его парсинг
        /// </summary>
        /// <param name="value">Строка идентификатора рецепта</param>
        /// <param name="guid">Результат парсинга строки идентификатора рецепта</param>
        /// <returns>Результат парсинга строки идентификатора рецепта</returns>
        public static bool GuidIsOk(string value, out Guid guid) {
            // On a failed parse the out value is replaced with a fresh Guid, so callers get a
            // usable identifier even when false is returned.
            bool parseOk = Guid.TryParse(value, out guid);
            if(!parseOk) {
                guid = Guid.NewGuid();
            }
            return parseOk;
        }

        /// <summary>
        /// Mutates the prescription in place: an unparsable prescription id gets a new random Guid,
        /// an unparsable prescribing id becomes the empty Guid.
        /// </summary>
        public static void NormalRecipe(IERecipe recipe) {
            if(recipe == null) {
                throw new ArgumentNullException("recipe");
            }

            Guid guid;
            if(!GuidIsOk(recipe.RecipeGuid, out guid)) {
                recipe.RecipeGuid = guid.ToString();
            }
            if(!Guid.TryParse(recipe.PrescribingGuid, out guid)) {
                recipe.PrescribingGuid = Guid.Empty.ToString();
            }
        }
    }
}
