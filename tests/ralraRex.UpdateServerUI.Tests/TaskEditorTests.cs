using ralraRex.UpdateServer;
using ralraRex.UpdateServer.Common.Tasks.ReportUpdateTask;
using Xunit;

namespace ralraRex.UpdateServerUI.Tests
{
    public class TaskEditorTests
    {
        // The search and report tasks give no editor of their own; the job editor uses the
        // program's editors for them.
        [Fact]
        public void QueryUpdateTask_EditedByProgramEditor()
        {
            var settings = new QueryUpdateTaskSettings();
            var editor = frmTaskEdit.GetEditor(settings);
            Assert.IsType<QueryUpdateTaskSettingsEditor>(editor);
            editor.LoadSettings(settings);
            ((System.Windows.Forms.Control)editor).Controls.Find("teURLAddress", true)[0].Text = @"\\srv\upd";
            editor.SaveSettings();
            Assert.Equal(@"\\srv\upd", settings.RemoteUrl);
        }

        // The additional archive shows the next number to look for and stores the last one found;
        // a kind without archive keeps the prefix it had.
        [Fact]
        public void ReportEditor_StoresLastArchiveNumber_ForAdditionalArchiveOnly()
        {
            var settings = new ReportUpdateTaskSettings(ReportUpdateTaskType.Custom);
            settings.ArchivePrefix = "X";
            settings.LatestReportArchiveNumber = 4;
            var editor = (ReportUpdateTaskSettingsEditor)frmTaskEdit.GetEditor(settings);
            editor.LoadSettings(settings);
            Assert.Equal("5", editor.Controls.Find("nbVer", true)[0].Text);
            editor.SaveSettings();
            Assert.Equal(4, settings.LatestReportArchiveNumber);
            Assert.Equal("X", settings.ArchivePrefix);

            var file = new ReportUpdateTaskSettings(ReportUpdateTaskType.File);
            file.ArchivePrefix = "Y";
            editor.LoadSettings(file);
            editor.Controls.Find("tbPrefix", true)[0].Text = "Z";
            editor.SaveSettings();
            Assert.Equal(ReportUpdateTaskType.File, file.ReportUpdateType);
            Assert.Equal("Y", file.ArchivePrefix);
        }
    }
}
