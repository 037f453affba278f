/*
 * A help-desk request record whose properties are mapped to data and XML keys by attributes, and
 * which exposes its identity and display text through IBusinessObject. The client controller
 * loads, validates, saves and sends mail for instances of it. The client code treats
 * DateTime.MinValue in DATE_DELETED as "not deleted". AttachedFile and DateString carry no mapping
 * attributes.
 */
using System;
using System.Net.Mail;

using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;



namespace ralraRex.Help.BusinessObjects
{	
	public class Help:IBusinessObject
	{
		private Guid id_help_global;
		private string name;
		private string number;
		private string address;
		private long contractorId;
		private string status;
		private string phone;
		private string mail;
		private string shortDescription;
		private string fullDescription;
		private int timeShiftMoscow;
		private DateTime contactDate;
		private DateTime contactTime;
		private string contactorName;
		private DateTime dateModified;
		private DateTime dateDeleted;
		private DateTime date;
		private string contractor;
	

		#region Свойства

		/// <summary>
		/// The key of the record. RowGuid returns it, and HelpController.Load asks for Guid.Empty
		/// when a new record is inserted.
		/// </summary>
		[XmlProperty("ID_HELP_GLOBAL")]
		[DataProperty("ID_HELP_GLOBAL")]
		public Guid ID_HELP_GLOBAL
		{
			get { return id_help_global; }
			set { id_help_global = value; }
		}
		
		[XmlProperty("TimeShiftMoscow")]
		[DataProperty("TimeShiftMoscow")]
		public int TimeShiftMoscow
		{
			get { return timeShiftMoscow; }
			set { timeShiftMoscow = value; }
		}
		
		[XmlProperty("ContactDate")]
		[DataProperty("ContactDate")]
		public DateTime ContactDate
		{
			get { return contactDate; }
			set { contactDate = value; }
		}
		
		[XmlProperty("ContactTime")]
		[DataProperty("ContactTime")]
		public DateTime ContactTime
		{
			get { return contactTime; }
			set { contactTime = value; }
		}
		
		[XmlProperty("ContactorName")]
		[DataProperty("ContactorName")]
		public string ContactorName
		{
			get { return contactorName; }
			set { contactorName = value; }
		}
		
		[XmlProperty("NAME")]
		[DataProperty("NAME")]
		public string NAME
		{
			get { return name; }
			set { name = value; }
		}
		
		[DataProperty("STATUS")]
		[XmlProperty("STATUS")]
		public string STATUS
		{
			get { return status; }
			set { status = value; }
		}
		
		/// <summary>
		/// The mapped key is "Mail" while the property is MAIL, so code that looks fields up by key
		/// must use "Mail".
		/// </summary>
		[DataProperty("Mail")]
		[XmlProperty("Mail")]
		public string MAIL
		{
			get { return mail; }
			set { mail = value; }
		}
		
		[XmlProperty("ShortDescription")]
		[DataProperty("ShortDescription")]
		public string ShortDescription
		{
			get { return shortDescription; }
			set { shortDescription = value; }
		}
		
		[DataProperty("FullDescription")]
		[XmlProperty("FullDescription")]
		public string FullDescription
		{
			get { return fullDescription; }
			set { fullDescription = value; }
		}
		
		[DataProperty("Phone")]
		[XmlProperty("Phone")]
		public string Phone
		{
			get { return phone; }
			set { phone = value; }
		}
		
		[DataProperty("NUMBER")]
		[XmlProperty("NUMBER")]
		public string NUMBER
		{
			get { return number; }
			set { number = value; }
		}
		
		[DataProperty("Address")]
		[XmlProperty("Address")]
		public string Address
		{
			get { return address; }
			set { address = value; }
		}
		
		/// <summary>
		/// Exposed as ID_CONTRACTOR but mapped under "ContractorId".
		/// HelpController.DefaultContractorId supplies 0 when no default exists.
		/// </summary>
		[DataProperty("ContractorId")]
		[XmlProperty("ContractorId")]
		public long ID_CONTRACTOR
		{
			get { return contractorId; }
			set { contractorId = value; }
		}
		
		[XmlProperty("Contractor")]
		[DataProperty("Contractor")]
		public string Contractor
		{
			get { return contractor; }
			set { contractor = value; }
		}
		
		[DataProperty("DATE")]
		[XmlProperty("DATE")]
		public DateTime DATE
		{
			get { return date; }
			set { date = value; }
		}
		
		/// <summary>
		/// Read-only text of DATE. DateTime.ToString() uses the current culture, so the same date
		/// can format differently on different machines.
		/// </summary>
		public string DateString
		{
			get {return date.ToString();}
		}
		
		[DataProperty("DATE_MODIFIED")]
		[XmlProperty("DATE_MODIFIED")]
		public DateTime DATE_MODIFIED
		{
			get { return dateModified; }
			set { dateModified = value; }
		}
		
		/// <summary>
		/// DateTime.MinValue means the record is live. CanModifyObject, the delete and restore
		/// actions and the red row style all test this value.
		/// </summary>
		[XmlProperty("DATE_DELETED")]
		[DataProperty("DATE_DELETED")]
		public DateTime DATE_DELETED
		{
			get { return dateDeleted; }
			set { dateDeleted = value; }
		}
		/// <summary>
		/// True only when an Attachment object has been assigned to AttachedFile.
		/// </summary>
		public bool HasAttachments
		{
			get { return AttachedFile != null; }
		}

		public Attachment AttachedFile { get; set; }
		#endregion
		
		#region IBusinessObject Members
		
		public Guid RowGuid
		{
			get { return ID_HELP_GLOBAL; }
		}

		public long RowId
		{
			// Always 0; records are identified by RowGuid instead.
			get { return 0; }
		}

		public string RowText
		{
			// String.Format turns a null NAME into an empty string, so Trim never meets null and
			// RowText is "" for an unnamed record.
			get { return String.Format("{0}", NAME).Trim(); }
		}

		#endregion

	}
}
