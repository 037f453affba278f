using System;
using System.IO;
using System.Text;

namespace ralraRex.ARMCasher.EvleRia.Data
{
    public class UTF8EncodingUpperCase : UTF8Encoding
    {
        #region Static

        private static UTF8EncodingUpperCase encoding;

        public override string WebName
        {
            // XmlWriter puts WebName into the XML declaration, so this makes it read
            // encoding="UTF-8" rather than "utf-8".
            get { return base.WebName.ToUpper(); }
        }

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

        #endregion
    }

    class UTF8StringWriter : StringWriter
    {
        #region Overrides of StringWriter

        /// <summary>
        /// Gets the <see cref="T:System.Text.Encoding"/> in which the output is written.
        /// </summary>
        /// <returns>
        /// The Encoding in which the output is written.
        /// </returns>
        public override Encoding Encoding
        {
            // Without this override StringWriter reports UTF-16, and an XmlWriter over it would
            // declare that encoding.
            get { return UTF8EncodingUpperCase.UTF8UpperCase; }
        }

        #endregion
    }
}
