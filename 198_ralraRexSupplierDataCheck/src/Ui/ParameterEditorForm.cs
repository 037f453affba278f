/*
 * Hosts the parameter editor control that a supplier data check supplies, and saves what the user
 * enters in it. Initialize loads the entity, docks its editor into editorDock and copies the
 * parameters into it. The OK handler copies the control's values back and saves the entity, so
 * Initialize must run first.
 */
using System;
using System.Windows.Forms;
using ralraRex.SupplierDataCheck.SupplierDataCheck;
using ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters;

namespace ralraRex.SupplierDataCheck.Ui
{
    public partial class ParameterEditorForm : Form
    {
        private SUPPLIER_DATA_CHECK _entity;
        private ISupplierDataCheckParameterEditingControl _editor;

        public ParameterEditorForm()
        {
            InitializeComponent();
            ucButtonsPanel.ButtonOk.Click += ButtonOkOnClick;
        }

        private void ButtonOkOnClick(object sender, EventArgs eventArgs)
        {
            var bl = new SupplierDataChecks_BL();
            // The entered values are copied into the entity's parameters before Save; without this
            // step the old values would be saved.
            _editor.Control2Object();
            bl.Save(new[] {_entity});
            DialogResult = DialogResult.OK;
            Close();
        }

        public void Initialize(string mnemocode)
        {
            if (string.IsNullOrEmpty(mnemocode)) throw new ArgumentNullException("mnemocode");

            var bl = new SupplierDataChecks_BL();
            _entity = bl.GetById(mnemocode);
            _editor = _entity.Parameters.Control;
            if (_editor == null) throw new InvalidOperationException(string.Format("{0}.HasParameter is {1}, but Contol is null", _entity.Parameters.GetType(), _entity.Parameters.HasParameters));
            _editor.IsHeaderVisible = false;
            // The cast requires the editor to be a UserControl; it fills editorDock, which is
            // anchored on all four sides.
            var ctrl = (UserControl) _editor;
            ctrl.Parent = editorDock;
            ctrl.Dock = DockStyle.Fill;

            Text = _editor.Caption;

            _editor.Object2Control(_entity.Parameters);
        }
    }
}
