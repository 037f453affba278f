/*
 * Immutable contractor record set through the constructor, whose code argument is stored in the
 * Mcod property.
 */
namespace ralraRex.DownloadManager.Common.Validation
{
    internal class InvalidContractorProjection
    {
        public InvalidContractorProjection(string code, string name)
        {
            Mcod = code;
            Name = name;
        }

        public string Mcod { get; private set; }
        public string Name { get; private set; }
    }
}
