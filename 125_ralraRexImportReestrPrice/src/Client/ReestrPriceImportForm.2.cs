/*
 * The part of the import dialog that keeps the grid controller and offers the two file formats in
 * a combo box.
 */
using System.ComponentModel;
using System.Windows.Forms;

using ralraRex.CommonEx.DataAccess;
using ralraRex.ImportReestrPrice.BusinessObjects;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.ImportReestrPrice.Client
{
	public partial class ReestrPriceImportForm : Form
	{
		#region Fields

		private IGridController gridController;

		private BackgroundWorker worker;

    private IReestrPriceLoader loader;

		#endregion

		#region Form Overrides

		public ReestrPriceImportForm( IGridController gridController )
		{
			this.gridController = gridController;

			InitializeComponent();

      InitFileTypeBox();
		}

		#endregion

		#region Private Methods
    private void InitFileTypeBox()
    {
      // Each item is a loader whose ToString gives the text shown. Index 0 makes the SST loader
      // the default choice.
      cbFileType.Items.Add(new ReestrPriceLoader());
      cbFileType.Items.Add(new ReestrPriceLoaderCSV());
      cbFileType.SelectedIndex = 0;
    }


		#endregion
	}
}
