/*
 * Ties one check's logic and editing control together. FromXml loads its settings from a given
 * XmlNode, and ToXml saves them to one.
 */
using ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic;
using System.Xml;
using ralraRex.SupplierDataCheck.Interfaces;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters
{
	public interface ISupplierDataCheckParameter
	{
		bool HasParameters { get; }
		ISupplierDataCheckLogic CheckLogic { get; }
		ISupplierDataCheckParameterEditingControl Control { get; }
		void FromXml(XmlNode root);
		void ToXml(XmlNode root);
	}
}
