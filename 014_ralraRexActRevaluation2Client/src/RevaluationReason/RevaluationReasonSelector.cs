namespace ralraRex.Dictionary.Client.RevaluationReason
{
    using System.ComponentModel;
    using ralraRex.CommonEx.Controls;
    using ralraRex.MetaData.Client;

    /// <summary>
    /// Поле выбора причины переоценки (справочник REVALUATION_REASON). Кроме ключа выбранной
    /// причины отдаёт её модель ценообразования и процедуру отбора товаров из остатков.
    /// </summary>
    public class RevaluationReasonSelector : MetaPluginDictionarySelectControl
    {
        private IContainer components;

        public RevaluationReasonSelector()
        {
            InitializeComponent();
            PluginMnemocode = "REVALUATION_REASON";
            ReadOnly = true;
        }

        /// <summary>
        /// Модель ценообразования, заданная причиной; null - причина модель не задаёт (или причина не выбрана).
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public long? IdPricingModel
        {
            get
            {
                object value = RowValue("ID_PRICING_PRICING_MODEL");
                if (value == null)
                    return null;
                long id = System.Convert.ToInt64(value);
                return id == 0 ? (long?)null : id;
            }
        }

        /// <summary>
        /// Хранимая процедура, отбирающая товары из остатков по этой причине; null - не задана.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ReasonProcedure
        {
            get { return (string)RowValue("REASON_PROCEDURE"); }
        }

        protected override bool OnCancelValueChanging(DataRowItem value)
        {
            if (value != null && value.Row != null && value.Row.Table.Columns.Contains("NAME") && !value.Row.IsNull("NAME"))
            {
                value.Text = (string)value.Row["NAME"];
            }
            return base.OnCancelValueChanging(value);
        }

        private object RowValue(string column)
        {
            DataRowItem item = Value;
            if (item == null || item.Row == null || !item.Row.Table.Columns.Contains(column) || item.Row.IsNull(column))
                return null;
            return item.Row[column];
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
