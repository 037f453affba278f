using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.LabelPrinting.Client
{
    /// <summary>
    /// The special price of a label row could not be calculated: the calculator's error text; an
    /// empty text means the row passed.
    /// </summary>
    public class SpecPriceCalculationValidationWarning : BaseValidationWarning
    {
        public SpecPriceCalculationValidationWarning(string errorText)
        {
            _message = errorText;
        }
    }
}
