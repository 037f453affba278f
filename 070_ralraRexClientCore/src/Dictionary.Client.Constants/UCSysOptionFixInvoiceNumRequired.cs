/*
 * Edits a FixInvoiceNumRequiredType flag set with one checkbox per distinct enum value, each
 * labelled with its description. The value is stored as the enum's text form, and the display
 * value as the checked descriptions joined by commas. Checkbox index i always matches flags[i],
 * and both loading and saving rely on this.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ralraRex.BusinessObjects;
using ralraRex.Client.Core.OptionsEx;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.Constants
{
    /// <summary>
    /// Фиксация номера накладной: набор флагов FixInvoiceNumRequiredType, хранится именами флагов.
    /// </summary>
    public class UCSysOptionFixInvoiceNumRequired : UserControl, ISysOptionEditor
    {
        private CheckedListBox clbFlags;
        /// <summary>
        /// Distinct drops enum members that share a number, so each checkbox index maps to exactly
        /// one value.
        /// </summary>
        private readonly FixInvoiceNumRequiredType[] flags =
            Enum.GetValues(typeof(FixInvoiceNumRequiredType)).Cast<FixInvoiceNumRequiredType>().Distinct().ToArray();

        public UCSysOptionFixInvoiceNumRequired()
        {
            clbFlags = new CheckedListBox { Location = new Point(3, 3), Size = new Size(330, 80), CheckOnClick = true, Name = "clbFlags" };
            foreach (var flag in flags)
                clbFlags.Items.Add(Utils.GetEnumDescription(flag));
            Controls.Add(clbFlags);
            Name = "UCSysOptionFixInvoiceNumRequired";
            Size = new Size(340, 90);
        }

        public UserControl Control { get { return this; } }

        public Exception ValidateValues()
        {
            return null;
        }

        public void Object2Control(SYS_OPTION item)
        {
            FixInvoiceNumRequiredType value;
            // Empty or unrecognised text is treated as no flags.
            if (!Enum.TryParse(item.VALUE, out value))
                value = 0;
            for (int i = 0; i < flags.Length; i++)
                clbFlags.SetItemChecked(i, value.HasFlag(flags[i]));
        }

        public void Control2Object(SYS_OPTION item)
        {
            FixInvoiceNumRequiredType value = 0;
            // Checked indices are ORed back into one value through the same flags array.
            foreach (int i in clbFlags.CheckedIndices)
                value |= flags[i];
            // When nothing is checked, an empty string is stored. Otherwise Enum.ToString gives a
            // comma-separated list of flag names, which Enum.TryParse in Object2Control reads
            // back.
            item.VALUE = value == 0 ? string.Empty : value.ToString();
            item.DISPLAY_VALUE = string.Join(", ", clbFlags.CheckedItems.Cast<string>());
        }
    }
}
