/*
 * Holds one link between a fill-in template and a prescription, identified by its own key, with a
 * name. Every member is a plain field behind a get/set property, with no mapping or display
 * attributes.
 */
using ralraRex.Interfaces;
namespace ralraRex.Security.BusinessObjects
{
	/// <summary>
	/// База _IMS_PRESCRIPTION_TEMPLATE (BusinessObject)
	/// Описывает отношение шаблонов к рецепту 
	/// </summary>
	public class PRESCRIPTION_TEMPLATE : BusinessObject
	{
		public PRESCRIPTION_TEMPLATE()
		{
		}
	
		/// <summary>
		/// Identifiers default to 0 and name to null until assigned.
		/// </summary>
		protected long idPrescriptionTemplate;
		protected long idTemplate;
		protected long idPrescription;
		protected string name;
		/// <summary>
		/// индетификатор отношения шаблонов к рецепту
		/// </summary>
		public long ID_PRESCRIPTION_TEMPLATE 
		{
			get{ return idPrescriptionTemplate; }
			set{ idPrescriptionTemplate = value; }
		}
      
		/// <summary>
		/// Identifies the linked template.
		/// </summary>
		public long ID_TEMPLATE 
		{
			get{ return idTemplate; }
			set{ idTemplate = value; }
		}
      
		/// <summary>
		/// Identifies the prescription the template is linked to.
		/// </summary>
		public long ID_PRESCRIPTION 
		{
			get{ return idPrescription; }
			set{ idPrescription = value; }
		}
		/// <summary>
		/// название рецепта
		/// </summary>
		public string NAME 
		{
			get{ return name; }
			set{ name = value; }
		}
	}
}
