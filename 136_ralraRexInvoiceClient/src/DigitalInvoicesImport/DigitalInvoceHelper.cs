namespace ralraRex.Invoice.Client.DigitalInvoicesImport.Import
{
	using System.Security.Cryptography;
	using System.Text;

	/// <summary>
	/// Checksums of digital documents: a checksum text is hashed the way the invoice's
	/// own GetChecksum hashes it (MD5 of the UTF-8 bytes, 32 uppercase hex digits).
	/// </summary>
	public static class DigitalInvoceHelper
	{
		public static string CalculateMD5Hash(string input)
		{
			using (MD5 md5 = MD5.Create())
			{
				byte[] hashBytes = md5.ComputeHash(Encoding.UTF8.GetBytes(input));
				StringBuilder sb = new StringBuilder();
				foreach (byte b in hashBytes)
				{
					sb.Append(b.ToString("X2"));
				}
				return sb.ToString();
			}
		}
	}
}
