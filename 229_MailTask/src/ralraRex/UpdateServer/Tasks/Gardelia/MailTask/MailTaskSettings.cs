/*
 * Serializable settings for the mail task that hold SMTP server, port, credentials and addresses.
 * They are persisted as XML child nodes and produce the task and its editor. The password field
 * always holds the Base64 form of its UTF-8 bytes. ReadXml and WriteXml copy that encoded form
 * unchanged, while the Pass property encodes on set and decodes on get.
 */
using System;
using System.Xml;
using ralraRex.MetaData.Core;
using ralraRex.UpdateServer.Tasks.Gardelia.MailTask.Controls;
using ralraRex.MetaData;

namespace ralraRex.UpdateServer.Tasks.Gardelia.MailTask {
  [Serializable]
  class MailTaskSettings : BaseTaskSettings, ITaskSettings {
    string _server;
    int _port;
    string _user;
    string _pass;
    string _from;
    string _to;

    public MailTaskSettings() {
      LicenseChecker.IsModuleLicensed(LicensedModules.Zkb);
      // The port defaults to 25 until ReadXml or the editor replaces it.
      _port = 25;
    }

    #region ITaskSettings Members

    public ITask CreateTask() {
      // The task gets this same instance, so it reads the current values when it runs.
      return new MailTask(Context, this);
    }

    public bool StopOnError {
      get { return false; }
    }

    public string DisplayName {
      get { return "Информация по прошлым периодам"; }
    }

    public ITaskSettingsEditor Editor {
      // Each access creates a new, empty editor, which needs LoadSettings before use.
      get { return new MailTaskSettingsEditor(); }
    }

    public void ReadXml(XmlNode root) {
      _server = Utils.GetString(root, "Server");
      _port = Utils.GetInt(root, "Port");
      _user = Utils.GetString(root, "User");
      // The value is kept encoded, because Decrypt only runs when Pass is read.
      _pass = Utils.GetString(root, "Pass");
      _from = Utils.GetString(root, "From");
      _to = Utils.GetString(root, "To");
    }

    public void WriteXml(XmlNode root) {
      Utils.AddNode(root, "Server", _server);
      Utils.AddNode(root, "Port", (long)_port);
      Utils.AddNode(root, "User", _user);
      Utils.AddNode(root, "Pass", _pass);
      Utils.AddNode(root, "From", _from);
      Utils.AddNode(root, "To", _to);
    }

    public bool TaskSettingsNeedSave {
      get { return false; }
    }

    #endregion

    public string Server {
      get { return _server; }
      set { _server = value; }
    }

    public int Port {
      get { return _port; }
      set { _port = value; }
    }

    public string User {
      get { return _user; }
      set { _user = value; }
    }

    public string Pass {
      get { return Decrypt(_pass); }
      set { _pass = Crypt(value); }
    }

    /// <summary>
    /// Null or empty input is returned as is. For example, "ab" becomes bytes 0x61 0x62, which
    /// encode to "YWI=".
    /// </summary>
    private string Crypt(string value) {
      if (string.IsNullOrEmpty(value))
        return value;

      var bytes = System.Text.Encoding.UTF8.GetBytes(value);

      return System.Convert.ToBase64String(bytes);
    }

    private string Decrypt(string value) {
      if (string.IsNullOrEmpty(value))
        return value;

      // Stored text that is not valid Base64 makes this throw FormatException, so reading Pass
      // fails.
      var bytes = System.Convert.FromBase64String(value);

      return System.Text.Encoding.UTF8.GetString(bytes);
    }

    public string From {
      get { return _from; }
      set { _from = value; }
    }

    public string To {
      get { return _to; }
      set { _to = value; }
    }

    public string Description {
      get { return string.Empty; }
    }
  }
}
