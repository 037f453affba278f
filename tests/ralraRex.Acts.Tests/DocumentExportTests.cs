using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using ralraRex.ActReturnBuyerPlugin.Client.NEW.BusinessObject;
using ralraRex.ActReturnBuyerPlugin.Client.NEW.Client.Validation;
using ralraRex.EDM.Actions;
using ralraRex.EDM.Common.Models;
using ralraRex.EDM.Core.Exceptions;
using ralraRex.EDM.Core.Interfaces;
using ralraRex.MetaData.Core;
using Xunit;

namespace ralraRex.Acts.Tests
{
	public class DocumentExportTests
	{
		// A grid of the plug-in form pluginCode whose rows all have the id rowGuid.
		private class Grid : RealProxy
		{
			/// <summary>
			/// Returned for every RowGuid call, whatever its arguments.
			/// </summary>
			private readonly Guid rowGuid;
			/// <summary>
			/// The grid and its form share this object, so both report the same plug-in.
			/// </summary>
			private readonly MetaPlugin plugin;

			/// <summary>
			/// The base class is given the interface type, so GetTransparentProxy yields an object
			/// that can be cast to IGridController.
			/// </summary>
			public Grid(string pluginCode, Guid rowGuid) : base(typeof(IGridController))
			{
				this.rowGuid = rowGuid;
				plugin = new MetaPlugin { Mnemocode = pluginCode };
			}

			/// <summary>
			/// Every interface call arrives here as a message. Only three members are answered, and
			/// any other member gets a null return value.
			/// </summary>
			public override IMessage Invoke(IMessage msg)
			{
				var call = (IMethodCallMessage)msg;
				object result = null;
				// Property getters arrive as get_ methods. A new form proxy is made on each call,
				// but it holds the same MetaPlugin.
				if (call.MethodName == "get_PluginForm") result = new Form(plugin).GetTransparentProxy();
				else if (call.MethodName == "get_MetaPlugin") result = plugin;
				else if (call.MethodName == "RowGuid") result = rowGuid;
				// The ReturnMessage carries no out arguments and reuses the call's logical context
				// to complete the call.
				return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
			}

			private class Form : RealProxy
			{
				private readonly MetaPlugin plugin;
				/// <summary>
				/// Answers every IPluginForm member with the plug-in, whatever was asked.
				/// </summary>
				public Form(MetaPlugin plugin) : base(typeof(IPluginForm)) { this.plugin = plugin; }
				public override IMessage Invoke(IMessage msg)
				{
					var call = (IMethodCallMessage)msg;
					return new ReturnMessage(plugin, null, 0, call.LogicalCallContext, call);
				}
			}
		}

		/// <summary>
		/// Only ExportDocument records anything; the report methods do nothing.
		/// </summary>
		private class Exporter : IEdmExporter
		{
			public readonly List<Tuple<Guid, DocumentType>> Exported = new List<Tuple<Guid, DocumentType>>();
			public Exception Failure;

			public void ExportDocument(Guid documentId, DocumentType documentType)
			{
				// The call is recorded before any exception is thrown, so a failed export still
				// shows up in Exported.
				Exported.Add(Tuple.Create(documentId, documentType));
				if (Failure != null) throw Failure;
			}

			public void ExportDocumentWithReports<T>(Guid documentId, DocumentType documentType, IEnumerable<Report<T>> reports) where T : class { }
			public void ExportReports<T>(Guid recipientId, params Report<T>[] reports) { }
			public void ExportReport<T>(Guid recipientId, Report<T> report) { }
		}

		/// <summary>
		/// A row of a table with no columns, enough to pass as the action's DataRow argument.
		/// </summary>
		private static DataRow Row()
		{
			var table = new DataTable();
			return table.NewRow();
		}

		// Posting an act (009, 012, 139, 149) hands its row to the EDM exporter as the document of
		// the form's type; a form with no EDM document sends nothing.
		[Fact]
		public void PostedDocumentGoesToEdmAsTheFormsDocumentType()
		{
			var id = Guid.NewGuid();
			var exporter = new Exporter();
			// The exporter is reached through a factory, which here returns the same recorder
			// every time.
			var action = new DocumentExportAction(() => exporter);

			action.Execute((IGridController)new Grid("ActReturnBuyer", id).GetTransparentProxy(), Row(), true);
			action.Execute((IGridController)new Grid("ActReturnToContractor", id).GetTransparentProxy(), Row(), true);
			action.Execute((IGridController)new Grid("INVOICE_OUT", id).GetTransparentProxy(), Row(), true);
			action.Execute((IGridController)new Grid("Movement", id).GetTransparentProxy(), Row(), true);
			// This form has no EDM document, so nothing is added for it.
			action.Execute((IGridController)new Grid("CASH_SESSION", id).GetTransparentProxy(), Row(), true);

			// The entries follow the order of the calls. Each form code maps to one DocumentType,
			// and the id is always the grid's RowGuid.
			Assert.Equal(new[]
			{
				Tuple.Create(id, DocumentType.ReturnFromBuyer),
				Tuple.Create(id, DocumentType.ReturnToSupplier),
				Tuple.Create(id, DocumentType.SalesInvoice),
				Tuple.Create(id, DocumentType.Moving),
			}, exporter.Exported);
		}

		// After posting, a store that doesn't send to EDM is skipped quietly; an export started by
		// hand reports the other faults to its caller.
		[Fact]
		public void AutomaticExportSkipsStoresOutsideEdm()
		{
			// The recorder throws this after recording, as if the store did not send to EDM.
			var exporter = new Exporter { Failure = new StoreNotActiveException("not an EDM store") };
			var grid = (IGridController)new Grid("INVOICE_OUT", Guid.NewGuid()).GetTransparentProxy();

			// There is no assertion here: the test passes only if the automatic call swallows the
			// exception.
			new DocumentExportAction(() => exporter).Execute(grid, Row(), true);

			exporter.Failure = new InvalidOperationException("operator refused");
			// When the export is started by hand, other exceptions reach the caller.
			Assert.Throws<InvalidOperationException>(() => new DocumentExportAction(() => exporter).Execute(grid, Row(), false));
		}

		// 012: a return of services (lines without goods) needs the base document it was sold by.
		[Fact]
		public void ServicesAreReturnedOnlyAgainstABaseDocument()
		{
			var act = new ACT_RETURN_FROM_BUYER();
			// An ID_GOODS of 0 makes the line a service rather than goods.
			act.Items.Add(new ACT_RETURN_FROM_BUYER_ITEM { ID_GOODS = 0 });

			// A non-empty Message means the check failed.
			Assert.False(string.IsNullOrEmpty(new ServiceWithoutBaseDocumentValidationError(act).Message));

			// Any base document id clears the failure.
			act.ID_DOCUMENT_BASE_GLOBAL = Guid.NewGuid();
			Assert.True(string.IsNullOrEmpty(new ServiceWithoutBaseDocumentValidationError(act).Message));
		}
	}
}
