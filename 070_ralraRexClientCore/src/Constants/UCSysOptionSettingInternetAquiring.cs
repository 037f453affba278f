/*
 * Edits the internet acquiring settings in one SYS_OPTION row: the service response timeout in
 * seconds, a token, and a flag to skip server certificate checks. Control2Object builds a
 * SysOptionSettingInternetAquiring from the three controls and stores it through
 * SysOption.Serialize; Object2Control reverses this with SysOption.Deserialize.
 */
using ralraRex.BusinessObjects;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Controls;
using ralraRex.MetaData.Cache;
using System;
using System.Windows.Forms;

namespace ralraRex.Client.Core.Constants
{
	public partial class UCSysOptionSettingInternetAquiring : UserControl, ISysOptionEditor
	{
		public UCSysOptionSettingInternetAquiring()
		{
			InitializeComponent();
		}

		#region Implementation of ISysOptionEditor

		public UserControl Control
		{
			get
			{
				return this;
			}
		}

		public Exception ValidateValues()
		{
			return null;
		}

		public void Control2Object( SYS_OPTION item )
		{
			SysOptionSettingInternetAquiring sysOptionSettingInternetAquiring = new SysOptionSettingInternetAquiring();
			sysOptionSettingInternetAquiring.Timeout = (int)txtTimeout.Value;
			sysOptionSettingInternetAquiring.Token = txtToken.Text;
			sysOptionSettingInternetAquiring.NotCheckSertificatesServer = cbNotCheckSertificatesServer.Checked;
			item.VALUE = SysOption.Serialize( sysOptionSettingInternetAquiring );
		}

		public void Object2Control( SYS_OPTION item )
		{
			// A null VALUE leaves the controls at their designer defaults: timeout 0, empty token
			// and an unchecked box; exceptions from Deserialize are not caught here.
			if( item.VALUE != null )
			{
				SysOptionSettingInternetAquiring sysOptionSettingInternetAquiring = SysOption.Deserialize<SysOptionSettingInternetAquiring>( item.VALUE );

				txtTimeout.Value = sysOptionSettingInternetAquiring.Timeout;
				txtToken.Text = sysOptionSettingInternetAquiring.Token;
				cbNotCheckSertificatesServer.Checked = sysOptionSettingInternetAquiring.NotCheckSertificatesServer;
			}
		}

		#endregion
	}
}
