/*
 * Edits one employee business object: Object2Control fills the controls from it, Control2Object
 * writes them back, and ValidateObject checks the result before saving. Jobs and identity
 * documents each appear in two places: the object's Default_job or Default_doc goes in an embedded
 * control, and the rest go in a table editor that is fed a filtered list. Toolbar buttons and the
 * embedded controls' Editing events open modal dialogs. They then change the employee's Jobs and
 * Docs lists directly and call InitJobs or InitDocs to rebuild the tables. After every change,
 * UpdateContextMenuState re-derives which buttons are enabled from CanModify and the table's
 * current row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Core;
using ralraRex.Employee.BusinessObjects;

namespace ralraRex.Employee.Client
{
	/// <summary>
	/// Форма сотрудника
	/// </summary>
	public partial class EmployeeForm : BaseForm, IBaseFormMethods
	{
		/// <summary>
		/// Конструктор по умолчанию
		/// </summary>
		public EmployeeForm()
			: base()
		{
			InitializeComponent();
			// Adds one SexDescription per Sex enum value, in the enum's declared order.
			Array sexs = Enum.GetValues(typeof(Sex));
			cbSex.Items.Clear();
			foreach (Sex value in sexs)
			{
				cbSex.Items.Add(new SexDescription(value));
			}
			if (cbSex.Items.Count > 0)
			{
				// ComboBox finds the item to select by equality within Items, so this fresh
				// instance selects an entry only as far as SexDescription's Equals matches it to
				// one.
				cbSex.SelectedItem = new SexDescription(Sex.Unknown);
			}
		}

		/// <summary>
		/// Перенос информации из бизнес-объекта в элементы управления
		/// </summary>
		/// <param name="editObject"></param>
		public void Object2Control(IBusinessObject editObject)
		{
			EMPLOYEE emp = editObject as EMPLOYEE;
			tbCode1C.Text = emp.CODE_1C;
			tbTabNum.Text = emp.TAB_NUM_1C;
			tbLastName.Text = emp.LAST_NAME;
			tbFirstName.Text = emp.FIRST_NAME;
			tbMidlleName.Text = emp.MIDDLE_NAME;
			// Selected the same way as in the constructor, by equality against the listed
			// SexDescription items.
			cbSex.SelectedItem = new SexDescription(emp.SEX);
			dtpBirthdate.Value = emp.BIRTHDATE;
			tbINN.Text = emp.INN;
			tbSNILS.Text = emp.SNILS;
			tbAdres.Text = emp.ADDRESS;
			tbAdresReg.Text = emp.ADDRESS_REG;
			InitDocs(emp, false);
			InitJobs(emp, false);
			tbComment.Text = emp.COMMENT;
			// The selector receives the Guid form of ID_USER as its code, while Control2Object
			// writes the selector's Code string back unchanged.
			bdscUser.Code = Utils.GetGuid(emp.ID_USER).ToString();
		}

		/// <summary>
		/// Puts the default job in the embedded control and gives the table only the jobs whose
		/// IS_DEFAULT is false, so the default job never appears as a table row. Pass refresh as
		/// true once the form is shown, so the table rereads its new source; Object2Control passes
		/// false during the initial load.
		/// </summary>
		private void InitJobs(EMPLOYEE emp, bool refresh)
		{
			employeeJob.Init(emp.Default_job);
			tecJobs.DataSource = emp.Jobs.FindAll(j => !j.IS_DEFAULT);
			// ResetBindings(false) makes controls bound to the table's BindingSource reread the
			// list without a schema change.
			if (refresh)
			{
				tecJobs.BindingSource.ResetBindings(false);
			}
		}

		/// <summary>
		/// Works like InitJobs: the default document goes to the embedded control, and only
		/// non-default documents go to the table.
		/// </summary>
		private void InitDocs(EMPLOYEE emp, bool refresh)
		{
			employeeDoc.Init(emp.Default_doc);
			tecDocs.DataSource = emp.Docs.FindAll(d => !d.IS_DEFAULT);
			if (refresh)
			{
				tecDocs.BindingSource.ResetBindings(false);
			}
		}

		/// <summary>
		/// Установка флагов доступности к элементам управления
		/// </summary>
		/// <param name="canModify">Признак возможности редактирования</param>
		public void SetControlsState(bool canModify)
		{
			tbCode1C.Enabled = canModify;
			tbTabNum.Enabled = canModify;
			tbLastName.Enabled = canModify;
			tbFirstName.Enabled = canModify;
			tbMidlleName.Enabled = canModify;
			cbSex.Enabled = canModify;
			dtpBirthdate.Enabled = canModify;
			tbINN.Enabled = canModify;
			tbSNILS.Enabled = canModify;
			tbAdres.Enabled = canModify;
			tbAdresReg.Enabled = canModify;
			employeeDoc.SetControlsState(canModify);
			employeeJob.SetControlsState(canModify);
			tbComment.Enabled = canModify;
			bdscUser.Enabled = canModify;
			UpdateContextMenuState();
		}

		private void UpdateContextMenuState()
		{
			// Edit and delete need a current table row. "Make default" also needs that row not to
			// be flagged default already. For example, with an empty table, only the Add buttons
			// follow CanModify.
			bool canMod = CanModify;
			tsbAddDoc.Enabled = canMod;
			tsbEditDoc.Enabled = canMod && null != tecDocs.BindingSource.Current;
			tsbDelDoc.Enabled = canMod && null != tecDocs.BindingSource.Current;
			tsbMakeDocDefault.Enabled = canMod && null != tecDocs.BindingSource.Current && !(tecDocs.BindingSource.Current as IDENTITY_DOC).IS_DEFAULT;
			tsbAddJob.Enabled = canMod;
			tsbEditJob.Enabled = canMod && null != tecJobs.BindingSource.Current;
			tsbDelJob.Enabled = canMod && null != tecJobs.BindingSource.Current;
			tsbMakeJobDefault.Enabled = canMod && null != tecJobs.BindingSource.Current && !(tecJobs.BindingSource.Current as EMPLOYEE_JOB).IS_DEFAULT;
		}

		/// <summary>
		/// Перенос информации из элементов управления в бизнес-объект
		/// </summary>
		/// <param name="editObject"></param>
		public void Control2Object(IBusinessObject editObject)
		{
			EMPLOYEE emp = editObject as EMPLOYEE;
			emp.CODE_1C = tbCode1C.Text;
			emp.TAB_NUM_1C = tbTabNum.Text;
			emp.LAST_NAME = tbLastName.Text;
			emp.FIRST_NAME = tbFirstName.Text;
			emp.MIDDLE_NAME = tbMidlleName.Text;
			SexDescription sex = cbSex.SelectedItem as SexDescription;
			// With no selection, SEX is stored as an empty string rather than a SexDescription
			// code.
			emp.SEX = sex == null ? String.Empty : sex.Code;
			emp.BIRTHDATE = dtpBirthdate.Value;
			emp.INN = tbINN.Text;
			emp.SNILS = tbSNILS.Text;
			emp.ADDRESS = tbAdres.Text;
			emp.ADDRESS_REG = tbAdresReg.Text;
			emp.COMMENT = tbComment.Text;
			emp.ID_USER = bdscUser.Code;
		}

		/// <summary>
		/// Валидация перед сохранением
		/// </summary>
		/// <param name="editObject"></param>
		/// <returns>Результат валидации</returns>
		public bool ValidateObject(IBusinessObject editObject)
		{
			EMPLOYEE emp = editObject as EMPLOYEE;
			// The second test rejects whitespace-only values, for example "  " trims to "" and
			// fails. Checks run in order and stop at the first failure, so the user sees one
			// message per save attempt.
			if (String.IsNullOrEmpty(emp.LAST_NAME) || String.IsNullOrEmpty(emp.LAST_NAME.Trim()))
			{
				Logger.ShowMessage("Не задана фамилия сотрудника", 0, MessageBoxIcon.Exclamation);
				return false;
			}
			if (String.IsNullOrEmpty(emp.FIRST_NAME) || String.IsNullOrEmpty(emp.FIRST_NAME.Trim()))
			{
				Logger.ShowMessage("Не задано имя сотрудника", 0, MessageBoxIcon.Exclamation);
				return false;
			}
			if (String.IsNullOrEmpty(emp.MIDDLE_NAME) || String.IsNullOrEmpty(emp.MIDDLE_NAME.Trim()))
			{
				Logger.ShowMessage("Не задано отчество сотрудника", 0, MessageBoxIcon.Exclamation);
				return false;
			}
			// An employee needs at least one job, and Default_job must also resolve to one.
			if (emp.Jobs == null || emp.Jobs.Count == 0)
			{
				Logger.ShowMessage("Для сотрудника не задано ни одной должности", 0, MessageBoxIcon.Exclamation);
				return false;
			}
			if (emp.Default_job == null)
			{
				Logger.ShowMessage("Для сотрудника не задана основная должность", 0, MessageBoxIcon.Exclamation);
				return false;
			}
			foreach (EMPLOYEE_JOB job in emp.Jobs)
			{
				// A zero ID_CONTRACTOR or an empty ID_JOB Guid counts as not chosen.
				if (job.ID_CONTRACTOR == 0)
				{
					Logger.ShowMessage("Не задано структурное подразделение для одной из должностей", 0, MessageBoxIcon.Exclamation);
					return false;
				}
				if (job.ID_JOB == Guid.Empty)
				{
					Logger.ShowMessage("Не задана одна из должностей", 0, MessageBoxIcon.Exclamation);
					return false;
				}
			}
			// Compares every pair of jobs, n squared steps. A pair is skipped only when its
			// ID_EMPLOYEE_JOB values are equal, which also skips an entry compared with itself.
			// For example, two jobs with contractor 5 and the same ID_JOB fail, while contractor 5
			// with two different ID_JOB values passes.
			foreach (EMPLOYEE_JOB job1 in emp.Jobs)
			{
				foreach (EMPLOYEE_JOB job2 in emp.Jobs)
				{
					if (job1.ID_EMPLOYEE_JOB != job2.ID_EMPLOYEE_JOB && job1.ID_CONTRACTOR == job2.ID_CONTRACTOR && job1.ID_JOB == job2.ID_JOB)
					{
						Logger.ShowMessage("Заданы повторяющиеся должности", 0, MessageBoxIcon.Exclamation);
						return false;
					}
				}
			}
			// Documents follow the same rules: at least one must exist, and Default_doc must be
			// set.
			if (emp.Docs == null || emp.Docs.Count == 0)
			{
				Logger.ShowMessage("Для сотрудника не задано ни одного документа", 0, MessageBoxIcon.Exclamation);
				return false;
			}
			if (emp.Default_doc == null)
			{
				Logger.ShowMessage("Для сотрудника не задан основной документ", 0, MessageBoxIcon.Exclamation);
				return false;
			}
			foreach (IDENTITY_DOC doc in emp.Docs)
			{
				if (doc.ID_IDENTITY_DOC_TYPE == Guid.Empty)
				{
					Logger.ShowMessage("Не задан тип документа для одного из документов", 0, MessageBoxIcon.Exclamation);
					return false;
				}
				if (String.IsNullOrEmpty(doc.DOC_NUM) || String.IsNullOrEmpty(doc.DOC_NUM.Trim()))
				{
					Logger.ShowMessage("Не задан номер для одного из документов", 0, MessageBoxIcon.Exclamation);
					return false;
				}
				// DateTime.MinValue is treated as an unset issue date.
				if (doc.DATE_ISSUED == DateTime.MinValue)
				{
					Logger.ShowMessage("Не задана дата выдачи для одного из документов", 0, MessageBoxIcon.Exclamation);
					return false;
				}
				if (String.IsNullOrEmpty(doc.ISSUED_BY) || String.IsNullOrEmpty(doc.ISSUED_BY.Trim()))
				{
					Logger.ShowMessage("Не задан орган выдачи для одного из документов", 0, MessageBoxIcon.Exclamation);
					return false;
				}
			}
			// Duplicates are judged by document type alone, so each ID_IDENTITY_DOC_TYPE may
			// appear on at most one document.
			foreach (IDENTITY_DOC doc1 in emp.Docs)
			{
				foreach (IDENTITY_DOC doc2 in emp.Docs)
				{
					if (doc1.ID_IDENTITY_DOC != doc2.ID_IDENTITY_DOC && doc1.ID_IDENTITY_DOC_TYPE == doc2.ID_IDENTITY_DOC_TYPE)
					{
						Logger.ShowMessage("Заданы повторяющиеся типы документов", 0, MessageBoxIcon.Exclamation);
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Определение наименования типа редактируемого документа
		/// </summary>
		public string DocumentType
		{
			// Fixed title of the edited document type, returned regardless of the object.
			get { return "Сотрудник"; }
		}

		#region Обработка кнопок на вкладке должностей
		private void tsbAddJob_Click(object sender, EventArgs e)
		{
			AddEditJob(new EMPLOYEE_JOB(), EEditMode.Add);
			UpdateContextMenuState();
		}

		private void tsbEditJob_Click(object sender, EventArgs e)
		{
			EMPLOYEE_JOB job = tecJobs.BindingSource.Current as EMPLOYEE_JOB;
			if (job != null)
			{
				AddEditJob(job, EEditMode.Edit);
			}
			UpdateContextMenuState();
		}

		/// <summary>
		/// Opens EditJobForm on the given job and reads form.Job before the form is disposed. On
		/// cancel it returns false and leaves the lists untouched. Add mode appends the result to
		/// emp.Jobs. A job flagged default goes through MakeJobDefault, and any other job just
		/// rebuilds the table. The returned job is selected only if it is a table row; a default
		/// job is filtered out, so the position stays put.
		/// </summary>
		private bool AddEditJob(EMPLOYEE_JOB job, EEditMode editMode)
		{
			EMPLOYEE emp = EditObject as EMPLOYEE;
			EMPLOYEE_JOB editedJob;
			using (EditJobForm form = new EditJobForm())
			{
				form.Init(job);
				if (form.ShowDialog() != DialogResult.OK)
				{
					return false;
				}
				editedJob = form.Job;
			}
			if (editMode == EEditMode.Add)
			{
				emp.Jobs.Add(editedJob);
			}
			if (editedJob.IS_DEFAULT)
			{
				MakeJobDefault(emp, editedJob);
			}
			else
			{
				InitJobs(emp, true);
			}
			if (tecJobs.BindingSource.Contains(editedJob))
			{
				tecJobs.BindingSource.Position = tecJobs.BindingSource.IndexOf(editedJob);
			}
			return true;
		}
		/// <summary>
		/// Follows the same flow as AddEditJob, but with EditDocForm and emp.Docs.
		/// </summary>
		private bool AddEditDoc(IDENTITY_DOC doc, EEditMode editMode)
		{
			EMPLOYEE emp = EditObject as EMPLOYEE;
			IDENTITY_DOC editedDoc;
			using (EditDocForm form = new EditDocForm())
			{
				form.Init(doc);
				if (form.ShowDialog() != DialogResult.OK)
				{
					return false;
				}
				editedDoc = form.Doc;
			}
			if (editMode == EEditMode.Add)
			{
				emp.Docs.Add(editedDoc);
			}
			tecDocs.BindingSource.ResetBindings(false);
			if (editedDoc.IS_DEFAULT)
			{
				MakeDocDefault(emp, editedDoc);
			}
			else
			{
				InitDocs(emp, true);
			}
			if (tecDocs.BindingSource.Contains(editedDoc))
			{
				tecDocs.BindingSource.Position = tecDocs.BindingSource.IndexOf(editedDoc);
			}
			return true;
		}

		/// <summary>
		/// Removes the job from emp.Jobs, not from the table's filtered list, so InitJobs must
		/// rebuild the table to show the change. The rebuild also runs when no row is current.
		/// </summary>
		private void tsbDelJob_Click(object sender, EventArgs e)
		{
			EMPLOYEE emp = EditObject as EMPLOYEE;
			EMPLOYEE_JOB job = tecJobs.BindingSource.Current as EMPLOYEE_JOB;
			if (job != null)
			{
				emp.Jobs.Remove(job);
			}
			InitJobs(emp, true);
			UpdateContextMenuState();
		}

		/// <summary>
		/// Current may be null, and MakeJobDefault then only rebuilds the table.
		/// </summary>
		private void tsbMakeJobDefault_Click(object sender, EventArgs e)
		{
			EMPLOYEE emp = EditObject as EMPLOYEE;
			EMPLOYEE_JOB job = tecJobs.BindingSource.Current as EMPLOYEE_JOB;
			MakeJobDefault(emp, job);
			UpdateContextMenuState();
		}

		/// <summary>
		/// Clears IS_DEFAULT on every job before setting it on the given one. This leaves at most
		/// one default among emp.Jobs, and InitJobs then moves that job out of the table into the
		/// embedded control.
		/// </summary>
		private void MakeJobDefault(EMPLOYEE emp, EMPLOYEE_JOB job)
		{
			if (job != null)
			{
				emp.Jobs.ForEach(j => j.IS_DEFAULT = false);
				job.IS_DEFAULT = true;
			}
			InitJobs(emp, true);
		}

		/// <summary>
		/// Same rule for documents, leaving at most one default in emp.Docs.
		/// </summary>
		private void MakeDocDefault(EMPLOYEE emp, IDENTITY_DOC doc)
		{
			if (doc != null)
			{
				emp.Docs.ForEach(d => d.IS_DEFAULT = false);
				doc.IS_DEFAULT = true;
			}
			InitDocs(emp, true);
		}

		private void tsbAddDoc_Click(object sender, EventArgs e)
		{
			AddEditDoc(new IDENTITY_DOC(), EEditMode.Add);
			UpdateContextMenuState();
		}

		private void tsbEditDoc_Click(object sender, EventArgs e)
		{
			IDENTITY_DOC doc = tecDocs.BindingSource.Current as IDENTITY_DOC;
			if (doc != null)
			{
				AddEditDoc(doc, EEditMode.Edit);
			}
			UpdateContextMenuState();
		}

		/// <summary>
		/// Removes the document from emp.Docs, not from the table's filtered list, so InitDocs must
		/// rebuild the table afterwards.
		/// </summary>
		private void tsbDelDoc_Click(object sender, EventArgs e)
		{
			EMPLOYEE emp = EditObject as EMPLOYEE;
			IDENTITY_DOC doc = tecDocs.BindingSource.Current as IDENTITY_DOC;
			if (doc != null)
			{
				emp.Docs.Remove(doc);
			}
			InitDocs(emp, true);
			UpdateContextMenuState();
		}

		private void tsbMakeDocDefault_Click(object sender, EventArgs e)
		{
			EMPLOYEE emp = EditObject as EMPLOYEE;
			IDENTITY_DOC doc = tecDocs.BindingSource.Current as IDENTITY_DOC;
			MakeDocDefault(emp, doc);
			UpdateContextMenuState();
		}
		#endregion

		private void tecJobs_Load(object sender, EventArgs e)
		{
		// Убираем контекстное меню на таблице должностей сотрудника, так как обработку вынесли на кнопки
		// при этом саму таблицу редактируемой оставили на тот случай, если нам понадобится добавлять новые
		// должности, без кнопки добавления
			tecJobs.ContextMenuGrid.Items.Clear();
		}

		private void tecDocs_Load(object sender, EventArgs e)
		{
		// Убираем контекстное меню на таблице документов сотрудника, так как обработку вынесли на кнопки
		// при этом саму таблицу редактируемой оставили на тот случай, если нам понадобится добавлять новые
		// документы, без кнопки добавления
			tecDocs.ContextMenuGrid.Items.Clear();
		}

		/// <summary>
		/// A null EditingObject means there is no default job yet, so a new job is created in Add
		/// mode.
		/// </summary>
		private void employeeJob_Editing(object sender, CancelEditEventArgs e)
		{
		// Обработка редактирования основной должности сотрудника
			EMPLOYEE_JOB job = (EMPLOYEE_JOB)e.EditingObject;
			EEditMode editMode = EEditMode.Edit;
			if (job == null)
			{
				job = new EMPLOYEE_JOB();
				editMode = EEditMode.Add;
			}
			// Flagged before the dialog opens, so if the returned job keeps the flag, AddEditJob
			// sends it through MakeJobDefault and clears the previous default.
			job.IS_DEFAULT = true;
			AddEditJob(job, editMode);
			UpdateContextMenuState();
		}

		/// <summary>
		/// Mirrors employeeJob_Editing: a null EditingObject means no default document exists yet,
		/// so a new one is added.
		/// </summary>
		private void employeeDoc_Editing(object sender, CancelEditEventArgs e)
		{
		// Обработка редактирования основного документа сотрудника
			IDENTITY_DOC doc = (IDENTITY_DOC)e.EditingObject;
			EEditMode editMode = EEditMode.Edit;
			if (doc == null)
			{
				doc = new IDENTITY_DOC();
				editMode = EEditMode.Add;
			}
			// The flag set here routes the document through MakeDocDefault in AddEditDoc as long
			// as the dialog keeps it.
			doc.IS_DEFAULT = true;
			AddEditDoc(doc, editMode);
			UpdateContextMenuState();
		}
	}
}
