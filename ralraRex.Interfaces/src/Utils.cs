using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace ralraRex.Interfaces
{
	/// <summary>
	/// Conversions of loosely typed values (database values, control values, XML), finding types,
	/// assemblies and files, and small helpers of the server and the client. The getters turn
	/// null, DBNull and empty text into the type's default.
	/// </summary>
	public static class Utils
	{
		private static readonly CultureInfo russian = CultureInfo.GetCultureInfo("ru-RU");

		#region Values

		public static bool ValueIsNull(object value)
		{
			return value.ValueIsNull();
		}

		private static bool IsEmpty(object value)
		{
			return value == null || value is DBNull || (value is string && ((string)value).Trim().Length == 0);
		}

		public static string GetString(object value)
		{
			if (value == null || value is DBNull)
				return string.Empty;
			return Convert.ToString(value, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// 0 for an empty value or text that is not a number.
		/// </summary>
		public static long GetLong(object value)
		{
			if (IsEmpty(value))
				return 0;
			if (value is string)
			{
				long result;
				if (long.TryParse(((string)value).Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
					return result;
				return (long)GetDecimal(value);
			}
			try
			{
				return Convert.ToInt64(value, CultureInfo.InvariantCulture);
			}
			catch (InvalidCastException)
			{
				return 0;
			}
		}

		/// <summary>
		/// Text is read with either decimal separator ("1,5" and "1.5" both give 1.5); 0 for an empty
		/// value or text that is not a number.
		/// </summary>
		public static decimal GetDecimal(object value)
		{
			if (IsEmpty(value))
				return 0m;
			string text = value as string;
			if (text != null)
			{
				text = text.Trim().Replace(" ", "").Replace("\u00A0", "").Replace(',', '.');
				decimal result;
				return decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out result) ? result : 0m;
			}
			try
			{
				return Convert.ToDecimal(value, CultureInfo.InvariantCulture);
			}
			catch (InvalidCastException)
			{
				return 0m;
			}
		}

		/// <summary>
		/// True for true, a non-zero number, "1", "true" or "да"; false otherwise.
		/// </summary>
		public static bool GetBool(object value)
		{
			if (IsEmpty(value))
				return false;
			if (value is bool)
				return (bool)value;
			string text = value as string;
			if (text != null)
			{
				text = text.Trim().ToLowerInvariant();
				return text == "1" || text == "true" || text == "да" || text == "yes";
			}
			try
			{
				return Convert.ToDecimal(value, CultureInfo.InvariantCulture) != 0m;
			}
			catch (InvalidCastException)
			{
				return false;
			}
		}

		/// <summary>
		/// The date part (no time) of a date, or of text in the Russian ("01.01.2000") or the
		/// invariant form; DateTime.MinValue for an empty value.
		/// </summary>
		public static DateTime GetDate(object value)
		{
			if (IsEmpty(value))
				return DateTime.MinValue;
			if (value is DateTime)
				return ((DateTime)value).Date;
			string text = value as string;
			if (text != null)
			{
				DateTime result;
				if (DateTime.TryParse(text, russian, DateTimeStyles.None, out result)
					|| DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
					return result.Date;
				return DateTime.MinValue;
			}
			return Convert.ToDateTime(value, CultureInfo.InvariantCulture).Date;
		}

		public static Guid GetGuid(object value)
		{
			if (IsEmpty(value))
				return Guid.Empty;
			if (value is Guid)
				return (Guid)value;
			if (value is byte[] && ((byte[])value).Length == 16)
				return new Guid((byte[])value);
			Guid result;
			return Guid.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture).Trim(), out result) ? result : Guid.Empty;
		}

		/// <summary>
		/// The text of the node that the XPath selects under node (e.g. "@name" for an attribute);
		/// empty when there is none.
		/// </summary>
		public static string GetString(XmlNode node, string xpath)
		{
			if (node == null)
				return string.Empty;
			XmlNode selected = string.IsNullOrEmpty(xpath) || xpath == "." ? node : node.SelectSingleNode(xpath);
			if (selected == null)
				return string.Empty;
			return selected is XmlAttribute ? selected.Value : selected.InnerText;
		}

		public static bool GetBool(XmlNode node, string xpath)
		{
			return GetBool(GetString(node, xpath));
		}

		#endregion

		#region Types and assemblies

		/// <summary>
		/// The type of that name: an assembly-qualified name or a full name looked for in every
		/// loaded assembly, then in the program folder's assembly its namespace names. Null when
		/// none has it.
		/// </summary>
		public static Type GetType(string typeName)
		{
			if (string.IsNullOrEmpty(typeName))
				return null;
			Type type = Type.GetType(typeName, false);
			if (type != null)
				return type;
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				type = assembly.GetType(typeName, false);
				if (type != null)
					return type;
			}
			// Not loaded yet: the assembly of the program's folder that the namespace names
			// ("ralraRex.Server.Core" for "ralraRex.Server.Core.PLUGIN_BL").
			for (int dot = typeName.LastIndexOf('.'); dot > 0; dot = typeName.LastIndexOf('.', dot - 1))
			{
				string assemblyName = typeName.Substring(0, dot);
				if (File.Exists(AppDir(assemblyName + ".dll")) && (type = Assembly.Load(assemblyName).GetType(typeName, false)) != null)
					return type;
			}
			return null;
		}

		/// <summary>
		/// The assemblies (.dll and .exe) of a folder that can be loaded.
		/// </summary>
		public static Assembly[] GetDirAssemblies(string path)
		{
			ArrayList result = new ArrayList();
			if (!Directory.Exists(path))
				return new Assembly[0];
			foreach (string file in Directory.GetFiles(path))
			{
				string extension = Path.GetExtension(file).ToLowerInvariant();
				if (extension != ".dll" && extension != ".exe")
					continue;
				try
				{
					result.Add(Assembly.LoadFrom(file));
				}
				catch (BadImageFormatException)
				{
					// a native library, not an assembly
				}
				catch (FileLoadException)
				{
				}
			}
			return (Assembly[])result.ToArray(typeof(Assembly));
		}

		/// <summary>
		/// The classes of the assemblies that derive from or implement baseType (baseType itself
		/// and interfaces left out).
		/// </summary>
		public static Type[] GetDirTypes(Type baseType, Assembly[] assemblies)
		{
			ArrayList result = new ArrayList();
			foreach (Assembly assembly in assemblies)
			{
				Type[] types;
				try
				{
					types = assembly.GetTypes();
				}
				catch (ReflectionTypeLoadException e)
				{
					types = e.Types;
				}
				foreach (Type type in types)
				{
					if (type != null && type != baseType && type.IsClass && baseType.IsAssignableFrom(type))
						result.Add(type);
				}
			}
			return (Type[])result.ToArray(typeof(Type));
		}

		public static Type[] GetDirTypes(Type baseType, string path)
		{
			return GetDirTypes(baseType, GetDirAssemblies(path));
		}

		#endregion

		#region Files

		/// <summary>
		/// A path under the program's folder.
		/// </summary>
		public static string AppDir(string relativePath)
		{
			return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, NormalizePath(relativePath ?? string.Empty));
		}

		/// <summary>
		/// Looks for a file in the program's folder and then in the given folder (relative to the
		/// program's folder; "~" stands for it). Returns the path found, else the path in the given
		/// folder.
		/// </summary>
		public static string FindFile(string fileName, string directory)
		{
			return FindFile(fileName, new string[] { directory });
		}

		public static string FindFile(string fileName, string[] directories)
		{
			string baseDir = AppDomain.CurrentDomain.BaseDirectory;
			string candidate = Path.Combine(baseDir, fileName);
			if (File.Exists(candidate))
				return candidate;
			string first = null;
			foreach (string directory in directories ?? new string[0])
			{
				if (directory == null)
					continue;
				string dir = NormalizePath(directory);
				if (dir.StartsWith("~"))
					dir = baseDir + dir.Substring(1).TrimStart(Path.DirectorySeparatorChar);
				else if (!Path.IsPathRooted(dir))
					dir = Path.Combine(baseDir, dir);
				candidate = Path.GetFullPath(Path.Combine(dir, fileName));
				if (File.Exists(candidate))
					return candidate;
				if (first == null)
					first = candidate;
			}
			return first ?? Path.Combine(baseDir, fileName);
		}

		private static string NormalizePath(string path)
		{
			return path.Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar);
		}

		#endregion

		#region Hashes

		/// <summary>
		/// MD5 of the text's UTF-8 bytes.
		/// </summary>
		public static byte[] GetMd5Hash(string text)
		{
			using (MD5 md5 = MD5.Create())
				return md5.ComputeHash(Encoding.UTF8.GetBytes(text ?? string.Empty));
		}

		/// <summary>
		/// MD5 of the text as 32 hexadecimal digits (capitals).
		/// </summary>
		public static string GetMd5HashString(string text)
		{
			StringBuilder sb = new StringBuilder();
			foreach (byte b in GetMd5Hash(text))
				sb.Append(b.ToString("X2", CultureInfo.InvariantCulture));
			return sb.ToString();
		}

		#endregion

		#region Database

		/// <summary>
		/// Runs the SQL and returns the first column of the first row as text (null when there is
		/// no row).
		/// </summary>
		public static string ExecuteScalar(string connectionString, string sqlText)
		{
			using (SqlConnection connection = new SqlConnection(connectionString))
			using (SqlCommand command = new SqlCommand(sqlText, connection))
			{
				connection.Open();
				object value = command.ExecuteScalar();
				return value == null || value is DBNull ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
			}
		}

		/// <summary>
		/// Runs the SQL and returns every result set it gives.
		/// </summary>
		public static DataSet Execute(string connectionString, string sqlText)
		{
			using (SqlConnection connection = new SqlConnection(connectionString))
			using (SqlCommand command = new SqlCommand(sqlText, connection))
			using (SqlDataAdapter adapter = new SqlDataAdapter(command))
			{
				DataSet result = new DataSet();
				adapter.Fill(result);
				return result;
			}
		}

		#endregion

		#region Windows

		[DllImport("user32.dll", EntryPoint = "PostMessage", SetLastError = true)]
		private static extern bool NativePostMessage(IntPtr hWnd, uint msg, int wParam, IntPtr lParam);

		/// <summary>
		/// Queues a window message. Where there is no user32 (Mono on Linux), WM_CLOSE to a form of
		/// this program is queued on its own thread instead.
		/// </summary>
		public static bool PostMessage(IntPtr hWnd, uint msg, int wParam, IntPtr lParam)
		{
			try
			{
				return NativePostMessage(hWnd, msg, wParam, lParam);
			}
			catch (DllNotFoundException)
			{
			}
			catch (EntryPointNotFoundException)
			{
			}
			Form form = Control.FromHandle(hWnd) as Form;
			if (form == null || msg != (uint)WindowsMessages.WM_CLOSE)
				return false;
			form.BeginInvoke(new MethodInvoker(form.Close));
			return true;
		}

		#endregion
	}
}
