/*
 * Makes the base Eav row usable as an ITableEditorItem within this namespace.
 */
using ralraRex.MetaData.Core;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.Kiz.Presentations.KizPresentation
{
	public class Eav : ralraRex.Kiz.Extensions.Bases.Eav, ITableEditorItem
	{
	}
}
