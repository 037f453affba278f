/*
 * Packs a free-text error for a database error log, together with either an exception or the
 * invoice it concerns; each constructor fills only one of the two. Without error text nothing is
 * written, whatever else was given.
 */
using System.Xml;
using ralraRex.Common.DigitalInvoice.Interfaces;
using ralraRex.MetaData.Core;

namespace ralraRex.UpdateServer.Tasks.ImportDigitalInvoice
{
    internal class LogTextErrorToDbParams : ILogErrorToDbParams
    {
        private readonly ImportDigitalInvoiceSettings m_Settings;

        private readonly string m_TextError;

        private readonly System.Exception m_Exception;

        private readonly IDigitalInvoice m_aInvoice;

        /// <summary>
        /// Exception variant: there is no invoice, so ToXml writes no DOC_NUM.
        /// </summary>
        public LogTextErrorToDbParams(ImportDigitalInvoiceSettings aSettings, string aTextError, System.Exception aException)
        {
            m_Settings = aSettings;
            m_TextError = aTextError;
            m_Exception = aException;
        }

        /// <summary>
        /// Invoice variant: the document number comes from the invoice, and no STACK_TRACE is
        /// written.
        /// </summary>
        public LogTextErrorToDbParams(ImportDigitalInvoiceSettings aSettings, string aTextError, IDigitalInvoice aInvoice)
        {
            m_Settings = aSettings;
            m_TextError = aTextError;
            m_Exception = null;
            m_aInvoice = aInvoice;
        }

        public bool IsHasError => !string.IsNullOrEmpty( m_TextError );

        /// <summary>
        /// Fields go in this order: document number, then the recipient and supplier IDs from
        /// settings (skipped when not positive or when settings are null), then the message text,
        /// then the exception's ToString output, which carries type, message and stack trace.
        /// </summary>
        public void ToXml( XmlNode aRoot )
        {
            if ( IsHasError )
            {
                if ( m_aInvoice != null && !string.IsNullOrEmpty( m_aInvoice.DocumentNumber ) )
                {
                    Utils.AddNode( aRoot, "DOC_NUM", m_aInvoice.DocumentNumber );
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

                if ( !string.IsNullOrEmpty( m_TextError ) )
                {
                    Utils.AddNode( aRoot, "MESSAGE_TEXT", m_TextError );
                }

                if ( m_Exception != null )
                {
                    Utils.AddNode( aRoot, "STACK_TRACE", m_Exception.ToString() );
                }
            }
        }
    }
}
