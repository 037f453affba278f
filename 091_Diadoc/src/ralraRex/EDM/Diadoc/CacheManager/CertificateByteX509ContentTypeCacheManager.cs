namespace ralraRex.EDM.Diadoc.CacheManager
{
	using System.Collections.Concurrent;

	/// <summary>
	/// Кэш содержимого сертификатов (X509, байты) по пути к файлу сертификата, общий для процесса.
	/// </summary>
	public sealed class CertificateByteX509ContentTypeCacheManager
	{
		private static readonly CertificateByteX509ContentTypeCacheManager instance = new CertificateByteX509ContentTypeCacheManager();

		private readonly ConcurrentDictionary<string, byte[]> values = new ConcurrentDictionary<string, byte[]>();

		private CertificateByteX509ContentTypeCacheManager()
		{
		}

		public static CertificateByteX509ContentTypeCacheManager Instance
		{
			get { return instance; }
		}

		/// <summary>
		/// Содержимое сертификата по пути; null, если его ещё нет в кэше.
		/// </summary>
		public byte[] GetValue(string key)
		{
			byte[] value;
			return key != null && this.values.TryGetValue(key, out value) ? value : null;
		}

		public void SetValue(string key, byte[] value)
		{
			this.values[key] = value;
		}
	}
}
