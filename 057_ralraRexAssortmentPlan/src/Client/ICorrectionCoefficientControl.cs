/*
 * Declares a Windows Forms control that edits correction coefficient items. Callers get the hosted
 * Control, call AddNew, Delete and RefreshData, and listen for add, delete and position-change
 * events whose sender is the affected ICorrectionCoefficientItem.
 */
using System.Windows.Forms;

namespace ralraRex.AssortmentPlan.Client
{
    public delegate void CorrectionItemAddEventHandler(ICorrectionCoefficientItem sender, CorrectionItemAddEventArgs e);
    public delegate void CorrectionItemDeleteEventHandler(ICorrectionCoefficientItem sender, System.EventArgs e);
    public delegate void CorrectionItemItemPositionChangedEventHandler(ICorrectionCoefficientItem sender, ItemPostionChangedEventArgs e);

    public interface ICorrectionCoefficientControl
    {
        Control Control{get;}

        void AddNew();
        void Delete(int index);
        void RefreshData();

        event CorrectionItemAddEventHandler ItemAdded;
        event CorrectionItemDeleteEventHandler ItemDeleted;
        event CorrectionItemItemPositionChangedEventHandler ItemPositionChanged;
    }
}
