/*
 * Edits a MetaGrid in place in a property grid: Initialize binds the given object and GetEditValue
 * returns that same object. OK only sets DialogResult; nothing is saved here.
 */
using System.Drawing;
using System.Windows.Forms;
using ralraRex.MetaData.Core;

namespace ralraRex.Designer
{
	/// <summary>
	/// Правка грида плагина (запрос, колонки, фильтры) в сетке свойств; вызывающий передаёт копию грида.
	/// </summary>
	public class GridFormEdit : Form
	{
		private readonly PropertyGrid propertyGrid = new PropertyGrid();
		private MetaGrid metaGrid;

		public GridFormEdit()
		{
			Text = "Грид";
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(600, 560);
			propertyGrid.Dock = DockStyle.Fill;
			Controls.Add(propertyGrid);
			UCButtonsPanel buttons = new UCButtonsPanel();
			buttons.Dock = DockStyle.Bottom;
			buttons.ButtonOkClick += delegate { DialogResult = DialogResult.OK; };
			Controls.Add(buttons);
		}

		public void Initialize(MetaGrid grid)
		{
			metaGrid = grid;
			// grid must be non-null, since its Name is read.
			Text = "Грид: " + grid.Name;
			propertyGrid.SelectedObject = grid;
		}

		public MetaGrid GetEditValue()
		{
			return metaGrid;
		}
	}
}
