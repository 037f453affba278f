using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.SyvoVex.Interfaces.Interfaces;

namespace ralraRex.ARMBusinessLogic.RetailRecipe
{
    /// <summary>
    /// Продажа по электронному рецепту: чек, позиции под рецепт, рецепт и запрос погашения.
    /// </summary>
    public class RetailRecipeSaled
    {
        public CHEQUE Cheque { get; set; }

        public CHEQUE_ITEM[] ChequeItems { get; set; }

        public IERecipe RetailRecipe { get; set; }

        /// <summary>Идентификатор запроса погашения рецепта.</summary>
        public string RequestId { get; set; }
    }
}
