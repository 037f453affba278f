using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace ralraRex.LabelPrinting.Client.PriceDesigner
{
    /// <summary>
    /// The MD5 of a stream's content as lower-case hex text.
    /// </summary>
    public static class MD5Hash
    {
        public static string ComputeHash(Stream stream)
        {
            using (MD5 md5 = MD5.Create())
            {
                var result = new StringBuilder();
                foreach (byte b in md5.ComputeHash(stream))
                    result.Append(b.ToString("x2"));
                return result.ToString();
            }
        }
    }
}
