/*
 * Adds license handling to the update-host client: it reads the current license from the local
 * license file and can replace all local license files with one sent by the server.
 */
using ralraRex.MetaData;
using System;
using System.IO;

namespace ralraRex.Hosts
{
	public abstract class LicensedUpdateHostClient2 : UpdateHostClient2, ILicensedUpdateHostClient2
	{
		protected LicensedUpdateHostClient2(string channelName) : base(channelName)
		{}

		#region ILicenseUser Members

		public License License
		{
			get
			{
				LicenseFile licenseFile = LicenseChecker.GetLicenseFile();
				return licenseFile == null ? null : licenseFile.License;
			}
		}

		/// <summary>
		/// Nothing changes when either argument is null. Otherwise every file LicenseChecker lists
		/// has its attributes reset so it can be deleted, and is removed. Only then is the server
		/// license written as XML into the local directory under fileName.
		/// </summary>
		public void ReplaceLicense(String fileName, ralraRex.MetaData.License serverLicense)
		{
			if (fileName == null) return;
			if (serverLicense == null) return;
			var info = LicenseChecker.GetLicenseFiles;			
			foreach (string file in info)
			{
				if (!File.Exists(file)) continue;
				File.SetAttributes(file, FileAttributes.Normal);
				File.Delete(file);
			}

			using (StreamWriter sw = new StreamWriter(Path.Combine(DirUtils.LocalDir, fileName), false))
			{
				sw.Write(serverLicense.ToXmlString());
			}
		}

		#endregion ILicenseUser Members
	}
}
