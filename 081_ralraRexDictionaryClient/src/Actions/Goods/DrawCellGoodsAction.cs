/*
 * Custom-draws cells of the NAME column. When either marketing flag on the row is set, it paints
 * the background and text in a narrowed area, draws one or two square logos at the cell's right
 * edge, and marks the event handled. The other Execute overload does nothing.
 */
using System.Data;
using System.Drawing;
using DevExpress.XtraGrid.Views.Base;
using ralraRex.MetaData.Core;
using ralraRex.Dictionary.Client.Properties;

namespace ralraRex.Dictionary.Client.Actions.Goods
{
    using Resources = ralraRex.Dictionary.Client.Properties.Resources;
	/// <summary>
	/// Событие вызываемое при отрисовке ячейки грида
	/// </summary>
	public class DrawCellGoodsAction : IPluginGridActionEx
	{
		public void Execute(IGridController gridController, DataRow row, GridActionParameter param)
		{
			GridActionParameterDrawCell parameter = param as GridActionParameterDrawCell;
			RowCellCustomDrawEventArgs e = parameter.CellDrawParameter;
			//В колонку с наименованием добавляем логотипы участия препарата в акциях
			if (e.Column.FieldName == "NAME")
			{
				bool isMarketingProapteka = Utils.GetBool(row["IS_MARKETING_PROAPTEKA_ACTIVE"]);
				bool isMarketingMyHealth = Utils.GetBool(row["IS_MY_HEALTH_ACTIVE"]);
				if (isMarketingProapteka || isMarketingMyHealth)
				{
					//Рисуем надпись и картинки
					int dx = e.Bounds.Height - 3;
					// Total width reserved for logos. For example, a row height of 20 gives dx 17,
					// so both flags give dw 34 and one flag gives 17.
					int dw = 0;
					if (isMarketingProapteka && isMarketingMyHealth)
					{
						dw = 2 * dx;
					}
					else if (isMarketingProapteka || isMarketingMyHealth)
					{
						dw = dx;
					}
					{
						e.Appearance.DrawBackground(e.Cache, e.Bounds);
						// The text area shrinks by dw plus a 3-pixel margin so the text does not
						// run under the logos.
						e.Appearance.DrawString(e.Cache, e.DisplayText, new Rectangle(e.Bounds.Left, e.Bounds.Top, e.Bounds.Width - dw - 3, e.Bounds.Height));
						// The first logo sits dx+2 pixels from the right edge. Each later logo
						// moves left by dx+1, so MyHealth is rightmost and Proapteka sits to its
						// left.
						int dleft = e.Bounds.Left + e.Bounds.Width - dx - 2;
						int dtop = e.Bounds.Top + 1;
						if (isMarketingMyHealth)
						{
							e.Graphics.DrawImage(Resources.LogoMyHealth16, new Rectangle(dleft, dtop, dx, dx));
							dleft = dleft - dx - 1;
						}
						if (isMarketingProapteka)
						{
							e.Graphics.DrawImage(Resources.LogoProapteka16, new Rectangle(dleft, dtop, dx, dx));
						}
						// Setting Handled keeps the grid's default painting from drawing over this
						// output.
						e.Handled = true;
					}
				}
			}
		}

		public void Execute(IGridController gridController, DataRow row)
		{
		}

		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			return true;
		}
	}
}
