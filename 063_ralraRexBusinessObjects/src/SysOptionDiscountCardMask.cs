/*
 * Pairs a mask string with a Guid, each exposed under an XmlProperty name equal to its property
 * name; the object has no defaults or checks of its own.
 */
using System;
using ralraRex.MetaData.Server;

namespace ralraRex.BusinessObjects
{
    public class SysOptionDiscountCardMask
    {
        string _mask;
        [XmlProperty( "Mask" )]
        public string Mask
        {
            get { return _mask; }
            set { _mask = value; }
        }

        Guid _guid;
        [XmlProperty( "Guid" )]
        public Guid Guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
    }
}
