namespace ralraRex.Controls {
    using System;
    using System.Reflection;
    using System.Windows.Forms;
    using ralraRex.Common;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraGrid.Columns;
    using ralraRex.Controls.NewControls;

    /// <summary>
    /// Формат отображения даты
    /// </summary>
    public enum EDateFormat
    {
        /// <summary>
        /// Краткий: два знака числа и месяца, 4 знака года
        /// </summary>
        Short,

        /// <summary>
        /// Дата (так формат называет SmartDate) - то же, что Short
        /// </summary>
        Date = Short,

        /// <summary>
        /// Полный: два знака числа и месяца, 4 знака года, 3:15 
        /// </summary>
        DateTime,
    } // Enum EDateFormat

    /// <summary>
    /// Members have implicit values 0, 1 and 2, so any code holding the numbers depends on this
    /// order.
    /// </summary>
    public enum EGridAction
    {
        DeleteRow,
        AddRow,
        RestoreRow,

        // Синонимы: добавить и удалить строку.
        gaAppend = AddRow,
        gaRemove = DeleteRow
    } // Enum EGridAction

    /// <summary>
    /// Формат отображаемых чисел
    /// </summary>
    public enum ENumFormat
    {
        /// <summary>
        /// Не содержит дробной части, несколько разделителей разрядов
        /// </summary>
        Num0,

        /// <summary>
        /// То же, что Num0 (так формат называет ralraRexGridEditEx)
        /// </summary>
        Num = Num0,

        /// <summary>
        /// С двумя знаками после запятой и несколькими разделителями разрядов
        /// </summary>
        Num2,

        /// <summary>
        /// Округленное значение, целое число, несколько разделителей разрядов
        /// </summary>
        NumAllRoundInt,

        /// <summary>
        /// Десятичное число с маской, заданной полю (SmartDecimal её не меняет)
        /// </summary>
        Decimal,
    } // Enum ENumFormat

    /// <summary>
    /// Implicit values 0 to 3 in declaration order; add new members at the end so existing numbers
    /// keep their meaning.
    /// </summary>
    public enum ESelectItemAction
    {
        Select,
        Clear,
        DblClick,
        Select2
    } // Enum ESelectItemAction

    /// <summary>
    /// Same as EventHandlerGridEditor2 without the editor: takes any row object plus the column and
    /// the action.
    /// </summary>
    public delegate void EventHandlerGridAction2(object rowItem, GridColumn col, EGridAction action);

    /// <summary>
    /// Only for grids bound to a DataTable; EventHandlerGridEditor2 takes any row object instead of
    /// a DataRow.
    /// </summary>
    public delegate void EventHandlerGridEditor(System.Data.DataRow row, GridColumn col, ButtonEdit ed, ESelectItemAction action);

    public delegate void EventHandlerGridEditor2(object rowItem, GridColumn col, ButtonEdit ed, ESelectItemAction action);

    /// <summary>
    /// The sender is typed, so handlers need no cast but can only be raised by a
    /// ralraRexSelectEdit.
    /// </summary>
    public delegate void EventHandlerSelect(ralraRexSelectEdit sender);

    public interface ICommandManager
    {
        ActionItem this[string code] { get; }
    }

    /// <summary>
    /// Стратегия использования ImageList.
    /// Предоставляет доступ к двум ImageList - один со значками доступными, другой - с недоступными.
    /// </summary>
    public interface IImageManager
    {
        /// <summary>
        /// Доступные к выбору значки.
        /// </summary>
        ImageList ImageEnabled { get; set; }

        /// <summary>
        /// Недоступные к выбору значки.
        /// </summary>
        ImageList ImageDisabled { get; set; }
    }


    /// <summary>
    /// Пользовательский интерфейс навигации по записям
    /// </summary>
    public interface IRecordsNavigation
    {
        /// <summary>
        /// Событие нажатия кнопки Далее
        /// </summary>
        event System.EventHandler NextClick;

        /// <summary>
        /// Событие нажатия кнопки Пред.
        /// </summary>
        event System.EventHandler PreviousClick;

        /// <summary>
        /// Кнопка ОК
        /// </summary>
        event System.EventHandler OKClick;

        /// <summary>
        /// Кнопка Отмена
        /// </summary>
        event System.EventHandler CancelClick;

        /// <summary>
        /// Кнопка Help
        /// </summary>
        event System.EventHandler HelpClick;

        /// <summary>
        /// Кнопка Сохранить
        /// </summary>
        event System.EventHandler SaveClick;
    }; // Interface IRecordsNavigation

    /// <summary>
    /// Интерфейс для элементов управления, представляющих одно поле
    /// </summary>
    public interface ISmartControl
    {
        /// <summary>
        /// Сбросить весь ввод
        /// </summary>
        void Clear();

        /// <summary>
        /// Содержатся ли несохраненные данные
        /// </summary>
        bool IsChanged { get; }

        /// <summary>
        /// Только для чтения
        /// </summary>
        bool ReadOnly { get; set; }

        /// <summary>
        /// Поле объекта, соответствующее заполняемому полю
        /// </summary>
        string DataMember { get; set; }

        /// <summary>
        /// Установить значение соответствующего поля объекта
        /// </summary>
        /// <param name="item">Объект</param>
        /// <param name="prop">Информация о свойстве</param>
        void Property2Value(object item, PropertyInfo prop);

        /// <summary>
        /// Задать значение поля объекта
        /// </summary>
        /// <param name="item">Объект</param>
        /// <param name="prop">Информация о свойстве</param>
        void Value2Property(object item, PropertyInfo prop);
    }; // Interface ISmartControl

    /// <summary>
    /// Mirrors ISmartControl's Property2Value and Value2Property, but for the field named by
    /// DataMemberId instead of DataMember.
    /// </summary>
    public interface ISmartControlId
    {
        string DataMemberId { get; set; }

        void Property2ValueId(object item, PropertyInfo prop);

        void ValueId2Property(object item, PropertyInfo prop);
    }

    /// <summary>
    /// Делегат обработки события логина
    /// </summary>
    public delegate void LoginDelegate(LoginForm form);

    /// <summary>
    /// Same signature as System.EventHandler, but delegate types do not convert, so one cannot be
    /// assigned to the other without wrapping it.
    /// </summary>
    public delegate void SelectedIndexChanged_EventHandler(object sender, EventArgs e);

} // End Namespace ralraRex.Controls
namespace ralraRex.Controls.NewControls {
    using System;
    using ralraRex.Common;
    using ralraRex.Controls.NewControls.Forms;
    using ralraRex.Controls;
    using System.Windows.Forms;
    using ralraRex.Controls.Windows;
    using DevExpress.XtraEditors;

    /// <summary>
    /// Implicit values start at 0, so Default is the value of an unset field.
    /// </summary>
    public enum ECollectionButtonStyle
    {
        Default,

        CustomButton,

        SelectButton,

        CloseButton,

        DeleteButton,

        // Synonyms, as the forms name them.
        Select = SelectButton,
        Delete = DeleteButton,
        Ellipsis = SelectButton
    }

    /// <summary>
    /// Each action is a distinct bit, so actions combine with bitwise OR; for example, AddRow |
    /// DelRow is 0x0009. Empty is zero.
    /// </summary>
    public enum EDataGridViewAction
    {
        Empty = 0x0000,

        AddRow = 0x0001,

        EditRow = 0x0002,

        CopyRow = 0x0004,

        DelRow = 0x0008,

        RestoreRow = 0x0010,

        RefreshAll = 0x0020,

        RefreshRow = 0x0040
    }

    public enum EMenuType
    {
        /// <summary>
        /// The text code and the display text hang on the member by attribute, apart from the
        /// member's name and numeric value.
        /// </summary>
        [ralraRex.Common.EnumDbStoreValueAttribute("MANUAL")]
        [System.ComponentModel.Description("Ручная настройка")]
        ManualMenu,

        [ralraRex.Common.EnumDbStoreValueAttribute("AUTO")]
        [System.ComponentModel.Description("Автоменю")]
        AutoMenu,
    } // EMenuType

    /// <summary>
    /// ValueRequiredChanged goes with ValueRequired so listeners can follow it; ValueIsNull is
    /// read-only and comes from the control's current value.
    /// </summary>
    public interface IDataAware
    {
        string DataMember { get; set; }

        bool ValueRequired { get; set; }

        event System.EventHandler ValueRequiredChanged;

        bool ValueIsNull { get; }
    }

    public interface IDataIdAware
    {
        string DataMemberId { get; set; }
    }

    public interface ISupportBehavior
    {
        CommonControlBehavior Behavior { get; }
    }

    public delegate void QueryComboBoxDataSourceDelegate(object sender, QueryComboBoxDataSourceArgs args);
} // End ralraRex.Controls.NewControls
namespace ralraRex.Controls.NewControls.Forms {
    /// <summary>
    /// These are not bit flags: Complete (3) shares a bit with Work (2), so compare states for
    /// equality rather than with bitwise tests.
    /// </summary>
    public enum ProgressFormState {
        /// <summary>
        /// Не определено.
        /// </summary>
        Empty = 0x0000,

        /// <summary>
        /// Был начат процесс.
        /// </summary>
        Work = 0x0002,

        /// <summary>
        /// Процесс завершен.
        /// </summary>
        Complete = 0x0003,

        /// <summary>
        /// Процесс отменен.
        /// </summary>
        Cancel = 0x0004,

        /// <summary>
        /// Процесс завершен ошибкой.
        /// </summary>
        Error = 0x0005,
    }
} 
namespace ralraRex.Controls.Windows {
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    /// <summary>
    /// Returns bool, so with several handlers attached a plain call gives only the last handler's
    /// result.
    /// </summary>
    public delegate bool CommandDelegate(object sender);

    /// <summary>
    /// One bit per button, so a dialog's set is an OR of members; for example, dbOK | dbCancel is
    /// 0x18.
    /// </summary>
    [Flags()]
    public enum EDialogButtons
    {
        /// <summary>
        /// Пустое значение
        /// </summary>
        Empty = 0x00000000,

        /// <summary>
        /// Кнопка Пред.
        /// </summary>
        dbPrev = 0x00000001,

        /// <summary>
        /// Кнопка Далее
        /// </summary>
        dbNext = 0x00000002,

        /// <summary>
        /// Кнопка Сохранить
        /// </summary>
        dbSave = 0x00000004,

        /// <summary>
        /// Кнопка Ок
        /// </summary>
        dbOK = 0x00000008,

        /// <summary>
        /// Кнопка Отмена
        /// </summary>
        dbCancel = 0x00000010,

        // Synonyms, as the forms name them.
        OK = dbOK,
        Cancel = dbCancel,
    } // Enum EDialogButtons
} // Namespace ralraRex.Controls.Windows
