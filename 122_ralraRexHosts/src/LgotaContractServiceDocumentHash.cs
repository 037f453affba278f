using System;
using ralraRex.MetaData.Server;

namespace ralraRex.Hosts
{
	/// <summary>
	/// The checksums of one contract document on both sides, the preferential service's and the
	/// pharmacy's, by which the exchange finds the documents to send again.
	/// </summary>
	[Serializable]
	public class LgotaContractServiceDocumentHash
	{
		[XmlProperty]
		[DataProperty]
		public Guid DocumentId { get; set; }

		[XmlProperty]
		[DataProperty]
		public string DocumentType { get; set; }

		[XmlProperty]
		[DataProperty]
		public Guid LgotaCrc { get; set; }

		[XmlProperty]
		[DataProperty]
		public Guid PrinotoCrc { get; set; }

		/// <summary>
		/// The row version of the hash; the exchange sends only hashes newer than the last one sent
		/// (084).
		/// </summary>
		[DataProperty]
		public long Timestamp { get; set; }
	}
}
