/*
 * Sets the visibility of two GarroNex plugin entries in both the menu and the toolbar of a user
 * interface description. The marketing entry follows whether marketing data exists. The
 * compensated-discount entry shows only when the module is unlicensed and active discounts exist.
 * Each matching item re-reads its GARRONEX_BL property, so each read runs another database query.
 */
using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using ralraRex.GarroNex.Server;

namespace ralraRex.GarroNex.Business
{
	public class GarroNexMenuUpdater
	{
		public static void UpdateMenu(ref MetaUserInterface metaUserInterface)
		{
			bool titleLicensed = LicenseChecker.TryModuleLicensed(LicensedModules.GarroNex);

			foreach (var item in metaUserInterface.MenuItems)
			{
				if (item.PluginCode == "MARKET_CONTRACT_FD")
				{
					item.Visible = GARRONEX_BL.HasGarroNexMarketingData;
				}

				if (item.PluginCode == "COMPENSATED_DISCOUNT_FD")
				{
				    item.Visible = !titleLicensed && GARRONEX_BL.HasGarroNexCompensatedDiscount;
				}
			}
			
			foreach (var item in metaUserInterface.ToolBarButtons)
			{
                if (item.PluginCode == "MARKET_CONTRACT_FD")
				{
                    item.Visible = GARRONEX_BL.HasGarroNexMarketingData;
				}

				if (item.PluginCode == "COMPENSATED_DISCOUNT_FD")
				{
					item.Visible = !titleLicensed && GARRONEX_BL.HasGarroNexCompensatedDiscount;
				}
			}
		}
	}
}
