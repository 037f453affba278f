using System;
using System.Data;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using ralraRex.MetaData.Server;

namespace ralraRex.CommonEx
{
	/// <summary>
	/// The system options (constants) of the database, table SYS_OPTION, by their code. An option
	/// with structure keeps it as XML in its VALUE (Serialize / Deserialize).
	/// </summary>
	public static class SysOption
	{
		/// <summary>
		/// The option's VALUE; null when the option is missing or has no value.
		/// </summary>
		public static string GetValue(string code)
		{
			object value = CustomDataService.ExecText(
				"select VALUE from SYS_OPTION where CODE = @CODE",
				CustomDataService.CreateSqlParameter("@CODE", SqlDbType.VarChar, code)).AsScalar();
			return value as string;
		}

		/// <summary>
		/// The option's value read from its XML; null (default) when the option has no value.
		/// </summary>
		public static T GetValue<T>(string code)
		{
			return Deserialize<T>(GetValue(code));
		}

		/// <summary>
		/// Sets the option's value.
		/// </summary>
		public static void Save(string code, string value)
		{
			CustomDataService.ExecStoredProc("dbo.USP_SYS_OPTION_SAVE_VALUE",
				CustomDataService.CreateNullableSqlParameter("@CODE", SqlDbType.VarChar, code),
				CustomDataService.CreateNullableSqlParameter("@VALUE", SqlDbType.VarChar, value),
				CustomDataService.CreateNullableSqlParameter("@FOR_REPLICATION", SqlDbType.Bit, null)).AsNonQuery();
		}

		/// <summary>
		/// Whether this database is the central office of the replication (the own contractor is
		/// the center).
		/// </summary>
		public static bool IsSelfContractorCO
		{
			get
			{
				object value = CustomDataService.ExecText("SELECT DBO.REPL_REPL_CONFIG_SELF_IS_CENTER()").AsScalar();
				return value != null && value != DBNull.Value && Convert.ToBoolean(value);
			}
		}

		/// <summary>
		/// The value as the XML an option keeps.
		/// </summary>
		public static string Serialize<T>(T value)
		{
			XmlSerializer serializer = new XmlSerializer(typeof(T));
			XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
			namespaces.Add(string.Empty, string.Empty);
			StringBuilder text = new StringBuilder();
			using (XmlWriter writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
				serializer.Serialize(writer, value, namespaces);
			return text.ToString();
		}

		/// <summary>
		/// The value read from an option's XML; default (null) for an empty text.
		/// </summary>
		public static T Deserialize<T>(string xml)
		{
			if (string.IsNullOrEmpty(xml))
				return default(T);
			XmlSerializer serializer = new XmlSerializer(typeof(T));
			using (StringReader reader = new StringReader(xml))
				return (T)serializer.Deserialize(reader);
		}

		/// <summary>
		/// As Deserialize, but a new value when the text is empty or can't be read.
		/// </summary>
		public static T DeserializeOrDefault<T>(string xml) where T : new()
		{
			try
			{
				T value = Deserialize<T>(xml);
				return value == null ? new T() : value;
			}
			catch (InvalidOperationException)
			{
				return new T();
			}
		}
	}
}
