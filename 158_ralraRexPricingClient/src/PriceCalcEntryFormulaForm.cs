/*
 * Loads one pricing-schema entry formula through its business-logic object, shows it in the
 * dialog, and on OK writes the edited values back, saves the record and recompiles the whole
 * schema. Initialize must run before the form is shown, because it fills the three fields that the
 * OK handler and the formula buttons rely on. Formula text is edited in a separate calculator
 * dialog. An optional back-reference pair (entry name plus formula) is switched on and off by a
 * checkbox.
 */
using System;
using System.Windows.Forms;
using ralraRex.Common.Params;
using ralraRex.Common;
using ralraRex.Controls;
using ralraRex.Interfaces;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.Pricing.Server;
using ralraRex.MetaData.Client;
using System.Text;
using ralraRex.MetaData.Core;
using EEditMode = ralraRex.MetaData.Core.EEditMode;

namespace ralraRex.Pricing.Client
{
    /// <summary>
    /// Редактирование формулы
    /// </summary>
    public partial class PriceCalcEntryFormulaForm : Form
    {
        /// <summary>
        /// The record loaded by Initialize and written back on OK. It stays unset when Initialize
        /// ran in emAddNew mode.
        /// </summary>
        private PRICING_PRICE_CALC_ENTRY_FORMULA editItem;
        /// <summary>
        /// Mode passed to Initialize. It is checked again on OK, where add-new and copy-new modes
        /// raise an exception instead of saving.
        /// </summary>
        private EEditMode editMode;
        /// <summary>
        /// Business-logic object taken from BLProvider in Initialize. It loads the record, lists
        /// the schema's formulas and performs the update.
        /// </summary>
        private PRICING_PRICE_CALC_ENTRY_FORMULA_BL bl;

        /// <summary>
        /// Конструктор
        /// </summary>
        public PriceCalcEntryFormulaForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Инициализация формулы
        /// </summary>
        /// <param name="rowId">Идентификатор записи Id </param>
        /// <param name="editMode">Режим формулы</param>
        public void Initialize(long rowId, EEditMode editMode)
        {
            bl = (PRICING_PRICE_CALC_ENTRY_FORMULA_BL)BLProvider.Instance.GetBL(typeof(PRICING_PRICE_CALC_ENTRY_FORMULA_BL));
            
            this.editMode = editMode;
            // In add-new mode the method returns before anything is loaded, so the controls keep
            // their designer defaults.
            if (editMode == EEditMode.emAddNew)
                return;

            editItem = (PRICING_PRICE_CALC_ENTRY_FORMULA)bl.GetObject(new ParamSet("ID_PRICING_PRICE_CALC_ENTRY_FORMULA", rowId));

            #region Установка всех формул схемы расчетов цен
            // All formulas of the same schema fill the back-reference combo. The same list is
            // reused below to find the entry whose NAME equals BACKREF.
            var allFormulas = (System.Collections.ArrayList)bl.GetList(new ParamSet("ID_PRICING_PRICE_CALC_SCHEMA", editItem.ID_PRICING_PRICE_CALC_SCHEMA));
            selectBackRefEntryName.SetDataSource(allFormulas, "ID_PRICING_PRICE_CALC_ENTRY_FORMULA", "NAME", null);
            #endregion

            #region Текущие значения формулы расчета цен 
            smartDescr.Value = editItem.DESCRIPTION;
            // Description is shown disabled, yet its control value is still copied back into the
            // record on OK.
            smartDescr.Enabled = false;

            smartName.Value = editItem.NAME;
            smartName.Enabled = false;

            smartSelect1.Value = editItem.FORMULA;
            // The schema is displayed and locked, so the id written back on OK is the one set
            // here.
            this.ucMetaPluginSelect1.SetId(editItem.ID_PRICING_PRICE_CALC_SCHEMA);
            this.ucMetaPluginSelect1.Enabled = false;
           #endregion

            #region Значения формулы для обратного расчета цены

            //для обоих параметров - либо оба заполнены, либо оба пустые
            if (editItem.BACKREFFORMULA == "" && editItem.BACKREF == "")
            {
                smartBackRefFormula.Enabled = false;
                smartCheck2.Value = false;
                selectBackRefEntryName.Enabled = false;
            }
            else
            {
                //если они все-таки заполнены
                smartBackRefFormula.Enabled = true;
                // A non-empty value in either field turns back-reference mode on. For example,
                // BACKREF "X" with an empty BACKREFFORMULA still ticks the checkbox.
                smartCheck2.Value = true;
                selectBackRefEntryName.Enabled = true;
                smartBackRefFormula.Value = editItem.BACKREFFORMULA;
                //устанавливаем обратную формулу - ее наименование содержится в реквизите editItem
                foreach (PRICING_PRICE_CALC_ENTRY_FORMULA item in allFormulas)
                {
                    // The match is by name, not id, and the first match wins. If no name matches,
                    // ValueId keeps its default of 0.
                    if (item.NAME == editItem.BACKREF)
                    {
                        selectBackRefEntryName.ValueId = item.ID_PRICING_PRICE_CALC_ENTRY_FORMULA;
                        break;
                    }
                }
            }
            #endregion
        }

        private bool CheckValues()
        {
            var builder = new StringBuilder();
            return true;
        }

        private void ucButtonsPanel_ButtonOkClick(object sender, EventArgs e)
        {
            // Saving stops here when CheckValues returns false.
            if (!CheckValues())
                return;

            editItem.DESCRIPTION = smartDescr.Value;
            editItem.FORMULA = smartSelect1.Value;
            editItem.ID_PRICING_PRICE_CALC_SCHEMA = ucMetaPluginSelect1.Id;

            // When unchecked, both back-reference fields are stored as empty strings, which
            // Initialize later reads as the off state.
            if (!smartCheck2.Value)
            {
                editItem.BACKREF = "";
                editItem.BACKREFFORMULA = "";
            }
            else
            {
                // The combo's display text (the entry name) is stored rather than its id, which
                // matches the name lookup in Initialize.
                editItem.BACKREF = selectBackRefEntryName.ValueText;
                editItem.BACKREFFORMULA = smartBackRefFormula.Value;
            }

            if (editMode == EEditMode.emAddNew || editMode == EEditMode.emCopyNew )
                throw new Exception("Нельзя добавлять новую формулу в схему расчета цен");
            else
                bl.Update(editItem);

            // The schema is recompiled only after a successful update, then the dialog closes with
            // OK. An exception from Update skips both steps.
            GenerateCalucatingSequence();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void GenerateCalucatingSequence()
        {
            CachedPricingSchemaCompiler.CompileAndUpdate(editItem.ID_PRICING_PRICE_CALC_SCHEMA);
        }

      
        /// <summary>
        /// Both formula selectors share this handler. The Plus button opens the calculator, and any
        /// other button clears the editor text.
        /// </summary>
        private void smartSelect1_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Plus)
                GetFormula(sender);
            else
                (sender as DevExpress.XtraEditors.ButtonEdit).Text = "";
        }

        /// <summary>
        /// Просновка формулы в окно формулы и открытие конструктора редактора
        /// </summary>
        /// <param name="sender"></param>
        private void GetFormula(object sender)
        {
            // A SmartSelect is not a ButtonEdit, so its inner editor is read by reflection from
            // the private field buttonEdit1. Any other sender type raises an exception.
            DevExpress.XtraEditors.ButtonEdit obj = sender as DevExpress.XtraEditors.ButtonEdit;
            if (obj == null)
            {
                if (sender is SmartSelect)
                {
                    obj = (((SmartSelect)sender).GetType().GetField("buttonEdit1",
                        System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance))
                        .GetValue(sender) as DevExpress.XtraEditors.ButtonEdit;

                    if (obj == null)
                        throw new Exception("Невозможно определить текст");
                }
                else
                    throw new Exception("Невозможно определить текст");
            }

            // The current text seeds the calculator. The editor text is replaced with frmCalc.expr
            // only when the calculator closes with OK.
            PriceEntryCalculatorForm frmCalc = new PriceEntryCalculatorForm();
            frmCalc.Initialize(obj.Text);
            if (frmCalc.ShowDialog(this) == DialogResult.OK)
            {
                obj.Text = frmCalc.expr;
            }
        }

        private void PriceCalcEntryFormulaForm_Resize(object sender, EventArgs e)
        {
        }

        private void PriceCalcEntryFormulaForm_ResizeBegin(object sender, EventArgs e)
        {
           
        }

        /**
         * Обработчик изменений checkbox - контрола,
         * отвечающего за возможность использования обратной формулы расчета цены
        **/
        private void smartCheck2_CheckedChanged(object sender, EventArgs e)
        {
            // Both back-reference inputs follow the checkbox. Their values are kept while
            // disabled, but the OK handler ignores them when the box is unchecked.
            smartBackRefFormula.Enabled = smartCheck2.Value;
            smartCheck2.Value = smartCheck2.Value;
            selectBackRefEntryName.Enabled = smartCheck2.Value;
        }

        private void ralraRexLabel4_Click(object sender, EventArgs e)
        {

        }

        private void smartSelect1_KeyDown(object sender, KeyEventArgs e)
        {
            
        }

        private void smartBackRefFormula_KeyDown(object sender, KeyEventArgs e)
        {

        }

    }
}
