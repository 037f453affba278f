namespace ralraRex.Dictionary.Client.MovementReason
{
    using System.ComponentModel;
    using ralraRex.CommonEx.Controls;
    using ralraRex.MetaData.Client;

    /// <summary>
    /// Поле выбора причины перемещения (справочник MOVEMENT_REASON). Кроме ключа выбранной причины
    /// отдаёт процедуру отбора товаров из остатков склада-отправителя.
    /// </summary>
    public class MovementReasonSelector : MetaPluginDictionarySelectControl
    {
        private IContainer components;

        public MovementReasonSelector()
        {
            InitializeComponent();
            PluginMnemocode = "MOVEMENT_REASON";
            ReadOnly = true;
        }

        /// <summary>
        /// Хранимая процедура, отбирающая товары из остатков по этой причине; null - не задана
        /// (или причина не выбрана).
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ReasonProcedure
        {
            get
            {
                DataRowItem item = Value;
                if (item == null || item.Row == null || !item.Row.Table.Columns.Contains("REASON_PROCEDURE") || item.Row.IsNull("REASON_PROCEDURE"))
                    return null;
                return (string)item.Row["REASON_PROCEDURE"];
            }
        }

        protected override bool OnCancelValueChanging(DataRowItem value)
        {
            if (value != null && value.Row != null && value.Row.Table.Columns.Contains("NAME") && !value.Row.IsNull("NAME"))
            {
                value.Text = (string)value.Row["NAME"];
            }
            return base.OnCancelValueChanging(value);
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
