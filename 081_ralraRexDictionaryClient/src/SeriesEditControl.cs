/*
 * Exposes a text box and two DevExpress date editors as bindable properties, so binding can read
 * and write a series number, best-before date and certification date straight through those child
 * editors.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace ralraRex.Dictionary.Client
{
    public partial class SeriesEditControl : UserControl
    {
        public SeriesEditControl()
        {
            // Must run before any property is used, since every accessor reads a child editor it
            // creates.
            InitializeComponent();
        }

        [Bindable(true)]
        public string SeriesNumber
        {
            get
            {
                return this.textSeriesNumber.Text;
            }
            set
            {
                this.textSeriesNumber.Text = value;
            }
        }

        [Bindable(true)]
        public DateTime BestBefore
        {
            // The unboxing cast needs EditValue to hold a DateTime; the designer seeds one.
            get { return (DateTime)this.dateBestBefore.EditValue; }
            set { this.dateBestBefore.EditValue = value; }
        }

        [Bindable(true)]
        public DateTime Certified
        {
            get { return (DateTime)this.dateCerified.EditValue; }
            set { this.dateCerified.EditValue = value; }
        }
    }
}
