namespace ralraRex.AssortmentPlan.Client
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using ralraRex.AssortmentPlan.BusinessObjects;

    /// <summary>
    /// The root of the correction coefficient tree: the ordered list of classifier types in use;
    /// list position sets each type's priority.
    /// </summary>
    public class RootItem : ICorrectionCoefficientItem
    {
        private BindingList<ClassifierType> items = new BindingList<ClassifierType>();
        private object baseItem;
        private string displayName = "Поправочные коэффициенты";

        public event CorrectionItemAddEventHandler ItemAdded;

        public event CorrectionItemDeleteEventHandler ItemDeleted;

        public RootItem()
        {
            this.items.AddingNew += new AddingNewEventHandler(this.OnNewItemAdding);
            this.items.ListChanged += new ListChangedEventHandler(this.OnListChanged);
        }

        public void CancelNew(int itemIndex)
        {
            this.items.CancelNew(itemIndex);
        }

        public void EndNew(int itemIndex)
        {
            this.items.EndNew(itemIndex);
        }

        /// <summary>
        /// A new row is valid once a known classifier type (one with a mnemocode) was picked.
        /// </summary>
        public bool IsNewItemValid(object item)
        {
            ClassifierType type = item as ClassifierType;
            return type != null && !string.IsNullOrEmpty(type.Mnemocode);
        }

        private void OnListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemAdded)
            {
                this.Reindex();
                if (this.ItemAdded != null)
                    this.ItemAdded(this, new CorrectionItemAddEventArgs(this.items[e.NewIndex]));
            }
            if (e.ListChangedType == ListChangedType.ItemDeleted)
            {
                this.Reindex();
                if (this.ItemDeleted != null)
                    this.ItemDeleted(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The type is picked from the known classifier types; one already in the list is not
        /// taken again (the list then makes an empty type, which IsNewItemValid rejects).
        /// </summary>
        private void OnNewItemAdding(object sender, AddingNewEventArgs e)
        {
            using (ClassifierSelectForm<ClassifierType> form = new ClassifierSelectForm<ClassifierType>(ClassifierTypes.List))
            {
                form.Text = "Тип классификатора";
                if ((form.ShowDialog() == DialogResult.OK) && !this.items.Contains(form.SelectedType))
                {
                    e.NewObject = new ClassifierType(form.SelectedType.Type);
                }
            }
        }

        /// <summary>
        /// Priorities are 1-based list positions.
        /// </summary>
        public void Reindex()
        {
            for (int i = 0; i < this.items.Count; i++)
            {
                this.items[i].Priority = i + 1;
            }
        }

        public override string ToString()
        {
            return this.DisplayName;
        }

        public string DisplayName
        {
            get { return this.displayName; }
            set { this.displayName = value; }
        }

        public object BaseItem
        {
            get { return this.baseItem; }
            set { this.baseItem = value; }
        }

        public IBindingList Items
        {
            get { return this.items; }
        }

        public string TableMnemocode
        {
            get { return "CLASSIFIER_TYPE"; }
        }
    }
}
