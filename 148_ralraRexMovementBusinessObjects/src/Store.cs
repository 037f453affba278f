/*
 * A plain store record with an id, a name and a priority, none of them checked. ToString returns
 * NAME, so a Store turned into text shows its name.
 */
namespace ralraRex.Movement.BusinessObjects
{
    public class Store
    {
        private long idStore;
        private int priority;
        private string name;

        public int PRIORITY
        {
            get { return priority; }
            set { priority = value; }
        }

        public long ID_STORE
        {
            get { return idStore; }
            set { idStore = value; }
        }

        public string NAME
        {
            get { return name; }
            set { name = value; }
        }

        public override string ToString()
        {
            return NAME;
        }
    }
}
