/*
 * Builds a short hardware token from a logical disk's volume serial number read through WMI. Disks
 * are visited in the order WMI returns them, each found serial replaces the previous one, and the
 * loop stops at the first disk whose device id is not A: or B:.
 */
using System.Collections;
using System.Management;
using System.IO;

using ralraRex.Interfaces;

namespace ralraRex.Common.CopyProtection

{
	/// <summary>
	/// Summary description for LogicalDiskIdentityProvider.
	/// </summary>
	public class LogicalDiskIdentityProvider:IHardWareIdentityProvider
	{
		public LogicalDiskIdentityProvider()
		{
		}

		public string GetToken() 
		{
			string id = null;
			ManagementClass moClasses = new ManagementClass("Win32_LogicalDisk");
			ICollection instances=moClasses.GetInstances(); 
			
			// Example: for A: with no serial followed by C: with a serial, id takes C:'s serial
			// and the loop breaks at C:.
			foreach(ManagementObject mo in instances)
			{
				object obItem=mo["VolumeSerialNumber"];
				if ( obItem != null )
				{
					id =obItem.ToString() ;
				}

				obItem=mo["DeviceId"];
				if ( obItem != null )
				{
					if(obItem.ToString()!="A:" && obItem.ToString()!="B:")
					{
						break;
					}
				}
			}

			id=ralraRex.Interfaces.Utils.GetMd5HashString(id);

			// Only the first eight characters of the hash string are kept as the token.
			id=id.Substring(0,8);
			return id;
		}

		/// <summary>
		/// Writes the token to the named file; the finally block closes the writer even if GetToken
		/// throws.
		/// </summary>
		private void CreateTokenFile(string fileName)
		{
			StreamWriter writer = new StreamWriter( fileName );
			try
			{
				writer.Write(GetToken());
			}
			finally
			{
				if(writer!=null)
					writer.Close();
			}
		}
	}
}
