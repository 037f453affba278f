using System;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Series.New.BusinessObject;
using ralraRex.CommonEx.Series.New.Server;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.CommonEx.Series.New.Client
{
    /// <summary>
    /// Регистрационное удостоверение строки документа (или партии): открывает его карточку,
    /// сохраняет и ставит строке или партии.
    /// </summary>
    public class RegCertController : BaseObjectController
    {
        private readonly REG_CERT_BL bl = new REG_CERT_BL(new DataService_BL());
        private readonly bool readOnly;
        private DataRowItem currentItem;

        public RegCertController()
            : this(false)
        {
        }

        public RegCertController(bool readOnly)
            : base(null)
        {
            this.readOnly = readOnly;
        }

        public override BaseForm EditForm
        {
            get { return new RegCertForm(); }
        }

        public override bool CanNavigate
        {
            get { return false; }
        }

        public override bool Lockable
        {
            get { return false; }
        }

        public override string LockResourceCode
        {
            get { return "REG_CERT"; }
        }

        public override bool CanModifyObject(IBusinessObject editObject)
        {
            return !readOnly;
        }

        /// <summary>Удостоверение строки (по её Guid); без удостоверения - новое.</summary>
        public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
        {
            currentItem = dataRowItem;
            REG_CERT regCert = dataRowItem != null && dataRowItem.Guid != Guid.Empty ? bl.Load(dataRowItem.Guid) : null;
            return regCert ?? new REG_CERT { ID_REG_CERT_GLOBAL = Guid.NewGuid() };
        }

        /// <summary>Сохраняет удостоверение; строка, из которой оно открыто, получает его ключ.</summary>
        public override void Save(IBusinessObject item)
        {
            Guid id = Save((REG_CERT)item);
            if (currentItem != null)
            {
                currentItem.Guid = id;
                currentItem.Text = ((REG_CERT)item).NAME;
            }
        }

        /// <summary>Сохраняет удостоверение; его глобальный код.</summary>
        public Guid Save(REG_CERT regCert)
        {
            return bl.Save(regCert);
        }

        /// <summary>
        /// Открывает удостоверение строки документа; после OK оно сохранено и перенесено в строку.
        /// </summary>
        public DialogResult EditDialog(IRegCertItem item)
        {
            REG_CERT regCert = item.IdRegCertGlobal != Guid.Empty ? bl.Load(item.IdRegCertGlobal) : null;
            if (regCert == null)
                regCert = new REG_CERT { ID_REG_CERT_GLOBAL = Guid.NewGuid(), NAME = item.Name, DATE = item.Date, ORGAN = item.Organ };
            currentItem = null;
            DataRowItem row;
            DialogResult result = ObjectEditDialog(regCert, readOnly ? EEditMode.View : EEditMode.Edit, out row);
            if (result == DialogResult.OK)
                regCert.Assign(item);
            return result;
        }

        /// <summary>Ставит удостоверение строки item партии или строке накладной с глобальным кодом idGlobal.</summary>
        public void Assign(Guid idGlobal, DataRowItem item)
        {
            bl.Assign(idGlobal, item.Guid);
        }
    }
}
