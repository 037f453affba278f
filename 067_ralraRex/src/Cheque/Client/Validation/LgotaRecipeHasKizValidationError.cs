/*
 * Validation error that blocks undoing the processing of a preferential-recipe cheque containing
 * marked goods, unless the system option allowing such edits is on. The message is set only in
 * that case.
 */
using System;
using ralraRex.Cheque.Server;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.MetaData.Core;

namespace ralraRex.Cheque.Client.Validation
{
  public class LgotaRecipeHasKizValidationError : BaseValidationError
  {
    public LgotaRecipeHasKizValidationError(Guid idChequeGlobal)
    {
      var blCh = new CHEQUE_BL();
      bool allowEdit = Utils.GetBool(SysOption.GetValue("LGOTA_RECIPE_KIZ_GOODS_ALLOW_EDIT"));
      if (!allowEdit && blCh.IsLgotaRecipe(idChequeGlobal) && blCh.ContainsKiz(idChequeGlobal))
      {
        _message = "Разотработка невозможна. Чек по льготному рецепту содержит маркированный товар.";
      }
    }
  }
}
