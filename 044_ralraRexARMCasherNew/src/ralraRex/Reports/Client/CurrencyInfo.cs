/*
 * Internal struct holding a gender flag and six strings: senior and junior forms for One, Two and
 * Five.
 */
namespace ralraRex.Reports.Client
{
    internal struct CurrencyInfo
    {
        public bool male;
        public string seniorOne;
        public string seniorTwo;
        public string seniorFive;
        public string juniorOne;
        public string juniorTwo;
        public string juniorFive;
    }
}
