/*
 * Immutable goods record holding code, name and unified identifier string, set once by the
 * constructor and read-only outside the class.
 */
namespace ralraRex.DownloadManager.Common.Validation
{
    internal class InvalidGoodsProjection
    {
        public InvalidGoodsProjection(string code, string name, string idUnify)
        {
            Code = code;
            Name = name;
            IdUnify = idUnify;
        }

        public string Code { get; private set; }
        public string Name { get; private set; }
        public string IdUnify { get; private set; }
    }
}
