/*
 * Document-level box check that sets one message if any item of the act has a Kiz entry with
 * IS_SSCC. Unlike the per-item classes it ignores IS_KIZ, so every item's Kiz list counts.
 */
using ralraRex.ActDeduction.Client.NEW.BusinessObject;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Kiz.Extensions.Markings;
using System.Linq;

namespace ralraRex.ActDeduction.Client.NEW.Client.ActReturnToCirculation.Validation
{
    internal class KizBoxValidationError : BaseValidationError
    {
        public KizBoxValidationError(ACT_RETURN_TO_CIRCULATION obj)
        {
            if (obj.Items.Any(x => x.Kiz.Any(y => y.IS_SSCC)))
            {
                _message = "Невозможно вернуть маркированный товар в оборот, так как документ содержит не предусмотренные схемой данные (КИЗ третичной упаковки)";
            }
        }
    }
}
