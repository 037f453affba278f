/*
 * Binds an editable list of classifiers for one classifier type and keeps each one's PRIORITY
 * equal to its 1-based position. New rows come from a modal selection dialog that is raised from
 * the list's AddingNew event. Every insert or delete renumbers the list and then raises ItemAdded
 * or ItemDeleted. BaseItem must be set to a ClassifierType before rows are added, because the
 * dialog is built from it.
 */
namespace ralraRex.AssortmentPlan.Client
{
    using System;
    using ralraRex.AssortmentPlan.BusinessObjects;
    using ralraRex.AssortmentPlan.Server;
    using System.ComponentModel;
    using System.Windows.Forms;

    public class ClassifierTypeItem : ICorrectionCoefficientItem
    {
        private BindingList<Classifier> items = new BindingList<Classifier>();
        private CorrectionItemAddEventHandler itemAdded;
        private CorrectionItemDeleteEventHandler itemDeleted;
        private object baseItem;
        private string displayName;

        public event CorrectionItemAddEventHandler ItemAdded
        {
            // Lock-free subscribe: builds the combined delegate from a snapshot and keeps it only
            // if no other thread changed the field in the meantime. Otherwise it retries with the
            // newer value.
            add
            {
                CorrectionItemAddEventHandler previous;
                CorrectionItemAddEventHandler handler = this.itemAdded;
                do
                {
                    previous = handler;
                    CorrectionItemAddEventHandler updated = (CorrectionItemAddEventHandler) Delegate.Combine(previous, value);
                    handler = System.Threading.Interlocked.CompareExchange<CorrectionItemAddEventHandler>(ref this.itemAdded, updated, previous);
                }
                while (handler != previous);
            }
            // Same compare-and-swap loop as add, using Delegate.Remove so that a concurrent
            // subscribe is not lost.
            remove
            {
                CorrectionItemAddEventHandler previous;
                CorrectionItemAddEventHandler handler = this.itemAdded;
                do
                {
                    previous = handler;
                    CorrectionItemAddEventHandler updated = (CorrectionItemAddEventHandler) Delegate.Remove(previous, value);
                    handler = System.Threading.Interlocked.CompareExchange<CorrectionItemAddEventHandler>(ref this.itemAdded, updated, previous);
                }
                while (handler != previous);
            }
        }

        public event CorrectionItemDeleteEventHandler ItemDeleted
        {
            add
            {
                CorrectionItemDeleteEventHandler previous;
                CorrectionItemDeleteEventHandler handler = this.itemDeleted;
                do
                {
                    previous = handler;
                    CorrectionItemDeleteEventHandler updated = (CorrectionItemDeleteEventHandler) Delegate.Combine(previous, value);
                    handler = System.Threading.Interlocked.CompareExchange<CorrectionItemDeleteEventHandler>(ref this.itemDeleted, updated, previous);
                }
                while (handler != previous);
            }
            remove
            {
                CorrectionItemDeleteEventHandler previous;
                CorrectionItemDeleteEventHandler handler = this.itemDeleted;
                do
                {
                    previous = handler;
                    CorrectionItemDeleteEventHandler updated = (CorrectionItemDeleteEventHandler) Delegate.Remove(previous, value);
                    handler = System.Threading.Interlocked.CompareExchange<CorrectionItemDeleteEventHandler>(ref this.itemDeleted, updated, previous);
                }
                while (handler != previous);
            }
        }

        /// <summary>
        /// Both handlers are attached here, so every list passed out through Items already supplies
        /// new rows from the dialog and keeps priorities renumbered.
        /// </summary>
        public ClassifierTypeItem()
        {
            this.items.AddingNew += new AddingNewEventHandler(this.OnNewItemAdding);
            this.items.ListChanged += new ListChangedEventHandler(this.OnListChanged);
        }

        /// <summary>
        /// Discards the pending row at that index, as BindingList.CancelNew does. If that row was
        /// added, the removal comes back through OnListChanged as ItemDeleted.
        /// </summary>
        public void CancelNew(int itemIndex)
        {
            this.items.CancelNew(itemIndex);
        }

        public void EndNew(int itemIndex)
        {
            this.items.EndNew(itemIndex);
        }

        /// <summary>
        /// True only for a non-null Classifier whose ID_CLASSIFIER is non-zero. This is the check
        /// for whether a pending row holds a real selection.
        /// </summary>
        public bool IsNewItemValid(object item)
        {
            return (((item != null) && (item is Classifier)) && (((Classifier) item).ID_CLASSIFIER != 0L));
        }

        /// <summary>
        /// BindingList raises ItemAdded as soon as AddNew inserts a pending row, so subscribers are
        /// told before EndNew or CancelNew settles it. Renumbering runs first, so handlers see the
        /// new priorities.
        /// </summary>
        private void OnListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemAdded)
            {
                this.Reindex();
                if (this.itemAdded != null)
                {
                    this.itemAdded(this, new CorrectionItemAddEventArgs(this.items[e.NewIndex]));
                }
            }
            if (e.ListChangedType == ListChangedType.ItemDeleted)
            {
                this.Reindex();
                if (this.itemDeleted != null)
                {
                    // No deleted object is passed, because the item is already gone from the list
                    // when this runs.
                    this.itemDeleted(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Fills NewObject only when the user confirms and the chosen classifier is not already in
        /// the list. This is the only duplicate check on insert.
        /// </summary>
        private void OnNewItemAdding(object sender, AddingNewEventArgs e)
        {
            using (ClassifierSelectForm<Classifier> form = new ClassifierSelectForm<Classifier>(new BASE_ASSORTMENT_PLAN_BL().GetClassifiers((ClassifierType) this.BaseItem)))
            {
                // Casts baseItem directly, so a null or non-ClassifierType BaseItem fails here.
                form.Text = ((ClassifierType) this.baseItem).Name;
                if ((form.ShowDialog() == DialogResult.OK) && !this.items.Contains(form.SelectedType))
                {
                    e.NewObject = form.SelectedType;
                }
            }
        }

        /// <summary>
        /// Sets PRIORITY to each item's 1-based position. Example: after the middle of three items
        /// is deleted, the other two get 1 and 2. IndexOf returns the first equal item, so the
        /// numbering relies on the list holding no duplicates.
        /// </summary>
        public void Reindex()
        {
            foreach (Classifier classifier in this.items)
            {
                classifier.PRIORITY = this.items.IndexOf(classifier) + 1;
            }
        }

        /// <summary>
        /// Returns DisplayName, so the item shows its type name when converted to text.
        /// </summary>
        public override string ToString()
        {
            return this.DisplayName;
        }

        public string DisplayName
        {
            get
            {
                return this.displayName;
            }
            set
            {
                this.displayName = value;
            }
        }

        public object BaseItem
        {
            get
            {
                return this.baseItem;
            }
            // A null value clears the base item but keeps the previous display name.
            set
            {
                this.baseItem = value;
                if (this.baseItem != null)
                {
                    this.displayName = ((ClassifierType) this.baseItem).Name;
                }
            }
        }

        /// <summary>
        /// Exposes the live list itself, not a copy, so changes made through it go through the
        /// handlers above.
        /// </summary>
        public IBindingList Items
        {
            get
            {
                return this.items;
            }
        }

        public string TableMnemocode
        {
            get
            {
                // Fixed mnemocode for every item of this kind, whatever type it holds.
                return "CLASSIFIER";
            }
        }
    }
}
