/*
 * A Windows Forms filter panel for a plugin form: a period picker plus externally set store id and
 * processed-only flag, handed to the data source as one XML string. Initialize must run before
 * period edits can refresh the host form; until then they are ignored. GetValues copies the
 * current state into a nested Filter and serializes it.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Controls;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.ActRevaluation2.Client.RevaluationRequest.Client
{
	public class RevaluationRequestFilterComponent : UserControl, IPluginComponent, IDataSourceFilterValues
	{
		/// <summary>
		/// Snapshot of the filter state; its XmlProperty names label the values in the serialized
		/// XML.
		/// </summary>
		private class Filter
		{
			private DateTime _dateFrom;
			private DateTime _dateTo;
			private long _idStore;
			private bool _processedOnly;

			[XmlProperty("DATE_FROM")]
			public DateTime DateFrom
			{
				get
				{
					return this._dateFrom;
				}
				set
				{
					this._dateFrom = value;
				}
			}

			[XmlProperty("DATE_TO")]
			public DateTime DateTo
			{
				get
				{
					return this._dateTo;
				}
				set
				{
					this._dateTo = value;
				}
			}

			[XmlProperty("ID_STORE")]
			public long IdStore
			{
				get
				{
					return this._idStore;
				}
				set
				{
					this._idStore = value;
				}
			}

			[XmlProperty("PROCESSED_ONLY")]
			public bool ProcessedOnly
			{
				get
				{
					return this._processedOnly;
				}
				set
				{
					this._processedOnly = value;
				}
			}
		}

		private ralraRex.MetaData.Core.IPluginForm _pluginForm;

		private MetaComponent _metaComponent;

		/// <summary>
		/// Set only from outside; changing it does not refresh the form, unlike a period change.
		/// </summary>
		private long _idStore;

		private bool _processedOnly;

		private System.ComponentModel.IContainer components;

		private ralraRex.MetaData.Controls.UCSmartPeriod ucPeriod;

		public RevaluationRequestFilterComponent()
		{
			this.InitializeComponent();
			// If this raises ValueChanged, RefreshGrid returns early because _pluginForm is still
			// null.
			this.ucPeriod.SetPeriodNow();
		}

		public void RefreshData()
		{
		}

		public void Initialize(ralraRex.MetaData.Core.IPluginForm pluginForm, MetaComponent metaComponent)
		{
			this._pluginForm = pluginForm;
			this._metaComponent = metaComponent;
			this.ucPeriod.CheckMinDate(pluginForm.MetaPlugin.Mnemocode);
		}

		public void EditParameters(MetaComponent metaComponent)
		{
		}

		public System.Windows.Forms.Control Control
		{
			get
			{
				return this;
			}
		}

		public MetaComponent MetaComponent
		{
			get
			{
				return this._metaComponent;
			}
		}

		public long IdStore
		{
			get
			{
				return this._idStore;
			}
			set
			{
				this._idStore = value;
			}
		}

		public bool ProcessedOnly
		{
			get
			{
				return this._processedOnly;
			}
			set
			{
				this._processedOnly = value;
			}
		}

		/// <summary>
		/// metaFilter is not used; the result is a one-element list holding the filter's InnerXml.
		/// </summary>
		public System.Collections.ArrayList GetValues(MetaFilter metaFilter)
		{
			RevaluationRequestFilterComponent.Filter filter = this.GetFilter();
			return new System.Collections.ArrayList(new object[]
			{
				ObjectXmlSerializer.ToXml(filter).InnerXml
			});
		}

		/// <summary>
		/// Reads the period picker at call time, so each GetValues call reflects the latest dates.
		/// </summary>
		private RevaluationRequestFilterComponent.Filter GetFilter()
		{
			return new RevaluationRequestFilterComponent.Filter
			{
				DateFrom = this.ucPeriod.DateFrom,
				DateTo = this.ucPeriod.DateTo,
				IdStore = this.IdStore,
				ProcessedOnly = this.ProcessedOnly
			};
		}

		private void ucPeriod_ValueChanged(object sender, System.EventArgs e)
		{
			this.RefreshGrid();
		}

		private void RefreshGrid()
		{
			// Null until Initialize; afterwards the cast throws InvalidCastException if the host
			// form is not a PluginFormView.
			if (this._pluginForm == null)
			{
				return;
			}
			((PluginFormView)this._pluginForm).RefreshForm(false);
		}

		/// <summary>
		/// Always true.
		/// </summary>
		public bool UseMinDate
		{
			get
			{
				return true;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.ucPeriod = new ralraRex.MetaData.Controls.UCSmartPeriod();
			base.SuspendLayout();
			this.ucPeriod.Location = new System.Drawing.Point(3, 3);
			this.ucPeriod.Name = "ucPeriod";
			this.ucPeriod.Size = new System.Drawing.Size(223, 18);
			this.ucPeriod.TabIndex = 0;
			this.ucPeriod.ValueChanged += new System.EventHandler(this.ucPeriod_ValueChanged);
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.Controls.Add(this.ucPeriod);
			base.Name = "RevaluationRequestFilterComponent";
			base.Size = new System.Drawing.Size(232, 24);
			base.ResumeLayout(false);
		}
	}
}
