/*
 * Builds the list of local SQL Server instances by merging names registered under the SQL Server
 * registry key with the user-defined names, registry names first.
 */
using System.Collections.Generic;

using Microsoft.Win32;

namespace ralraRex.BackupAgent {
	public class DatabaseResolver {
		private const string InstalledInstansesRegistryKey = "HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Microsoft SQL Server";
		private const string InstalledInstancesRegistryValue = "InstalledInstances";

		private readonly UserDefinedSqlServerInstances _userDefinedSqlServerInstances;

		public DatabaseResolver(UserDefinedSqlServerInstances userDefinedSqlServerInstances) {
			_userDefinedSqlServerInstances = userDefinedSqlServerInstances;
		}

		public SqlServerInstance[] InstalledInstanes {
			get {
				SqlServerInstance[] result;
				// Any exception while reading the registry or merging yields an empty array
				// instead of propagating.
				try {
					var resultInstances = new List<SqlServerInstance>();
					var systemInstancesValue = Registry.GetValue(InstalledInstansesRegistryKey, InstalledInstancesRegistryValue, null);
					var instances = CombineInstances(systemInstancesValue as string[], _userDefinedSqlServerInstances.Get());
					foreach (var instance in instances) {
						resultInstances.Add(new SqlServerInstance(instance));
					}
					result = resultInstances.ToArray();
				} catch {
					result = new SqlServerInstance[0];
				}
				return result;
			}
		}

		private static string[] CombineInstances(string[] systemInstances, string[] userDefinedInstances) {
			// A missing key, a missing value or a non-array value all arrive here as null, and the
			// user list is then returned unchanged.
			if (systemInstances == null || systemInstances.Length == 0)
				return userDefinedInstances;
			List<string> resultInstances = new List<string>(userDefinedInstances);

			foreach (string sysInst in systemInstances) {
				string sysInstLocal = sysInst;
				// Example: registry [MSSQLSERVER, SQLEXPRESS] and user [sqlexpress, ., DEV] give
				// [MSSQLSERVER, SQLEXPRESS, DEV]. "sqlexpress" matches ignoring case, and "." goes
				// because both it and MSSQLSERVER count as the default instance.
				resultInstances.RemoveAll(resultInstance => {
					return resultInstance.Equals(sysInstLocal, System.StringComparison.InvariantCultureIgnoreCase)
						   ||
						   (SqlServerInstance.IsDefaultInstance(sysInstLocal)
						   && SqlServerInstance.IsDefaultInstance(resultInstance));
				}
				);
			}
			resultInstances.InsertRange(0, systemInstances);
			return resultInstances.ToArray();
		}
	}
}
