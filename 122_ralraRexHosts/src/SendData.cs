using System;
using System.IO;
using System.Text;

namespace ralraRex.Hosts
{
	/// <summary>
	/// Data that the update server hands to the download manager to send: the headers and a
	/// stream that stays on the update server's side and is read across remoting in portions.
	/// </summary>
	public class SendData : MarshalByRefObject
	{
		private readonly SendDataHeader[] _headers;
		private readonly Stream _stream;

		public SendData(SendDataHeader[] headers, Stream stream)
		{
			if (stream == null)
				throw new ArgumentNullException("stream");
			_headers = headers ?? new SendDataHeader[0];
			_stream = stream;
		}

		/// <summary>
		/// The value of the first header of that name; null when there is none.
		/// </summary>
		public string GetHeaderValue(string name)
		{
			foreach (SendDataHeader header in _headers)
			{
				if (header.Name == name)
					return header.Value;
			}
			return null;
		}

		/// <summary>
		/// The next portion of at most size bytes; an empty array at the end of the data.
		/// </summary>
		public byte[] Read(int size)
		{
			byte[] buffer = new byte[size];
			int read = 0;
			int count;
			while (read < size && (count = _stream.Read(buffer, read, size - read)) > 0)
				read += count;
			if (read < size)
				Array.Resize(ref buffer, read);
			return buffer;
		}

		/// <summary>
		/// The rest of the data as UTF-8 text.
		/// </summary>
		public string ReadToEnd()
		{
			using (StreamReader reader = new StreamReader(_stream, Encoding.UTF8, true, 4096, true))
			{
				return reader.ReadToEnd();
			}
		}
	}
}
