using System;
using System.Collections.Generic;
using System.Data;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Interfaces;
using Xunit;

namespace ralraRex.CommonEx.Tests
{
	/// <summary>
	/// A controller drives its document through its edit form: loads it, saves it when the user
	/// says OK (the form's and the features' checks first), and the features take part.
	/// </summary>
	[Collection("Dialogs")]
	public class ObjectControllerTests : IDisposable
	{
		private const int DocumentType = 990001;

		public ObjectControllerTests()
		{
			Utils.RegistrySave("STORE_REMINDER_" + DocumentType + "_TEST_DOC_ID_STORE", null);
		}

		public void Dispose()
		{
			Utils.RegistrySave("STORE_REMINDER_" + DocumentType + "_TEST_DOC_ID_STORE", null);
		}

		private class Doc : IBusinessObject
		{
			public Guid Id = Guid.NewGuid();
			public long IdStore;
			public string Comment;

			public long RowId { get { return 1; } }
			public Guid RowGuid { get { return Id; } }
			public string RowText { get { return Comment; } }
		}

		private class DocForm : BaseForm, IBaseFormMethods
		{
			public long StoreInput;
			public bool Valid = true;

			public string DocumentType { get { return "Тестовый документ"; } }

			public void Object2Control(IBusinessObject editObject)
			{
				StoreInput = ((Doc)editObject).IdStore;
			}

			public void Control2Object(IBusinessObject editObject)
			{
				((Doc)editObject).IdStore = StoreInput;
			}

			public void SetControlsState(bool canModify)
			{
			}

			public bool ValidateObject(IBusinessObject editObject)
			{
				return Valid;
			}

			public void ClickOk()
			{
				bOK_Click(this, EventArgs.Empty);
			}
		}

		private class StoreReminder : StoreReminderFeature
		{
			protected override int DocumentTypeId { get { return ObjectControllerTests.DocumentType; } }
			protected override string Mnemocode { get { return "TEST_DOC"; } }
			protected override long GetStore(object editObject, int storeTypeCheckMode) { return ((Doc)editObject).IdStore; }
			protected override void SetStore(object editObject, int storeTypeCheckMode, long idStore) { ((Doc)editObject).IdStore = idStore; }
		}

		private class DocController : BaseObjectController
		{
			public readonly List<Doc> Saved = new List<Doc>();
			public DocForm Form;

			public DocController()
				: base(null)
			{
				AddFeature(new StoreReminder());
			}

			protected DocController(IDataService dataService)
				: base(dataService, null)
			{
			}

			public override BaseForm EditForm { get { return Form = new DocForm(); } }
			public override bool CanNavigate { get { return false; } }
			public override bool Lockable { get { return false; } }
			public override string LockResourceCode { get { return "TEST_DOC"; } }
			public override bool CanModifyObject(IBusinessObject editObject) { return true; }
			public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode) { return new Doc(); }
			public override void Save(IBusinessObject item) { Saved.Add((Doc)item); }
		}

		[Fact]
		public void SavedStoreIsRememberedForTheNextNewDocument()
		{
			var controller = new DocController();
			controller.Edit(null, EEditMode.New);
			Assert.Equal(0, controller.Form.StoreInput);
			controller.Form.StoreInput = 7;
			controller.Form.ClickOk();

			Assert.Single(controller.Saved);
			Assert.Equal(7, controller.Saved[0].IdStore);
			Assert.Equal(EEditMode.Edit, controller.Form.EditMode);

			controller.Edit(null, EEditMode.New);
			Assert.Equal(7, controller.Form.StoreInput);
			controller.Form.Close();
		}

		[Fact]
		public void DocumentFailingTheFormsCheckIsNotSaved()
		{
			var controller = new DocController();
			controller.Edit(null, EEditMode.New);
			controller.Form.StoreInput = 3;
			controller.Form.Valid = false;
			controller.Form.ClickOk();

			Assert.Empty(controller.Saved);
			Assert.True(controller.Form.Visible);
			controller.Form.Close();

			controller.Edit(null, EEditMode.New);
			Assert.Equal(0, controller.Form.StoreInput);
			controller.Form.Close();
		}

		private class RecordingDataService : IDataService
		{
			public readonly List<string> Log = new List<string>();

			public string ConnectionString { get { return null; } }

			public DataSet Execute(string query) { return Execute(query, new List<MetaParameter>()); }

			public DataSet Execute(string query, List<MetaParameter> parameters)
			{
				string id = parameters.Find(p => p.Name == "@ID_OBJECT").Value2.ToString();
				Log.Add((query.Contains("DELETE FROM META_BINDABLE_LOCK") ? "unlock " : "lock ") + id);
				DataSet result = new DataSet();
				result.Tables.Add(new DataTable());
				return result;
			}

			public object ExecuteScalar(string query) { return null; }
		}

		private class LockedRowController : DocController
		{
			public LockedRowController(IDataService dataService)
				: base(dataService)
			{
			}

			public override bool Lockable { get { return true; } }

			public void Run(DataRowItem item, Action<DataRowItem> operation)
			{
				LockableObjectOperation(row => operation(row), item);
			}
		}

		[Fact]
		public void RowOperationRunsUnderTheRowsLockTakenThroughTheControllersDataService()
		{
			var dataService = new RecordingDataService();
			var controller = new LockedRowController(dataService);
			var row = new DataRowItem(5, Guid.NewGuid(), null, "Документ 5");

			controller.Run(row, item => dataService.Log.Add("operation " + item.Id));

			Assert.Equal(new[] { "lock " + row.Guid, "operation 5", "unlock " + row.Guid }, dataService.Log);
		}
	}
}
