/*
 * Holds the ORIG, CODE and NAME filter values for the MKB10 list, each mapped to a key through the
 * XmlProperty attribute.
 */
using ralraRex.MetaData.Server;
namespace ralraRex.Dictionary.Client.MKB10
{
    public class MKB10Filter
    {
        public MKB10Filter()
        { }

        /// <summary>
        /// Backing fields stay null until set; the properties do nothing but get and set them.
        /// </summary>
        private string _code;
        private string _name;
        private string _orig;

        [XmlProperty("ORIG")]
        public string Orig
        {
            get { return _orig; }
            set { _orig = value; }
        }

        
        [XmlProperty("CODE")]
        public string Code
        {
            get { return _code; }
            set { _code = value; }
        }


        [XmlProperty("NAME")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
    }
}
