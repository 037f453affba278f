/*
 * Small contracts that forms implement so callers can reach binding sources, set focus and read a
 * quantity dialog's result. IKeysInterceptorForm also lets a child form pass its key messages up
 * for handling.
 */
using System.Windows.Forms;

namespace ralraRex.ARMCasherNew
{
    public interface IDetailBindingSource
    {
        BindingSource DetailBindingSource { get; }
    }

    public interface IMasterBindingSource
    {
        BindingSource MasterBindingSource { get; }
    }

    public interface IFocusedControl
    {
        void SetFocusedControl(Control control);
    }

    public interface IFrmQuantity
    {
        decimal Quantity { get; }

        DialogResult ShowDialog();
    }

    public interface IKeysInterceptorForm
    {
        bool ProcessCmdKeyFromChildForm(ref Message msg, Keys keyData);
    }
}
