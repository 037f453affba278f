using System;
using System.Collections.Generic;
using ralraRex.RecipeAPI.Server.Enums;
using ralraRex.SyvoVex.Interfaces.Interfaces;

namespace ralraRex.RecipeAPI.Server.Entities {
    /// <summary>
    /// Input for RetailRecipeSaleSave; every collection and nullable member here may be null, and
    /// that method writes only the XML nodes whose data is present.
    /// </summary>
    public class RetailRecipeSaleSaveArgument {
        /// <summary>
        /// Идентификатор запроса
        /// </summary>
        public string RequestId { get; set; }

        /// <summary>
        /// Рецепт
        /// </summary>
        public IERecipe RetailRecipe { get; set; }

        /// <summary>
        /// Коллекция связи реалзиаци с позицией в чеке 
        /// <para>(Ключ: <see cref="IERecipeItem.ItemGuid"/>, Значение: <see cref="GC.ID_CHEQUE_ITEM_GLOBAL"/>)</para> 
        /// </summary>
        public Dictionary<string, List<Guid>> RecipeSale2ChequeItems { get; set; }

        /// <summary>
        /// Выгружено ли в ПЦ
        /// </summary>
        public bool IsPCExported { get; set; }

        /// <summary>
        /// Тип рецепта
        /// </summary>
        public RetailRecipeType RecipeType { get; set; }

        /// <summary>
        /// Идентификатор контрагента, выписавшшего рецепт (столбец CORRESP_GLOBAL.ID_CORRESP_GLOBAL)
        /// </summary>
        public Guid? IdContractorGlobal { get; set; }

        /// <summary>
        /// Идентификатор внешнего контрагента, выписавшшего рецепт (столбец CUSTOM_CORRESP_GLOBAL.ID_CUSTOM_CORRESP_GLOBAL)
        /// </summary>
        public Guid? IdExtContractorGlobal { get; set; }

        /// <summary>
        /// Источник появления рецепта
        /// </summary>
        public RetailRecipeReleaseType RecipeReleaseType { get; set; }

        /// <summary>
        /// Коллекция дополнительной информации о реализации рецепта, полученной из Интернет-заказа
        /// </summary>
        public Dictionary<string, AdditionInfoFromInternetOrder> RecipeSaleInfoFromInternetOrder { get; set; }

        /// <summary>
        /// Статус обработки рецепта
        /// </summary>
        public RetailRecipeReleaseStatusInfo RecipeReleaseStatusInfo { get; set; }
    }
}
