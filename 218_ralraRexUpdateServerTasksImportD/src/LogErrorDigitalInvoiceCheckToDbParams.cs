/*
 * Turns a digital invoice check error plus import settings into XML fields for a database error
 * log. Every field is optional and is written only when its source is present, and the settings
 * may be null.
 */
using System.Xml;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Args;
using ralraRex.MetaData.Core;

namespace ralraRex.UpdateServer.Tasks.ImportDigitalInvoice
{
    internal class LogErrorDigitalInvoiceCheckToDbParams : ILogErrorToDbParams
    {
        public LogErrorDigitalInvoiceCheckToDbParams(ImportDigitalInvoiceSettings aSettings, ErrorDigitalInvoiceCheckArg aError)
        {
            m_Settings = aSettings;
            m_Error = aError;
        }

        public bool IsHasError
        {
            get { return m_Error != null; }
        }

        /// <summary>
        /// Writes nothing when no error was given. The contractor IDs come only from the settings
        /// and are skipped when zero or negative. For example, CurrentContractor 0 with
        /// ContragentId 7 yields only ID_CONTRACTOR_SUPPLIER 7. DOC_NUM needs both an InvoiceFile
        /// and a non-empty number.
        /// </summary>
        public void ToXml( XmlNode aRoot )
        {
            if ( !IsHasError ) return;

            if ( m_Error.InvoiceFile != null && !string.IsNullOrEmpty( m_Error.InvoiceFile.DocNumber ) )
            {
                Utils.AddNode( aRoot, "DOC_NUM", m_Error.InvoiceFile.DocNumber );
            }

            if ( m_Settings != null )
            {
                if ( m_Settings.CurrentContractor > 0 )
                {
                    Utils.AddNode( aRoot, "ID_CONTRACTOR_RECIPIENT", m_Settings.CurrentContractor );
                }

                if ( m_Settings.ContragentId > 0 )
                {
                    Utils.AddNode( aRoot, "ID_CONTRACTOR_SUPPLIER", m_Settings.ContragentId );
                }
            }

            if ( !string.IsNullOrEmpty( m_Error.ErrorText ) )
            {
                Utils.AddNode( aRoot, "MESSAGE_TEXT", m_Error.ErrorText );
            }
        }

        private readonly ImportDigitalInvoiceSettings m_Settings;

        private readonly ErrorDigitalInvoiceCheckArg m_Error;
    }
}
