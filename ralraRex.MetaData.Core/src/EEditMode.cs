namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Режим, в котором открывается форма редактирования объекта. Формы называют режимы
    /// по-разному; каждое имя ниже означает один из режимов. Значения общих режимов совпадают
    /// со значениями ralraRex.Interfaces.EEditMode.
    /// </summary>
    public enum EEditMode
    {
        /// <summary>Режим не задан.</summary>
        None = 0,

        /// <summary>Новый объект.</summary>
        Add = 1,
        Insert = Add,
        New = Add,
        ADD = Add,
        INSERT = Add,
        NEW = Add,
        CREATE = Add,
        Create = Add,
        AddNew = Add,
        Added = Add,
        Adding = Add,
        AddValue = Add,
        InsertNew = Add,
        InsertMode = Add,
        NewData = Add,
        NewItem = Add,
        NewObject = Add,
        NEW_OBJ = Add,
        MODE_ADD = Add,
        EM_ADD = Add,
        emAdd = Add,
        emAddNew = Add,
        emInsert = Add,
        emNew = Add,
        EmInsert = Add,
        eemAdd = Add,
        eAdd = Add,
        modeInsert = Add,
        Добавление = Add,
        // Так добавление прайс-листа (156 PriceListAdd) просит новый прайс-лист.
        Undefined = Add,

        /// <summary>Существующий объект.</summary>
        Edit = 2,
        EDIT = Edit,
        Update = Edit,
        UPDATE = Edit,
        UpdateRecord = Edit,
        Modify = Edit,
        MODIFY = Edit,
        Modification = Edit,
        ReadWrite = Edit,
        EditMode = Edit,
        EditObject = Edit,
        EditValue = Edit,
        EditDataSimple = Edit,
        MODE_EDIT = Edit,
        EM_EDIT = Edit,
        EM_Edit = Edit,
        EmEdit = Edit,
        emEdit = Edit,
        emEditing = Edit,
        eemEditFromAbove = Edit,
        eModify = Edit,
        dmEdit = Edit,
        modeEdit = Edit,
        Редактирование = Edit,

        /// <summary>Новый объект по образцу существующего.</summary>
        Copy = 3,
        COPY = Copy,
        COPY_RECORD = Copy,
        CopyTo = Copy,
        CopyValue = Copy,
        CloneObject = Copy,
        // Дизайнер (TableEditorDesigner) так добавляет копию загруженного описания.
        Append = Copy,
        Duplicate = Copy,
        AddFromPrototype = Copy,
        MODE_COPY = Copy,
        EM_CLONE = Copy,
        emCopy = Copy,
        emCopyNew = Copy,
        eCopy = Copy,
        modeCopy = Copy,
        ДобавлениеПутемКопирования = Copy,

        /// <summary>Просмотр без изменения.</summary>
        View = 4,
        VIEW = View,
        Details = View,
        Browse = View,
        BROWSE = View,
        BrowseMode = View,
        ReadOnly = View,
        READ_ONLY = View,
        ReadOnlyData = View,
        emView = View,
        EmView = View,

        /// <summary>Удаление.</summary>
        Delete = 5,

        /// <summary>Восстановление удалённого объекта.</summary>
        Restore = 7,

        /// <summary>Новый объект из буфера обмена.</summary>
        AddFromBuffer = 8,

        /// <summary>Правка, разрешённая и для заблокированного объекта.</summary>
        ForceEdit = 9,

        /// <summary>Правка подсчитанной строки.</summary>
        EditCounted = 10
    }
}
