/*
 * Writes the chosen scenario's description into one docked label: the layout type's description on
 * the first line and the layout manager's settings on the second.
 */
using System.Windows.Forms;
using ralraRex.LabelPrinting.BusinessObjects;

namespace ralraRex.LabelPrinting.Client
{
    /// <summary>
    /// Shows the chosen scenario's layout type and its layout settings on the label form.
    /// </summary>
    public class ucScenarioDescription : UserControl
    {
        private readonly Label lblDescription = new Label();

        public ucScenarioDescription()
        {
            lblDescription.Dock = DockStyle.Fill;
            Controls.Add(lblDescription);
        }

        public void Init(LayoutManagerType layoutManagerType, ILayoutManager layoutManager)
        {
            // A null layout manager leaves the second line empty rather than failing.
            lblDescription.Text = new LayoutManagerTypeDescription(layoutManagerType).Description + "\r\n" +
                                  (layoutManager == null ? string.Empty : layoutManager.SettingsDescription);
        }

        /// <summary>
        /// Empties the label when no scenario is chosen.
        /// </summary>
        public void Clear()
        {
            lblDescription.Text = string.Empty;
        }
    }
}
