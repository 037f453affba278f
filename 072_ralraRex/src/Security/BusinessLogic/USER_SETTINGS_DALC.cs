/*
 * Saves a user's settings record together with the three child lists it carries: common settings,
 * DLO settings and ARM settings. Insert and Update first run ProcessSettings. ProcessSettings
 * inserts, updates or deletes each child through its own business-logic object, then copies the
 * first child's id from each list into the parent's link fields. Only after that does the base
 * class write the parent. A common or DLO child that asks to be the default first triggers a
 * stored procedure that removes the default for its table.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.Serialization.Formatters.Soap;
using ralraRex.MetaData;
using ralraRex.Interfaces;
using ralraRex.Common;
using ralraRex.Security.BusinessObjects;
using ralraRex.Common.Params;

namespace ralraRex.Security.BusinessLogic
{
    public class USER_SETTINGS_DALC : DALCBase
	{
		public USER_SETTINGS_DALC()
			: base(typeof(USER_SETTINGS), "USER_SETTINGS", "USER_SETTINGS")
		{
			mapper = new GoodMapper();
			// ID_USER together with ID_USER_SETTINGS, both long, is set as the alternate unique
			// key.
			AltUniqueKey = new Index(new string[] { "ID_USER", "ID_USER_SETTINGS" }, true, typeof(long), typeof(long));
		}

		/// <summary>
		/// The children are saved first so that the ids copied onto the parent exist when the
		/// parent row is inserted.
		/// </summary>
		public override DomainObject Insert(DomainObject obj)
		{
			ProcessSettings(obj);
			return base.Insert(obj);
		}

		public void ProcessSettings(DomainObject obj)
		{
			#region common
			// Each child follows its CanUse flag: if true, it is inserted when its id is 0 and
			// updated otherwise; if false, it is deleted and its id is reset to 0.
			BusinessLogicBase USC_BL = (BusinessLogicBase)BLProvider.Instance.GetBL(typeof(BusinessLogic.USER_SETTINGS_COMMON_BL));
			foreach (BusinessObjects.USER_SETTINGS_COMMON usc in ((USER_SETTINGS)obj).UserSettingsCommon)
			{
				if (usc.CanUse)
				{
					if (usc.USE_AS_DEFAULT)
					{
						// A default request is honoured only when canUseAsDefault is set, and then
						// the reset procedure runs for this table before the row is saved;
						// otherwise USE_AS_DEFAULT is switched off on the row.
						if (usc.canUseAsDefault)
						{
							this.RemoveDefault(USER_SETTINGS_COMMON_DALC.Table);
						}
						else
						{
							usc.USE_AS_DEFAULT = false;
						}
					}
					// An id of 0 marks a row that is not yet stored; the new id is written back,
					// so a later save updates the row instead of inserting it again.
					if (usc.ID_USER_SETTINGS_COMMON == 0L)
					{
						DomainObject id_obj = USC_BL.Insert(usc);
						usc.ID_USER_SETTINGS_COMMON = id_obj.ObjectId;
					}
					else
					{
						USC_BL.Update(usc);
					}
				}
				else
				{
					USC_BL.Delete(usc);
					usc.ID_USER_SETTINGS_COMMON = 0L;
				}
			}

			#endregion
			#region USER_SETTINGS_DLO
			BusinessLogicBase USD_BL = (BusinessLogicBase)BLProvider.Instance.GetBL(typeof(USER_SETTINGS_DLO_BL));
			foreach (BusinessObjects.USER_SETTINGS_DLO usd in ((USER_SETTINGS)obj).UserSettingsDlo)
			{
				if (usd.CanUse)
				{
					if (usd.USE_AS_DEFAULT)
					{
						if (usd.canUseAsDefault)
						{
							this.RemoveDefault(USER_SETTINGS_DLO_DALC.Table);
						}
						else
						{
							usd.USE_AS_DEFAULT = false;
						}
					}
					if (usd.ID_USER_SETTINGS_DLO == 0L)
					{
						DomainObject id_obj = USD_BL.Insert(usd);
						usd.ID_USER_SETTINGS_DLO = id_obj.ObjectId;
					}
					else
					{
						USD_BL.Update(usd);
					}
				}
				else
				{
					USD_BL.Delete(usd);
					usd.ID_USER_SETTINGS_DLO = 0L;
				}
			}
			#endregion

			#region ARM_SETTING
			// ARM rows have no default handling, unlike the two lists above.
			BusinessLogicBase ARMS_BL = (BusinessLogicBase)BLProvider.Instance.GetBL(typeof(BusinessLogic.ARM_SETTING_BL));
			foreach (BusinessObjects.ARM_SETTING arms in ((USER_SETTINGS)obj).ArmSettings)
			{
				if (arms.CanUse)
				{
					if (arms.ID_ARM_SETTING == 0L)
					{
						// A new ARM row takes the parent's ID_USER before it is inserted; existing
						// rows keep the ID_USER they already have.
						arms.ID_USER = ((USER_SETTINGS)obj).ID_USER;
						DomainObject id_obj = ARMS_BL.Insert(arms);
						arms.ID_ARM_SETTING = id_obj.ObjectId;
					}
					else
					{
						ARMS_BL.Update(arms);
					}
				}
				else
				{
					ARMS_BL.Delete(arms);
					arms.ID_ARM_SETTING = 0L;
				}
			}
			#endregion ARM_SETTING

			// Each list must hold at least one item, because only the first item's id is linked to
			// the parent. For example, a new first common row inserted with id 42 sets
			// ID_USER_SETTINGS_COMMON to 42, while a first item that was just deleted leaves 0.
			long id_sett_comm = ((USER_SETTINGS_COMMON)((USER_SETTINGS)obj).UserSettingsCommon[0]).ID_USER_SETTINGS_COMMON;
			long id_sett_dlo = ((USER_SETTINGS_DLO)((USER_SETTINGS)obj).UserSettingsDlo[0]).ID_USER_SETTINGS_DLO;
			long id_arm_settings = ((ARM_SETTING)((USER_SETTINGS)obj).ArmSettings[0]).ID_ARM_SETTING;
			((USER_SETTINGS)obj).ID_USER_SETTINGS_COMMON = id_sett_comm;
			((USER_SETTINGS)obj).ID_USER_SETTINGS_DLO = id_sett_dlo;
			((USER_SETTINGS)obj).ID_ARM_SETTING = id_arm_settings;
		}

		/// <summary>
		/// Runs USP_USER_SETTINGS_REMOVE_DEFAULT with the given table name; the connection is
		/// opened before execution and closed in finally, so it also closes when the call throws.
		/// </summary>
		private void RemoveDefault(string table)
		{
			IDbCommand cmd = DbProvider.GetCommand("USP_USER_SETTINGS_REMOVE_DEFAULT");
			cmd.CommandType = CommandType.StoredProcedure;
			DalcUtils.AddParameterIn((SqlCommand)cmd, "@table", SqlDbType.VarChar, table);

			DbProvider.OpenConnection(cmd.Connection);
			try
			{
				cmd.ExecuteNonQuery();
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				DbProvider.CloseConnection(cmd.Connection);
			}
		}

		/// <summary>
		/// Follows the same order as Insert: the children are saved and linked before the parent
		/// row is updated.
		/// </summary>
		public override void Update(DomainObject obj)
		{
			ProcessSettings(obj);
			base.Update(obj);
		}
	}
}
