namespace ralraRex.SupplierDataCheck
{
	/// <summary>
	/// Every member has an explicit number, and the real checks run from 0 to 51 with no gaps.
	/// Renumbering a member changes the number it stands for, so any value already stored or
	/// compared as a number would then point to a different check.
	/// </summary>
	public enum TypeSupplierDataCheck
	{
		/// <summary>
		/// None is int.MaxValue, far outside the range of real checks. The default of this type is
		/// therefore SupplierVatDiffersGoodsVat (0), not None. A field that was never set names a
		/// real check, so "no check" has to be written as None explicitly.
		/// </summary>
		None = 2147483647,
		SupplierVatDiffersGoodsVat = 0,     //NDS пост не соответствует номенклАтурной. Проверка на Приходной накладной и Перемещении. Проверяем при загрузке документа.
		RetailVatDiffersGoodsVat = 1,   //NDS розн не соотв номенкл. Проверка на Приходной накладной и Перемещении. Проверяем при загрузке документа.
		SupplierAdpriceOverMax4ImportantGoods = 2,  //Нарушены макс ценовые гранницы надбавки с зарегистр для жизненно н\пр.
		EmptyProducerPrice4ImportantGoods = 3,  //Не введена цена производителя для жизнен нужных
		AbsentAPAUGoods = 4,    //Не указана АП и АУ
		ProducerPriceGTRegisterPrice4ImportantGoods = 5,    //Цена вроизв выше зарегистрир для жизнен нужных
		AbsentRegisterPrice4ImportantGoods = 6, //Отс зарегистированная цена для жизнен нужных
		SupplierAdpriceOverMax4GoodsKind = 7,   //Нарушены макс надбавки для одного вида товара
		SupplierAdpriceOverMax4GoodsGroup = 8,  //Нарушены макс надбавки для одной товарной группы
		InvoiceAlreadyLoaded = 9,   //Накладная с указанным номером уже введена в систему! Дата документа.
		ProdPrGtReestrPrAndSupAdprFromReestrPrGtMaxSupAdpr = 10,//Цена произв.(опт.) > Реестр.цены и Надбавка пост.от Реестр.цены > Максимальной надбавки пост.
		MaxPrice4ImportantGoods = 11,   //Нарушены макс_цены по жиз нужным
		EmptyBestBefore = 12,   //Введите срок годности!
		AbsentAPAUABCDSGoods = 13,  //Не указан АП.АУ.АБКД.ДС
		AbsentRKGoods = 14, //Не указано РК
		WarnGoodsDefect = 15,   //у товара есть бракХ
		VatDoesNotMatchNoVat = 16, //НДС не соответсвует отсутсвию НДС
		// Проверка по лимиту сумм
		SumLimitExceeding = 17, // Итоговая сумма документа поставщика превышает установленный лимит !
        BelowCostPrice = 18, //проверка на цену меньше себестоимости
		MedLicense = 19, // У Поставщика \ Подразделения нет лицензии на осуществление фарм.деятельности (мед. лицензия)
		FarmLicense = 20, // У Поставщика \ Подразделения нет лицензии на осуществление фарм.деятельности (фарм. лицензия)
		IncorrectRegisterPriceOfImportantGoods = 21, // Некорректная зарег. цена для жизненно необходимого товара
		RetailPriceNotMatchGosContract = 22, // Цена отличается от госконтрактной цены для данного товара
		SupplierPriceVatOverMax4ImportantGoods = 23, // Цена с НДС выше допустимых пределов для жизненно важного товара
		RetailAdpriceOverMax4ImportantGoods = 24, // Превышена макс. цена для жизненно необходимого товара
		RetailPriceVatOverMax4ImportantGoods = 25, // Превышена максимальная цена для жизненно необходимого товара
		SameStoreType = 26,	// Перемещение между магазином и другом типом
		GosContractSpecification = 27, // Спецификация товара с таким идентификатором не найдена в выбранном государственном контракте
		RetailOverGosContractSpec = 28, // Розничная цена выше цены спецификации
		MinPercMarkupOfOutsideOrders = 29,//Надбавка не соответствует надбавке из заявок вне мин
		Supplier18To20Vat = 30,	// Превышение снабженческой надбавки 18% на товар с 20% НДС без учета надбавок в КПН и Оптовой ЦПН
		RetailPriceOverGosContractPrice = 31, // Цена с НДС выше либо ниже допустимых пределов госконтракта
		RegisterPriceNotExistsInDb = 32, // Зарегистрированная цена более недействительна
		RegisterPriceFaultByDate = 33, // Проводится на дату, отличную от даты установления зарегистрированной цены
		MovementOfXGroupGoods = 34, // Невозможно перемещать товар, группа которого не вошла в мин
		SupplierPriceVatNotMatchGoscontractPrice = 35, // Поставщик 18% НДС, цена отличается от ГК по конкурсу
		MatchingDetailsElectronicDocumentAndIncomingDocument = 36, // Реквизиты из электронного документа не соответствуют реквизитам входящих накладных
		SpecialGoodsChecker = 37, // Проверки для некоторых товаров
		DiscrepancyBetweenIsKizValueInGoodsAndInInvoiceItem = 38, // Несоответствие признака прослеживаемости между справочником товаров и строкой накладной
		CheckKizCode = 39, // Проверка длины кода КИЗ
		CheckKizCodeSup = 40, // Проверка длины цифрового кода КИЗ
		CheckKizAcceptionType = 41, // Проверка заполнения типа считывания
		CheckKizGTINDirectAccept = 42, // Проверка идентичности GTIN в КИЗ и GTIN в товаре для прямого потока
		CheckKizAccessible = 43, // Проверка существования КИЗа в системе и доступности его для текущего сотрудника
		CheckKizGTINBackAccept = 44, // Проверка идентичности GTIN в КИЗ и GTIN в товаре для обратного потока
		ProductionGoodsCheckGkSpecification = 45, // Проверка производственного(оптового) аналога при снятии товара с конкурса
		CheckKizScanOnImportRemainsProc = 46, // Проверка сканирования КИЗ при проведении ВЕД в новой версии процесса
		CompareSupplierToLotWinnerGosContract = 47, // Проверка идентичность поставщика из данных ГК и ГПО при добавлении товара в Государственный контракт
		CheckAgentContractStore = 48, // Проверка наличия значения в дополнительно свойстве AgentContractStore в справочнике контрагентов для ДС агентских договоров
		CheckKizDoubleInInvoice = 49, // Проверка наличия дубликата КИЗа в Накладной поставщика
		// Проверки цены из электронной накладной против зарегистрированной цены (поле InvoiceItemGoodsRegisterPrice, 137).
		DiCancelExceedsThreshold = 50,
		DiCancelExceedsRegistryValue = 51,
		// Метки полей строки печати этикеток (146) в атрибутах SupplierDataCheck: не проверки, номера вне диапазона проверок.
		BEST_BEFORE = 100,
		REGISTER_PRICE = 101,
		GoodsName = 102,
		GOODS_FULLNAME = 103,
		GOODS_NAME = 104,
		PRICE_PROD_NO_VAT = 105,
		PRICE_PROD = 106,
		ADPRICE_SUP = 107,
		ADPRICE = 108,
		PRICE_PROD_ADPRICE = 109,
		PRICE_PROD_SUP_ADPRICE = 110,
		VAT_SUP = 111,
		RETAIL_PRICE_VAT = 112,
		// Метки расходной накладной (139): тип документа и поля строки InvoiceOutSupplierCheckItem
		TypeSupplierDataCheck_InvoiceOut = 113,
		TypeSupplierDataCheck_TaxAdPrice = 114,
		TypeSupplierDataCheck_RetailPrice = 115,
		TypeSupplierDataCheck_RetailAdPrice = 116,
		TypeSupplierDataCheck_RetailVat = 117,
		TypeSupplierDataCheck_PriceSupplierVat = 118,
		// Метки строки ввода остатков (126, ImportRemainsSupplierDataCheckItem)
		IdGoods = 300,
		IdSupplier = 301,
		ProducerPriceByYear = 302,
		SupplierAdpriceByYear = 303,
		// Документные проверки расходной накладной (139, InvoiceOutProcContext): ни одна проверка 198 их не ведет
		Apteka = 304,
		GlobalPriceCode = 305,
		TotalAmountVAT = 306,
		VatForKits = 307,
		// Документная проверка акта переоценки по контрагенту склада (014, ActRevaluation2Controller.Validate): ни одна проверка 198 её не ведет
		Contractor = 308,
		// Метки полей строки перемещения (149, MovementSupplierDataCheckItem) и тех же полей в других документах: не проверки, номера вне диапазона проверок.
		Vat = 119,
		Code = 120,
		BestBefore = 121,
		RegisterPrice = 122,
		RetailPrice = 123,
		ProducerPrice = 124,
		ProducerPriceWithVat = 125,
		SupplierPrice = 126,
		SupplierPriceWithVat = 127,
		Adp = 128,
		GospArt = 129,
		DisCount = 130,
		Kater = 131,
		Mdlp = 132,
		Mode = 133,
		Ost = 134,
		KizAbsence = 135,
		// Метки полей строки приходной накладной (136: InvoiceSupplierDataCheckItem, SupplierDataCheckItemGoodsLink): ни одна проверка 198 их не ведет, номера вне диапазона проверок.
		AdPriceAnPercentOfTrade = 200,
		AdPriceWithoutVatAndPercentOfTrade = 201,
		AdPriceWithoutVatAndPercentOfTradeAndPercentRetail = 202,
		ExpireDate = 203,
		GoodsKizMismatch = 204,
		MarkupDaysSetViolation = 205,
		ProductionPrice = 206,
		ProductionPriceAndCommission = 207,
		ProductionPriceAndRetailVat = 208,
		ProductionPriceVAT = 209,
		QuantityShippedButZeroPrice = 210,
		RegisterPriceWithCommission = 211,
		RetailAdprice = 212,
		RetailPriceAndRetailAdPrice = 213,
		RetailPriceAndRetailVat = 214,
		RetailPriceAndRetailVatCommission = 215,
		RetailPriceLessSupplierPrice = 216,
		RetailPriceMoreRegisterPrice = 217,
		RetailPriceWithVat = 218,
		RetailPriceWithVatAndCommission = 219,
		RetailVat = 220,
		SupplierAdPrice = 221,
		SupplierAdPriceAndCommission = 222,
		SupplierAdPriceAndPercentOfTrade = 223,
		SupplierAdPriceAndVat = 224,
		SupplierPriceAndCommission = 225,
		SupplierPriceAndRetailVat = 226,
		SupplierPriceVat = 227,
		SupplierPriceVatAndCommission = 228,
		SupplierVat = 229,
		DisproportionaterDiscountSupplierRegisterPrice = 230,
		RegisterPriceGreaterThanSupplierPrice = 231,
		AttemptChangeNameGoods = 232,
		DiscrepancyContractData = 233,
		DiscrepancyContractDataProducerPrice = 234,
		// Метки строки акта возврата от покупателя (012, ActReturnBuyerDataCheckItem): ни одна проверка 198 их не ведет, номера вне диапазона проверок.
		SumSupplierWithVat = 136,
		SumBuyerNoVat = 137,
		NdsCalcGoodsName = 138,
		NoDict = 139,
		VitalGoods = 140,
		ProducerPriceLimit = 141,
		PricingProtocolNoVat = 142,
		BuyerPriceNoVat = 143,
		BuyerVat = 144,
		PricingRegisterPrice = 145,
		// Метки строки инвентаризационной ведомости (133, InventoryVedSupplierDataCheckItem): ни одна проверка 198 их не ведет, номера вне диапазона проверок.
		NonZeroRegisterPriceValidator = 146,
		ProductionPriceInvariabilityValidator = 147,
		BestBeforeValidator = 148,
		RegisterPriceGreaterThanRetailPriceValidator = 149,
		MarginUpperThresholdValidator = 150,
		MarginLowerThresholdValidator = 151,
		AdditionalChargeUpperThresholdValidator = 152,
		AdditionalChargeLowerThresholdValidator = 153,
		RetailPriceWithVatValidator = 154,
		// Документные проверки перемещения по НДС поставщика и покупателя (149, MovementController.Validate): ни одна проверка 198 их не ведет
		SupplierNDS = 309,
		BuyerNDS = 310,
		// Документная проверка инвентаризационной ведомости (133, InventoryController.ValidateObject): ни одна проверка 198 её не ведет
		INVENTORY_VED = 311,
		// Документная проверка ввода остатков (126, ImportRemainsController.ValidateObject): ни одна проверка 198 её не ведет
		ImportRemains = 312,
		// Документные проверки приходной накладной (136, ProcInvoiceAction.ValidateInvoice) и метки ценовых предупреждений её строк: ни одна проверка 198 их не ведет
		InvoicePriceIncreaseAfterReceipt = 313,
		StopIncomingFromBuyersGroup = 314,
		InvalidHubAgent = 315,
		InvalidStoreComittent = 316,
		ArchiveIncomDocGardelia = 317,
		ArchiveIncomDocRG = 318,
		PriceDifferences = 319,
		ArchiveIncomingInvoicePriceIncrease = 320,
		// Документная проверка акта возврата от покупателя (012, ActReturnFromBuyerController.ValidateObject): ни одна проверка 198 её не ведет
		Buyer = 313,
		// Синонимы, которыми документы называют те же проверки и метки полей.
		IsInvoiceLoaded = InvoiceAlreadyLoaded,
		ExistenceInvoice = InvoiceAlreadyLoaded,
		CheckDuplicateUtd = InvoiceAlreadyLoaded,
		Goods = GoodsName,
		TypeSupplierDataCheck_GoodsName = GoodsName,
		NameGoodsService2 = GOODS_NAME,
		PriceSupplierWithVat = SupplierPriceWithVat,
		PriceSupplierNoVat = SupplierPrice,
		SupplierAdprice = SupplierAdPrice,
		RetailPriceVat = RETAIL_PRICE_VAT,
		TypeSupplierDataCheck_RetailPriceVat = RETAIL_PRICE_VAT,
	}
}
