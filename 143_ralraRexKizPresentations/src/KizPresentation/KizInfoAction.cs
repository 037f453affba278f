/*
 * Opens the code-information window from a grid or plugin menu. The action is always enabled and
 * ignores the grid and row it receives. It creates a fresh KizInfoPresenter and runs it on a new
 * KizInfoSimpleForm.
 */
using System;
using System.Data;
using System.Windows.Forms;

using ralraRex.MetaData.Core;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Works;
using ralraRex.Kiz.Extensions.Commands;
using ralraRex.Kiz.Extensions.Traces;
using ralraRex.Kiz.Extensions.Structures;
using ralraRex.Kiz.Extensions.InfoProcesses;

using ralraRex.MetaData.Core.MetaGe;
using ralraRex.Kiz.Presentations.BasePresentations;

namespace ralraRex.Kiz.Presentations.KizPresentation
{
	public class KizInfoAction : IPluginModule, IPluginGridAction
	{
		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			return true;
		}

		public void Execute()
		{
			// The parameterless entry reuses the grid overload with nulls, which works because
			// that overload never reads its arguments.
			Execute(null, null);
		}

		public void Execute(IGridController gridController, DataRow row)
		{
			KizInfoPresenter presenter = new KizInfoPresenter();
			presenter.Run(new KizInfoSimpleForm());
		}
	}

	/// <summary>
	/// Holds the local database row for one code. KizInfoPresenter.GetLocalInfo fills it from a
	/// stored procedure and shows seven of its fields.
	/// </summary>
	public class KizLocalInfo
	{
		public Guid ID_KIZ_GLOBAL { get; set; }
		public string GTIN_SGTIN { get; set; }
		public Guid ID_INVOICE_GLOBAL { get; set; }
		public DateTime INVOICE_DATE { get; set; }
		public string INVOICE_NUMBER { get; set; }
		public string INCOMING_NUMBER { get; set; }
		public string SUPPLIER { get; set; }
		public string SUPLIER_KIZ_CODE { get; set; }
		public string SUPPLIER_ACCEPTION_TYPE { get; set; }
		public string STATUS_NAME { get; set; }
	}
}
