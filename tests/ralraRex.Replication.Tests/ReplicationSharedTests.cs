/*
 * Checks that a CrcExchangeSession of type EXPORT_DOC_LIST, rebuilt from the XML of its own
 * parameter collection, keeps its type and its one typed document parameter.
 */
using System;
using ReplicationShared.Exchangers.DbRevision;
using Xunit;

namespace ralraRex.Replication.Tests
{
	/// <summary>
	/// 253 ReplicationShared: checksum exchange sessions keep their parameters through their XML.
	/// </summary>
	public class ReplicationSharedTests
	{
		[Fact]
		public void ExportDocListSessionKeepsItsDocumentsThroughXml()
		{
			var session = new CrcExchangeSession(CrcExchangeSessionType.EXPORT_DOC_LIST);
			var docId = Guid.NewGuid();
			session.ParamCollection.AddItem(new ExportDocListRequestParam { DOC_TYPE = "INVOICE", DOC_ID = docId });

			// The string constructor parses the XML that ToXml produced, so this is a full
			// write-and-read round trip.
			var read = new CrcExchangeSession(session.ParamCollection.ToXml());

			Assert.NotNull(read.ParamCollection);
			Assert.Equal(CrcExchangeSessionType.EXPORT_DOC_LIST, read.ParamCollection.TypeName);
			// The item must come back as ExportDocListRequestParam itself, not a base type, before
			// its fields are compared.
			var item = Assert.IsType<ExportDocListRequestParam>(Assert.Single(read.ParamCollection));
			Assert.Equal(docId, item.DOC_ID);
			Assert.Equal("INVOICE", item.DOC_TYPE);
		}
	}
}
