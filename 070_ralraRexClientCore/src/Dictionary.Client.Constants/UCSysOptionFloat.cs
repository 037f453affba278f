/*
 * Edits a fractional setting value. It reuses the integer editor's numeric box and range clamping,
 * takes the number of decimal places from the setting's properties, and stores the number in
 * invariant format with a current-culture copy for display.
 */
using System.Globalization;
using ralraRex.BusinessObjects;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.Constants
{
    /// <summary>
    /// Редактор дробной настройки: число знаков после запятой берётся из DecimalPlaces.
    /// </summary>
    public class UCSysOptionFloat : UCSysOptonInt
    {
        public UCSysOptionFloat()
        {
            Name = "UCSysOptionFloat";
        }

        public override void Object2Control(SYS_OPTION item)
        {
            // This is set before the base call assigns Value, so the number appears with the
            // configured places from the start.
            numValue.DecimalPlaces = item.Property.DecimalPlaces;
            base.Object2Control(item);
        }

        public override void Control2Object(SYS_OPTION item)
        {
            // For example, 1.5 is stored as "1.5" in VALUE and shown as "1,5" where the current
            // culture uses a comma.
            item.VALUE = numValue.Value.ToString(CultureInfo.InvariantCulture);
            item.DISPLAY_VALUE = numValue.Value.ToString(CultureInfo.CurrentCulture);
        }

        protected override decimal ParseValue(string value)
        {
            return string.IsNullOrEmpty(value) ? 0 : Utils.ParseDecimalCultureSafe(value);
        }
    }
}
