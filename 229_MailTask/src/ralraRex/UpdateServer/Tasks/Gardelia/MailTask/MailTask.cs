/*
 * Runs one mail notification job: a stored procedure supplies a subject and a body, and the job
 * hands them to the context's download manager for sending. Execute reports progress, calls
 * GetData, and quietly stops if either value is missing. Otherwise it builds a SendProtoMail from
 * the saved settings and wraps the UTF-8 body in a stream. A remoting ClientSponsor keeps the
 * send-data object's lease alive while Send runs.
 */
using System;
using System.Text;
using ralraRex.Hosts;
using System.Net.Mail;
using ralraRex.UpdateServer.Tasks.Gardelia.MailTask.Controls;
using ralraRex.MetaData.Server;
using System.Data.SqlClient;
using ralraRex.MetaData;
using System.IO;

namespace ralraRex.UpdateServer.Tasks.Gardelia.MailTask {
  class MailTask: ITask, IDisposable {
    private readonly IJobContext _context;
    private readonly MailTaskSettings _mailTaskSettings;
    private readonly System.Runtime.Remoting.Lifetime.ClientSponsor _sponsor;

    public MailTask(IJobContext context, MailTaskSettings mailTaskSettings) {
      _context = context;
      _mailTaskSettings = mailTaskSettings;
      _sponsor = new System.Runtime.Remoting.Lifetime.ClientSponsor();
    }

    #region ITask Members

    public void Dispose() {
    }

    public void Execute() {
      OnProgress(new TaskProgressEventArgs("Получение данных"));
      string header;
      string body;
      GetData(out header, out body);

      // Having no data is not an error: the task ends after only the first progress message and
      // sends nothing.
      if (string.IsNullOrEmpty(header) || string.IsNullOrEmpty(body))
        return;

      OnProgress(new TaskProgressEventArgs("Отправка данных"));
      var mail = new SendProtoMail(_mailTaskSettings.Server, _mailTaskSettings.Port, _mailTaskSettings.User, _mailTaskSettings.Pass, _mailTaskSettings.From, _mailTaskSettings.To);
      var downloadManager = this._context.ClientCollection.DownloadManager;

      // Casting to object forces a reference check against null, so no overloaded equality
      // operator on the manager's type is used.
      if ((object)downloadManager == null)
        throw new Exception("Не найден менеждер загрузок");

      using (var stream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(body))) {
        var d = this._context.CreateSendData(new SendDataHeader[] { new SendDataHeader("Subj", header) }, stream);
        // Registration covers only the Send call, so the remote lease cannot expire while the data
        // is in use.
        _sponsor.Register(d);
        downloadManager.Send(mail, d);
        _sponsor.Unregister(d);
      }
    }

    /// <summary>
    /// The procedure takes no parameters. If it returns no rows, both outputs stay null, which
    /// makes Execute return early.
    /// </summary>
    private static void GetData(out string header, out string body) {
      var mailCollector = CustomDataService.ExecStoredProc("TEMP_NOTIFY_REPORT_PAST_PERIOD_INFO", new SqlParameter[] { }).AsCustomDataServiceReader<MailCollector>();
      header = mailCollector.Header;
      body = mailCollector.Body;
    }

    public event Action<TaskProgressEventArgs> Progress;

    #endregion

    protected virtual void OnProgress(TaskProgressEventArgs e) {
      if (Progress != null)
        Progress(e);
    }

    private class MailCollector : ICustomDataServiceReader {
      private string _header;
      private string _body;

      public string Header {
        get { return _header; }
      }

      public string Body {
        get { return _body; }
      }

      #region ICustomDataServiceReader Members

      public void Read(object sender, SqlDataReaderEventArgs e) {
        var r = e.Reader;
        // The return inside the loop means only the first row is read, with column 0 as the header
        // and column 1 as the body. Any further rows are ignored.
        while (r.Read()) {
          _header = r.GetString(0);
          _body = r.GetString(1);
          return;
        }
      }

      #endregion
    }
  }
}
