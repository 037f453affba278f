/*
 * Edits one contractor motivation bonus: a percent, a calculation variant, and store and
 * goods-group selections, each list with a checkbox that enables it. Object2Control copies a
 * CONTRACTOR_BONUS into the controls and Control2Object writes them back, with the variant passing
 * through its enum description text both ways. The bonus number given at construction decides
 * whether the header button adds a new bonus or deletes this one; either way the click only raises
 * an event for the owning container to handle.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.CommonEx.Controls;
using ralraRex.Dictionary.BusinessObjects;

namespace ralraRex.Dictionary.Client.Contractor
{
    /// <summary>
    /// Контроллер для одного бонуса мотивации
    /// </summary>
    public partial class ContractorMotivationUC : UserControl
    {
        #region [Public Events]       
       
        /// <summary>
        /// The accessors keep subscribers in private delegate fields so the click handler can check
        /// for listeners and invoke them directly.
        /// </summary>
        public event EventHandler DeleteControlEvent
        {
            add { this._deleteControl += value; }
            remove { this._deleteControl -= value; }
        }
        public event EventHandler AddControlEvent
        {
            add { this._addControl += value; }
            remove { this._addControl -= value; }
        }        
        #endregion

        #region [Private Fields]          

        /// <summary>
        /// Stays zero when the parameterless constructor is used, which makes the button act as
        /// add.
        /// </summary>
        int _bonusCount;     

        EventHandler _deleteControl;

        EventHandler _addControl;
               
        #endregion

        #region [Constructor]     

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="ContractorMotivationUC"/>.
        /// </summary>
        public ContractorMotivationUC()
        {
            InitializeComponent();            

            // Each multi-select is bound to the plugin named by this code before it is used.
            ucPluginMultiSelectStore.SetPluginControl("STORE");
            ucPluginMultiSelectGoodsGroup.SetPluginControl("GOODS_GROUP");            

            ucPluginMultiSelectStore.Caption = "Склад";
            ucPluginMultiSelectGoodsGroup.Caption = "Группа товаров";            

            // The description of BY_PURCHASE_SUM is kept so its entry can be found and moved
            // below.
            string strTitle = ralraRex.Common.EnumConverters.EnumDescription.EnumToString(typeof(CONTRACTOR_BONUS.EMarginType), Enum.GetName(typeof(CONTRACTOR_BONUS.EMarginType), CONTRACTOR_BONUS.EMarginType.BY_PURCHASE_SUM));            
            Array values = Enum.GetValues(typeof(CONTRACTOR_BONUS.EMarginType));
            // Fills the combo with the description of every EMarginType value, in enum order.
            foreach (object value in values)
            {
                comboBoxBonusVariant.Items.Add(ralraRex.Common.EnumConverters.EnumDescription.EnumToString(typeof(CONTRACTOR_BONUS.EMarginType), value));
            }
            
            // Moves the BY_PURCHASE_SUM entry to the second position, whatever its place in enum
            // order.
            int index = comboBoxBonusVariant.Items.IndexOf(strTitle);
            if (index >= 0)
            {
                comboBoxBonusVariant.Items.RemoveAt(index);                
                comboBoxBonusVariant.Items.Insert(1, strTitle);
            }


            // The combo starts on BY_DETAIL until Object2Control sets the stored variant.
            comboBoxBonusVariant.Text = ralraRex.Common.EnumConverters.EnumDescription.EnumToString(typeof(CONTRACTOR_BONUS.EMarginType), CONTRACTOR_BONUS.EMarginType.BY_DETAIL);
        }

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="ContractorMotivationUC"/>.
        /// </summary>
        /// <param name="bonusCount">Номер бонуса.</param>
        public ContractorMotivationUC(int bonusCount)
            : this()
        {          
            _bonusCount = bonusCount;
            // A positive number shows the delete image and zero or less the add image, matching
            // the two branches in buttonEdit_Click.
            buttonEdit.Image = bonusCount > 0 ? Client.Properties.Resources.Удалить_16x16 : Client.Properties.Resources.Добавить_16x16;
            UpdateHeader(bonusCount); 
        }
        #endregion

        #region [Public Methods]        

        /// <summary>
        /// Сохранение в редактируемый объект
        /// </summary>
        /// <param name="editObject">Редактируемый объект</param>
        public void Control2Object(CONTRACTOR_BONUS editObject)
        {            
            // Clearing first makes the object's ID lists mirror exactly the current selections.
            editObject.IdStores.Clear();
            editObject.IdGoodsGroups.Clear();          

            foreach (ralraRex.MetaData.Client.DataRowItem item in this.ucPluginMultiSelectStore.Items)
            {
                DB_IDENTIFIER id = new DB_IDENTIFIER()
                {
                    Guid = item.Guid                    
                };
                editObject.IdStores.Add(id);
            }

            foreach (ralraRex.MetaData.Client.DataRowItem item in this.ucPluginMultiSelectGoodsGroup.Items)
            {
                DB_IDENTIFIER id = new DB_IDENTIFIER()
                {
                    Guid = item.Guid
                };
                editObject.IdGoodsGroups.Add(id);
            }

            // The Enabled flags are saved separately, so selections are written even when a list's
            // checkbox is off.
            editObject.Value = numericBoxMotivationPercent.Value;
            editObject.EnabledStores = checkBoxStore.Checked;
            editObject.EnabledGoodsGroup = checkBoxGoodsGroup.Checked;
            // Maps the chosen description back to the enum and stores its integer; this depends on
            // the combo holding the same EnumToString texts used to fill it.
            editObject.MarginCode = ((int)ralraRex.Common.EnumConverters.EnumDescription.Parse(typeof(CONTRACTOR_BONUS.EMarginType), comboBoxBonusVariant.Text));
        }

        /// <summary>
        /// Сохранение в соответствующие контролы
        /// </summary>
        /// <param name="editObject">Редактируемый объект</param>
        public void Object2Control(CONTRACTOR_BONUS editObject)
        {
            // Items are added to whatever the multi-selects already hold; nothing is cleared here.
            foreach (DB_IDENTIFIER id in editObject.IdStores)
            {
                Guid guid = id.Guid;
                this.ucPluginMultiSelectStore.AddItem(guid);
            }

            foreach (DB_IDENTIFIER id in editObject.IdGoodsGroups)
            {
                Guid guid = id.Guid;
                this.ucPluginMultiSelectGoodsGroup.AddItem(guid);
            }            

            checkBoxStore.Checked = editObject.EnabledStores;
            checkBoxGoodsGroup.Checked = editObject.EnabledGoodsGroup;
            numericBoxMotivationPercent.Value = editObject.Value;
            // Casts the stored integer to EMarginType and selects the matching description.
            comboBoxBonusVariant.Text = ralraRex.Common.EnumConverters.EnumDescription.EnumToString(typeof(CONTRACTOR_BONUS.EMarginType), (CONTRACTOR_BONUS.EMarginType)editObject.MarginCode);
        }

        /// <summary>
        /// Обработка нажатия на кнопку удаления/добавления бонуса
        /// </summary>
        /// <param name="sender">Параметр делегата.</param>
        /// <param name="e">Аргументы события.</param>
        private void buttonEdit_Click(object sender, EventArgs e)
        {
            // Uses the number given at construction, not the header text.
            if (_bonusCount > 0)
            {
                // The confirmation is shown only when some listener handles deletion.
                if (this._deleteControl != null)
                {
                    DialogResult dlResult = MessageBox.Show("Вы действительно хотите удалить бонус?", "Удаление бонуса", MessageBoxButtons.YesNo);
                    if (dlResult == DialogResult.Yes)
                    {
                        // Passes this control as sender so the listener knows which bonus to
                        // remove.
                        this._deleteControl(this, e);                    
                    }
                }
            }
            else
            {
                if (this._addControl != null)
                {
                    this._addControl(this, e);                    
                }
            }
        }

        /// <summary>
        /// Обновление заголовка
        /// </summary>
        /// <param name="bonusCount">Порядковый номер бонуса.</param>
        public void UpdateHeader(int bonusCount)
        {
            // The number counts from zero: 0 gives "Бонус 1", 2 gives "Бонус 3"; the increment
            // changes only the local copy.
            if (bonusCount > 0)
            {
                gbBonus.Text = string.Format("Бонус {0}",++bonusCount);
            }
            else
            {
                gbBonus.Text = "Бонус 1";
            }
        }
        #endregion
    }
}
