/*
 * Dictionary select control for picking a current account that belongs to one contractor.
 * IdContractor must be set first. The picker form will not open while it is 0, and the value is
 * passed to the grid's @ID_CONTRACTOR parameter and to the account load run on each value change.
 * When a new value is accepted, the loaded CURRENT_ACCOUNT is kept in Account and its name becomes
 * the item text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ralraRex.CommonEx.Controls;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.CurrentAccount
{
	public class UCContractorAccountSelect : MetaPluginDictionarySelectControl
	{
		public override string PluginMnemocode
		{
			get
			{
				return "CONTRACTOR_ACCOUNT";
			}
		}

		private CURRENT_ACCOUNT _account;

		public CURRENT_ACCOUNT Account
		{
			get { return _account; }
		}

		private long _idContractor;
		public long IdContractor
		{
			get
			{
				return _idContractor;
            }
            set
            {
                _idContractor = value;
            }
		}

        public Guid PrimaryAccount
        {
            get
            {
                return new Guid("1D17F3EA-6F61-4597-B06C-8727BB0D5C89");
            }
        }

        /// <summary>
        /// IdContractor is assigned before Value so that any account load for the new value uses
        /// this contractor; the item carries id 0 and empty texts, only the fixed Guid.
        /// </summary>
        public void SetPrimaryAccount(long idContractor)
        {
            IdContractor = idContractor;
            Value = new DataRowItem(0, PrimaryAccount, string.Empty, string.Empty);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public new Guid Guid
        {
            get
            {
                return base.Guid;
            }
            set
            {
                Value = new DataRowItem(0, value, string.Empty, string.Empty);
            }
        }

        public bool IsPrimaryAccount
        {
            get
            {
                return Guid == PrimaryAccount;
            }
        }

		protected override bool OnCancelValueChanging(DataRowItem value)
		{
			// The previous account is kept so that a cancelled change leaves Account as it was; on
			// acceptance the loaded name replaces the item text, and a null load leaves the text
			// unchanged.
			var temp = _account;

            _account = (CURRENT_ACCOUNT)new CurrentAccountController(null, _idContractor).Load(value, EEditMode.Edit);

			var result = base.OnCancelValueChanging(value);

			if (result)
				_account = temp;
			else if (_account != null)
				value.Text = _account.CURRENT_ACCOUNT_NAME;

			return result;
		}

        protected override bool OnBeforePluginShow()
        {
            // Without a contractor the picker form is not shown at all, and the base check is
            // skipped.
            if (IdContractor == 0)
                return false;

            var result = base.OnBeforePluginShow();

            if (result)
            {
                PluginForm.Grid().SetParameterValue("@ID_CONTRACTOR", IdContractor);
                PluginForm.Grid().SetParameterValue("@HIDE_DELETED", true);
            }

            return result;
        }
	}
}
