/*
 * Text box that asks its subscribers for a keyword list each time its text changes and caches the
 * answer in Keywords. The request runs before the base TextChanged event fires, so TextChanged
 * listeners already see the fresh list.
 */
using System;
using System.Windows.Forms;
using ralraRex.Client.Core;
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.Invoice.Client;
using base_client = ralraRex.Client.Core;
using ralraRex.MetaData.Core;
using Client = ralraRex.Invoice.Client;
using BusinessObjects = ralraRex.Invoice.BusinessObjects;
using DigitalInvoicesImport = ralraRex.Invoice.Client.DigitalInvoicesImport;
using Import = ralraRex.Invoice.Client.DigitalInvoicesImport.Import;
using CustomGoodsConcur = ralraRex.Invoice.Client.DigitalInvoicesImport.Import.CustomGoodsConcur;

namespace ralraRex.Invoice.Client.DigitalInvoicesImport.Import.CustomGoodsConcur {
    public class KeywordsTextBox : TextBox {
        private string[] keywords;
        
        public string[] Keywords
        {
            get
            {
                return this.keywords;
            }
        }

        /// <summary>
        /// Handlers supply keywords by setting Keywords on the passed args.
        /// </summary>
        public event KeywordsNeededHandler KeywordsNeeded;

        protected override void OnTextChanged(EventArgs e)
        {
            KeywordsNeededArgs e1 = new KeywordsNeededArgs();
            this.OnKeywordsNeeded(e1);
            // Overwritten on every change, so with no subscriber the cached list becomes null.
            this.keywords = e1.Keywords;
            base.OnTextChanged(e);
        }

        private void OnKeywordsNeeded(KeywordsNeededArgs e)
        {
            if (this.KeywordsNeeded != null)
                this.KeywordsNeeded(this, e);
        }
    }
}
