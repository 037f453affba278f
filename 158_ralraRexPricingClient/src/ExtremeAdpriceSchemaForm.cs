/*
 * Edits one extreme markup schema record in a modal dialog. Initialize gets the business-logic
 * object, then either creates an empty record or loads one by id and fills the controls from it.
 * The Save handler validates the controls, copies their values back into the same record, inserts
 * or updates it, and closes with OK. Initialize must run before Save is pressed, because only it
 * sets editItem, editMode and bl.
 */
using System;
using System.Text;
using System.Windows.Forms;

using ralraRex.MetaData.Core;

using ralraRex.Common;
using ralraRex.Common.Params;
using ralraRex.Common.ContextBound;

using ralraRex.Pricing.BusinessObjects;
using ralraRex.Pricing.Server;
using Logger = ralraRex.Common.Logger;

namespace ralraRex.Pricing.Client
{
    /// <summary>
    /// Форма для работы со схемами предельных наценок
    /// </summary>
    public partial class ExtremeAdpriceSchemaForm : Form
    {
        /// <summary>
        /// Record being edited. It is created or loaded in Initialize and written back in the Save
        /// handler.
        /// </summary>
        private PRICING_EXTREME_ADPRICE_SCHEMA editItem;
        private EEditMode editMode;
        private PRICING_EXTREME_ADPRICE_SCHEMA_BL bl;

        /// <summary>
        /// конструктор
        /// </summary>
        public ExtremeAdpriceSchemaForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Инициализация формы
        /// </summary>
        /// <param name="rowid">Идентификатор записи </param>
        /// <param name="editMode">Режим работы формы</param>
        public void Initialize(long rowid, EEditMode editMode)
        {
            this.editMode = editMode;

            bl = (PRICING_EXTREME_ADPRICE_SCHEMA_BL)BLProvider.Instance.GetBL(typeof(PRICING_EXTREME_ADPRICE_SCHEMA_BL));

            if (editMode == EEditMode.INSERT)
            {
                editItem = new PRICING_EXTREME_ADPRICE_SCHEMA();

                // In insert mode rowid is passed to the type selector, so it is a schema type id.
                // Zero leaves the type unset, and CheckValues then rejects the save. The selector
                // is disabled in the designer, so this is the only way the type gets chosen here.
                if (rowid != 0)
                {
                    this.ucMetaPluginSelect1.SetId(rowid);
                }
            }
            else
            {
                editItem = (PRICING_EXTREME_ADPRICE_SCHEMA)bl.GetObject(new ParamSet("ID_PRICING_EXTREME_ADPRICE_SCHEMA", rowid));

                if (editMode == EEditMode.COPY)
                {
                    // A copy keeps the loaded fields but gets a new global id, and the Save
                    // handler stores it with Insert.
                    editItem.ID_PRICING_EXTREME_ADPRICE_SCHEMA_GLOBAL = Guid.NewGuid();
                }

                // Загрузка данных в форму
                this.smartDecimal2.Value = editItem.EXTREME_PERCENT;
                this.ucMetaPluginSelect1.SetId(editItem.ID_PRICING_EXTREME_ADPRICE_SCHEMA_TYPE);

                // Only the exact string "И" selects the all-conditions option. Any other value,
                // including null, selects the any-condition option.
                if (editItem.CONDITION_METHOD == "И")
                {
                    this.radioButton1.Checked = true;
                }
                else
                {
                    this.radioButton2.Checked = true;
                }

                this.chkIncludeSupplierAdprice.Checked = editItem.INCLUDE_SUPPLIER_ADPRICE;
            }
        }

        // Проверка введенных полей на корректность
        bool CheckValues()
        {
            StringBuilder sb = new StringBuilder();
            // Holds the last failing control, which then gets focus.
            Control cntrl = null;

            // Проверка на возможные ошибки заполнения полей
            if (this.smartDecimal2.Value == 0)
            {
                // Each message is inserted at the start, so later checks appear first. With both
                // fields empty, the type message is listed above the percent message and the type
                // selector gets focus.
                sb.Insert(
                        0
                        , "Поле не заполнено: \"Предельный процент\"" + "\r\n"
                        );

                cntrl = this.smartDecimal2;
            }

            if (this.ucMetaPluginSelect1.Id == 0)
            {
                sb.Insert(
                        0
                        , "Поле не заполнено: \"Вид схемы предельных наценок\"" + "\r\n"
                        );

                cntrl = this.ucMetaPluginSelect1;
            }

            if (sb.Length > 0)
            {
                Logger.ShowDialog("Ошибка заполнения полей", sb.ToString());
                cntrl.Focus();
                return false;
            }

            return true;
        }

        private void ucButtonsPanel_ButtonOkClick(object sender, EventArgs e)
        {
            // On failure the dialog stays open and editItem is unchanged.
            if (!CheckValues())
            {
                return;
            }

            editItem.EXTREME_PERCENT = this.smartDecimal2.Value;
            editItem.ID_PRICING_EXTREME_ADPRICE_SCHEMA_TYPE = this.ucMetaPluginSelect1.Id;


            // Writes "И" or "ИЛИ", the reverse of the mapping in Initialize.
            if (this.radioButton1.Checked)
            {
                editItem.CONDITION_METHOD = "И";
            }
            else
            {
                editItem.CONDITION_METHOD = "ИЛИ";
            }

            editItem.INCLUDE_SUPPLIER_ADPRICE = this.chkIncludeSupplierAdprice.Checked;

            // Сохранение операции
            if (editMode == EEditMode.INSERT || editMode == EEditMode.COPY)
            {
                bl.Insert(editItem);
            }
            else
            {
                bl.Update(editItem);
            }

            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
