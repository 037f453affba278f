/*
 * Contract for objects that write themselves as XML under a node.
 */
using System.Xml;

namespace ralraRex.ARMCasher_CALROREX
{
	public interface IExportItem
	{
		void ToXml(XmlNode root);
	}
}
