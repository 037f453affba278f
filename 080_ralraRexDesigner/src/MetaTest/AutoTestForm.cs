/*
 * Runs the checked metadata tests in list order on the UI thread, writing each message to the log
 * and the text box. All five tests are listed and checked at start. Progress is the callback
 * handed to every test and always returns true.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.MetaData.Core;

namespace ralraRex.Designer.MetaTest
{
	/// <summary>
	/// Диагностика метаданных: выбранные проверки (IMetaTest) выполняются по очереди, их сообщения
	/// пишутся в протокол на форме и в лог; ошибка проверки пишется в протокол, остальные проверки идут дальше.
	/// </summary>
	public class AutoTestForm : Form
	{
		private readonly CheckedListBox listTests = new CheckedListBox();
		private readonly TextBox textLog = new TextBox();
		private readonly Button buttonRun = new Button();

		public AutoTestForm()
		{
			Text = "Диагностика метаданных";
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(640, 480);

			listTests.Dock = DockStyle.Top;
			listTests.Height = 110;
			listTests.CheckOnClick = true;
			foreach (IMetaTest test in new IMetaTest[] { new TestMetaGuid(), new TestTypes(), new TestUserInterface(), new TestMetaButtons(), new TestPluginLoading() })
				listTests.Items.Add(test, true);

			textLog.Dock = DockStyle.Fill;
			textLog.Multiline = true;
			textLog.ReadOnly = true;
			textLog.ScrollBars = ScrollBars.Both;
			textLog.WordWrap = false;

			buttonRun.Text = "Выполнить";
			buttonRun.Dock = DockStyle.Bottom;
			buttonRun.Click += buttonRun_Click;

			Controls.Add(textLog);
			Controls.Add(listTests);
			Controls.Add(buttonRun);
		}

		private bool Progress(string message)
		{
			Logger.Info(message);
			textLog.AppendText(message + Environment.NewLine);
			// DoEvents lets the text box repaint during a long run on the UI thread; it also
			// handles other input meanwhile, and the disabled run button keeps that from starting
			// a nested run.
			Application.DoEvents();
			return true;
		}

		private void buttonRun_Click(object sender, EventArgs e)
		{
			textLog.Clear();
			buttonRun.Enabled = false;
			try
			{
				foreach (IMetaTest test in listTests.CheckedItems)
				{
					Progress("=== " + test);
					try
					{
						test.Execute(Progress);
						Progress("Выполнено: " + test);
					}
					catch (Exception ex)
					{
						Logger.Exception(ex);
						Progress("Ошибка: " + ex.Message);
					}
				}
			}
			finally
			{
				// finally re-enables the button even if something outside the per-test catch
				// throws.
				buttonRun.Enabled = true;
			}
		}
	}
}
