/*
 * User control that shows one replication node in a group box with three labels: the contractor
 * name in bold, the global code and the role. Text is routed to the group box caption. Setting
 * NodeInfo refills the labels and clears them on null.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ReplicationLib.OwnerTransRules
{
	/// <summary>
	/// Shows one side of a transfer (a replication node): its contractor, global code and role.
	/// The panel's Text is its caption.
	/// </summary>
	public class ContractorInfoPanel : UserControl
	{
		private GroupBox groupBox;
		private Label lContractor;
		private Label lGlobalCode;
		private Label lRole;
		private ReplicationNodeDescription fNodeInfo;

		public ContractorInfoPanel()
		{
			InitializeComponent();
		}

		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override string Text
		{
			// Until InitializeComponent has created groupBox, Text falls back to the control's own
			// Text.
			get { return groupBox == null ? base.Text : groupBox.Text; }
			set
			{
				if (groupBox == null)
					base.Text = value;
				else
					groupBox.Text = value;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ReplicationNodeDescription NodeInfo
		{
			get { return fNodeInfo; }
			set
			{
				fNodeInfo = value;
				lContractor.Text = value == null ? string.Empty : value.ContractorName;
				lGlobalCode.Text = value == null ? string.Empty : "Код: " + value.GlobalCode;
				// For a center node that is also this database, the role reads "Центр репликации
				// (эта база)".
				lRole.Text = value == null ? string.Empty
					: (value.IsCenter ? "Центр репликации" : "Участник репликации") + (value.IsSelf ? " (эта база)" : string.Empty);
			}
		}

		private void InitializeComponent()
		{
			groupBox = new GroupBox();
			lContractor = new Label();
			lGlobalCode = new Label();
			lRole = new Label();
			SuspendLayout();

			lContractor.AutoSize = true;
			lContractor.Font = new Font(Font, FontStyle.Bold);
			lContractor.Location = new Point(10, 22);
			lGlobalCode.AutoSize = true;
			lGlobalCode.Location = new Point(10, 46);
			lRole.AutoSize = true;
			lRole.Location = new Point(10, 70);

			groupBox.Dock = DockStyle.Fill;
			groupBox.Controls.Add(lContractor);
			groupBox.Controls.Add(lGlobalCode);
			groupBox.Controls.Add(lRole);

			Controls.Add(groupBox);
			Name = "ContractorInfoPanel";
			Size = new Size(404, 102);
			ResumeLayout(false);
		}
	}
}
