/*
 * Reads WMI data through System.Management: the size and free space of one logical disk, and the
 * processor clock speed and name plus the operating system's visible memory size. Two helpers copy
 * every property of a WMI object into a Hashtable with string or null values. All errors are
 * caught, so callers get zeros or nulls instead of exceptions.
 */
using System;
using System.Collections;
using System.Management;

namespace ralraRex.Communication
{
	public class SystemInfoMn
	{
		public struct ComputerInfo
		{
			public string CpuSpeed;
			public string CpuName;
			public long TotalMemory;
		}
        public struct DiskInfo
		{
            public long Size;
            public long FreeSpace;
        }

        public static DiskInfo GetDiskInfo( string diskLetter)
		{
            //Size
            //FreeSpace
            DiskInfo result = new DiskInfo();

			try
			{
				// For "C:" the object path becomes Win32_LogicalDisk='C:'.
				string path=string.Format("Win32_LogicalDisk='{0}'",diskLetter);
				Hashtable ht=ManagementProperty(path);

                result.Size = GetLong(ht["Size"]);
                result.FreeSpace = GetLong(ht["FreeSpace"]);

			}
			catch
			{
			}
			return result;
		}

        /// <summary>
        /// Missing values give 0; values arrive as strings from the helpers and are parsed back to
        /// long.
        /// </summary>
        private static long GetLong(object val)
        {
            if (val == null) return 0;
            return long.Parse(val.ToString());
        }

        public static ComputerInfo GetComputerInfo()
        {
            //TotalMemory
            //CpuSpeed
            ComputerInfo result = new ComputerInfo();

			try
			{
				Hashtable ht=ManagementProperty2("Win32_Processor");
				// The as-string cast works because the helpers store every value as a string.
				result.CpuSpeed = ht["CurrentClockSpeed"] as string;
				result.CpuName = ht["Name"] as string;

				ht=ManagementProperty2("Win32_OperatingSystem");
                result.TotalMemory = GetLong(ht["TotalVisibleMemorySize"]);
			}
			catch
			{
			}

			return result;
        }


		/// <summary>
		/// Takes a class name and reads only its first instance; the break ends the loop after that
		/// one.
		/// </summary>
		private static Hashtable ManagementProperty2(string path)
		{
			Hashtable ht=new Hashtable();
			try
			{
				var mc=new ManagementClass(path);
				ManagementObjectCollection moc=mc.GetInstances();

				foreach(ManagementObject mo in moc)
				{
					foreach(PropertyData pdata in mo.Properties)
					{
						string propName=pdata.Name;
						object obj=mo.GetPropertyValue(propName);
						ht[propName]=obj == null ? null : obj.ToString();
					}
					break;
				}
			}
			catch(Exception e)
			{
				Console.WriteLine(e);
			}

			return ht;
		}

        /// <summary>
        /// Takes a full object path and reads that single object.
        /// </summary>
        private static Hashtable ManagementProperty(string path)
        {
			Hashtable ht=new Hashtable();
			try
			{
				var mo=new ManagementObject(path);
				foreach(PropertyData pdata in mo.Properties)
				{
					string propName=pdata.Name;
					object obj=mo.GetPropertyValue(propName);
					ht[propName]=obj == null ? null : obj.ToString();
				}
			}
			catch(Exception e)
			{
				Console.WriteLine(e);
			}

			return ht;
        }
    }
}
