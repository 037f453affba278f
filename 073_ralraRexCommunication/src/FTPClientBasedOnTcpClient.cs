/*
 * Speaks FTP by hand over a TCPConnection control channel and opens an FtpListenerPassive data
 * channel for listings and transfers. Each command is written as one line and its reply is read as
 * a list of lines. CheckErrors or ReadStatus then turns an unexpected code into an exception that
 * carries the action text. Open must run first, because every other call uses the connection it
 * creates. Transfers report each chunk's byte count through OnDataSend or OnDataLoad.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace ralraRex.Communication
{
	public class FTPClientBasedOnTcpClient : FTPClientBase, IDisposable
	{
		/// <summary>
		/// Seconds for the data channel's receive and send timeouts; it is used only by GetFile.
		/// </summary>
		private int timeoutSec = 60;

		private bool isDisposed;
		private TCPConnection conn;

		public override event DataLoadEventHandler OnDataLoad;
		public override event DataLoadEventHandler OnDataSend;

		public override void SetProxy(ProxyTypeEx proxyType) {
			// Этот тип обмена по TCP пока не поддерживает PROXY
		}

		public int TimeoutSec
		{
			get => timeoutSec;
			set => timeoutSec = value;
		}

		public override void Close() {
			Dispose();
		}

		/// <summary>
		/// Before Open this does nothing, because conn is still null; a second call also does
		/// nothing, because isDisposed is already set.
		/// </summary>
		public void Dispose() {
			if (isDisposed == false && conn != null) {
				conn.Dispose();
				isDisposed = true;
			}
		}

		public override ArrayList Dir(string path, FtpItems items) {
			path = Normalize(path);
			string debugMsg = $"Получение содержимого каталога {path}";

			ArrayList ret = new ArrayList();
			using FtpListenerPassive pasChannel = new FtpListenerPassive(conn);
			// The data channel object exists before NLST is sent, and it is read only after the
			// preliminary reply has passed.
			conn.WriteLine("NLST " + path);
			ArrayList response = conn.ReadResponse();
			// A 450 on the first line is taken as an empty directory, and the empty list is
			// returned before CheckErrors runs.
			if (response.Count > 0 && ((string)response[0]).StartsWith("450 ")) {
				// Directory is empty
				return ret;
			}

			CheckErrors(response, "150,125,450", debugMsg);

			using (StreamReader reader = new StreamReader(pasChannel.TcpClient.GetStream(), Encoding.GetEncoding(1251))) {
				while (true) {
					string fileName = reader.ReadLine();
					if (fileName == null) {
						break;
					}

					string fileName2 = Path.GetFileName(fileName);
					// Entries are told apart by name alone: a dot after the first character marks
					// a file. So "a.txt" is a file, while "logs" and ".hidden" count as
					// directories.
					bool isFile = fileName2.IndexOf(".") > 0;
					switch (items) {
						case FtpItems.Files: {
							if (isFile) {
								ret.Add(fileName);
							}

							break;
						}
						case FtpItems.Directories: {
							if (!isFile) {
								ret.Add(fileName);
							}

							break;
						}
					}
				}
			}

			ReadStatus("226", debugMsg);
			return ret;
		}

		public override List<string> DirByMask(string path, string mask, FtpItems items) {
			return null;
		}

		/// <summary>
		/// These steps must run in this order: the greeting must be 220, USER must get 331, and
		/// PASS must get 230. Any other code throws with the host, port and user in the message.
		/// </summary>
		public override void Open(string remoteHost, int remotePort, string userName, string password, ProxyTypeEx proxy) {
			Internet.OpenInternet();
			string message = $"Соединение с сервером {remoteHost}:{remotePort}, пользователь {userName}";
			conn = new TCPConnection(remoteHost, remotePort);
			ArrayList response = conn.ReadResponse();
			CheckErrors(response, "220", message);

			conn.WriteLine("USER " + userName);
			response = conn.ReadResponse();
			CheckErrors(response, "331", message);

			conn.WriteLine("PASS " + password);
			response = conn.ReadResponse();
			CheckErrors(response, "230", message);
		}

		public override void SendStream(Stream stream, string ftpFileName) {
			bool b = false;
			SendStream(stream, ftpFileName, ref b);
		}

		public override void SendStream(Stream stream, string ftpFileName, ref bool cancelRun) {
			ftpFileName = Normalize(ftpFileName);

			string debugMsg = $"Отправка файла [{ftpFileName}], размер {stream.Length}";
			// The stream is rewound, so it is always sent from its first byte, whatever its
			// position was.
			stream.Seek(0, SeekOrigin.Begin);

			conn.WriteLine("TYPE I");
			ArrayList typeResponse = conn.ReadResponse();
			CheckErrors(typeResponse, "200", debugMsg);

			using FtpListenerPassive pasChannel = new FtpListenerPassive(conn);
			conn.WriteLine("STOR " + ftpFileName);
			ArrayList response = conn.ReadResponse();
			CheckErrors(response, "150,125", debugMsg);

			// sending the file
			byte[] readBuffer = new byte[1024 * 4];

			using (NetworkStream nStream = pasChannel.TcpClient.GetStream()) {
				// Data is copied in 4 KB chunks until the source is exhausted or cancelRun becomes
				// true. The flag is passed by reference, so code outside this call can set it
				// while DoEvents pumps messages.
				while (cancelRun == false) {
					int count = stream.Read(readBuffer, 0, readBuffer.Length);
					if (count == 0) {
						break;
					}

					nStream.Write(readBuffer, 0, count);

					if (OnDataSend != null) {
						OnDataSend(count);
					}

					Application.DoEvents();
				}
				nStream.Flush();
				nStream.Close();
			}
			// Only after the data stream is closed does the server send its final 226 or 250 on
			// the control channel.
			response = conn.ReadResponse();
			CheckErrors(response, "226,250", debugMsg);
		}

		protected override void ReadStatus(string okStatus, string actionMessage) {
			// Reads a single line. ReadLine waits about one second and returns an empty string if
			// nothing arrives, and that empty string then fails the prefix check and throws.
			string line = conn.ReadLine();
			if (line.StartsWith(okStatus) == false) {
				throw new Exception(actionMessage + ", ошибка:" + line);
			}
		}

		public override void RenFile(string ftpFileFrom, string ftpFileTo) {
			ftpFileFrom = Normalize(ftpFileFrom);
			ftpFileTo = Normalize(ftpFileTo);

			string debugMsg = $"Переименование файла [{ftpFileFrom}] в [{ftpFileTo}]";
			// Renaming takes two steps: RNFR must get 350 before RNTO is sent, and RNTO must get
			// 250.
			conn.WriteLine("RNFR " + ftpFileFrom);
			ArrayList response = conn.ReadResponse();
			CheckErrors(response, "350", debugMsg);

			conn.WriteLine("RNTO " + ftpFileTo);
			ArrayList response2 = conn.ReadResponse();
			CheckErrors(response2, "250", debugMsg);
		}

		public override void ChDir(string path) {
			path = Normalize(path);

			string debugMsg = $"Изменение текущей директории на [{path}]";
			conn.WriteLine("CWD " + path);
			ArrayList response = conn.ReadResponse();
			CheckErrors(response, "250", debugMsg);

		}

		public override void MkDir(string path) {
			path = Normalize(path);

			string debugMsg = $"Создание директории на [{path}]";
		}

		public override void DelFile(string ftpFileName) {
			ftpFileName = Normalize(ftpFileName);

			string debugMsg = $"Удаление файла [{ftpFileName}]";
			conn.WriteLine("DELE " + ftpFileName);
			ArrayList response = conn.ReadResponse();
			CheckErrors(response, "250", debugMsg);
		}

		public override int GetFileSize(string ftpFileName) {
			ftpFileName = Normalize(ftpFileName);

			conn.WriteLine("TYPE I");
			ArrayList response = conn.ReadResponse();

			conn.WriteLine("SIZE " + ftpFileName);
			response = conn.ReadResponse();

			// Returns the number after the code in a 213 reply, so "213 5120" gives 5120. It
			// returns -1 when no 213 line came.
			foreach (string line in response) {
				if (line.StartsWith("213")) {
					string[] arr = response[0].ToString().Split(' ');
					int rez = int.Parse(arr[1]);
					return rez;
				}
			}
			return -1;
		}

		public override void GetFile(string ftpFileName, string localFile, long startPosition) {
			bool b = false;
			GetFile(ftpFileName, localFile, startPosition, ref b);
		}

		public override void GetFile(string ftpFileName, string localFile, long startPosition, ref bool cancelRun) {
			ftpFileName = Normalize(ftpFileName);
			string debugMsg = $"Загрузка файла [{ftpFileName}] в [{localFile}]";

			using FtpListenerPassive pasChannel = new FtpListenerPassive(conn);

			// getting file size
			int totalSize = GetFileSize(ftpFileName);
			// A start position at or beyond the size throws. For example, an empty file with
			// position 0 is never requested.
			if (startPosition >= totalSize) {
				throw new Exception($"Размер файла {ftpFileName} - {totalSize}, позиция для закачки {startPosition}");
			}

			conn.WriteLine("TYPE I");
			ArrayList response = conn.ReadResponse();
			CheckErrors(response, "200", debugMsg);

			// REST makes the server start at startPosition, which lets an interrupted download
			// resume.
			conn.WriteLine("REST " + startPosition.ToString());
			response = conn.ReadResponse();
			CheckErrors(response, "350", debugMsg);

			conn.WriteLine("RETR " + ftpFileName);
			response = conn.ReadResponse();
			CheckErrors(response, "150,125", debugMsg);

			// receiving file
			byte[] readBuffer = new byte[1024 * 8];

			pasChannel.TcpClient.ReceiveTimeout = timeoutSec * 1000;
			pasChannel.TcpClient.SendTimeout = timeoutSec * 1000;
			int counter = 0;
			using (NetworkStream nStream = pasChannel.TcpClient.GetStream()) {
				while (cancelRun == false) {
					// Each pass sleeps 100 ms and reads only when data is waiting; counter counts
					// idle passes and is reset to 0 by every chunk.
					Thread.Sleep(100);
					// После периоди ожидания 3 сек произойдет ошибка, эта мера была добавлена из-за долгих ответов сервера при закачке больших файлов
					if (counter++ > 30) {
						throw new Exception($"FTP сервер не отвечает или сеть не доступна, повторите операцию.");
					}
					if (nStream.DataAvailable) {
						counter = 0;
						int bytes = nStream.Read(readBuffer, 0, readBuffer.Length);
						if (bytes == 0) {
							break;
						}
						// The local file is reopened for each chunk and written at its end, so
						// bytes are appended to what it already held.
						using (FileStream writeStream = new FileStream(localFile, FileMode.OpenOrCreate)) {
							writeStream.Seek(0, SeekOrigin.End);
							writeStream.Write(readBuffer, 0, bytes);
						}

						if (OnDataLoad != null) {
							OnDataLoad(bytes);
						}

						Application.DoEvents();
						// startPosition tracks the offset reached. For example, starting at 1000
						// with totalSize 9192, one full 8 KB chunk reaches 9192 and ends the loop
						// without waiting for the stream to close.
						startPosition += bytes;
						if (startPosition == totalSize) {
							break;
						}
					}
				}
				nStream.Flush();
				nStream.Close();
			}

			ReadStatus("226", debugMsg);
		}

		/// <summary>
		/// successCodes is a comma-separated list matched as prefixes against every reply line, so
		/// with "150,125" the line "125 Data connection open" passes. On failure, all lines are
		/// joined on new lines after "Ftp error: " and the action text, and then thrown.
		/// </summary>
		public override void CheckErrors(ArrayList response, string successCodes, string actionMessage) {
			string[] successCodes2 = successCodes.Split(',');
			bool successResponce = false;
			foreach (string line in response) {
				foreach (string successCode in successCodes2) {
					if (line != null && line.StartsWith(successCode)) {
						successResponce = true;
						break;
					}
				}
				if (successResponce) {
					break;
				}
			}

			if (successResponce == false) {
				string lines = null;
				foreach (string line in response) {
					lines = lines + Environment.NewLine + line;
				}
				lines = $"Ftp error: {actionMessage}{lines}";
				throw new Exception(lines);
			}
		}
	}
}
