/*
 * Gives typed access to FTP connection settings kept as child elements of an XML document stored
 * in a SYS_OPTION's VALUE. Every property get or set re-parses VALUE through GetValue or SetValue,
 * and each setter writes the whole document back. The password passes through Utils.Encrypt on
 * write and Utils.Decrypt on read.
 */
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.BusinessObjects
{
    public class SYS_OPTION_FTP
    {
        private SYS_OPTION _sysOption;
        
        public SYS_OPTION_FTP(SYS_OPTION sysOption)
        {
            _sysOption = sysOption;
        }

        public SYS_OPTION SysOption
        {
            get { return _sysOption; }
        }
        const string ftpAddress = "FtpAddress";

        public string FtpAddress
        {
            get { return GetValue(ftpAddress); }
            set { SetValue(ftpAddress, value); }
        }

        const string ftpUserName = "FtpUserName";

        public string FtpUserName
        {
            get { return GetValue(ftpUserName); }
            set { SetValue(ftpUserName, value); }
        }

        const string ftpPassword = "FtpPassword";

        public string FtpPassword
        {
            get { return Utils.Decrypt(GetValue(ftpPassword)); }
            set { SetValue(ftpPassword, Utils.Encrypt(value)); }
        }

        /// <summary>
        /// Взять данные из xml
        /// </summary>
        /// <param name="paramName"></param>
        /// <returns></returns>
        private string GetValue(string paramName)
        {
            // VALUE must be well-formed XML with a root element; an empty or malformed VALUE makes
            // LoadXml throw here.
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(_sysOption.VALUE);
            return Utils.GetString(doc.DocumentElement, paramName);
        }

        /// <summary>
        /// Записать данные в xml
        /// </summary>
        /// <param name="paramName"></param>
        /// <param name="value"></param>
        private void SetValue(string paramName, string value)
        {
            // Updates the named child's text if it exists, otherwise adds it. For example, setting
            // FtpUserName on <r><FtpAddress>a</FtpAddress></r> adds an FtpUserName element, and
            // the serialized document then replaces VALUE.
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(_sysOption.VALUE);
            XmlNode data = doc.DocumentElement.SelectSingleNode(paramName);
            if (data != null)
            {
                data.InnerText = value;
            }
            else
            {
               Utils.AddNode(doc.DocumentElement, paramName, value);
            }
            _sysOption.VALUE = doc.InnerXml;
        }
    }
}
