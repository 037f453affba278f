/*
 * Builds a two-row table with the columns the styles read. It then checks the back color the
 * config style gives each row and the fore color the network style gives.
 */
using System;
using System.Data;
using System.Drawing;
using ralraRex.MetaData.Core;
using Xunit;

namespace ralraRex.Replication.Tests
{
	/// <summary>
	/// 255 ReplicationUI: grid plug-ins created the way the client's loader creates them, by
	/// assembly and class name.
	/// </summary>
	public class ReplicationUITests
	{
		[Fact]
		public void RowStylesMarkOwnSiteNetworkAndDeletedChains()
		{
			var table = new DataTable();
			table.Columns.Add("IS_SELF", typeof(bool));
			table.Columns.Add("IS_REPLICATION_NETWORK", typeof(bool));
			table.Columns.Add("DATE_DELETED", typeof(DateTime));
			// The first row has IS_SELF true and no DATE_DELETED. The second has IS_SELF false and
			// a DATE_DELETED set.
			DataRow self = table.Rows.Add(true, true, DBNull.Value);
			DataRow deleted = table.Rows.Add(false, true, DateTime.Today);

			var configStyle = (IRowStyle)Utils.CreateInstance("ReplicationUI", "ReplicationUI.ReplicationConfigStyle");
			var networkStyle = (IRowStyle)Utils.CreateInstance("ReplicationUI", "ReplicationUI.ReplicationNetwork.ReplicationNetworkStyle");

			// Each call gets a fresh RowStyleEvent, so no color set for one row can leak into the
			// next check.
			var style = new RowStyleEvent();
			configStyle.SetRowStyle(self, style);
			Assert.Equal(Color.FromArgb(255, 240, 255, 240), style.BackColor);
			style = new RowStyleEvent();
			configStyle.SetRowStyle(deleted, style);
			// The second row's back color must differ from the first row's in its red and green
			// parts.
			Assert.Equal(Color.FromArgb(255, 240, 240, 255), style.BackColor);

			style = new RowStyleEvent();
			networkStyle.SetRowStyle(deleted, style);
			Assert.Equal(Color.Red, style.ForeColor);
			style = new RowStyleEvent();
			networkStyle.SetRowStyle(self, style);
			// For the row without DATE_DELETED the network style leaves the fore color at
			// Color.Empty, its unset default.
			Assert.Equal(Color.Empty, style.ForeColor);
		}
	}
}
