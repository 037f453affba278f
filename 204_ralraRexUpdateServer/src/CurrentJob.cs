/*
 * Immutable pairing of a job's name and id: both are fixed in the constructor, and the private
 * setters keep them unchanged afterwards.
 */
namespace ralraRex.UpdateServer
{
    class CurrentJob
    {
        private string name;
        private string id;

        public CurrentJob(string name, string id)
        {
            this.Name = name;
            this.Id = id;
        }

        public string Name
        {
            get { return name; }
            private set { name = value; }
        }

        public string Id
        {
            get { return id; }
            private set { id = value; }
        }
    }
}
