using System;
using System.ComponentModel;
using ralraRex.MetaData.Client;

namespace ralraRex.CommonEx.Controls
{
    /// <summary>
    /// Поле выбора строки справочника, значение которого форма может задать сама, не ища строку
    /// в справочнике: Value всегда есть (пустая ссылка, пока ничего не выбрано), Id и Guid пишутся
    /// прямо в него. Выбор из справочника работает, как у MetaPluginDictionarySelectControl.
    /// </summary>
    public class MetaPluginDictionarySelectControlEx : MetaPluginDictionarySelectControl
    {
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new DataRowItem Value
        {
            get
            {
                if (_selectedItem == null)
                    _selectedItem = new DataRowItem();
                return _selectedItem;
            }
            set { SetValue(value); }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new long Id
        {
            get { return Value.Id; }
            set { Value.Id = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new Guid Guid
        {
            get { return Value.Guid; }
            set { Value.Guid = value; }
        }
    }
}
