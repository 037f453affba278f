using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ralraRex.LabelPrinting.BusinessObjects;
using ralraRex.LabelPrinting.Server;

namespace ralraRex.LabelPrinting.Client
{
    /// <summary>
    /// The print scenarios: each one's steps (action and condition) and layout settings; the
    /// scenario chosen with "Выбрать" is handed back in SelectedScenario.
    /// </summary>
    public class LabelPrintScenarioForm : Form
    {
        private readonly ListBox lbScens = new ListBox { Dock = DockStyle.Left, Width = 250 };
        private readonly TextBox tbDescription = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false };

        public LabelPrintScenarioForm()
        {
            Text = "Сценарии печати";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(800, 450);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 35 };
            var bClose = new Button { Text = "Закрыть", DialogResult = DialogResult.Cancel };
            var bSelect = new Button { Text = "Выбрать", DialogResult = DialogResult.OK };
            bSelect.Click += (s, e) => SelectedScenario = lbScens.SelectedItem as LABEL_PRINT_SCEN;
            buttons.Controls.Add(bClose);
            buttons.Controls.Add(bSelect);
            lbScens.SelectedIndexChanged += (s, e) => tbDescription.Text = Describe(lbScens.SelectedItem as LABEL_PRINT_SCEN);
            Controls.Add(tbDescription);
            Controls.Add(lbScens);
            Controls.Add(buttons);
            CancelButton = bClose;
        }

        public LABEL_PRINT_SCEN SelectedScenario { get; private set; }

        /// <summary>
        /// Lists the scenarios and puts the current one (if any) first in view.
        /// </summary>
        public void Init(LABEL_PRINT_SCEN current)
        {
            SelectedScenario = current;
            lbScens.Items.Clear();
            foreach (var scen in new LABEL_PRINT_SCEN_BL().List())
                lbScens.Items.Add(scen);
            if (current != null)
                lbScens.SelectedItem = current;
        }

        /// <summary>
        /// The scenario's layout and its steps in priority order, each with its condition.
        /// </summary>
        public static string Describe(LABEL_PRINT_SCEN scen)
        {
            if (scen == null)
                return string.Empty;
            var result = new StringBuilder();
            var manager = scen.CreateLayoutManager();
            result.AppendLine(new LayoutManagerTypeDescription(scen.LayoutManagerType).Description);
            if (manager != null)
            {
                manager.LoadSettings(scen.LAYOUT_SETTINGS);
                result.AppendLine(manager.SettingsDescription);
            }
            scen.Actions.Sort((a1, a2) => a1.PRIORITY.CompareTo(a2.PRIORITY));
            foreach (var act in scen.Actions)
            {
                result.AppendLine();
                result.AppendLine(act.Action.ToString());
                if (act.Condition != null)
                    result.AppendLine("Условие:\r\n" + act.CONDITION_TEXT);
            }
            return result.ToString();
        }
    }
}
