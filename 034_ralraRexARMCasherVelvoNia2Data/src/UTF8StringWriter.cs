/*
 * Makes a StringWriter report a UTF-8 encoding whose WebName is upper case. XML written through
 * it, for example by XmlSerializer, then declares encoding="UTF-8" instead of the lower-case name.
 */
using System.IO;
using System.Text;

namespace ralraRex.ARMCasher.VelvoNia._2.Data
{
    public class UTF8EncodingUpperCase : UTF8Encoding
    {
        private static UTF8EncodingUpperCase encoding;

        public override string WebName
        {
            get
            {
                return base.WebName.ToUpper();
            }
        }

        /// <summary>
        /// Created on first access and shared after that.
        /// </summary>
        public static UTF8EncodingUpperCase UTF8UpperCase
        {
            get
            {
                if (encoding == null)
                {
                    encoding = new UTF8EncodingUpperCase();
                }
                return encoding;
            }
        }
    }

    internal class UTF8StringWriter : StringWriter
    {
        public override Encoding Encoding
        {
            get { return UTF8EncodingUpperCase.UTF8UpperCase; }
        }
    }
}
