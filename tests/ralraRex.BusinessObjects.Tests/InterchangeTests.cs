/*
 * Exercises the exchange package types with a minimal IDocument. One test uses a package holding
 * one filled group and one empty group. The other uses the list of documents whose import failed,
 * each shown with its error.
 */
using System;
using System.Collections;
using System.ComponentModel;
using ralraRex.Data.Interchange;
using ralraRex.Interfaces;
using Xunit;

namespace ralraRex.BusinessObjects.Tests
{
	public class InterchangeTests
	{
		/// <summary>
		/// The code and the type are fixed, and only ObjectId and State can change.
		/// </summary>
		private class Document : IDocument
		{
			public long ObjectId { get; set; }
			public object Code { get { return "D1"; } }
			public string DocumentType { get { return "INVOICE"; } }
			public EDocumentState State { get; set; }
			public long[] storesAffected { get { return new long[0]; } }
		}

		[Fact]
		public void APackageWithAnEmptyGroupLocalizesAndListsItsDocuments()
		{
			var document = new Document();
			var package = new ExchangePackage();
			package.AddDocuments(new PackageDocuments("INVOICE", new ArrayList { document }));
			package.AddDocuments(new PackageDocuments("ACT", new ArrayList()));

			package.LocalizeDocumentIds();

			// The empty ACT group adds nothing, and localizing the ids keeps the document in the
			// list, so Documents holds just that one object.
			Assert.Equal(new object[] { document }, package.Documents);
		}

		[Fact]
		public void TheFailedImportsListTheirDocumentsWithTheError()
		{
			var document = new Document();
			var error = new Exception("Документ уже есть");
			var failed = new ErrorPackageDocuments("INVOICE");
			// The exception is stored together with the document it belongs to.
			failed.AddDocument(document, null, error);

			IList list = failed.Documents;

			Assert.Same(document, Assert.Single(list));
			// The list is an ITypedList, so a grid can bind its columns. ImportException is one of
			// those columns and reads the stored error for this document.
			PropertyDescriptorCollection columns = ((ITypedList)list).GetItemProperties(null);
			Assert.Same(error, columns["ImportException"].GetValue(document));
			// A second read of Documents describes the same number of columns, so reading it twice
			// adds no columns.
			Assert.Equal(columns.Count, ((ITypedList)failed.Documents).GetItemProperties(null).Count);
		}
	}
}
