/*
 * Plain data holder pairing a name with an optional numeric code; both stay null until set.
 */
namespace ralraRex.SyvoVex.Interfaces.Entities
{
    public class ERecipeContractorSelf
    {
        private string name;
        private long? aCod;
        public string NAME
        {
            get { return name; }
            set { name = value; }
        }
        public long? A_COD
        {
            get { return aCod; }
            set { aCod = value; }
        }
    }
}
