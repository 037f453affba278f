/*
 * Edits one enterprise branch record in a dialog built on ralraRexFormEdit. InitForm takes the
 * grid controller and mode, creates or loads the record through ENTERPRISE_BRANCH_BL and copies it
 * into the controls. ButtonOkPress copies the controls back, validates, saves, then refreshes the
 * grid and reselects the saved row. InitForm must run before the dialog is used, since every later
 * step relies on the record, business object and controller it stores. A text-change handler keeps
 * the database-code box to non-negative whole numbers.
 */
using System.Windows.Forms;

using ralraRex.Server.Core;
using ralraRex.MetaData.Core;

using ralraRex.Controls.NewControls;

namespace ralraRex.Client.Core
{
    public partial class EnterpriseBranchForm : ralraRexFormEdit
    {
        public EnterpriseBranchForm() : base()
        {
            InitializeComponent();

            // Caps typed input at three characters, so that together with the handler below a
            // typed code stays within 0 to 999.
            txtDBCode.MaxLength = 3;
            txtDBCode.TextChanged += new System.EventHandler(txtDBCode_TextChanged);
        }

        private ENTERPRISE_BRANCH editObject;
        public ENTERPRISE_BRANCH EditObject
        {
            get { return editObject; }
        }
        private ENTERPRISE_BRANCH_BL editObject_BL;
        IGridController gridController;

        public override void InitForm(ralraRex.MetaData.Core.IGridController gridController, ralraRex.MetaData.Core.EEditMode editMode)
        {
            // Kept so ButtonOkPress can refresh the grid and reselect the saved row after closing.
            this.gridController = gridController;

            base.InitForm(gridController, editMode);

            // Read in every mode but used only for EDIT, where it is the id of the grid's current
            // row.
            long editObjectId = this.gridController.RowId();
            editObject_BL = new ENTERPRISE_BRANCH_BL();
            if (editMode == ralraRex.MetaData.Core.EEditMode.ADD)
            {
                editObject = new ENTERPRISE_BRANCH();
            }
            else if (editMode == ralraRex.MetaData.Core.EEditMode.EDIT)
            {
                editObject = editObject_BL.Load(editObjectId);
            }

            // Runs only after editObject is assigned, because Object2Control reads every field
            // from it.
            Object2Control();
        }

        private void Object2Control()
        {
            pluginContractor.SetId(editObject.ID_CONTRACTOR);
            txtCode.Text = editObject.CODE;
            сheckSelf.Checked = editObject.IS_SELF;

            checkActive.Checked = editObject.IS_ACTIVE;

            // ID_GLOBAL is shown as text here, but it is read back in ValidateObject rather than
            // in Control2Object.
            txtDBCode.Value = editObject.ID_GLOBAL.ToString();
        }

        private void Control2Object()
        {
            editObject.ID_CONTRACTOR = pluginContractor.Id;
            editObject.CODE = txtCode.Text;
            editObject.IS_SELF = сheckSelf.Checked;

            editObject.IS_ACTIVE = checkActive.Checked;
        }

        private bool ValidateObject()
        {
            if (editObject.ID_CONTRACTOR == 0)
            {
                Logger.ShowInfo("Не выбран контрагент");
                return false;
            }

            if (editObject.CODE == string.Empty)
            {
                Logger.ShowInfo("Не задан код");
                return false;
            }

            if (txtDBCode.Text == null || txtDBCode.Text.Trim() == "")
            {
                Logger.ShowInfo("Не задан код базы данных");
                return false;
            }

            // Reached only once the blank check passes; for example, a code of "042" is stored as
            // 42.
            editObject.ID_GLOBAL = System.Convert.ToInt32(txtDBCode.Value);

            return true;
        }

        public override void ButtonOkPress()
        {
            // The controls are copied first because ValidateObject checks the object's fields, not
            // the controls; on failure nothing is saved and base.ButtonOkPress is skipped.
            Control2Object();
            if (!ValidateObject())
            {

                return;
            }

            editObject_BL.Save(editObject);

            base.ButtonOkPress();
            // Refreshing first lets the grid hold the saved row before it is selected by
            // ID_ENTERPRISE_BRANCH.
            gridController.RefreshData();
            gridController.SelectRowById(editObject.ID_ENTERPRISE_BRANCH);
        }


        /// <summary>
        /// Отбрасываем все, что не цифры + если первый символ - минус, то делает модуль значения
        /// </summary>
        private void txtDBCode_TextChanged(object sender, System.EventArgs e)
        {
            System.Windows.Forms.TextBox txt = sender as System.Windows.Forms.TextBox;

            if (txt == null)
            {
                return;
            }

            string t = txt.Text;
            if (t == null || t == "")
            {
                return;
            }

            int i;
            // Text that does not parse loses its last character, so "12a" becomes "12"; if the
            // rest still fails, as with "-" alone, the box is cleared.
            if (!int.TryParse(t, out i))
            {
                t = t.Substring(0, t.Length - 1);
                txt.Text = int.TryParse(t, out i) ? System.Math.Abs(i).ToString() : "";
                return;
            }

            // A parsed negative value such as "-5" is rewritten as "5".
            if (i < 0)
            {
                txt.Text = ((-1) * i).ToString();
            }
        }
    }
}
