/*
 * Holds a card mask and a decimal coefficient, each tagged with an XmlProperty name equal to its
 * property name.
 */
using ralraRex.MetaData.Server;

namespace ralraRex.BusinessObjects
{
    public class SysOptionDoctorBonusSetup
    {
        /// <summary>
        /// These defaults apply until the setters replace them, and the setters accept any value
        /// without checks.
        /// </summary>
        public SysOptionDoctorBonusSetup()
        {
            _DOCTORS_CARD_MASK = "000000";
            _DOCTORS_K = 1.0m;
        }
        string _DOCTORS_CARD_MASK;
        [XmlProperty( "DOCTORS_CARD_MASK" )]
        public string DOCTORS_CARD_MASK
        {
            get { return _DOCTORS_CARD_MASK; }
            set { _DOCTORS_CARD_MASK = value; }
        }
        decimal _DOCTORS_K;
        [XmlProperty( "DOCTORS_K" )]
        public decimal DOCTORS_K
        {
            get { return _DOCTORS_K; }
            set { _DOCTORS_K = value; }
        }
    }
}
