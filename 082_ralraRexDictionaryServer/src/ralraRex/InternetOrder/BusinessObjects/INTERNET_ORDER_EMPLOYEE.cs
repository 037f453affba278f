/*
 * Holds one employee row as plain settable properties and writes it out as XML. ToXml appends one
 * child per property through Utils.AddNode, in a fixed order, with each element named exactly as
 * its property, so renaming a property or its string changes the produced XML.
 */
using System;
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.InternetOrder.BusinessObjects
{
	/// <summary>
	/// An employee of an online-order partner (contractor), a row of USP_INTERNET_ORDER_ENTITY_LIST's
	/// first result set; saved as an EMPLOYEE element by INTERNET_ORDER_ENTITY_BL.Save.
	/// </summary>
	[Serializable]
	public class INTERNET_ORDER_EMPLOYEE
	{
		public Guid ID_INTERNET_ORDER_EMPLOYEE_GLOBAL { get; set; }

		public long ID_CONTRACTOR { get; set; }

		public Guid ID_INTERNET_ORDER_ADDRESS_GLOBAL { get; set; }

		public string CODE { get; set; }

		public string LAST_NAME { get; set; }

		public string FIRST_NAME { get; set; }

		public string MIDDLE_NAME { get; set; }

		/// <summary>
		/// DateTime is not nullable, so an employee whose birth date was never set carries
		/// DateTime.MinValue, and ToXml writes that value.
		/// </summary>
		public DateTime BIRTHDATE { get; set; }

		public bool SEX { get; set; }

		public string JOB { get; set; }

		public string ROOM { get; set; }

		public string TEL_1 { get; set; }

		public string TEL_2 { get; set; }

		public string INFO { get; set; }

		/// <summary>
		/// The caller supplies the element to fill. Every call only adds children through
		/// Utils.AddNode, so calling ToXml twice on one node yields duplicates.
		/// </summary>
		public void ToXml(XmlNode node)
		{
			// Guid properties that were never assigned hold Guid.Empty and are written as such.
			Utils.AddNode(node, "ID_INTERNET_ORDER_EMPLOYEE_GLOBAL", ID_INTERNET_ORDER_EMPLOYEE_GLOBAL);
			Utils.AddNode(node, "ID_CONTRACTOR", ID_CONTRACTOR);
			Utils.AddNode(node, "ID_INTERNET_ORDER_ADDRESS_GLOBAL", ID_INTERNET_ORDER_ADDRESS_GLOBAL);
			Utils.AddNode(node, "CODE", CODE);
			Utils.AddNode(node, "LAST_NAME", LAST_NAME);
			Utils.AddNode(node, "FIRST_NAME", FIRST_NAME);
			Utils.AddNode(node, "MIDDLE_NAME", MIDDLE_NAME);
			Utils.AddNode(node, "BIRTHDATE", BIRTHDATE);
			Utils.AddNode(node, "SEX", SEX);
			Utils.AddNode(node, "JOB", JOB);
			Utils.AddNode(node, "ROOM", ROOM);
			Utils.AddNode(node, "TEL_1", TEL_1);
			Utils.AddNode(node, "TEL_2", TEL_2);
			Utils.AddNode(node, "INFO", INFO);
		}
	}
}
