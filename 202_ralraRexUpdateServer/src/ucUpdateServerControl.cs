/*
 * Shows a read-only, multi-line summary of the update server connection: its address, whether it
 * is connected, the server version and the database version. The static GetInfo builds the text
 * from the client's state. RefreshData fills the box once on load and again each time the client
 * reports a connection change. The subscription made in OnLoad is removed in Dispose.
 */
using System;
using System.Windows.Forms;

namespace ralraRex.UpdateServer
{
    /// <summary>
    /// Раздел "Сервер": адрес сервера, соединение, версии сервера и БД.
    /// </summary>
    public class ucUpdateServerControl : UserControl
    {
        private readonly RemoteControlHostClient _client;
        private readonly TextBox tbInfo;

        public ucUpdateServerControl(RemoteControlHostClient client)
        {
            _client = client;
            tbInfo = new TextBox();
            tbInfo.Multiline = true;
            tbInfo.ReadOnly = true;
            tbInfo.Dock = DockStyle.Fill;
            tbInfo.Name = "tbInfo";
            Controls.Add(tbInfo);
            Name = "ucUpdateServerControl";
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Subscribing here ties the handler to the control's lifetime, and Dispose removes it
            // so the client no longer holds this control.
            _client.ConnectedChanged += OnClientConnectedChanged;
            RefreshData();
        }

        private void OnClientConnectedChanged(EventArgs obj)
        {
            // The refresh is passed to ServerForm.Syncronized together with this control instead
            // of being run directly in the handler.
            ServerForm.Syncronized(this, RefreshData);
        }

        public void RefreshData()
        {
            // Environment is read only while connected; otherwise null is passed, and both version
            // lines show "-".
            tbInfo.Lines = GetInfo(_client.Uri, _client.Connected, _client.Connected ? _client.Environment : null);
        }

        /// <summary>
        /// Строки сведений о сервере; без соединения (environment null) - адрес и "нет".
        /// </summary>
        public static string[] GetInfo(string uri, bool connected, IUpdateServerEnvironment environment)
        {
            var versionFile = environment == null ? null : environment.VersionFile;
            var dbVersion = environment == null ? null : environment.DbVersion;
            return new[]
            {
                "Сервер: " + uri,
                "Соединение: " + (connected ? "есть" : "нет"),
                "Версия сервера: " + (versionFile == null ? "-" : versionFile.ToString()),
                "Версия БД: " + (dbVersion == null ? "-" : dbVersion.ToString())
            };
        }

        protected override void Dispose(bool disposing)
        {
            _client.ConnectedChanged -= OnClientConnectedChanged;
            base.Dispose(disposing);
        }
    }
}
