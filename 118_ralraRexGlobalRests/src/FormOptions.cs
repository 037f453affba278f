/*
 * Dialog that maps a RestPresentationOptions object to its controls and back. Setting Options
 * loads the controls, and reading it builds a new object from their current state. Three
 * CheckedChanged handlers enable dependent controls only while their check box is on. The priority
 * group needs both highlight boxes on.
 */
using System;
using System.Windows.Forms;

namespace ralraRex.GlobalRests
{
    public partial class FormOptions : Form
    {
        public FormOptions()
        {
            InitializeComponent();
        }

        public RestPresentationOptions Options
        {
            get
            {
                // Each read creates a new object, so changing a returned object does not change
                // the form.
                RestPresentationOptions options = new RestPresentationOptions();

                options.ByLot                   = checkBoxByLot.Checked;
                options.HighlightImportant      = checkBoxHightlightImportant.Checked;
                options.ImportantFont           = textItemSettingsImportant.SettingsFont;
                options.ImportantForeColor      = textItemSettingsImportant.SettingsForeColor;
                options.ImportantBackColor      = textItemSettingsImportant.SettingsBackColor;
                options.HighlightGoodsOnTheEdge = checkBoxHighligtOnTheEdge.Checked;
                options.OnEdgeFont              = textItemSettingsOnTheEdge.SettingsFont;
                options.OnEdgeForeColor         = textItemSettingsOnTheEdge.SettingsForeColor;
                options.OnEdgeBackColor         = textItemSettingsOnTheEdge.SettingsBackColor;
                // The spinner's range is 0 to 999 (maximum set in the designer, minimum left at
                // the default), so the decimal always fits in an int.
                options.DaysOnEdgeBeforeTrash   = Convert.ToInt32(numericUpDownDaysBeforeTrash.Value);
                options.UseInternalBarcode      = radioButtonInternal.Checked;
                options.ImportantHasPriority    = radioButtonPriorityImportant.Checked;
                return options;
            }
            set 
            {
                checkBoxByLot.Checked                           = value.ByLot;
                // CheckedChanged fires only when the value actually changes. Controls start
                // disabled to match the unchecked designer defaults, so enablement stays
                // consistent either way.
                checkBoxHightlightImportant.Checked             = value.HighlightImportant;
                textItemSettingsImportant.Init(value.ImportantBackColor, value.ImportantForeColor, value.ImportantFont);
                checkBoxHighligtOnTheEdge.Checked               = value.HighlightGoodsOnTheEdge;
                textItemSettingsOnTheEdge.Init(value.OnEdgeBackColor, value.OnEdgeForeColor, value.OnEdgeFont);
                // NumericUpDown throws ArgumentOutOfRangeException for a value outside 0..999.
                numericUpDownDaysBeforeTrash.Value              = value.DaysOnEdgeBeforeTrash;
                // The paired radio buttons share a group box, so checking one clears the other.
                // Setting Checked to false would not select the other one.
                if (value.UseInternalBarcode)
                    radioButtonInternal.Checked = true;
                else
                    radioButtonExternal.Checked = true;
                if (value.ImportantHasPriority)
                    radioButtonPriorityImportant.Checked = true;
                else
                    radioButtonPriorityOnEdge.Checked = true;
            }
        }

        private void checkBoxHightlightImportant_CheckedChanged(object sender, EventArgs e)
        {
            textItemSettingsImportant.Enabled = checkBoxHightlightImportant.Checked;
            // The priority choice only decides between the two highlights, so it is enabled only
            // when both are on.
            groupBoxHighlightPriority.Enabled = checkBoxHightlightImportant.Checked && checkBoxHighligtOnTheEdge.Checked;
        }

        private void checkBoxHighligtOnTheEdge_CheckedChanged(object sender, EventArgs e)
        {
            numericUpDownDaysBeforeTrash.Enabled = textItemSettingsOnTheEdge.Enabled = checkBoxHighligtOnTheEdge.Checked;
            groupBoxHighlightPriority.Enabled = checkBoxHightlightImportant.Checked && checkBoxHighligtOnTheEdge.Checked;
        }

        private void checkBoxByLot_CheckedChanged(object sender, EventArgs e)
        {
            // Disabling the group box also disables its children, but the Options getter still
            // reads their values.
            groupBoxByLotOptions.Enabled = checkBoxByLot.Checked;
        }
    }
}
