/*
 * Edits one ordered list of the correction coefficient tree, held by an item of type T that the
 * control creates. The buttons call AddNew, Delete and Move, which change the item's Items list
 * and then rebuild the list box through RefreshData. Add and delete subscriptions are passed on to
 * the item, which raises those events itself; position changes are raised here after Move. The
 * list box is refilled with the same objects in the same order as Items, so its indexes are the
 * item's indexes.
 */
namespace ralraRex.AssortmentPlan.Client
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Editor of one list of the correction coefficient tree (the classifier types, or the
    /// classifiers of one type): adds, deletes and moves entries; the order sets the priorities.
    /// </summary>
    public class CorrectionCoefficientControl<T> : UserControl, ICorrectionCoefficientControl
        where T : ICorrectionCoefficientItem, new()
    {
        /// <summary>
        /// Created in the constructor and never replaced, so event subscriptions forwarded to it
        /// stay valid.
        /// </summary>
        private readonly T item;
        private Label lCaption;
        private ListBox lbItems;
        private FlowLayoutPanel pButtons;
        private Button bAdd;
        private Button bDelete;
        private Button bUp;
        private Button bDown;

        public event CorrectionItemItemPositionChangedEventHandler ItemPositionChanged;

        public CorrectionCoefficientControl()
        {
            this.item = new T();
            this.InitializeComponent();
        }

        /// <summary>
        /// The list under baseItem (for a classifier type: its classifiers).
        /// </summary>
        public CorrectionCoefficientControl(object baseItem)
            : this()
        {
            // Set after the item exists, since the parameterless constructor creates it.
            this.item.BaseItem = baseItem;
        }

        public T Item
        {
            get { return this.item; }
        }

        public Control Control
        {
            get { return this; }
        }

        public event CorrectionItemAddEventHandler ItemAdded
        {
            add { this.item.ItemAdded += value; }
            remove { this.item.ItemAdded -= value; }
        }

        public event CorrectionItemDeleteEventHandler ItemDeleted
        {
            add { this.item.ItemDeleted += value; }
            remove { this.item.ItemDeleted -= value; }
        }

        /// <summary>
        /// Adds an entry through the list's own picker; an entry the item rejects (picker
        /// cancelled, duplicate) is taken back out.
        /// </summary>
        public void AddNew()
        {
            // The new entry's position is looked up so EndNew or CancelNew can be given its index.
            object added = this.item.Items.AddNew();
            int index = this.item.Items.IndexOf(added);
            if (this.item.IsNewItemValid(added))
                this.item.EndNew(index);
            else
                this.item.CancelNew(index);
            this.RefreshData();
        }

        public void Delete(int index)
        {
            // Covers -1, which is what the Delete button passes when nothing is selected.
            if (index < 0 || index >= this.item.Items.Count)
                return;
            this.item.Items.RemoveAt(index);
            this.RefreshData();
        }

        /// <summary>
        /// Moves the entry at oldIndex to newIndex by swapping neighbours (no add or delete is
        /// raised), renumbers the priorities and tells the listeners.
        /// </summary>
        public void Move(int oldIndex, int newIndex)
        {
            // Also rejects Up on the first entry (new index -1), Down on the last (new index
            // Count) and the case where nothing is selected.
            if (oldIndex < 0 || newIndex < 0 || oldIndex >= this.item.Items.Count || newIndex >= this.item.Items.Count || oldIndex == newIndex)
                return;
            // Example: moving 0 to 2 in [A, B, C] swaps 0↔1 to give [B, A, C], then 1↔2 to give
            // [B, C, A]. The entry lands at newIndex and those between shift one place toward its
            // old position.
            int step = newIndex > oldIndex ? 1 : -1;
            for (int i = oldIndex; i != newIndex; i += step)
            {
                object moved = this.item.Items[i];
                this.item.Items[i] = this.item.Items[i + step];
                this.item.Items[i + step] = moved;
            }
            // Priorities are renumbered before listeners are told, so they see the new order.
            this.item.Reindex();
            if (this.ItemPositionChanged != null)
                this.ItemPositionChanged(this.item, new ItemPostionChangedEventArgs(oldIndex, newIndex));
            this.RefreshData();
            // Selection follows the moved entry, so repeated Up or Down presses keep moving the
            // same entry.
            this.lbItems.SelectedIndex = newIndex;
        }

        public void RefreshData()
        {
            // The old index is clamped after the rebuild; e.g. index 4 after a delete leaves 4
            // entries becomes 3, and -1 becomes 0.
            int selected = this.lbItems.SelectedIndex;
            this.lCaption.Text = this.item.DisplayName;
            this.lbItems.BeginUpdate();
            this.lbItems.Items.Clear();
            foreach (object o in this.item.Items)
                this.lbItems.Items.Add(o);
            this.lbItems.EndUpdate();
            if (this.lbItems.Items.Count > 0)
                this.lbItems.SelectedIndex = Math.Max(0, Math.Min(selected, this.lbItems.Items.Count - 1));
        }

        /// <summary>
        /// Buttons stack top to bottom in the right-hand panel in the order they are added.
        /// </summary>
        private Button AddButton(string text, EventHandler click)
        {
            Button button = new Button();
            button.Size = new Size(90, 23);
            button.Text = text;
            button.Click += click;
            this.pButtons.Controls.Add(button);
            return button;
        }

        /// <summary>
        /// Delete, Up and Down act on the list box selection; out-of-range indexes are left to
        /// Delete and Move to reject.
        /// </summary>
        private void InitializeComponent()
        {
            this.lCaption = new Label();
            this.lbItems = new ListBox();
            this.pButtons = new FlowLayoutPanel();
            this.SuspendLayout();

            this.lCaption.Dock = DockStyle.Top;
            this.lCaption.Height = 22;
            this.lCaption.Font = new Font(this.Font, FontStyle.Bold);
            this.lCaption.TextAlign = ContentAlignment.MiddleLeft;

            this.lbItems.Dock = DockStyle.Fill;
            this.lbItems.IntegralHeight = false;

            this.pButtons.Dock = DockStyle.Right;
            this.pButtons.FlowDirection = FlowDirection.TopDown;
            this.pButtons.Width = 100;
            this.bAdd = this.AddButton("Добавить", delegate { this.AddNew(); });
            this.bDelete = this.AddButton("Удалить", delegate { this.Delete(this.lbItems.SelectedIndex); });
            this.bUp = this.AddButton("Выше", delegate { this.Move(this.lbItems.SelectedIndex, this.lbItems.SelectedIndex - 1); });
            this.bDown = this.AddButton("Ниже", delegate { this.Move(this.lbItems.SelectedIndex, this.lbItems.SelectedIndex + 1); });

            this.Controls.Add(this.lbItems);
            this.Controls.Add(this.pButtons);
            this.Controls.Add(this.lCaption);
            this.Name = "CorrectionCoefficientControl";
            this.Size = new Size(425, 340);
            this.ResumeLayout(false);
        }
    }
}
