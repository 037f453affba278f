/*
 * Holds the business-layer reference that the other half of this partial class uses, accepts every
 * edited object as valid, and turns text into the Base64 form of an MD5 hash of that text.
 */
using System;
using System.Text;
using System.Security.Cryptography;


namespace ralraRex.TorviLor.Client
{
	public partial class TaltaliaStoreServiceSettingsController 
	{
        private readonly Server.TaltaliaStoreServiceSettingsBl _bl;

        public bool ValidateObject(CommonEx.Base.ObjectController.IBusinessObject editObject)
        {
            return true;
        }

		public string GetPasswordHash(string text)
		{
			// Encoding.Unicode gives UTF-16 little-endian bytes, two per character, so hashing the
			// same text as UTF-8 would give a different string.
			byte[] bytes = Encoding.Unicode.GetBytes(text);

			using (var md5 = new MD5CryptoServiceProvider())	// using to dispose MD5 obj automatically.
			{
				byte[] hash = md5.ComputeHash(bytes);
				string hashString = Convert.ToBase64String(hash);
				return hashString;
				
			}
		}
	}
}
