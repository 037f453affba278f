/*
 * Hands the response bytes to the base type and adds a public error description field.
 */
#region

using ralraRex.ARMCommon.IO;

#endregion

namespace ralraRex.ARMCasher.ShtrihDriverUnified
{
    public class ShtrihResponseData : ResponseData
    {
        public ShtrihResultDescripion ErrorDescription;

        public ShtrihResponseData(byte[] data)
            : base(data)
        {
        }
    }
}
