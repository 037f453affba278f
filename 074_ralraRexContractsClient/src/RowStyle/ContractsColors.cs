/*
 * Keeps per-user row colour settings for the contracts grid in an XML file at Config\<global user
 * id>\CONTRACTS_COLORS.xml, next to the executing assembly. ContractsColors.Info loads the file on
 * its first read and caches the result, and assigning it writes the file at once.
 * ContractsColorsInfo and ColorInfo define the serialized shape, which ContractsRowStyle reads and
 * ContractsColorsAction edits.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;
using System.Text;

using ralraRex.MetaData.Core;
using static ralraRex.MetaData.Client.SecurityContextEx;

namespace ralraRex.Contracts.Client.RowStyle
{
	internal static class ContractsColors 
	{
		#region private
		private static ContractsColorsInfo info;
		private static bool loaded;
		#endregion

		#region public
		public static ContractsColorsInfo Info
		{
			get
			{
				// The flag guards the load instead of a null check, so a null result from a
				// missing or unreadable file is cached and not read again.
				if (!loaded)
				{
					info = Load();
					loaded = true;
				}
				return info;
			}
			set
			{
				info = value;
				Save();
			}
		}
		#endregion

		#region private
		private static ContractsColorsInfo Load()
		{
			ContractsColorsInfo result = null;

			string configPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + 
				"\\Config\\" + Context.User.Id_user_global.ToString() +
				"\\CONTRACTS_COLORS.xml";

			if (File.Exists(configPath))
			{
				XmlReader reader = null;
				try
				{
					XmlSerializer serializer = new XmlSerializer(typeof(ContractsColorsInfo));
					reader = new XmlTextReader(configPath);
					result = serializer.Deserialize(reader) as ContractsColorsInfo;
				}
				catch (Exception ex)
				{
					// The error is shown to the user and Load returns null.
					Logger.ShowError(ex);
				}
				finally
				{
					if (reader != null)
						reader.Close();
				}
			}

			return result;
		}

		private static void Save()
		{


			string configPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Config";
				
			if (!Directory.Exists(configPath))
			{
				Directory.CreateDirectory(configPath);
			}

			configPath = configPath + "\\" + Context.User.Id_user_global.ToString();
			if (!Directory.Exists(configPath))
			{
				Directory.CreateDirectory(configPath);
			}

			configPath = configPath + "\\CONTRACTS_COLORS.xml";

			// Assigning null deletes the saved file instead of writing a new one.
			if (info == null && File.Exists(configPath))
			{
				File.Delete(configPath);
				return;
			}

			XmlWriter writer = null;
			try
			{
				XmlSerializer serializer = new XmlSerializer(typeof(ContractsColorsInfo));
				writer = new XmlTextWriter(configPath, Encoding.Default);
				serializer.Serialize(writer, info);
			}
			catch (Exception ex)
			{
				Logger.ShowError(ex);
			}
			finally
			{
				if (writer != null)
					writer.Close();
			}
		}
		#endregion
	}

	/// <summary>
	/// A null element means rows in that state get no background colour in ContractsRowStyle.
	/// </summary>
	public class ContractsColorsInfo
	{
		[XmlElement]
		public ColorInfo Fulfilled;
		[XmlElement]
		public ColorInfo Unfulfilled;
		[XmlElement]
		public ColorInfo Overfulfilled;
	}

	public class ColorInfo
	{
		/// <summary>
		/// Packed ARGB value, passed as is to Color.FromArgb.
		/// </summary>
		[XmlAttribute]
		public int Argb;
	}
}
