/*
 * Finds, records and creates implementations of a reader interface by scanning DLLs. InitTypeRef
 * writes an XML reference file that lists each type whose interfaces include the requested one.
 * LoadTypeMap reads that file back into a dictionary from full type name to loaded Type, and
 * GetReader runs both steps and then creates an instance. The map is kept in the static typeMap
 * field, which every provider object shares, and the default reference file lives in the
 * application base directory. The file is built only when it is missing or a rewrite is asked for,
 * so an existing file keeps its old entries until it is rewritten.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Reflection;
using System.IO;
using System.Diagnostics;
using System.Xml;
using ralraRex.Common.DigitalInvoice.Interfaces;
using ralraRex.DigitalInvoice;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;

namespace ralraRex.Common.DigitalInvoice
{
	public class DigitalInvoiceReaderProvider
	{
		#region Поля
		/// <summary>
		/// Shared cache from type full name to Type. GetReader sets it, and LoadTypeMap hands it
		/// back until a caller asks for the map to be recreated.
		/// </summary>
		private static Dictionary<string, Type> typeMap;
		private static readonly string refFileName = DigitalInvoiceReaderRefFileName();
		
		/// <summary>
		/// Each read creates a new provider, but all of them share the static typeMap.
		/// </summary>
		public static DigitalInvoiceReaderProvider Instance
		{
			get
			{
				return new DigitalInvoiceReaderProvider();
			}
		}

		#endregion

		#region Методы
			
		public object GetReader(Type type)
		{
			return GetReader(refFileName, type, false, false);
		}
		
		public object GetReader(string fileName, Type type, bool rewriteFile, bool recreateMap)
		{			
			// The reference file must exist before the map is loaded; with rewriteFile false, an
			// existing file is left unchanged.
			DigitalInvoiceReaderProvider.InitTypeRef(fileName, type, rewriteFile);
			
			// With recreateMap false and a map already cached, the cached map is reused even when
			// fileName or type differ from the call that built it.
			typeMap = LoadTypeMap(fileName, type, recreateMap);
			
			Type tmp = type;
			
			// An interface is resolved to the first type in the map that implements it; a class
			// type is created directly.
			if (type.IsInterface)
			{
				tmp = typeMap.Values.FirstOrDefault(t => type.IsAssignableFrom(t));
				if (tmp == null)
				{
					throw new Exception(string.Format("Не найден класс загрузчика, по типу {0}", type));
				}
			}
			
			// Activator needs a public parameterless constructor on the chosen type.
			object res = Activator.CreateInstance(tmp);
			
			return res;
		}
		
		private static string DigitalInvoiceReaderRefFileName()
		{
			string path = AppDomain.CurrentDomain.BaseDirectory;
			string file = Path.Combine(path, "DigitalInvoiceReaderRef.xml");
			return file;
		}

		private static bool ContainsType(Type[] types, Type containType)
		{
			foreach (var o in types)
			{
				if (o == containType)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Returns true and sets asm when the file loads as an assembly. Files named devexpress.*
		/// or pdfcodec.*, in any case, are skipped without loading; load failures are logged and
		/// reported as false.
		/// </summary>
		private static bool IsNetAssebmly(string fileName, ref Assembly asm)
		{
			try
			{
				asm = null;
				var nam = Path.GetFileName(fileName).ToLower();
				if (nam.StartsWith("devexpress."))
					return false;
				if (nam.StartsWith("pdfcodec."))
					return false;
				asm = Assembly.LoadFrom(fileName);
				return true;
			}
			catch (Exception e)
			{
				Logger.ErrorException(e);
			}
			return false;
		}

		public static void InitTypeRef()
		{
			DigitalInvoiceReaderProvider.InitTypeRef(refFileName, typeof(IDigitalInvoiceReader), false);
		}
		/// <summary>
		/// Строит карту загрузчиков
		/// </summary>
		/// <param name="fileName"></param>
		/// <param name="interfaceType"></param>
		/// <param name="rewriteFile"></param>			
		public static void InitTypeRef(string fileName, Type interfaceType, bool rewriteFile)
		{
			// An existing file is kept unless rewriteFile is set.
			if ((!rewriteFile) && (File.Exists(fileName)))
			{
				return;
			}
			
			XmlDocument doc = new XmlDocument();
			XmlNode workstationNode = doc.AddNode(doc, "xml", null);
			// Every DLL under the reference file's folder is scanned, subfolders included.
			var files = Directory.GetFiles(Path.GetDirectoryName(fileName), "*.dll", SearchOption.AllDirectories);
			
			foreach (string file in files)
			{
				Assembly asm = null;
				if (!IsNetAssebmly(file, ref asm))
				{
					continue;
				}
				
				Type[] types;
				
				// If any type in the assembly fails to load, types becomes null and the whole
				// assembly is skipped.
				try
				{
					types = asm.GetTypes();
				}
				catch (ReflectionTypeLoadException reflEx)
				{
					string msg = file + "\r\n";	
					foreach (var el in reflEx.LoaderExceptions)
					{
						msg = msg + el.Message + "\r\n";
					}
					types = null;
				}
				
				if (types == null)
				{
					continue;
				}
				
				foreach (var type in types)
				{
					Type[] interfaces = type.GetInterfaces();
					
					// GetInterfaces also returns interfaces picked up through base types or other
					// interfaces, so such implementers are listed too.
					if (!ContainsType(interfaces, interfaceType))
					{
						continue;
					}
					
					XmlNode node = doc.AddNode(workstationNode, "wellknown", null);
					
					// The entry records the DLL file name with its extension; LoadTypeMap strips
					// the extension to get an assembly name.
					doc.AddNode(node, "assembly", Path.GetFileName(file));
					doc.AddNode(node, "interface", interfaceType.FullName);
					doc.AddNode(node, "type", type.FullName);
				}
			}
			
			doc.Save(fileName);
		}

		/// <summary>
		/// If nothing is cached, builds the default file when it is missing and loads it, without
		/// storing the result in typeMap.
		/// </summary>
		public static Dictionary<string, Type> LoadTypeMap()
		{
			if (typeMap == null)
			{
				DigitalInvoiceReaderProvider.InitTypeRef();
				return LoadTypeMap(refFileName, typeof(IDigitalInvoiceReader), false);
			}

			return typeMap;
		}

		/// <summary>
		/// Загружает карту загрузчиков
		/// </summary>
		/// <param name="fileName"></param>
		/// <param name="interfaceType"></param>
		/// <param name="recreateMap"></param>
		/// <returns></returns>
		public static Dictionary<string, Type> LoadTypeMap(string fileName, Type interfaceType, bool recreateMap)
		{
			if (!recreateMap)
			{
				if (typeMap != null)
				{
					return typeMap;
				}
			}
			
			Dictionary<string, Type> cacheTypeMap = new Dictionary<string, Type>();
			XmlDocument doc = new XmlDocument();
			
			// If the file cannot be loaded, the default reference file is regenerated and loading
			// is tried once more; a second failure returns an empty map.
			try
			{
				doc.Load(fileName);
			}
			catch
			{
				DigitalInvoiceReaderProvider.InitTypeRef(refFileName, typeof(IDigitalInvoiceReader), true);
				
				try
				{
					doc.Load(fileName);
				}
				catch
				{
					return cacheTypeMap;
				}
			}
			
			// Entries are not filtered by interface here; GetReader picks a match with
			// IsAssignableFrom.
			foreach (XmlNode subNode in doc.SelectNodes("//wellknown"))
			{
				string strInterfaceType = subNode.GetString("interface");
				string strType = subNode.GetString("type");
				string strAssembly = subNode.GetString("assembly");
				// For example, "Readers.Edi.dll" becomes "Readers.Edi", so the lookup string is
				// "Ns.EdiReader, Readers.Edi".
				strAssembly = Path.GetFileNameWithoutExtension(strAssembly);
				
				if (strInterfaceType == null || strType == null)
				{
					continue;
				}
				
				// When a type name appears twice, the first entry is kept.
				if (cacheTypeMap.ContainsKey(strType))
				{
					continue;
				}
				
				Type impType;
				
				try
				{
					impType = Type.GetType(string.Format("{0}, {1}", strType, strAssembly));
				}
				catch
				{
					impType = null;
				}
				
				// Types that do not resolve are skipped without any report.
				if (impType == null)
				{
					continue;
				}
				
				cacheTypeMap[strType] = impType;
			}
			
			return cacheTypeMap;
		}

		/// <summary>
		/// Проверяет, есть ли в pReader указанная опция.
		/// </summary>
		/// <param name="pReader"></param>
		/// <param name="pOption"></param>
		/// <returns></returns>
		public static bool CheckOptionAttribute(IDigitalInvoiceReader pReader, EDigitalInvoiceReaderOptions pOption)
		{
			if (pReader == null)
			{
				throw new Exception("Объект pReader не инициализирован!");
			}
			DigitalInvoiceReaderNameAttribute digitalInvoiceReaderNameAtt = GetDigitalInvoiceReaderNameAttribute(pReader.GetType());
			
			// Options is a bit set. With Options 5 (bits 1 and 4), option 4 gives 5 & 4 = 4, so
			// true; option 2 gives 0, so false. A type without the attribute gives false.
			if ((digitalInvoiceReaderNameAtt != null) && ((digitalInvoiceReaderNameAtt.Options & (int)pOption) != 0))
			{
				return true;
			}
			return false;
		}

		public static DigitalInvoiceReaderNameAttribute GetDigitalInvoiceReaderNameAttribute(Type pType)
		{
			Type t = pType;
			
			if (!t.IsClass)
			{
				throw new Exception(string.Format("Тип pType = {0} не является классом!", t.FullName));
			}
			// Because inherit is false, only attributes declared on the type itself count. The
			// first one found is returned, or null if there is none.
			Attribute[] attrs = t.GetCustomAttributes(typeof(DigitalInvoiceReaderNameAttribute), false) as Attribute[];
			
			if ((attrs != null) && (attrs.Length > 0))
			{
				foreach (var att in attrs)
				{
					DigitalInvoiceReaderNameAttribute digitalInvoiceReaderNameAtt = att as DigitalInvoiceReaderNameAttribute;
					
					if (digitalInvoiceReaderNameAtt != null)
					{
						return digitalInvoiceReaderNameAtt;
					}
				}
			}
			return null;
		}
		#endregion
			
			}
}
