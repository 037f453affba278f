/*
 * Talks to an FTP server through FtpWebRequest, one new request per command, using the host, port
 * and credentials fixed at construction. List sends NLST and filters the returned names through
 * ResponseStringValidator, accepting either a plain name-per-line reply or an HTML page of links.
 * Get and Put move files one at a time in array order, each transfer wrapped in
 * RetriableWebOperation, so a failing file is retried before its exception reaches the caller and
 * stops the remaining files. CreateFolder probes a directory before creating it, and Del removes a
 * single file without retry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;

namespace ralraRex.DownloadManager
{
    public class FtpSession
    {
        readonly string _password;
        readonly int _port;
        readonly string _server;
        readonly string _user;

        /// <summary>
        /// Credentials come from the URI's user info split at the first colon; without user info
        /// the user is an empty string, and without a colon the password stays null.
        /// </summary>
        public FtpSession(string uri)
        {
            Uri local = new Uri(uri);
            _server = local.Host;
            _port = local.Port;
            var user_info = (local.UserInfo ?? string.Empty).Split(new char[] { ':' }, 2);
            _user = user_info[0];
            if (user_info.Length > 1)
                _password = user_info[1];
        }

        public FtpSession(string server, string user, string password)
        {
            _server = server;
            // A port of -1 tells UriBuilder to use the scheme's default port, so sessions from
            // this constructor go to the standard FTP port.
            _port = -1;
            _user = user;
            _password = password;
        }

        /// <summary>
        /// Every command gets a new request; KeepAlive with a connection limit of 1 lets requests
        /// to the same service point reuse a single open connection.
        /// </summary>
        FtpWebRequest Request(string path, string method)
        {
            UriBuilder builder = new UriBuilder();
            builder.Host = _server;
            builder.Port = _port;
            builder.Path = path;
            builder.Scheme = Uri.UriSchemeFtp;

            FtpWebRequest local = (FtpWebRequest)FtpWebRequest.Create(builder.ToString());
            local.Credentials = new NetworkCredential(_user, _password);
            local.KeepAlive = true;
            local.ServicePoint.ConnectionLimit = 1;
            local.Method = method;
            return local;
        }

        static void RetriableWebOperation(RetriableWebOperationDelegate op)
        {
            // Five retries one second apart: up to six attempts and about five seconds of waiting
            // before the last exception is rethrown.
            RetriableWebOperation(5, 1000, op);
        }

        static void RetriableWebOperation(int retries, int timeout, RetriableWebOperationDelegate op)
        {
            while (true)
            {
                try
                {
                    // The operation is re-run from the start on each attempt, so it must tolerate
                    // repetition; the transfers below reopen both streams every time.
                    op();
                }
                catch (Exception)
                {
                    // Any exception type counts as retryable; once retries reach zero, throw
                    // rethrows the original exception with its stack trace.
                    if (retries <= 0)
                        throw;

                    retries--;
                    Thread.Sleep(timeout);
                    continue;
                }
                break;
            }
        }

        static void WriteStream(Stream source, Stream dest)
        {
            // Disposing the BinaryReader and BinaryWriter also closes the source and destination
            // streams, and the copy runs in 1024-byte chunks until Read returns 0.
            using (BinaryReader reader = new BinaryReader(source))
            {
                byte[] data = new byte[1024];
                using (BinaryWriter writer = new BinaryWriter(dest))
                {
                    int readCount;
                    while ((readCount = reader.Read(data, 0, data.Length)) > 0)
                    {
                        writer.Write(data, 0, readCount);
                    }
                }
            }
        }
        
        /// <summary>
        /// Yields lazily: each reply line goes to the validator, which may replace it with its
        /// directory and file name recombined.
        /// </summary>
        IEnumerable<string> ProsessSimpleList(string responseString, ResponseStringValidator validator)
        {
            using (StringReader sr = new StringReader(responseString))
            {
                string line;
                while ((line = sr.ReadLine()) != null)
                {
                    string filePath = line;
                    if(validator.TryParseResponseLine(filePath, out filePath))
                        yield return filePath;
                }
            }
        }
		
		/// <summary>
		/// Only the first link on a line is read, and the name is the text between the opening
		/// quote and the next quote-bracket pair; a line with the tag but no such pair makes
		/// endIndex -1, and Substring throws.
		/// </summary>
		IEnumerable<string> ProcessHtmlList(string responseString, ResponseStringValidator validator)
        {
            using (StringReader sr = new StringReader(responseString))
            {
                string line;
                while ((line = sr.ReadLine()) != null)
                {
                    string href = "<A HREF=\"";
                    int startIndex = line.IndexOf(href, StringComparison.InvariantCultureIgnoreCase);
                    if (startIndex != -1)
                    {
                        startIndex += href.Length;
                        int endIndex = line.IndexOf("\">", startIndex);
                        string fileName = line.Substring(startIndex, endIndex - startIndex);
                        if (validator.TryParseResponseLine(fileName, out fileName))
                            yield return fileName;
                    }
                }
            }
        }

        public string[] List(string remoteDirectory, string mask)
        {
            List<string> filesList = new List<string>();
            ResponseStringValidator validator = new ResponseStringValidator(mask);

            FtpWebRequest local = Request(remoteDirectory, "NLST");
            string responseString;
            using (FtpWebResponse response = (FtpWebResponse)local.GetResponse())
            {
                using (Stream responseStream = response.GetResponseStream())
                {
                    StreamReader sr = new StreamReader(responseStream);
                    responseString = sr.ReadToEnd();
                }
            }

			// A reply whose first character is '<' is parsed as HTML; an empty reply is not, has
			// no lines, and gives an empty array.
			bool html = responseString.StartsWith("<");
            if(!html)
                filesList.AddRange(ProsessSimpleList(responseString, validator));

            if(html)
		        filesList.AddRange(ProcessHtmlList(responseString, validator));

            return filesList.ToArray();
        }

        public void Get(string[] files, string localDirectory)
        {
            // A file leaves the queue only after its retried transfer succeeds; if retries run
            // out, the exception escapes and later files are not fetched.
            Queue<string> queue = new Queue<string>(files);
            while (queue.Count > 0)
            {
                string file = queue.Peek();
                RetriableWebOperation(delegate
                {
                    string fileName = Path.GetFileName(file);
                    string localFilePath = Path.Combine(localDirectory, fileName);
                    // The local file is named after the last segment of the remote path, and
                    // FileMode.Create overwrites an existing file of that name.
                    WebResponse response = Request(file, "RETR").GetResponse();
                    using (Stream reader = response.GetResponseStream())
                    {
                        using (Stream writer = new FileStream(localFilePath, FileMode.Create, FileAccess.Write, FileShare.None))
                        {
                            WriteStream(reader, writer);
                        }
                    }
                });
                queue.Dequeue();
            }
        }

        /// <summary>
        /// A successful NLST is taken to mean the folder exists; any exception from it, not only a
        /// missing folder, leads to MKD, whose own failure propagates.
        /// </summary>
        public void CreateFolder(string url)
        {
			try
            {
                WebResponse response = Request(url, "NLST").GetResponse();

                response.Close();
            }
            catch (Exception)
            {
                Request(url, "MKD").GetResponse();
            }
        }

        public void Put(string[] files, string remoteDirectory)
        {
            Queue<string> queue = new Queue<string>(files);
            while (queue.Count > 0)
            {
                string file = queue.Peek();
                RetriableWebOperation(delegate
                                          {
                                              string fileName = Path.GetFileName(file);
                                              // The remote target is the destination directory
                                              // combined with the local file's name.
                                              string remoteFilePath = Path.Combine(remoteDirectory, fileName);
                                              using (
                                                  Stream reader = new FileStream(file, FileMode.Open, FileAccess.Read,
                                                                                 FileShare.Read))
                                              {
                                                  // The file is uploaded with STOR through the request
                                                  // stream, which WriteStream closes when the copy
                                                  // ends.
                                                  using (Stream writer = Request(remoteFilePath, "STOR").GetRequestStream())
                                                  {
                                                      WriteStream(reader, writer);
                                                  }
                                              }
                                          });
                queue.Dequeue();
            }
        }

        public void Del(string url, string fileName)
        {
            WebRequest request = Request(Path.Combine(url, fileName), "DELE");
            request.GetResponse();
        }

        /// <summary>
        /// Filters NLST reply lines, with an optional glob mask applied to the file-name part.
        /// </summary>
        class ResponseStringValidator 
        {
            readonly Glob _glob;
            readonly string _mask;

            public ResponseStringValidator(string mask)
            {
                _mask = mask;
                // A null or empty mask leaves _glob null, so every name that passes the other
                // checks is accepted.
                if (!string.IsNullOrEmpty(_mask))
                {
                    _glob = new Glob(_mask, false);
                }
            }

            /// <summary>
            /// Example: "pub/a.zip" with mask "*.zip" splits into "pub" and "a.zip", passes every
            /// check and comes back as those two parts combined, while "pub/.", "pub/.." or a line
            /// ending in a separator is rejected.
            /// </summary>
            public bool TryParseResponseLine(string responseString, out string filePath)
            {
                filePath = null;

                string dirName = Path.GetDirectoryName(responseString);
                string fileName = Path.GetFileName(responseString);

                if (String.IsNullOrEmpty(fileName))
                    return false;

                // Entries whose directory part starts with ftp: or file:, in any letter case, are
                // dropped.
                if (!string.IsNullOrEmpty(dirName) && dirName.StartsWith("ftp:", StringComparison.InvariantCultureIgnoreCase))
                    return false;
                
                if (!string.IsNullOrEmpty(dirName) && dirName.StartsWith("file:", StringComparison.InvariantCultureIgnoreCase))
                    return false;
				
                if(fileName.Equals(@".", StringComparison.InvariantCultureIgnoreCase))
                    return false;

                if (fileName.Equals(@"..", StringComparison.InvariantCultureIgnoreCase))
                    return false;
				
                // Only the file name is matched against the mask, never the directory part.
                if (_glob != null && !_glob.IsMatch(fileName))
                    return false;
				
                filePath = (dirName != null) ? Path.Combine(dirName, fileName) : fileName;
                return true;
            }
        }

        /// <summary>
        /// Parameterless action that RetriableWebOperation runs again on each attempt.
        /// </summary>
        delegate void RetriableWebOperationDelegate();
    }
}
