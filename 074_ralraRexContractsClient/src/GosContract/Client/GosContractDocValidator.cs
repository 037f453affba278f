/*
 * Checks an IGosContractDoc and its items against a GOS_CONTRACT and adds the results to
 * ValidationArgs. ValidateDoc runs document-level checks, turning task program problems into
 * errors or warnings depending on the processing flag, and checks the sum only when every item
 * binds to contract goods. ValidateItem uses reflection to find the
 * GosContractDocItemPropertyAttribute on the edited property and chooses a goods, quantity or
 * price check from its kind. A system option read once at construction decides whether quantity
 * overdue counts as an error or a warning.
 */
using System;
using System.Reflection;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Contracts.Client.GosContract.BusinessObject;
using ralraRex.Contracts.Client.GosContract.Validation;
using ralraRex.MetaData.Core;
using ralraRex.SupplierDataCheck.Interfaces;

namespace ralraRex.Contracts.Client.GosContract.Client
{
    public class GosContractDocValidator
    {
        private readonly bool _threatQuantityOverdueAsError;
        public GosContractDocValidator()
        {
            // Read once per validator instance; later option changes do not affect it.
            _threatQuantityOverdueAsError = Utils.GetBool(SysOption.GetValue("GOS_CONTRACT_THREAT_QUANTITY_OVERDUE_AS_ERROR"));
        }

        public void ValidateDoc(GOS_CONTRACT contract, IGosContractDoc doc, ValidationArgs e, bool processing)
        {
            // A null contract produces no results at all, not even the period check.
            if (contract == null)
            {
                return;
            }

            e.AddError(new InvalidDocPeriodValidationError(contract, doc));

            // processing true reports task program mismatches as errors, while false reports them
            // only as warnings.
            if (processing)
            {
                e.AddError(new InvalidTaskProgramStoreValidationError(contract, doc));
                e.AddError(new InvalidTaskProgramTypeValidationError(contract, doc));
            }
            else
            {
                e.AddError(new InvalidTaskProgramStoreValidationWarning(contract, doc));
                e.AddError(new InvalidTaskProgramTypeValidationWarning(contract, doc));
            }

            // Becomes true at the first item whose GosContractBind result is not Bind, and the
            // loop stops there. An empty Items collection leaves it false, so the sum check still
            // runs.
            var noBind = false;

            foreach (IGosContractDocItem item in doc.Items)
            {
                GOS_CONTRACT_GOODS goods;
                if (GosContractBind.GetGoods(contract, item, out goods) != GosContractGoodsSearchResult.Bind)
                {
                    noBind = true;
                    break;
                }
            }

            if (!noBind)
            {
                e.AddError(new InvalidSumValidationError(contract, doc));
            }
        }

        public void ValidateItem(GOS_CONTRACT contract, IGosContractDoc doc, ValidationArgs e)
        {
            if (contract == null)
            {
                return;
            }

            // With no contract goods there is nothing to bind against, so item validation is
            // skipped entirely.
            if (contract.Goods == null || contract.Goods.Count == 0)
            {
                return;
            }

            var item = (IGosContractDocItem) e.Item;

            switch (e.Level)
            {
                case ValidationLevel.Error:

                    // The property is looked up by FieldName on the item's runtime type; an
                    // unknown name or an unmarked property adds nothing.
                    var pi = e.Item.GetType().GetProperty(e.FieldName);

                    if (pi == null)
                    {
                        return;
                    }

                    var attr = (GosContractDocItemPropertyAttribute)
                        Attribute.GetCustomAttribute(pi, typeof (GosContractDocItemPropertyAttribute));

                    if (attr == null)
                    {
                        return;
                    }

                    GOS_CONTRACT_GOODS goods;
                    // Binding is recomputed for every validated field; goods may be unset when
                    // result is not Bind, and it is passed on as is.
                    var result = GosContractBind.GetGoods(contract, item, out goods);

                    switch (attr.Kind)
                    {
                        case GosContractDocItemPropertyKind.Goods:
                            e.AddError(new InvalidGoodsSearchValidationError(result));
                            break;
                        case GosContractDocItemPropertyKind.Qty:
                            // Without a document no quantity check is made; otherwise the
                            // constructor's option chooses between the error and the warning form.
                            if (doc != null)
                            {
                                e.AddError(_threatQuantityOverdueAsError ? (IValidationError) new InvalidGoodsQuantityOverdueValidationError(doc, item, goods) :
                                    new InvalidGoodsQuantityOverdueValidationWarning(doc, item, goods));
                            }
                            break;
                        case GosContractDocItemPropertyKind.Price:
                            e.AddError(new InvalidGoodsPriceOverdueValidationError(contract, item, goods));
                            break;
                    }

                    break;

                case ValidationLevel.Warning:
                    // Warning-level calls check only the denominator, whatever the field name.
                    e.AddError(new InvalidDocItemDenominatorValidationError(item));
                    break;
            }
        }

        public static bool IsItemKizBox(IGosContractDocItem item)
        {
            var lotInfo = item as ILotInfo;

            // True only for ILotInfo items marked IsKiz with both NUMERATOR and DENOMINATOR at
            // least 1 and NUMERATOR greater than DENOMINATOR; for example, 10/1 gives true, 1/1
            // gives false and 0/1 gives false.
            return lotInfo != null &&
                lotInfo.IsKiz &&
                item.NUMERATOR >= 1 &&
                item.DENOMINATOR >= 1 &&
                item.NUMERATOR > item.DENOMINATOR;
        }
    }
}
