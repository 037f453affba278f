/*
 * Exposes a single settings record to the shared object-controller editing flow. Loading and
 * saving go straight to _bl, and editing is always allowed. The editor is
 * DrugStoreServiceSettingsForm, grid navigation is off, and edits are locked under one fixed
 * resource code. It also turns text into a Base64 hash string.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.DragStoreOrder.Server;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.DragStoreOrder.Client
{
    public class DrugStoreServiceSettingsController : BaseObjectController
    {
        private readonly DrugStoreServiceSettingsBl _bl;

        public DrugStoreServiceSettingsController()
            : base(null)
        {
            _bl = new DrugStoreServiceSettingsBl();
        }

        public override bool CanModifyObject(IBusinessObject editObject)
        {
            return true;
        }

        public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
        {
            // The row and edit mode are ignored, because there is only one settings record and
            // _bl.Load always supplies it.
            return _bl.Load();
        }

        public override void Save(IBusinessObject item)
        {
            // The cast throws InvalidCastException if the item is not a DrugStoreServiceSettings.
            _bl.Save((DrugStoreServiceSettings)item);
        }

        public override BaseForm EditForm
        {
            get { return new DrugStoreServiceSettingsForm(); }
        }

        public override bool CanNavigate
        {
            get { return false; }
        }

        public override bool Lockable
        {
            get { return true; }
        }

        public override string LockResourceCode
        {
            get { return "DRUG_STORE_SERVICE_SETTINGS"; }
        }

        public bool ValidateObject(IBusinessObject editObject)
        {
            return true;
        }

        public string GetPasswordHash(string text)
        {
            // Encoding.Unicode is UTF-16 little-endian, two bytes per character, so "ab" gives 4
            // bytes; a matching hash needs the same encoding.
            var bytes = Encoding.Unicode.GetBytes(text);
            using (HashAlgorithm md5 = new MD5CryptoServiceProvider())
            {
                var hash = md5.ComputeHash(bytes);
                // The 16-byte MD5 digest always encodes to a 24-character Base64 string ending in
                // "==".
                var returnValue = Convert.ToBase64String(hash);
                return returnValue;
            }
        }
    }
}
