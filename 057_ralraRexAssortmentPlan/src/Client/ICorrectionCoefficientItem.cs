/*
 * Describes one editable group of correction coefficients tied to a table mnemocode. Its rows are
 * exposed as an IBindingList, and IsNewItemValid, EndNew and CancelNew act on a pending new row by
 * its index.
 */
using System.ComponentModel;
using ralraRex.AssortmentPlan.BusinessObjects;


namespace ralraRex.AssortmentPlan.Client
{
    public interface ICorrectionCoefficientItem
    {
        string TableMnemocode { get;}

        event CorrectionItemAddEventHandler ItemAdded;
        event CorrectionItemDeleteEventHandler ItemDeleted;

        IBindingList Items { get;}
        string DisplayName { get;set;}

        object BaseItem { get; set; }

        bool IsNewItemValid(object item);
        void CancelNew(int itemIndex);
        void EndNew(int itemIndex);
        void Reindex();
    }
}
