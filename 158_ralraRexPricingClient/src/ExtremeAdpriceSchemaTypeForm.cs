/*
 * Edits one extreme markup schema type record, its name and description, in a modal dialog.
 * Initialize gets the business-logic object and either creates a new record or loads one by id
 * into the text fields. The Save handler requires a non-empty name, writes both fields back, and
 * inserts or updates the record. A copy is inserted first and then passed, together with the
 * source id, to the business-logic Copy call. Initialize must run first, since it sets every field
 * the handler uses.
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
    /// Форма для работы с видами схем предельных наценок
    /// </summary>
    public partial class ExtremeAdpriceSchemaTypeForm : Form
    {
        private PRICING_EXTREME_ADPRICE_SCHEMA_TYPE editItem;
        private EEditMode editMode;
        private PRICING_EXTREME_ADPRICE_SCHEMA_TYPE_BL bl;
        /// <summary>
        /// Source row id, kept for the Copy call that follows Insert.
        /// </summary>
        private long originalId;

        /// <summary>
        /// конструктор
        /// </summary>
        public ExtremeAdpriceSchemaTypeForm()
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
            bl = (PRICING_EXTREME_ADPRICE_SCHEMA_TYPE_BL)BLProvider.Instance.GetBL(typeof(PRICING_EXTREME_ADPRICE_SCHEMA_TYPE_BL));

            originalId = rowid;

            if (editMode == EEditMode.INSERT)
            {
                editItem = new PRICING_EXTREME_ADPRICE_SCHEMA_TYPE();
            }
            else
            {
                editItem = (PRICING_EXTREME_ADPRICE_SCHEMA_TYPE)bl.GetObject(new ParamSet("ID_PRICING_EXTREME_ADPRICE_SCHEMA_TYPE", rowid));

                if (editMode == EEditMode.COPY)
                {
                    // The copy keeps the loaded name and description but gets a new global id.
                    editItem.ID_PRICING_EXTREME_ADPRICE_SCHEMA_TYPE_GLOBAL = Guid.NewGuid();
                }

                // Загрузка данных в форму
                this.smartName.Value = editItem.NAME;
                this.smartDescr.Value = editItem.DESCRIPTION;
            }
        }

        // Проверка введенных полей на корректность
        bool CheckValues()
        {
            StringBuilder sb = new StringBuilder();
            Control cntrl = null;

            // Проверка на возможные ошибки заполнения полей
            if (this.smartName.Value == null || this.smartName.Value == "")
            {
                // Only null or empty fails, so a name made of spaces passes. The description is
                // not checked.
                sb.Insert(
                        0
                        , "Поле не заполнено: \"Наименование\"" + "\r\n"
                        );

                cntrl = this.smartName;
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
            if (!CheckValues())
            {
                return;
            }

            editItem.NAME = this.smartName.Value;
            editItem.DESCRIPTION = this.smartDescr.Value;

            if (editMode == EEditMode.INSERT || editMode == EEditMode.COPY)
            {
                bl.Insert(editItem);

                if (editMode == EEditMode.COPY)
                {
                    // Receives the source type id and the id held in editItem after Insert, so
                    // Insert must come first.
                    bl.Copy(originalId, editItem.ID_PRICING_EXTREME_ADPRICE_SCHEMA_TYPE);
                }
            }
            else
            {
                bl.Update(editItem);
            }

            // OK tells the caller of ShowDialog that the save ran.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
