namespace ralraRex.SyvoVex.Interfaces.Enums
{
    /// <summary>
    /// Benefit prescription versus one for a commercial order; value 0 is the benefit type.
    /// </summary>
    public enum ERecipeType
    {
        /// <summary>
        /// льготный рецепт
        /// </summary>
        lgota = 0,
        /// <summary>
        /// рецепт для коммерческого заказа
        /// </summary>
        commercial = 1,

        // Синонимы: льготный (бесплатный, электронный) и коммерческий рецепт под именами вызывающих.
        FINAL = lgota,
        Free = lgota,
        Draft = lgota,
        Electronic = lgota,
        Provision = commercial,
        Paper = commercial,
        Commercial = commercial
    }
}
