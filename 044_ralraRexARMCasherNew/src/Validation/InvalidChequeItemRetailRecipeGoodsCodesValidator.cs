namespace ralraRex.ARMCasherNew.Validation
{
    using ralraRex.ARMBusinessLogic;
    using ralraRex.RecipeAPI.Common.Enums;
    using ralraRex.RecipeAPI.Server.Enums;
    using ralraRex.SyvoVex.Interfaces.Enums;

    /// <summary>
    /// Валидация кодов товаров в РЛС позиции чека.
    /// </summary>
    internal static class InvalidChequeItemRetailRecipeGoodsCodesValidator
    {
        /// <summary>
        /// Возвращает дружественное название источника РЛС.
        /// </summary>
        /// <param name="recipeSource">Источник РЛС.</param>
        /// <returns>Дружественное название источника РЛС.</returns>
        public static string GetFriendlyRecipeSource(ERecipeSource recipeSource)
        {
            // Any source not listed, including None, shows as "Unknown".
            switch (recipeSource)
            {
                case ERecipeSource.Evvavo: return "СПАРГО";
                case ERecipeSource.Emias: return "ЕМИАС";
                case ERecipeSource.Medikata: return "МЕДИКАТА";
                default: return "Неизвестный";
            }
        }

        /// <summary>
        /// Возвращает сообщение об ошибке связок РЛС с товарами.
        /// </summary>
        /// <param name="recipeSource">Источник РЛС.</param>
        /// <param name="message">Полное сообщение об ошибке связок РЛС с товарами.</param>
        /// <param name="summaryMessage">Небольшое сообщение об ошибке связок РЛС с товарами.</param>
        public static void GetMessage(ERecipeSource recipeSource, out string message, out string summaryMessage)
        {
            string recipeSourceName = GetFriendlyRecipeSource(recipeSource);

            message = $"Позиция чека привязана к позиции льготного рецепта без связки с товаром \"{recipeSourceName}\". Требуется выбрать другой товар.";
            summaryMessage = $"Для некоторых строк нет связок с товаром \"{recipeSourceName}\".";
        }

        /// <summary>
        /// Выполняет валидацию позиций чека в зависимости от источника РЛС, типа РЛС и кодов ID_GOODS.
        /// Не работает с СПАРГО и Медиката.
        /// </summary>
        /// <param name="recipeSource">Источник РЛС.</param>
        /// <param name="recipeType">Тип РЛС.</param>
        /// <param name="idGoods">Код ID_GOODS позиции чека.</param>
        /// <param name="message">Полное сообщение об ошибке связок РЛС с товарами.</param>
        /// <param name="summaryMessage">Небольшое сообщение об ошибке связок РЛС с товарами.</param>
        public static void Validate(
            ERecipeSource recipeSource,
            ERecipeType recipeType,
            long idGoods,
            out string message,
            out string summaryMessage)
        {
            // Null outputs mean no error; every early return leaves them that way.
            message = null;
            summaryMessage = null;

            // Order matters: no source and non-benefit (non-lgota) types skip the check before any database
            // lookup.
            if (recipeSource == ERecipeSource.None)
            {
                return;
            }

            if (recipeType != ERecipeType.Draft)
            {
                return;
            }

            // Only EMIAS has a goods-code lookup; EVVAVO and Medikata Draft prescriptions always
            // pass.
            if (recipeSource == ERecipeSource.Emias)
            {
                var goodsCode = new MV_GOODS_CODE_BL()
                    .GetGoodsCodeForEmias(idGoods);

                // A missing EMIAS code for the goods is what makes the item invalid.
                if (goodsCode == null)
                {
                    GetMessage(recipeSource, out message, out summaryMessage);
                }
            }
        }

        /// <summary>
        /// Выполняет валидацию позиции чека в зависимости от источника РЛС, типа РЛС и кодов ID_GOODS.
        /// Не работает с СПАРГО и Медиката.
        /// </summary>
        /// <param name="recipeSource">Источник РЛС.</param>
        /// <param name="retailRecipeType">Тип РЛС для интернет-заказов.</param>
        /// <param name="idGoods">Код ID_GOODS позиции чека.</param>
        /// <param name="message">Полное сообщение об ошибке связок РЛС с товарами.</param>
        /// <param name="summaryMessage">Небольшое сообщение об ошибке связок РЛС с товарами.</param>
        public static void Validate(
            ERecipeSource recipeSource,
            RetailRecipeType retailRecipeType,
            long idGoods,
            out string message,
            out string summaryMessage)
        {
            // Every value except Commercial maps to the benefit type (lgota), so new internet-order types get
            // validated by default.
            ERecipeType recipeType =
                retailRecipeType == RetailRecipeType.Commercial
                ? ERecipeType.Commercial
                : ERecipeType.Draft;

            Validate(recipeSource, recipeType, idGoods, out message, out summaryMessage);
        }
    }
}
