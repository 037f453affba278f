/*
 * Shows one classifier of a correction coefficient list and lets the user change its coefficient.
 * The name and priority are read-only labels. The coefficient box writes into the classifier on
 * every change, except while RefreshData is loading values. As a leaf, it takes the list
 * operations of the shared control interface but does nothing for them, and its add, delete and
 * move events never fire.
 */
namespace ralraRex.AssortmentPlan.Client
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using ralraRex.AssortmentPlan.BusinessObjects;

    /// <summary>
    /// Editor of one classifier of a type's list (a leaf of the correction coefficient tree): its
    /// coefficient; its name and priority are shown.
    /// </summary>
    public class ClassifierControl : UserControl, ICorrectionCoefficientControl
    {
        /// <summary>
        /// Held only so the Collection property can hand it out.
        /// </summary>
        private IBindingList collection;
        private Classifier classifier;
        /// <summary>
        /// True while RefreshData fills the controls, so nCoefficient_ValueChanged does not write
        /// the loaded value back.
        /// </summary>
        private bool showing;
        private TableLayoutPanel tlpFields;
        private Label lName;
        private Label lPriority;
        private NumericUpDown nCoefficient;

        // A leaf has no list of its own: nothing is added, deleted or moved under it.
        public event CorrectionItemAddEventHandler ItemAdded { add { } remove { } }

        public event CorrectionItemDeleteEventHandler ItemDeleted { add { } remove { } }

        public event CorrectionItemItemPositionChangedEventHandler ItemPositionChanged { add { } remove { } }

        public ClassifierControl(IBindingList collection, Classifier classifier)
        {
            this.collection = collection;
            this.classifier = classifier;
            this.InitializeComponent();
        }

        /// <summary>
        /// The list of the type the classifier belongs to.
        /// </summary>
        public IBindingList Collection
        {
            get { return this.collection; }
        }

        public Classifier Classifier
        {
            get { return this.classifier; }
            set
            {
                // Assigning a classifier reloads the display at once; null empties the labels and
                // disables the coefficient box.
                this.classifier = value;
                this.RefreshData();
            }
        }

        public Control Control
        {
            get { return this; }
        }

        /// <summary>
        /// Nothing stands under a classifier; entries are added through its type.
        /// </summary>
        public void AddNew()
        {
        }

        public void Delete(int index)
        {
        }

        public void RefreshData()
        {
            // Reset in finally, so a failing load does not leave edits ignored for good.
            this.showing = true;
            try
            {
                this.lName.Text = this.classifier == null ? string.Empty : this.classifier.NAME;
                this.lPriority.Text = this.classifier == null ? string.Empty : this.classifier.PRIORITY.ToString();
                // Clamped to the box's 0–1000 range because NumericUpDown rejects values outside
                // it; e.g. 1500 shows as 1000 and -2 as 0. The classifier keeps its stored value
                // until the user edits it, because writes are suppressed here.
                this.nCoefficient.Value = this.classifier == null ? 0 : Math.Max(this.nCoefficient.Minimum, Math.Min(this.nCoefficient.Maximum, this.classifier.COEFFICIENT));
                this.nCoefficient.Enabled = this.classifier != null;
            }
            finally
            {
                this.showing = false;
            }
        }

        private void nCoefficient_ValueChanged(object sender, EventArgs e)
        {
            // Writes on every change, not on leaving the box, so the classifier always holds what
            // is shown.
            if (!this.showing && this.classifier != null)
                this.classifier.COEFFICIENT = this.nCoefficient.Value;
        }

        /// <summary>
        /// The table has two columns, so each caption and its control fill one row.
        /// </summary>
        private void AddRow(string caption, Control control)
        {
            Label label = new Label();
            label.AutoSize = true;
            label.Anchor = AnchorStyles.Left;
            label.Text = caption;
            this.tlpFields.Controls.Add(label);
            this.tlpFields.Controls.Add(control);
        }

        /// <summary>
        /// The coefficient takes 4 decimals and steps by 0.1, from the default minimum of 0 up to
        /// 1000.
        /// </summary>
        private void InitializeComponent()
        {
            this.tlpFields = new TableLayoutPanel();
            this.lName = new Label();
            this.lPriority = new Label();
            this.nCoefficient = new NumericUpDown();
            this.SuspendLayout();

            this.tlpFields.ColumnCount = 2;
            this.tlpFields.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120F));
            this.tlpFields.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpFields.Dock = DockStyle.Fill;
            this.tlpFields.Padding = new Padding(6);

            this.lName.AutoSize = true;
            this.lPriority.AutoSize = true;
            this.nCoefficient.DecimalPlaces = 4;
            this.nCoefficient.Increment = 0.1m;
            this.nCoefficient.Maximum = 1000m;
            this.nCoefficient.ValueChanged += new EventHandler(this.nCoefficient_ValueChanged);

            this.AddRow("Классификатор:", this.lName);
            this.AddRow("Приоритет:", this.lPriority);
            this.AddRow("Коэффициент:", this.nCoefficient);

            this.Controls.Add(this.tlpFields);
            this.Name = "ClassifierControl";
            this.Size = new Size(425, 340);
            this.ResumeLayout(false);
        }
    }
}
