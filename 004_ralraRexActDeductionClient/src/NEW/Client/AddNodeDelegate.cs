/*
 * Declares a callback type that receives a data row item and an XML node and returns nothing.
 */
using System.Xml;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.Kiz.Presentations.BasePresentations;

namespace ralraRex.ActDeduction.Client.NEW.Client
{
	public delegate void AddNodeDelegate(DataRowItem row, XmlNode root);
}
