/*
 * Specializes the base import mapper form. It hides the base contract label and selector, sets the
 * window title, and binds the detail tab's contract selector to field GK of the detail structure,
 * which is the key InvoiceItem.Fill reads into GK.
 */
using System.Windows.Forms;
using ralraRex.MetaData.Client;

namespace ralraRex.Invoice.Client.XmlLoader.Saratov
{
    /// <summary>
    /// Форма настройки импорта ПН для СААТОВА.
    /// </summary>
    public partial class SaratovXmlMapperForm : XmlMapperForm
    {
        public SaratovXmlMapperForm()
        {
            InitializeComponent();

            SetVisible();
        }

        private void SetVisible()
        {
            lblGoscontract.Visible = false;
            fscGoscontract.Visible = false;
        }

        protected override void SetText()
        {
            this.Text = "Настройка импорта ПН в формате 'SST, TXT' (Саратов Льгота)";
        }

        protected override void SetGoscontract()
        {
            fscItemGoscontract.Init("GK", sstStructure.Detail);
        }
    }
}
