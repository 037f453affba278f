/*
 * Paints contract grid rows. Deleted rows get red text. Other rows get a background colour from
 * ContractsColors.Info, chosen by comparing the required total with the amount spent.
 */
using System.Data;
using System.Drawing;
using ralraRex.MetaData.Core;

namespace ralraRex.Contracts.Client.RowStyle
{
	/// <summary>
	/// ContractsRowStyle - окраска строк контрактов и льгот
	/// </summary>
	public class ContractsRowStyle : IRowStyle
	{
		public void SetRowStyle(DataRow row, RowStyleEvent rowStyle)
		{
			// Вначале пляшем от удаления
			int idx1 = row.Table.Columns.IndexOf("DATE_DELETED");
			if (idx1 >= 0 && !(row[idx1] is System.DBNull))
			{
				rowStyle.ForeColor = Color.Red;
				return;
			}

			// Without saved settings, only deleted rows are marked.
			if (ContractsColors.Info == null)
				return;

			// Rows from a table that lacks any needed column are left unstyled.
			int idx = row.Table.Columns.IndexOf("TYPE");
			if (idx < 0)
				return;

			idx = row.Table.Columns.IndexOf("REQ_AMOUNT_TOTAL");
			if (idx < 0)
				return;

			decimal reqAmount = Utils.GetDecimal(row, "REQ_AMOUNT_TOTAL");
			// A required total of zero or less gives no background colour.
			if (reqAmount > 0)
			{
				decimal spentAmount = 0;

				idx = row.Table.Columns.IndexOf("SUM_SUP_TOTAL");
				if (idx < 0)
					return;
				
				idx = row.Table.Columns.IndexOf("SUM_SAL_TOTAL");
				if (idx < 0)
					return;
				
				string type = Utils.GetString(row, "TYPE");
				// TYPE picks the spent column: the first and third cases read SUM_SUP_TOTAL and
				// the second reads SUM_SAL_TOTAL. Any other type leaves spent at 0, so the row
				// counts as unfulfilled.
				switch (type)
				{ 
					case "Покупка":
						spentAmount = Utils.GetDecimal(row, "SUM_SUP_TOTAL");
						break;
					case "Поставка":
						spentAmount = Utils.GetDecimal(row, "SUM_SAL_TOTAL");
						break;
					case "Комиссия":
						spentAmount = Utils.GetDecimal(row, "SUM_SUP_TOTAL");
						break;
				}

				ContractsColorsInfo colors = ContractsColors.Info;
				// Example: required 100 and spent 120 with no Overfulfilled colour gives the
				// Fulfilled colour. Spent 100 also gives Fulfilled, and spent 80 gives
				// Unfulfilled.
				if (((reqAmount == spentAmount) ||
					 ((reqAmount < spentAmount) && (colors.Overfulfilled == null))) &&
					 (colors.Fulfilled != null))
				{
					rowStyle.BackColor = Color.FromArgb(colors.Fulfilled.Argb);
				}
				else if ((reqAmount < spentAmount) && (colors.Overfulfilled != null))
				{
					rowStyle.BackColor = Color.FromArgb(colors.Overfulfilled.Argb);
				}
				else if ((reqAmount > spentAmount) && (colors.Unfulfilled != null))
				{
					rowStyle.BackColor = Color.FromArgb(colors.Unfulfilled.Argb);
				}
			}
		}
	}
}
