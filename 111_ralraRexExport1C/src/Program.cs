/*
 * Runs one export task per matching settings file: each file's xml/Task node is read into fresh
 * settings, which create the task that runs before the next file loads.
 */
using System;
using System.IO;
using ralraRex.UpdateServer.Tasks.Export1C;
using System.Xml;

namespace ralraRex.Export1C
{
	class Program
	{
		static void Main(string[] args)
		{
			// Anything but exactly two arguments prints the usage message and exits.
			if (args == null || args.Length != 2)
			{
				Console.WriteLine("Должно быть 2 входных параметра: путь к каталогу с файлами и маска файлов с настройками");
				return;
			}

			string[] files = Directory.GetFiles(args[0], args[1]);
			Export1CTaskSettings settings;
			XmlDocument xDoc;
			XmlNode xSettings;
			ralraRex.UpdateServer.ITask task;

			foreach (string settingsFile in files)
			{
				settings = new Export1CTaskSettings();

				xDoc = new XmlDocument();
				// A null resolver keeps the load from fetching external entities or DTDs.
				xDoc.XmlResolver = null;
				xDoc.Load(settingsFile);

				xSettings = xDoc.SelectSingleNode("xml/Task");

				settings.ReadXml(xSettings);

				task = settings.CreateTask();
				task.Execute();
			}
		}
	}
}
