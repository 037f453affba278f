
namespace ralraRex.SyvoVex.Interfaces.Interfaces
{
    /// <summary>
    /// One line of a prescription, with the amount chosen for dispensing.
    /// </summary>
    public interface IERecipeItem
    {
        // Международное непатентованное наименование (если ЕРСЛП-ID не указан)
        string MnnName { get; set; }
        /// <summary>
        /// Read-only; combines the cure form and dosage for display.
        /// </summary>
        string CureFormAndDosage { get; }
        /// <summary>
        /// Число атомов АТХ
        /// </summary>
        int? QuantityAtom { get; set; }
        /// <summary>
        /// единица измерения
        /// </summary>
        string Unit { get; set; }
        /// <summary>
        /// Отображаемое кол-во атомов АТХ
        /// </summary>
        string QuantityAtomView { get; }
        /// <summary>
        /// выбранное кол-во упаковок (БРУТТО)
        /// </summary>
        int QuantityTake { get; set; }
        /// <summary>
        /// выбран для отпуска?
        /// </summary>
        bool Released { get; set; }
        /// <summary>
        /// Trade name of the product matched to this line.
        /// </summary>
        string TrnName { get; set; }
        string LotName { get; set; }
        string SearchQuery { get; set; }
        /// <summary>
        /// Identifies this line within its prescription.
        /// </summary>
        string ItemGuid { get; set; }
        string CureFormName { get; set; }
        /// <summary>
        ///  доплнительная информация по числу предыдущих отпусков
        /// </summary>
        string SalesBefore { get; set; }
        string ProductName { get; set; }
        string Dosage { get; set; }
        /// <summary>
        /// Гуид рецепта. Выставляется автоматом
        /// </summary>
        string RecipeGuid { get; set; }
        /// <summary>
        /// Полный текст указаний врача
        /// </summary>
        string SigText { get; set; }
        /// <summary>
        /// Search text used with SearchQuery when matching products.
        /// </summary>
        string PrefixSearchQuery { get; set; }

        /// <summary>
        /// Льготная цена. Возвращается для информации. Отдавать не нужно.
        /// </summary>
        decimal? BenefitPrice { get; set; }

        /// <summary>
        /// Льготная сумма. Возвращается для информации.
        /// </summary>
        decimal? BenefitSum { get; }
        
        /// <summary>
        /// Полная сумма
        /// </summary>
        decimal TotalSum { get; set; }
    }
}
