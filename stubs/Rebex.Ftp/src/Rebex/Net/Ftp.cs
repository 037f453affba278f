// Stand-in for Rebex FTP's Ftp client: hands the work on to the served FluentFTP client. Connect keeps the
// address; Login opens the connection and logs in. Proxies: HTTP CONNECT and USER user@host only.
using System;
using System.IO;
using System.Net;
using FluentFTP;
using FluentFTP.Proxy;

namespace Rebex.Net
{
    public class Ftp : IDisposable
    {
        private FtpClient _client;
        private string _host;
        private int _port;
        private FtpReply _lastReply;

        public int Timeout { get; set; } = 60000;

        public bool Passive { get; set; } = true;

        public FtpTransferType TransferType { get; set; }

        public FtpProxy Proxy { get; set; }

        public event EventHandler<FtpTransferProgressEventArgs> TransferProgress;

        public event EventHandler<FtpCommandSentEventArgs> CommandSent;

        public event EventHandler<FtpResponseReadEventArgs> ResponseRead;

        public void Connect(string serverName, int serverPort)
        {
            _host = serverName;
            _port = serverPort;
        }

        public void Login(string userName, string password)
        {
            if (_host == null)
                throw new InvalidOperationException("Not connected.");
            _client = CreateClient();
            _client.Host = _host;
            _client.Port = _port;
            _client.Credentials = new NetworkCredential(userName, password);
            _client.ConnectTimeout = _client.ReadTimeout = Timeout;
            _client.DataConnectionConnectTimeout = _client.DataConnectionReadTimeout = Timeout;
            _client.DataConnectionType = Passive ? FtpDataConnectionType.PASV : FtpDataConnectionType.PORT;
            _client.UploadDataType = _client.DownloadDataType =
                TransferType == FtpTransferType.Binary ? FtpDataType.Binary : FtpDataType.ASCII;
            _client.OnLogEvent = OnLog;
            Run(() => _client.Connect());
        }

        private FtpClient CreateClient()
        {
            if (Proxy == null || Proxy.ProxyType == FtpProxyType.None)
                return new FtpClient();
            var info = new ProxyInfo { Host = Proxy.Host, Credentials = new NetworkCredential(Proxy.UserName, Proxy.Password) };
            if (Proxy.Port > 0)
                info.Port = Proxy.Port;
            switch (Proxy.ProxyType)
            {
                case FtpProxyType.HttpConnect:
                    return new FtpClientHttp11Proxy(info);
                case FtpProxyType.FtpUser:
                    return new FtpClientUserAtHostProxy(info);
                default:
                    throw new NotSupportedException(string.Format("The proxy type {0} is not supported.", Proxy.ProxyType));
            }
        }

        private void OnLog(FtpTraceLevel level, string message)
        {
            if (message.StartsWith("Command:"))
                CommandSent?.Invoke(this, new FtpCommandSentEventArgs(message.Substring(8).Trim()));
            else if (message.StartsWith("Response:"))
                ResponseRead?.Invoke(this, new FtpResponseReadEventArgs(message.Substring(9).Trim()));
        }

        public void ChangeDirectory(string remotePath)
        {
            Run(() => _client.SetWorkingDirectory(remotePath));
        }

        public void CreateDirectory(string remotePath)
        {
            Run(() => _client.CreateDirectory(remotePath, false));
        }

        public void Rename(string fromPath, string toPath)
        {
            Run(() => _client.Rename(fromPath, toPath));
        }

        public void DeleteFile(string remotePath)
        {
            Run(() => _client.DeleteFile(remotePath));
        }

        public long GetFileLength(string remotePath)
        {
            return Run(() => _client.GetFileSize(remotePath));
        }

        public FtpList GetList(string arguments)
        {
            var list = new FtpList();
            foreach (FtpListItem item in Run(() => _client.GetListing(arguments, FtpListOption.ForceList)))
                list.Add(new FtpItem(item.Name, item.Type == FtpFileSystemObjectType.Directory, item.Type == FtpFileSystemObjectType.File));
            return list;
        }

        public void SendCommand(string command)
        {
            _lastReply = Run(() => _client.Execute(command));
        }

        /// <summary>
        /// Unlike Rebex, which reads the server's response here, this returns the reply kept by the
        /// last SendCommand, so it gives nothing meaningful before a SendCommand.
        /// </summary>
        public FtpResponse ReadResponse()
        {
            return new FtpResponse(int.Parse(_lastReply.Code), _lastReply.Message);
        }

        public long PutFile(Stream sourceStream, string remotePath)
        {
            long start = sourceStream.CanSeek ? sourceStream.Position : 0;
            FtpStatus status = Run(() => _client.Upload(sourceStream, remotePath, FtpRemoteExists.NoCheck, false, Progress(FtpTransferState.Uploading)));
            if (status == FtpStatus.Failed)
                throw new FtpException("Upload failed: " + remotePath, null, null);
            // Rebex returns the number of bytes uploaded, but this stub gives 0 for a stream that
            // cannot seek; for a seekable stream it is how far the position moved, e.g. 0 to 4096
            // gives 4096.
            return sourceStream.CanSeek ? sourceStream.Position - start : 0;
        }

        public long GetFile(string remotePath, Stream outputStream, long remoteOffset)
        {
            long start = outputStream.CanSeek ? outputStream.Position : 0;
            if (!Run(() => _client.Download(outputStream, remotePath, remoteOffset, Progress(FtpTransferState.Downloading))))
                throw new FtpException("Download failed: " + remotePath, null, null);
            // As in PutFile, a stream that cannot seek yields 0 here, not the downloaded byte
            // count Rebex returns.
            return outputStream.CanSeek ? outputStream.Position - start : 0;
        }

        private Action<FtpProgress> Progress(FtpTransferState state)
        {
            long last = 0;
            return progress =>
            {
                long delta = progress.TransferredBytes - last;
                last = progress.TransferredBytes;
                if (delta > 0)
                    TransferProgress?.Invoke(this, new FtpTransferProgressEventArgs(state, delta));
            };
        }

        private void Run(Action action)
        {
            Run(() => { action(); return 0; });
        }

        private T Run<T>(Func<T> action)
        {
            if (_client == null)
                throw new InvalidOperationException("Not logged in.");
            try
            {
                return action();
            }
            catch (FtpCommandException ex)
            {
                int code;
                int.TryParse(ex.CompletionCode, out code);
                throw new FtpException(ex.Message, new FtpResponse(code, ex.Message), ex);
            }
            catch (FluentFTP.FtpException ex)
            {
                throw new FtpException(ex.Message, null, ex);
            }
        }

        public void Dispose()
        {
            if (_client != null)
                _client.Dispose();
        }
    }
}
