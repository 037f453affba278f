/*
 * Edits the settings stored in one SYS_OPTION row as a serialized GTINSysOption: the API service
 * address, the client id and key, and whether to use the F3Tail service with its host and port.
 * Object2Control parses the row's XML into a GTINSysOption and pushes each field into the controls
 * through the public properties. Control2Object reads those properties back into a new
 * GTINSysOption and writes its XML into VALUE. The properties are thin wrappers over the designer
 * controls, so the controls themselves hold the state between the two calls.
 */
using System.Windows.Forms;
using ralraRex.BusinessObjects;
using ralraRex.Kiz.Presentations.BasePresentations;
using System;
using System.Xml;
using ralraRex.MetaData.Server;
using ralraRex.Kiz.Presentations.UkepPresentation;

namespace ralraRex.Client.Core.Constants
{
    public partial class UCGTINSysOption : UserControl, ISysOptionEditor
    {
        /// <summary>
        /// Copy of the settings last loaded by Object2Control, taken before the controls are
        /// overwritten.
        /// </summary>
        GTINSysOption _oldGTINSysOption = null;

        public UCGTINSysOption()
        {
            InitializeComponent();
        }

        [XmlProperty( "ServiceHost" )]
        public string ServiceHost
        {
            get
            {
                return textServiceHost.Text;
            }
            set
            {
                textServiceHost.Text = value;
            }
        }

        [XmlProperty( "ClientSecret" )]
        public string ClientSecret
        {
            get
            {
                return textClientSecret.Text;
            }
            set
            {
                textClientSecret.Text = value;
            }
        }

        [XmlProperty( "ClientId" )]
        public string ClientId
        {
            get
            {
                return textClientId.Text;
            }
            set
            {
                textClientId.Text = value;
            }
        }

        [XmlProperty( "EfUse" )]
        public bool EfUse
        {
            get
            {
                return checkEfUse.Checked;
            }
            set
            {
                checkEfUse.Checked = value;
            }
        }

        [XmlProperty( "EfHost" )]
        public string EfHost
        {
            get
            {
                return textEfHost.Text;
            }
            set
            {
                textEfHost.Text = value;

                // Setting Checked to its current value raises no CheckedChanged, so the enabled
                // state of the host and port fields is refreshed here; Object2Control sets EfUse
                // just before EfHost, so this runs after each load.
                CheckEfUseChanged( checkEfUse, EventArgs.Empty );
            }
        }

        [XmlProperty( "EfPort" )]
        public int EfPort
        {
            get
            {
                // The designer sets Maximum to 65535 and the default Minimum is 0, so the cast to
                // int cannot overflow.
                return (int)numericEfPort.Value;
            }
            set
            {
                // A value outside 0 to 65535, such as 70000, makes NumericUpDown throw
                // ArgumentOutOfRangeException.
                numericEfPort.Value = value;
            }
        }

        #region ISysOptionEditor Members

        public UserControl Control
        {
            get
            {
                return this;
            }
        }

        public Exception ValidateValues()
        {
            return null;
        }

        public void Control2Object( SYS_OPTION item )
        {
            GTINSysOption gtinSysOption = new GTINSysOption();
            Control2Object( gtinSysOption );

            // The XML text of the serialized settings becomes the stored value, which
            // Object2Control parses back with LoadXml.
            item.VALUE = ObjectXmlSerializer.ToXml( gtinSysOption ).InnerXml;
        }

        private void Control2Object( GTINSysOption gtinSysOption )
        {
            gtinSysOption.ServiceHost = ServiceHost;
            gtinSysOption.ClientSecret = ClientSecret;
            gtinSysOption.ClientId = ClientId;
            gtinSysOption.EfUse = EfUse;
            gtinSysOption.EfHost = EfHost;
            gtinSysOption.EfPort = EfPort;
        }

        public void Object2Control( SYS_OPTION item )
        {
            XmlDocument xmlDocument = new XmlDocument();
            GTINSysOption gtinSysOption;
            try
            {
                xmlDocument.LoadXml( item.VALUE );
                gtinSysOption = (GTINSysOption)ObjectXmlSerializer.FromXml( xmlDocument, typeof( GTINSysOption ) );
            }
            catch
            {
                // Any failure, such as an empty or malformed VALUE, falls back to a default
                // GTINSysOption rather than leaving the controls unchanged.
                gtinSysOption = new GTINSysOption();
            }

            Object2Control( gtinSysOption );
        }

        public void Object2Control( GTINSysOption gtinSysOption )
        {
            _oldGTINSysOption = gtinSysOption.Copy();

            ServiceHost = gtinSysOption.ServiceHost;
            ClientSecret = gtinSysOption.ClientSecret;
            ClientId = gtinSysOption.ClientId;
            EfUse = gtinSysOption.EfUse;
            EfHost = gtinSysOption.EfHost;
            EfPort = gtinSysOption.EfPort;
        }

        #endregion

        void CheckEfUseChanged( object sender, EventArgs e )
        {
            // The checkbox state enables or disables all four F3Tail host and port controls at
            // once.
            labelEfHost.Enabled = labelEfPort.Enabled =
            textEfHost.Enabled = numericEfPort.Enabled = checkEfUse.Checked;
        }

        void ButtonUkepClick( object sender, EventArgs e )
        {
            using( GTINUkepForm form = new GTINUkepForm() )
            {
                form.ShowDialog();
            }
        }
    }
}
