/*
 * Embeds in a host plugin form and links its grids to a nested specification control. Initialize
 * stores the form and metadata, wraps the AUCTION_GOODS grid and subscribes to focus changes on
 * the MASTER grid, so the specification control reloads for each newly focused row. It also clears
 * the host form's context menu, and clears it again whenever the form reports a menu change. The
 * event handlers depend on state that Initialize sets.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using ralraRex.Auction.Controls;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Auction.Client
{
	public class AuctionManagerPlugin : UserControl, IPluginComponent
	{
		private GoodsGridManager _goodsGridManager;
		private MetaComponent _metaComponent;
		private GridController _auctionGrid;
		private IPluginForm    _pluginForm;
		private AuctionSpecificationControl _auctionBidsControl;
		private System.ComponentModel.IContainer components;

		public AuctionManagerPlugin()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Checks the control itself first and then its children depth-first, so the first control
		/// in that order whose Name matches is returned; null when none matches.
		/// </summary>
		private Control FindControl(Control control, string name)
		{
			if (control.Name == name)
			{
				return control;
			}
			foreach (Control child in control.Controls)
			{
				Control ctrl = FindControl(child, name);
				if (ctrl != null) return ctrl;
			}
			return null;
		}

		private void SuppressParentMenu()
		{
			// Casting a null form gives null, so the check below skips it; an instance that is not
			// a Form would throw here instead.
			Form form = (Form) _pluginForm;
			if (form != null)
			{
				form.ContextMenu = null;
			}
		}

		private AuctionSpecificationControl AuctionBidsControl
		{
			get
			{
				// The found control is cached, so the tree search runs only until a match exists;
				// it is skipped when the form is not a PluginFormView.
				if (_auctionBidsControl == null && _pluginForm is PluginFormView)
				{
					PluginFormView pluginFormView = (PluginFormView) _pluginForm;
					Control control = FindControl(pluginFormView, "AuctionSpecificationControl");
					if (control != null && control is AuctionSpecificationControl)
					{
						_auctionBidsControl = (AuctionSpecificationControl) control;
					}
				}
				return _auctionBidsControl;
			}
		}

		public void RefreshData()
		{}

		public Control Control
		{
			get { return this; }
		}

		public MetaComponent MetaComponent
		{
			get { return _metaComponent; }
		}

		public void EditParameters(MetaComponent metaComponent)
		{}

		public void Initialize(IPluginForm pluginForm, MetaComponent metaComponent)
		{
			_metaComponent = metaComponent;
			_pluginForm = pluginForm;

			if (_pluginForm != null)
			{
				((PluginFormView)_pluginForm).SettingsSuffix = "-new";

				((PluginFormView) _pluginForm).ContextMenuChanged += OnContextMenuChanged;
				SuppressParentMenu();

				// The goods grid manager is created only when the form has an AUCTION_GOODS grid.
				GridController gridAuctionGoods = (GridController) _pluginForm.Grid("AUCTION_GOODS");
				if (gridAuctionGoods != null)
				{
					_goodsGridManager = new GoodsGridManager(gridAuctionGoods);
				}

				// There is no null check here: the MASTER grid must exist, otherwise subscribing
				// below throws.
				_auctionGrid = (GridController) _pluginForm.Grid("MASTER");
				_auctionGrid.FocusedRowChanged += OnFocusedRowChanged;
			}
		}

		private void OnContextMenuChanged(object sender, EventArgs e)
		{
			SuppressParentMenu();
		}

		private void OnFocusedRowChanged()
		{
			if (AuctionBidsControl != null)
			{
				AuctionBidsControl.RefreshData(_auctionGrid.RowId());
			}
		}

		public bool UseMinDate
		{
			get { return false; }
		}

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// AuctionFilter
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "AuctionFilter";
			this.Size = new System.Drawing.Size(176, 52);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
