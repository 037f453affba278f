/*
 * Holds the criteria of a goods search and turns them into an SQL WHERE fragment. Scalar
 * properties raise GoodsFilterValueChanged when set. The four dictionary references (Producer,
 * TradeMark, GoodsKind, Substance) are subscribed to through their setters, and their own change
 * events are relayed as filter changes tagged with the outer field and the inner part.
 * GetCurrentWhere calls GetWhereMemberFromField once per field in a fixed order. These calls share
 * the IsWhereEmpty and hasSigns flags, which decide whether a condition needs a leading AND and
 * make sure the combined group of flag conditions is emitted only once. The attributes describe
 * how the properties appear in a property grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace ralraRex.Dictionary.Client.Goods
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class GoodsFilterValuesType
    {
        /// <summary>
        /// Обработчик событий.
        /// </summary>
        /// <param name="sender">Отправитель.</param>
        /// <param name="e">Аргументы.</param>
        public delegate void GoodsFilterValueChangedEventHandler(object sender, GoodsFilterValueChangedEventArgs e);

        /// <summary>
        /// Событие изменения значений.
        /// </summary>
        public event GoodsFilterValueChangedEventHandler GoodsFilterValueChanged;

        /// <summary>
        /// Наименование.
        /// </summary>
        private string mName = string.Empty;

        /// <summary>
        /// Наименование.
        /// </summary>
        [Browsable(true)]
        [DefaultValue("")]
        [Category("Values")]
        [Description("Наименование")]
        public string Name
        {
            get { return mName; }
            set
            {
                mName = value;
                // Scalar setters store the value first and then raise the event with
                // EDictValueMnemocode.Empty as the inner field, even when the value did not
                // change.
                if (GoodsFilterValueChanged != null)
                {
                    GoodsFilterValueChanged(this, new GoodsFilterValueChangedEventArgs(value, EGoodsFilterMnemocode.Name, EDictValueMnemocode.Empty));
                }
            }
        }

        private string mMnemocode = string.Empty;

        [Description("Мнемокод")]
        [Browsable(true)]
        [DefaultValue("")]
        [Category("Values")]
        public string Mnemocode
        {
            get { return mMnemocode; }
            set
            {
                mMnemocode = value;
                if (GoodsFilterValueChanged != null)
                {
                    GoodsFilterValueChanged(this, new GoodsFilterValueChangedEventArgs(value, EGoodsFilterMnemocode.Mnemocode, EDictValueMnemocode.Empty));
                }
            }
        }

        /// <summary>
        /// Код.
        /// </summary>
        private string mCode = string.Empty;

        /// <summary>
        /// Код.
        /// </summary>
        [Category("Values")]
        [Description("Код товара")]
        [DefaultValue("")]
        [Browsable(true)]
        public string Code
        {
            get { return mCode; }
            set
            {
                mCode = value;
                if (GoodsFilterValueChanged != null)
                {
                    GoodsFilterValueChanged(this, new GoodsFilterValueChangedEventArgs(value, EGoodsFilterMnemocode.Code, EDictValueMnemocode.Empty));
                }
            }
        }

        /// <summary>
        /// Штрих-код.
        /// </summary>
        private string mBarcode = string.Empty;

        /// <summary>
        /// Штрих-код.
        /// </summary>
        [Category("Values")]
        [Browsable(true)]
        [Description("Штих-код")]
        [DefaultValue("")]
        public string Barcode
        {
            get { return mBarcode; }
            set
            {
                mBarcode = value;
                if (GoodsFilterValueChanged != null)
                {
                    GoodsFilterValueChanged(this, new GoodsFilterValueChangedEventArgs(value, EGoodsFilterMnemocode.Barcode, EDictValueMnemocode.Empty));
                }
            }
        }

        /// <summary>
        /// Производитель.
        /// </summary>
        private GoodsFilterDictValueType mProducer;

        /// <summary>
        /// Производитель.
        /// </summary>
        [Category("Values")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Производитель")]
        public GoodsFilterDictValueType Producer
        {
            get { return mProducer; }
            set
            {
                // Swapping the object moves the subscription: the old object is detached so its
                // later edits stop reaching this filter, and the new one is attached. Removing
                // with a freshly created delegate works because delegates compare equal by target
                // and method.
                if (mProducer != null)
                {
                    mProducer.GoodsFilterDictValueChanged -= new GoodsFilterDictValueType.GoodsFilterDictValueChangedEventHandler(OnProducerValueChanged);
                }
                value.GoodsFilterDictValueChanged += new GoodsFilterDictValueType.GoodsFilterDictValueChangedEventHandler(OnProducerValueChanged);
                mProducer = value;
            }
        }

        /// <summary>
        /// Торговая марка.
        /// </summary>
        private GoodsFilterDictValueType mTradeMark;

        /// <summary>
        /// Торговая марка.
        /// </summary>
        [Browsable(true)]
        [Category("Values")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Торговая марка")]
        public GoodsFilterDictValueType TradeMark
        {
            get { return mTradeMark; }
            set
            {
                // Same detach-then-attach step as Producer, relaying through
                // OnTradeMarkValueChanged.
                if (mTradeMark != null)
                {
                    mTradeMark.GoodsFilterDictValueChanged -= new GoodsFilterDictValueType.GoodsFilterDictValueChangedEventHandler(OnTradeMarkValueChanged);
                }
                value.GoodsFilterDictValueChanged += new GoodsFilterDictValueType.GoodsFilterDictValueChangedEventHandler(OnTradeMarkValueChanged);
                mTradeMark = value;
            }
        }

        /// <summary>
        /// Показать удаленные?
        /// </summary>
        private bool showDelete;

        /// <summary>
        /// Показать удаленные?
        /// </summary>
        [Description("Показать удаленные?")]
        [Browsable(true)]
        [DefaultValue(true)]
        [Category("Values")]
        public bool ShowDelete
        {
            get { return showDelete; }
            set
            {
                // True drops the DATE_EXCLUDED condition from GetCurrentWhere. The field starts
                // false and Clear does not touch it, so a new filter hides excluded rows until
                // this is set.
                showDelete = value;
                if (GoodsFilterValueChanged != null)
                {
                    GoodsFilterValueChanged(this, new GoodsFilterValueChangedEventArgs(value, EGoodsFilterMnemocode.ShowDelete, EDictValueMnemocode.Empty));
                }
            }
        }

        /// <summary>
        /// Вид товара.
        /// </summary>
        private GoodsFilterDictValueType mGoodsKind;

        /// <summary>
        /// Вид товара.
        /// </summary>
        [Browsable(true)]
        [Description("Вид товара")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Values")]
        public GoodsFilterDictValueType GoodsKind
        {
            get { return mGoodsKind; }
            set
            {
                // Same detach-then-attach step as Producer, relaying through OnGoodsKindChanged.
                if (mGoodsKind != null)
                {
                    mGoodsKind.GoodsFilterDictValueChanged -= new GoodsFilterDictValueType.GoodsFilterDictValueChangedEventHandler(OnGoodsKindChanged);
                }
                value.GoodsFilterDictValueChanged += new GoodsFilterDictValueType.GoodsFilterDictValueChangedEventHandler(OnGoodsKindChanged);
                mGoodsKind = value;
            }
        }

        /// <summary>
        /// Действующее вещество.
        /// </summary>
        private GoodsFilterDictValueType mSubstance;

        /// <summary>
        /// Действующее вещество.
        /// </summary>
        [Description("Действующее вещество")]
        [Category("Values")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(true)]
        public GoodsFilterDictValueType Substance
        {
            get { return mSubstance; }
            set
            {
                // Same detach-then-attach step as Producer, relaying through OnSubstanceChanged.
                if (mSubstance != null)
                {
                    mSubstance.GoodsFilterDictValueChanged -= new GoodsFilterDictValueType.GoodsFilterDictValueChangedEventHandler(OnSubstanceChanged);
                }
                value.GoodsFilterDictValueChanged += new GoodsFilterDictValueType.GoodsFilterDictValueChangedEventHandler(OnSubstanceChanged);
                mSubstance = value;
            }
        }

        /// <summary>
        /// Цена реестровая.
        /// </summary>
        private string registerPriceString;

        /// <summary>
        /// Цена реестровая.
        /// </summary>
        [DefaultValue("")]
        [Description("Реестровая цена")]
        [Category("Values")]
        [Browsable(true)]
        public string RegisterPriceString
        {
            get { return registerPriceString; }
            set
            {
                // Takes one price or a range written as two numbers with a dash.
                // GetWhereMemberFromField parses it and also rewrites this field in place.
                registerPriceString = value;
                if (GoodsFilterValueChanged != null)
                {
                    GoodsFilterValueChanged(this, new GoodsFilterValueChangedEventArgs(value, EGoodsFilterMnemocode.RegisterPriceString, EDictValueMnemocode.Empty));
                }
            }
        }

        /// <summary>
        /// Жизненно необходим и важнейший?
        /// </summary>
        private bool isZNVLS;

        /// <summary>
        /// Жизненно необходим и важнейший?
        /// </summary>
        [DefaultValue(true)]
        [Browsable(true)]
        [Category("Values")]
        [Description("ЖНВЛП?")]
        public bool IsZNVLS
        {
            get { return isZNVLS; }
            set
            {
                // IsZNVLS, IsOA, IsPKKN and IsMIBP each add a column test, and
                // GetWhereMemberFromField joins the ones that are set into a single AND group.
                isZNVLS = value;
                if (GoodsFilterValueChanged != null)
                {
                    GoodsFilterValueChanged(this, new GoodsFilterValueChangedEventArgs(value, EGoodsFilterMnemocode.ZNVLS, EDictValueMnemocode.Empty));
                }
            }
        }

        /// <summary>
        /// Особо важные?
        /// </summary>
        private bool isOA;

        /// <summary>
        /// Особо важные?
        /// </summary>
        [Category("Values")]
        [DefaultValue(true)]
        [Browsable(true)]
        [Description("ОА?")]
        public bool IsOA
        {
            get { return isOA; }
            set
            {
                isOA = value;
                if (GoodsFilterValueChanged != null)
                {
                    GoodsFilterValueChanged(this, new GoodsFilterValueChangedEventArgs(value, EGoodsFilterMnemocode.OA, EDictValueMnemocode.Empty));
                }
            }
        }

        /// <summary>
        /// В список лекарственных препаратов?
        /// </summary>
        private bool isPKKN;

        /// <summary>
        /// В список лекарственных препаратов?
        /// </summary>
        [DefaultValue(true)]
        [Browsable(true)]
        [Category("Values")]
        [Description("ПКУ?")]
        public bool IsPKKN
        {
            get { return isPKKN; }
            set
            {
                isPKKN = value;
                if (GoodsFilterValueChanged != null)
                {
                    GoodsFilterValueChanged(this, new GoodsFilterValueChangedEventArgs(value, EGoodsFilterMnemocode.PKKN, EDictValueMnemocode.Empty));
                }
            }
        }

        /// <summary>
        /// Иммунобиологический препарат?
        /// </summary>
        private bool isMIBP;

        /// <summary>
        /// Иммунобиологический препарат?
        /// </summary>
        [Category("Values")]
        [Browsable(true)]
        [DefaultValue(true)]
        [Description("МИБП?")]
        public bool IsMIBP
        {
            get { return isMIBP; }
            set
            {
                isMIBP = value;
                if (GoodsFilterValueChanged != null)
                {
                    GoodsFilterValueChanged(this, new GoodsFilterValueChangedEventArgs(value, EGoodsFilterMnemocode.MIBP, EDictValueMnemocode.Empty));
                }
            }
        }

        /// <summary>
        /// Все строки.
        /// </summary>
        private bool allRows;

        /// <summary>
        /// Все строки.
        /// </summary>
        [Browsable(true)]
        [DefaultValue(true)]
        [Category("Values")]
        [Description("Все строки")]
        public bool AllRows
        {
            get { return allRows; }
            set
            {
                allRows = value;
                if (GoodsFilterValueChanged != null)
                {
                    GoodsFilterValueChanged(this, new GoodsFilterValueChangedEventArgs(value, EGoodsFilterMnemocode.AllRows, EDictValueMnemocode.Empty));
                }
            }
        }

        /// <summary>
        /// Unlike the other options, KizOnly raises no GoodsFilterValueChanged event.
        /// GetCurrentWhere reads it to append IS_KIZ = 1 after all other conditions.
        /// </summary>
        private bool _kizOnly;
        public bool KizOnly
        {
            get => _kizOnly;
            set => _kizOnly = value;
        }

        /// <summary>
        /// Конструктор по-умолчанию.
        /// </summary>
        public GoodsFilterValuesType()
        {
            // Clear creates the four dictionary objects through their setters, so the relay
            // subscriptions exist from construction on.
            Clear();
        }

        /// <summary>
        /// Конструктор с параметрами.
        /// </summary>
        public GoodsFilterValuesType(string pName, string pCode, string pBarcode, GoodsFilterDictValueType pProducer, GoodsFilterDictValueType pTradeMark, string pRegisterPriceString, bool pIsZnvls, bool pIsOA, bool pIsPKKN, GoodsFilterDictValueType pGoodsKind, GoodsFilterDictValueType pSubstance, bool pIsMIBP)
            : this()
        {
            // Scalar fields are assigned directly, so building the instance raises no change
            // event. this() has already created and subscribed default dictionary objects, and any
            // non-null argument below replaces them.
            mName = pName;
            mCode = pCode;
            mBarcode = pBarcode;
            // The passed dictionary objects go through the property setters so their later edits
            // are relayed; a null argument keeps the default object.
            if (pProducer != null) Producer = pProducer;
            if (pTradeMark != null) TradeMark = pTradeMark;
            registerPriceString = pRegisterPriceString;
            isZNVLS = pIsZnvls;
            isOA = pIsOA;
            isPKKN = pIsPKKN;
            if (pGoodsKind != null) GoodsKind = pGoodsKind;
            if (pSubstance != null) Substance = pSubstance;
            isMIBP = pIsMIBP;
        }

        /// <summary>
        /// Очистить.
        /// </summary>
        public void Clear()
        {
            // Missing dictionary objects are created through the setters so that they get
            // subscribed. Existing ones are kept and cleared in place, so their subscriptions stay
            // as they are.
            if (mProducer == null)
            {
                Producer = new GoodsFilterDictValueType ();
            }

            if (mTradeMark == null)
            {
                TradeMark = new GoodsFilterDictValueType();
            }
            // Fields are written directly and the nested Clear calls also bypass the setters, so
            // clearing raises no change event. ShowDelete, AllRows and KizOnly keep their values.
            mName = string.Empty;
            mCode = string.Empty;
            mMnemocode = string.Empty;
            mBarcode = string.Empty;
            mProducer.Clear();
            mTradeMark.Clear();
            if (mGoodsKind == null)
            {
                GoodsKind = new GoodsFilterDictValueType();
            }
            if (mSubstance == null)
            {
                Substance = new GoodsFilterDictValueType();
            }
            mGoodsKind.Clear();
            mSubstance.Clear();
            registerPriceString = string.Empty;
            isZNVLS = false;
            isOA = false;
            isPKKN = false;
            isMIBP = false;
        }

        /// <summary>
        /// Relays a change of the producer's Name or ID as a filter change tagged Producer plus the
        /// inner field. For example, setting Producer.ID to 42 arrives as value 42, Producer, ID.
        /// Any other inner mnemocode raises nothing.
        /// </summary>
        private void OnProducerValueChanged(object sender, DictValueChangedEventArgs e)
        {
            switch (e.Mnemocode)
            {
                case EDictValueMnemocode.Name:
                    // Наименование производителя.
                    if (GoodsFilterValueChanged != null)
                    {
                        GoodsFilterValueChanged(this, new GoodsFilterValueChangedEventArgs(e.Value, EGoodsFilterMnemocode.Producer, EDictValueMnemocode.Name));
                    }
                    break;
                case EDictValueMnemocode.ID:
                    // Идентификатор производителя.
                    if (GoodsFilterValueChanged != null)
                    {
                        GoodsFilterValueChanged(this, new GoodsFilterValueChangedEventArgs(e.Value, EGoodsFilterMnemocode.Producer, EDictValueMnemocode.ID));
                    }
                    break;
            }
        }

        /// <summary>
        /// Same relay as OnProducerValueChanged, tagged TradeMark.
        /// </summary>
        private void OnTradeMarkValueChanged(object sender, DictValueChangedEventArgs e)
        {
            switch (e.Mnemocode)
            {
                case EDictValueMnemocode.Name:
                    // Наименование торговой марки.
                    if (GoodsFilterValueChanged != null)
                    {
                        GoodsFilterValueChanged(this, new GoodsFilterValueChangedEventArgs(e.Value, EGoodsFilterMnemocode.TradeMark, EDictValueMnemocode.Name));
                    }
                    break;
                case EDictValueMnemocode.ID:
                    // Код торговой марки.
                    if (GoodsFilterValueChanged != null)
                    {
                        GoodsFilterValueChanged(this, new GoodsFilterValueChangedEventArgs(e.Value, EGoodsFilterMnemocode.TradeMark, EDictValueMnemocode.ID));
                    }
                    break;
            }
        }

        /// <summary>
        /// Same relay as OnProducerValueChanged, tagged GoodsKind.
        /// </summary>
        private void OnGoodsKindChanged(object sender, DictValueChangedEventArgs e)
        {
            switch (e.Mnemocode)
            {
                case EDictValueMnemocode.Name:
                    // Наименование вида товара.
                    if (GoodsFilterValueChanged != null)
                    {
                        GoodsFilterValueChanged(this, new GoodsFilterValueChangedEventArgs(e.Value, EGoodsFilterMnemocode.GoodsKind, EDictValueMnemocode.Name));
                    }
                    break;
                case EDictValueMnemocode.ID:
                    // Код вида товара.
                    if (GoodsFilterValueChanged != null)
                    {
                        GoodsFilterValueChanged(this, new GoodsFilterValueChangedEventArgs(e.Value, EGoodsFilterMnemocode.GoodsKind, EDictValueMnemocode.ID));
                    }
                    break;
            }
        }

        /// <summary>
        /// Same relay as OnProducerValueChanged, tagged Substance.
        /// </summary>
        private void OnSubstanceChanged(object sender, DictValueChangedEventArgs e)
        {
            switch (e.Mnemocode)
            {
                case EDictValueMnemocode.Name:
                    // Наименование действующего вещества.
                    if (GoodsFilterValueChanged != null)
                    {
                        GoodsFilterValueChanged(this, new GoodsFilterValueChangedEventArgs(e.Value, EGoodsFilterMnemocode.Substance, EDictValueMnemocode.Name));
                    }
                    break;
                case EDictValueMnemocode.ID:
                    // Код действующего вещества.
                    if (GoodsFilterValueChanged != null)
                    {
                        GoodsFilterValueChanged(this, new GoodsFilterValueChangedEventArgs(e.Value, EGoodsFilterMnemocode.Substance, EDictValueMnemocode.ID));
                    }
                    break;
            }
        }

        /// <summary>
        /// State shared during one GetCurrentWhere pass. IsWhereEmpty stays true until some
        /// condition is produced, so the first condition gets no prefix and every later one gets
        /// AND. hasSigns records that the flag group has already been emitted.
        /// </summary>
        private bool IsWhereEmpty = true;
        private bool hasSigns;

        /// <summary>
        /// Получить WHERE для текущего состояния.
        /// </summary>
        public string GetCurrentWhere()
        {
            // Both flags are reset before each build. Without this, a second call would start with
            // a stray AND or leave out the flag group.
            IsWhereEmpty = true;
            hasSigns = false;
            // The order fixes where each condition lands in the text. The four flag mnemocodes all
            // produce the same group, so it appears at ZNVLS, the first of them, and the other
            // three add nothing.
            string result = GetWhereMemberFromField(EGoodsFilterMnemocode.Name) +
                            GetWhereMemberFromField(EGoodsFilterMnemocode.Code) +
                            GetWhereMemberFromField(EGoodsFilterMnemocode.Barcode) +
                            GetWhereMemberFromField(EGoodsFilterMnemocode.Producer) +
                            GetWhereMemberFromField(EGoodsFilterMnemocode.TradeMark) +
                            GetWhereMemberFromField(EGoodsFilterMnemocode.ShowDelete) +
                            GetWhereMemberFromField(EGoodsFilterMnemocode.GoodsKind) +
                            GetWhereMemberFromField(EGoodsFilterMnemocode.Substance) +
                            GetWhereMemberFromField(EGoodsFilterMnemocode.RegisterPriceString) +
                            GetWhereMemberFromField(EGoodsFilterMnemocode.ZNVLS) +
                            GetWhereMemberFromField(EGoodsFilterMnemocode.OA) +
                            GetWhereMemberFromField(EGoodsFilterMnemocode.MIBP) +
                            GetWhereMemberFromField(EGoodsFilterMnemocode.PKKN);

            // Appended after the field conditions, so GetLogicOperand already knows whether
            // anything comes before it.
            if (_kizOnly)
            {
                result += GetLogicOperand() + "IS_KIZ = 1 ";
            }

            // The whole expression is parenthesised so a caller can AND it with other conditions,
            // and an empty filter returns an empty string. For example, Name "asp" with ShowDelete
            // false gives "(" + the name condition + " AND ([DATE_EXCLUDED] IS NULL))".
            if (result != string.Empty)
            {
                result = $"({result})";
            }
            return result;
        }

        /// <summary>
        /// Получить часть WHERE по выбранной опции.
        /// </summary>
        private string GetWhereMemberFromField(EGoodsFilterMnemocode pMnemocode)
        {
            // Returns an empty string when the field adds no condition. A non-empty result clears
            // IsWhereEmpty at the end, which is why each branch calls GetLogicOperand before that
            // update.
            string result = string.Empty;
            switch (pMnemocode)
            {
                case EGoodsFilterMnemocode.Name:
                    if (!string.IsNullOrEmpty(Name))
                    {
                        // If the temp table #concured_goods exists in the session, the second OR
                        // branch is true and the name test no longer limits rows. Otherwise the
                        // name must match as a prefix pattern, so "asp" becomes like 'asp%'.
                        result = GetLogicOperand() +
                                 "(([NAME] like " + StringForSQL(FormatValueForLike(Name)) + " and object_id('tempdb..#concured_goods') is null) or object_id('tempdb..#concured_goods') is not null)";
                    }
                    break;
                case EGoodsFilterMnemocode.Code:
                    if (!string.IsNullOrEmpty(Code))
                    {
                        // A row qualifies if its own code matches, or if goods_code holds a
                        // non-deleted alternate code equal to the text whose contractor is not
                        // deleted. The EXISTS refers to alias tab, so the enclosing query must
                        // give the goods source that name.
                        result = GetLogicOperand() + "(";
                        int locIntValue = 0;
                        // Codes that do not parse as int compare as plain strings. Int-parsable
                        // codes also compare as numbers, so "0123" matches a stored "123". The
                        // isnumeric tests keep convert away from values that are not numeric, and
                        // the exact string comparison still matches those values.
                        if (!int.TryParse(Code, out locIntValue))
                        {
                            result += "([CODE] =" + StringForSQL(Code) + ")";
                        }
                        else
                        {
                            result += $"((isnumeric('{Code}') = 1 and isnumeric([CODE]) = 1 and convert(numeric,'{Code}') = convert(numeric, [CODE])) or '{Code}'=[CODE])";
                        }
                        result += $" OR EXISTS (select null from goods_code gc where gc.id_goods = tab.id_goods and gc.date_deleted is null and gc.code = {StringForSQL(Code)} and exists (select null from contractor c where c.id_contractor = gc.id_contractor and c.date_deleted is null))";
                        result += ")";
                    }
                    break;
                case EGoodsFilterMnemocode.Barcode:
                    if (!string.IsNullOrEmpty(Barcode))
                    {
                        // Barcodes are kept in a separate table; a goods row qualifies when any of
                        // its non-deleted barcodes starts with the entered text.
                        result = GetLogicOperand() + "([ID_GOODS] in (SELECT [ID_GOODS] FROM BAR_CODE WHERE (DATE_DELETED IS NULL) AND ([CODE] like " + StringForSQL(FormatValueForLike(Barcode)) + ")))";
                    }
                    break;
                case EGoodsFilterMnemocode.TradeMark:
                    // A non-zero ID is an exact key and wins over the name. With ID 0, the name is
                    // matched as a prefix against NAME_RUS of TRADE_NAME, and with neither set no
                    // condition is added. Producer, GoodsKind and Substance follow the same rule
                    // against their own columns.
                    if (TradeMark.ID == 0)
                    {
                        if (!string.IsNullOrEmpty(mTradeMark.Name))
                        {
                            result = GetLogicOperand() + "([ID_TRADE_NAME] in " + 
                                "(SELECT [ID_TRADE_NAME]  FROM TRADE_NAME WHERE ([NAME_RUS]  like " + StringForSQL(FormatValueForLike(TradeMark.Name)) + ")))";
                        }
                    }
                    else
                    {
                        // IDs are formatted into the SQL as numbers; names always go through
                        // StringForSQL.
                        result = GetLogicOperand() + "([ID_TRADE_NAME] = " + TradeMark.ID.ToString() + ")";
                    }
                    break;
                case EGoodsFilterMnemocode.Producer:
                    if (Producer.ID == 0)
                    {
                        if (!string.IsNullOrEmpty(Producer.Name))
                        {
                            result = GetLogicOperand() +
                                     "([PRODUCER_NAME] like " + StringForSQL(FormatValueForLike(Producer.Name)) + ")";
                        }
                    }
                    else
                    {
                        result = GetLogicOperand() + "([ID_PRODUCER] = " + Producer.ID.ToString() + ")";
                    }
                
                    break;
                case EGoodsFilterMnemocode.ShowDelete:
                    // Only the false case limits rows; true leaves both the result and
                    // IsWhereEmpty as they are.
                    result = ShowDelete ? "" : GetLogicOperand() + "([DATE_EXCLUDED] IS NULL)";
                    break;
                case EGoodsFilterMnemocode.GoodsKind:
                    if (GoodsKind.ID == 0)
                    {
                        if (!string.IsNullOrEmpty(GoodsKind.Name))
                        {
                            result = GetLogicOperand() + "(GOODS_KIND_NAME   like " + StringForSQL(FormatValueForLike(GoodsKind.Name)) + ")";
                        }
                    }
                    else
                    {
                        result = GetLogicOperand() + "([ID_GOODS_KIND] = " + GoodsKind.ID.ToString() + ")";
                    }
                    break;
                case EGoodsFilterMnemocode.Substance:
                    if (Substance.ID == 0)
                    {
                        if (!string.IsNullOrEmpty(Substance.Name))
                        {
                            result = GetLogicOperand() + "(SUBSTANCE_NAME  like " + StringForSQL(FormatValueForLike(Substance.Name)) + ")";
                        }
                    }
                    else
                    {
                        result = GetLogicOperand() + "([ID_SUBSTANCE] = " + Substance.ID.ToString() + ")";
                    }
                    break;
                case EGoodsFilterMnemocode.RegisterPriceString:
                    decimal locFrom = 0;
                    decimal locTo = 0;
                    // The field itself is normalised, so after a build the property returns the
                    // cleaned text and no change event is raised for it. For example, "10,5 - 20"
                    // becomes "10.5-20".
                    registerPriceString = registerPriceString.Replace(" ", string.Empty).Replace(',', '.');
                    // вначале ищем диапазон
                    System.Text.RegularExpressions.Regex locRegEx =
                        new System.Text.RegularExpressions.Regex(@"^(?<From>\d+(\.\d*)?)(-(?<To>\d+(\.\d*)?))?$");
                    // The pattern is anchored, so anything other than one number, or two numbers
                    // joined by a dash, gives no match. Both bounds then stay 0 and no condition
                    // is added.
                    System.Text.RegularExpressions.MatchCollection locMatches = locRegEx.Matches(registerPriceString);
                    if (locMatches != null && locMatches.Count == 1)
                    {
                        // With "10.5-20", the From group holds 10.5 and the To group holds 20.
                        System.Text.RegularExpressions.Match locMatch = locMatches[0];
                        System.Text.RegularExpressions.Group locGrp;
                        locGrp = locMatch.Groups["From"];
                        if (locGrp != null) locFrom = ralraRex.MetaData.Core.Utils.GetDecimal(locGrp.Value);
                        locGrp = locMatch.Groups["To"];
                        if (locGrp != null) locTo = ralraRex.MetaData.Core.Utils.GetDecimal(locGrp.Value);
                    }
                    // Выбор диапазона, если заполнен, и есть максимальное значение.
                    if (locFrom >= 0 && locTo > 0 && locTo > locFrom)
                    {
                        // Bounds are printed with two decimals and any comma separator turned into
                        // a dot, so "10.5-20" becomes BETWEEN 10.50 AND 20.00.
                        result = GetLogicOperand() + string.Format("([REGISTER_PRICE] BETWEEN {0} AND {1})", locFrom.ToString("#0.00").Replace(',', '.'), locTo.ToString("#0.00").Replace(',', '.'));
                    }
                    // Выбор точного значения.
                    else if (locFrom > 0 && locTo > 0 && locTo <= locFrom || locFrom > 0 && locTo <= 0)
                    {
                        // A reversed range falls back to an exact match on the first number:
                        // "20-10" gives [REGISTER_PRICE] = 20.00.
                        result = GetLogicOperand() + string.Format("([REGISTER_PRICE] = {0})", locFrom.ToString("#0.00").Replace(',', '.'));
                    }
                    break;
                case EGoodsFilterMnemocode.ZNVLS:
                case EGoodsFilterMnemocode.OA:
                case EGoodsFilterMnemocode.PKKN:
                case EGoodsFilterMnemocode.MIBP:
                    // Emits the group once per build: the first flag mnemocode reached produces it
                    // and sets hasSigns, and the remaining ones add nothing. Set flags are joined
                    // with AND, so IsZNVLS with IsMIBP gives (IMPORTANT=1 AND IMMUNOBIOLOGICAL=1).
                    // With no flag set, nothing is added and hasSigns stays false.
                    if (!hasSigns)
                    {
                        if (isZNVLS || IsOA || IsPKKN || IsMIBP)
                        {
                            string t = string.Empty;
                            string tt;
                            if (isZNVLS)
                            {
                                tt = "IMPORTANT=1";
                                t = t == string.Empty ? tt : t + " AND " + tt;
                            }
                            if (IsOA)
                            {
                                tt = "REQUIRIED=1";
                                t = t == string.Empty ? tt : t + " AND " + tt;
                            }
                            if (IsPKKN)
                            {
                                tt = "IN_DRUG=1";
                                t = t == string.Empty ? tt : t + " AND " + tt;
                            }
                            if (IsMIBP)
                            {
                                tt = "IMMUNOBIOLOGICAL=1";
                                t = t == string.Empty ? tt : t + " AND " + tt;
                            }
                            result = GetLogicOperand() + "(" + t + ")";
                            hasSigns = true;
                        }
                    }
                    break;
            }
            // Marking the WHERE as non-empty here makes the next field's GetLogicOperand return
            // AND.
            if (result != string.Empty)
            {
                IsWhereEmpty = false;
            }
            return result;
        }

        /// <summary>
        /// Проверка на значение NULL.
        /// </summary>
        /// <param name="pValue"></param>
        private bool ValueIsNull(object pValue)
        {
            // Treats null, DBNull, any value whose text is empty, and a boxed long equal to 0 as
            // empty. A boxed int 0 does not pass the last test because of the long type check.
            if (pValue == null) return true;
            if (pValue == DBNull.Value) return true;
            if (string.IsNullOrEmpty(pValue.ToString())) return true;
            return (pValue is long && (long)pValue == 0);
        }

        /// <summary>
        /// Форматирование строки для Like.
        /// </summary>
        private string FormatValueForLike(string pValue)
        {
            // Adds a trailing % so the value acts as a prefix pattern: "asp" becomes "asp%",
            // "asp%" stays as it is, and null or empty becomes "%", which matches anything.
            // Wildcards typed inside the text are passed through unchanged.
            if (pValue == null) return "%";
            string str = pValue;

            if (str == string.Empty) return "%";

            if (str[str.Length - 1] != '%')
            {
                str += '%';
            }
            return str;
        }

        /// <summary>
        /// Обрамление строки для SQL.
        /// </summary>
        private string StringForSQL(string pValue)
        {
            // Wraps the text in single quotes and doubles any embedded quote, so a'b becomes
            // 'a''b'.
            return "'" + pValue.Replace("'", "''") + "'";
        }

        /// <summary>
        /// Получить логическую операцию для объединения с предыдущими.
        /// </summary>
        private string GetLogicOperand()
        {
            // Depends on the shared flag rather than on any argument, so it gives the right
            // separator only inside a GetCurrentWhere pass, after earlier fields have updated
            // IsWhereEmpty.
            if (!IsWhereEmpty)
            {
                return " AND ";
            }
            else return string.Empty;
        }
    }
}
