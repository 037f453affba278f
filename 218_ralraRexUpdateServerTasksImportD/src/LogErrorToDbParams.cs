/*
 * Turns an import event that carries an error into XML fields for a database error log. It prefers
 * data read from the invoice file and falls back to the import settings only for the contractor
 * IDs. Only an event with an attached InvoiceFile counts as an error.
 */
using System.Xml;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Args;
using ralraRex.MetaData.Core;

namespace ralraRex.UpdateServer.Tasks.ImportDigitalInvoice
{
    internal class LogErrorToDbParams : ILogErrorToDbParams
    {
        /// <summary>
        /// A null event and an event without an InvoiceFile both report false, so an error with no
        /// parsed invoice file is never logged through this class.
        /// </summary>
        public bool IsHasError
        {
            get
            {
                if ( m_ErrorInfo == null )
                {
                    return false;
                }

                if ( m_ErrorInfo.InvoiceFile == null )
                {
                    return false;
                }

                return true;
            }
        }

        public LogErrorToDbParams(ImportDigitalInvoiceSettings aSettings, WatingTextChangedEventArgs aErrorInfo)
        {
            m_Settings = aSettings;
            m_ErrorInfo = aErrorInfo;
        }

        /// <summary>
        /// Call only when IsHasError is true, because InvoiceFile is dereferenced here without a
        /// null check.
        /// </summary>
        public void ToXml(XmlNode aRoot)
        {
            if ( !string.IsNullOrEmpty( m_ErrorInfo.InvoiceFile.DocNumber ) )
            {
                Utils.AddNode( aRoot, "DOC_NUM", m_ErrorInfo.InvoiceFile.DocNumber );
            }

            //Если в счет-фактуре указан получатель
            if ( !string.IsNullOrEmpty( m_ErrorInfo.InvoiceFile.Recipient ) )
            {
                Utils.AddNode( aRoot, "CONTRACTOR_RECIPIENT", m_ErrorInfo.InvoiceFile.Recipient );
            }

            //Если в счет-фактуре указан ИД получателя
            if ( m_ErrorInfo.InvoiceFile.IdRecipient > 0 )
            {
                Utils.AddNode( aRoot, "ID_CONTRACTOR_RECIPIENT", m_ErrorInfo.InvoiceFile.IdRecipient );
            }
                //Иначе если настройки не нулевые
            else if ( m_Settings != null && m_Settings.CurrentContractor > 0 )
            {
                Utils.AddNode( aRoot, "ID_CONTRACTOR_RECIPIENT", m_Settings.CurrentContractor );
            }

            //Если в счет-фактуре указан поставщик
            if ( !string.IsNullOrEmpty( m_ErrorInfo.InvoiceFile.Supplier ) )
            {
                Utils.AddNode( aRoot, "CONTRACTOR_SUPPLIER", m_ErrorInfo.InvoiceFile.Supplier );
            }

            //Если в счет-фактуре указан ИД поставщика
            if ( m_ErrorInfo.InvoiceFile.IdSupplier > 0 )
            {
                Utils.AddNode( aRoot, "ID_CONTRACTOR_SUPPLIER", m_ErrorInfo.InvoiceFile.IdSupplier );
            }
                //Иначе если настройки не нулевые
            else if ( m_Settings != null && m_Settings.ContragentId > 0 )
            {
                Utils.AddNode( aRoot, "ID_CONTRACTOR_SUPPLIER", m_Settings.ContragentId );
            }

            // At most one MESSAGE_TEXT is written. The waiting text wins, and the exception
            // message is used only when that text is empty.
            if ( !string.IsNullOrEmpty( m_ErrorInfo.WaitingText ) )
            {
                Utils.AddNode( aRoot, "MESSAGE_TEXT", m_ErrorInfo.WaitingText );
            }
            else if ( m_ErrorInfo.Ex != null && !string.IsNullOrEmpty( m_ErrorInfo.Ex.Message ) )
            {
                Utils.AddNode( aRoot, "MESSAGE_TEXT", m_ErrorInfo.Ex.Message );
            }
        }

        private readonly ImportDigitalInvoiceSettings m_Settings;

        private readonly WatingTextChangedEventArgs m_ErrorInfo;
    }
}
