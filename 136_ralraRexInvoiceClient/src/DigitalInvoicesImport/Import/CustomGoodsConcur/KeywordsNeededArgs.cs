/*
 * Event data filled in by a KeywordsNeeded handler. KeywordsTextBox creates it empty on each text
 * change and adopts whatever array the handler assigns.
 */
using System;
using Client = ralraRex.Invoice.Client;
using BusinessObjects = ralraRex.Invoice.BusinessObjects;
using DigitalInvoicesImport = ralraRex.Invoice.Client.DigitalInvoicesImport;
using Import = ralraRex.Invoice.Client.DigitalInvoicesImport.Import;
using CustomGoodsConcur = ralraRex.Invoice.Client.DigitalInvoicesImport.Import.CustomGoodsConcur;
using System.Windows.Forms;
using ralraRex.Client.Core;
using ralraRex.MetaData;
namespace ralraRex.Invoice.Client.DigitalInvoicesImport.Import.CustomGoodsConcur {
    public class KeywordsNeededArgs : EventArgs {

        /// <summary>
        /// Stays null unless a handler sets it.
        /// </summary>
        private string[] keywords;
        
        public string[] Keywords {
            get { return keywords; }
            set { keywords = value; }
        }
    }
}
