/*
 * Holds the ordered list of template entities that the drawer loads from XML and then draws in
 * sequence.
 */
using System.Collections.Generic;

namespace ralraRex.ARMDataExchanger.Barcode
{
	public class Template
	{
		private List<TemplateEntity> _templateEntities = new List<TemplateEntity>();

		public List<TemplateEntity> TemplateEntities
		{
			get { return _templateEntities; }
			set { _templateEntities = value; }
		}
	}
}
