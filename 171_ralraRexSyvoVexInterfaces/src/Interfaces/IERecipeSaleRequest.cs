using System.Collections.Generic;
using ralraRex.SyvoVex.Interfaces.Entities;

namespace ralraRex.SyvoVex.Interfaces.Interfaces
{
    /// <summary>
    /// Sale contract; the lots taken must match the prescription lines being dispensed.
    /// </summary>
    public interface IERecipeSaleRequest : IERecipeBaseRequest
    {   
        ERecipeCheque Cheque { get; set; }
        // только для указания, что продажа проходила в рамках самозанятых. В остальных случаях передавать не нужно.
        ERecipeContractorSelf ContractorSelf { get; set; }
        IEnumerable<ERecipeLotTake> LotTakes { get; set; }
        RetailRecipeUpsertSaleInfo RetailRecipeInfo { get; set; }
        PharmacistInfo PharmacistInfo { get; set; }
    }
}
