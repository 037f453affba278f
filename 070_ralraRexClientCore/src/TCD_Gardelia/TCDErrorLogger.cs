/*
 * Saves an XML error document to a .dat file under the application's TCDErrorLogs folder, named
 * with a timestamp to the second, even when it contains no items. It then shows the document in a
 * viewer dialog only if it has an ITEM under an XML root. A null document is ignored.
 */
using ralraRex.MetaData.Core;
using System;
using System.IO;

namespace ralraRex.Client.Core.TCD_Gardelia
{
	public class TCDErrorLogger
	{
		public static void WriteAndShowErrorLog(System.Xml.XmlDocument doc)
		{
			if (doc == null)
			{
				return;
			}
			string logFolder = Utils.AppDir("TCDErrorLogs");
			if (!Directory.Exists(logFolder))
			{
				Directory.CreateDirectory(logFolder);
			}
			string path = Path.Combine(logFolder, string.Format("tcd_error_{0}.dat", DateTime.Now.ToString("dd_MM_yy_HH_mm_ss")));
			StreamWriter streamWriter = new StreamWriter(path);
			try
			{
				doc.Save(streamWriter);
			}
			finally
			{
				if (streamWriter != null)
				{
					streamWriter.Dispose();
				}
			}
			if (doc.SelectNodes("//XML/ITEM").Count > 0)
			{
				using (FrmTCDErrorView frmTCDErrorView = new FrmTCDErrorView(doc))
				{
					frmTCDErrorView.ShowDialog();
				}
			}
		}
	}
}
