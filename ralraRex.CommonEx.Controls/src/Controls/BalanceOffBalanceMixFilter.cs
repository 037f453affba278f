using System.Windows.Forms;
using ralraRex.CommonEx.StockFilter.New;
using ralraRex.MetaData.Core;

namespace ralraRex.CommonEx.Controls
{
    /// <summary>
    /// Фильтр журнала документов по учёту (компонент формы плагина): балансовые, забалансовые или
    /// все документы, и показывать ли расширенные показатели (документ открывается полностью, а не
    /// в облегчённом виде). Значения уходят таблицам формы параметрами @OFF_BALANCE и
    /// @SHOW_ADVANCED_METRICS; каждое изменение обновляет журнал.
    /// </summary>
    public class BalanceOffBalanceMixFilter : UserControl, IPluginComponent
    {
        public const string OffBalanceParameterName = "@OFF_BALANCE";
        public const string AdvancedMetricsParameterName = "@SHOW_ADVANCED_METRICS";

        private readonly ComboBox comboBalance;
        private readonly CheckBox checkAdvancedMetrics;
        private IPluginForm pluginForm;
        private MetaComponent metaComponent;

        public BalanceOffBalanceMixFilter()
        {
            comboBalance = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 160 };
            comboBalance.Items.AddRange(new object[] { "Все документы", "Балансовые", "Забалансовые" });
            comboBalance.SelectedIndex = (int)EBalanceOffBalance.All;
            checkAdvancedMetrics = new CheckBox { Text = "Расширенные показатели", AutoSize = true, Checked = true };
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false };
            panel.Controls.AddRange(new Control[] { comboBalance, checkAdvancedMetrics });
            Controls.Add(panel);
            Height = 30;
            Dock = DockStyle.Top;
            comboBalance.SelectedIndexChanged += delegate { RefreshForm(); };
            checkAdvancedMetrics.CheckedChanged += delegate { RefreshForm(); };
        }

        public EBalanceOffBalance BalanceOffBalance
        {
            get { return (EBalanceOffBalance)System.Math.Max(0, comboBalance.SelectedIndex); }
            set { comboBalance.SelectedIndex = (int)value; }
        }

        /// <summary>Журнал показывает расширенные показатели документов.</summary>
        public bool IsShowAdvancedMetrics
        {
            get { return checkAdvancedMetrics.Checked; }
            set { checkAdvancedMetrics.Checked = value; }
        }

        private void RefreshForm()
        {
            ralraRex.MetaData.Client.PluginFormView view = pluginForm as ralraRex.MetaData.Client.PluginFormView;
            if (view != null)
                view.RefreshForm();
        }

        #region IPluginComponent

        public Control Control
        {
            get { return this; }
        }

        public MetaComponent MetaComponent
        {
            get { return metaComponent; }
        }

        public bool UseMinDate
        {
            get { return false; }
        }

        public void Initialize(IPluginForm pluginForm, MetaComponent metaComponent)
        {
            this.pluginForm = pluginForm;
            this.metaComponent = metaComponent;
        }

        /// <summary>У фильтра нет параметров в метаданных.</summary>
        public void EditParameters(MetaComponent metaComponent)
        {
        }

        /// <summary>Передаёт значения фильтра таблицам формы перед их загрузкой.</summary>
        public void RefreshData()
        {
            if (pluginForm == null)
                return;
            object offBalance = BalanceOffBalance == EBalanceOffBalance.All ? null
                : (object)(BalanceOffBalance == EBalanceOffBalance.OffBalanceOnly ? 1 : 0);
            for (int i = 0; pluginForm.Grid(i) != null; i++)
            {
                pluginForm.Grid(i).SetParameterValue(OffBalanceParameterName, offBalance);
                pluginForm.Grid(i).SetParameterValue(AdvancedMetricsParameterName, IsShowAdvancedMetrics ? 1 : 0);
            }
        }

        #endregion
    }
}
