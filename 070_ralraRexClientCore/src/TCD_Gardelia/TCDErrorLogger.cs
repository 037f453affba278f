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
			string text = Utils.AppDir("TCDErrorLogs");
			if (!Directory.Exists(text))
			{
				Directory.CreateDirectory(text);
			}
			// The name has second precision, so two logs in the same second overwrite each other.
			string path = Path.Combine(text, string.Format("tcd_error_{0}.dat", DateTime.Now.ToString("dd_MM_yy_HH_mm_ss")));
			StreamWriter streamWriter = new StreamWriter(path);
			try
			{
				doc.Save(streamWriter);
			}
			finally
			{
				if (streamWriter != null)
				{
					((IDisposable)streamWriter).Dispose();
				}
			}
			// The log is written even when there are no errors; the viewer opens only if ITEM
			// nodes exist.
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
