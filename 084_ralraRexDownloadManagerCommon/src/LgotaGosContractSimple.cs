namespace ralraRex.DownloadManager.Common
{
	using System;
	using System.Linq;
	using System.Xml.Serialization;
	using System.Collections.Generic;
	using LgotaContractServiceReference;

	/// <summary>
	/// Контракт GosContract
	/// </summary>
	public class LgotaGosContractSimple
	{
		/// <summary>
		/// The local contract model. It is serialized to XML and converted by Transform into the
		/// service client's GosContract; the string FundingSource and the object
		/// GosContractFundingSource are separate properties, and both are passed across.
		/// </summary>
		public class GosContract
		{
			/// <summary>
			/// Id контракта
			/// </summary>
			public string IdGosContract { get; set; }
			/// <summary>
			/// Название контракта
			/// </summary>
			public string Name { get; set; }
			/// <summary>
			/// Поставщик
			/// </summary>
			public Contractor Contractor { get; set; }
			/// <summary>
			/// Дата
			/// </summary>
			public DateTime Date { get; set; }
			/// <summary>
			/// Дата начала контракта
			/// </summary>
			public DateTime StartDate { get; set; }
			/// <summary>
			/// Дата окончания контракта
			/// </summary>
			public DateTime EndDate { get; set; }
			/// <summary>
			/// Сумма
			/// </summary>
			public decimal Summ { get; set; }
			/// <summary>
			/// Комментарий
			/// </summary>
			public string Comment { get; set; }
			/// <summary>
			/// Дата удаления
			/// </summary>
			public DateTime DateDeleted { get; set; }
			/// <summary>
			/// Дата модификации
			/// </summary>
			public DateTime DateModified { get; set; }
			/// <summary>
			/// Внутренний код
			/// </summary>
			public string Code { get; set; }
			/// <summary>
			/// Целевая программа
			/// </summary>
			public TaskProgram TaskProgram { get; set; }
			/// <summary>
			/// Источник финансирования
			/// </summary>
			public string FundingSource { get; set; }
			/// <summary>
			/// № лота
			/// </summary>
			public string LotNum { get; set; }
			/// <summary>
			/// Протокол
			/// </summary>
			public string Protokol { get; set; }
			/// <summary>
			/// Дата протокола
			/// </summary>
			public DateTime ProtokolDate { get; set; }
			/// <summary>
			/// Победитвель аукциона
			/// </summary>
			public Contractor ContractorLotWinner { get; set; }
			/// <summary>
			/// Балансовый счет
			/// </summary>
			public bool Balance { get; set; }
			/// <summary>
			/// Референтные цены
			/// </summary>
			public bool IsReferentPrice { get; set; }
			/// <summary>
			/// Источник финансирования
			/// </summary>
			public FundingSource GosContractFundingSource { get; set; }
			/// <summary>
			/// Позиции контракта
			/// </summary>
			public List<GosContractGoods> GosContractGoods { get; set; }
			/// <summary>
			/// GUID service_contract (используется для ФЭД)
			/// </summary>
			public string ServiceContractGuid { get; set; }
			/// <summary>
			/// Признак "фейка"
			/// </summary>
			public bool IsFake { get; set; }
			/// <summary>
			/// Вид госконтракта (56-ФЗ, 94-ФЗ, 223-ФЗ)
			/// </summary>
			public GosContractType GosContractType { get; set; }

			/// <summary>
			/// Признак сериализации даты
			/// </summary>
			/// <returns>true - сериализовать</returns>
			public bool ShouldSerializeDate()
			{
				// XmlSerializer calls ShouldSerialize plus the property name by convention.
				// DateTime.MinValue stands for "no date", so an unset Date is left out of the XML
				// instead of being written as 0001-01-01T00:00:00.
				return Date != DateTime.MinValue;
			}

			/// <summary>
			/// Признак сериализации даты начала действия договора
			/// </summary>
			/// <returns>true - сериализовать</returns>
			public bool ShouldSerializeStartDate()
			{
				// The same DateTime.MinValue rule as Date; renaming StartDate without renaming
				// this method silently turns the check off.
				return StartDate != DateTime.MinValue;
			}

			/// <summary>
			/// Признак сериализации даты окончания действия договора
			/// </summary>
			/// <returns>true - сериализовать</returns>
			public bool ShouldSerializeEndDate()
			{
				// The same DateTime.MinValue rule; the method name must track the property name
				// EndDate.
				return EndDate != DateTime.MinValue;
			}

			/// <summary>
			/// Признак сериализации даты удаления договора
			/// </summary>
			/// <returns>true - сериализовать</returns>
			public bool ShouldSerializeDateDeleted()
			{
				// A contract that was never deleted keeps DateDeleted at MinValue, so the element
				// is left out.
				return DateDeleted != DateTime.MinValue;
			}

			/// <summary>
			/// Признак сериализации даты изменения договора
			/// </summary>
			/// <returns>true - сериализовать</returns>
			public bool ShouldSerializeDateModified()
			{
				// The same DateTime.MinValue rule, applied to DateModified.
				return DateModified != DateTime.MinValue;
			}

			/// <summary>
			/// Признак сериализации даты протокола
			/// </summary>
			/// <returns>true - сериализовать</returns>
			public bool ShouldSerializeProtokolDate()
			{
				// The same DateTime.MinValue rule, applied to ProtokolDate.
				return ProtokolDate != DateTime.MinValue;
			}

			/// <summary>
			/// Converts this model into the contract service type. Each DateTime whose value is
			/// DateTime.MinValue gets its ...Specified flag set to false, so the service client
			/// leaves that date out of the request, the same rule the ShouldSerialize methods apply
			/// to XML.
			/// </summary>
			public LgotaContractServiceReference.GosContract Transform()
			{
				// Every nested Transform is called unguarded except GosContractType's, so
				// Contractor, TaskProgram, ContractorLotWinner, GosContractFundingSource and
				// GosContractGoods must be set before conversion; a null in any of them throws
				// NullReferenceException here. An empty GosContractGoods list gives an empty
				// array.
				return new LgotaContractServiceReference.GosContract
					{
						IdGosContract = IdGosContract,
						Name = Name,
						Contractor = Contractor.Transform(),
						Date = Date,
						DateSpecified = Date != DateTime.MinValue,
						StartDate = StartDate,
						StartDateSpecified = StartDate != DateTime.MinValue,
						EndDate = EndDate,
						EndDateSpecified = EndDate != DateTime.MinValue,
						Summ = Summ,
						Comment = Comment,
						DateDeleted = DateDeleted,
						DateDeletedSpecified = DateDeleted != DateTime.MinValue,
						DateModified = DateModified,
						DateModifiedSpecified = DateModified != DateTime.MinValue,
						Code = Code,
						TaskProgram = TaskProgram.Transform(),
						FundingSource = FundingSource,
						LotNum = LotNum,
						Protokol = Protokol,
						ProtokolDate = ProtokolDate,
						ProtokolDateSpecified = ProtokolDate != DateTime.MinValue,
						ContractorLotWinner = ContractorLotWinner.Transform(),
						Balance = Balance,
						IsReferentPrice = IsReferentPrice,
						GosContractFundingSource = GosContractFundingSource.Transform(),
						GosContractGoods = GosContractGoods.Select(x => x.Transform()).ToArray(),
						ServiceContractGuid = ServiceContractGuid,
						IsFake = IsFake,
						GosContractType = (GosContractType != null ? GosContractType.Transform() : null)
					};
			}
		}

		/// <summary>
		/// Вид госконтракта (56-ФЗ, 94-ФЗ, 223-ФЗ)
		/// </summary>
		public class GosContractType
		{
			/// <summary>
			/// Локальный Id (идентификатор из файла разбора)
			/// </summary>
			public string IdGosContractTypeGlobal { get; set; }
			/// <summary>
			/// Наименование вида
			/// </summary>
			public string Name { get; set; }
			/// <summary>
			/// Код вида
			/// </summary>
			public string Code { get; set; }

			/// <summary>
			/// Copies the three fields one to one. GosContract.Transform calls this only when
			/// GosContractType is not null and otherwise sends null.
			/// </summary>
			public LgotaContractServiceReference.GosContractType Transform()
			{
				return new LgotaContractServiceReference.GosContractType
				{
					IdGosContractTypeGlobal = IdGosContractTypeGlobal,
					Name = Name,
					Code = Code
				};
			}
		}

		/// <summary>
		/// GosContractGoods
		/// </summary>
		public class GosContractGoods
		{

			/// <summary>
			/// Id товарной позиции
			/// </summary>
			public string IdGosContractGoods { get; set; }
			/// <summary>
			/// Id контракта
			/// </summary>
			public string IdGosContract { get; set; }
			/// <summary>
			/// Название
			/// </summary>
			public string SpecName { get; set; }
			/// <summary>
			/// Количество
			/// </summary>
			public decimal Qty { get; set; }
			/// <summary>
			/// Цена
			/// </summary>
			public decimal Price { get; set; }
			/// <summary>
			/// Дата удаления
			/// </summary>
			public DateTime DateDeleted { get; set; }
			/// <summary>
			/// Отображаемая единица измерения
			/// </summary>
			public string DisplayUnit { get; set; }
			/// <summary>
			/// Доп.соглашение
			/// </summary>
			public bool SupAgreement { get; set; }
			/// <summary>
			/// Количество доп. соглашения
			/// </summary>
			public decimal SupAgreementQty { get; set; }
			/// <summary>
			/// Переход объемов
			/// </summary>
			public bool OverSupply { get; set; }
			/// <summary>
			/// Комментарий
			/// </summary>
			public string Comment { get; set; }
			/// <summary>
			/// Тип контроля
			/// </summary>
			public string ControlType { get; set; }
			/// <summary>
			/// Товар из справочника товаров
			/// </summary>
			public Goods Goods { get; set; }

			/// <summary>
			/// Признак сериализации даты удаления
			/// </summary>
			/// <returns>true - сериализовать</returns>
			public bool ShouldSerializeDateDeleted()
			{
				// Leaves DateDeleted out of the XML while it holds DateTime.MinValue.
				return DateDeleted != DateTime.MinValue;
			}

			/// <summary>
			/// Converts a goods item. Goods must not be null or the call throws. DateDeleted
			/// follows the MinValue-means-absent rule through DateDeletedSpecified.
			/// </summary>
			public LgotaContractServiceReference.GosContractGoods Transform()
			{
				return new LgotaContractServiceReference.GosContractGoods
					{
						IdGosContractGoods = IdGosContractGoods,
						IdGosContract = IdGosContract,
						SpecName = SpecName,
						Qty = Qty,
						Price = Price,
						DateDeleted = DateDeleted,
						DateDeletedSpecified = DateDeleted != DateTime.MinValue,
						DisplayUnit = DisplayUnit,
						SupAgreement = SupAgreement,
						SupAgreementQty = SupAgreementQty,
						OverSupply = OverSupply,
						Comment = Comment,
						ControlType = ControlType,
						Goods = Goods.Transform()
					};
			}
		}

		/// <summary>
		/// Источник финансирования
		/// </summary>
		public class FundingSource
		{
			/// <summary>
			/// Локальный Id (идентификатор из файла разбора)
			/// </summary>
			public string IdFundingSourceGlobal { get; set; }
			/// <summary>
			/// Id госконтракта
			/// </summary>
			[XmlIgnore]
			public string IdGosContract { get; set; }
			/// <summary>
			/// Наименование целевой программы
			/// </summary>
			public string Name { get; set; }

			/// <summary>
			/// IdGosContract is not copied; it is XmlIgnore and stays local only.
			/// </summary>
			public LgotaContractServiceReference.FundingSource Transform()
			{
				// Only the global id and the name go to the service.
				return new LgotaContractServiceReference.FundingSource { IdFundingSourceGlobal = IdFundingSourceGlobal, Name = Name };
			}
		}

		/// <summary>
		/// Целевая программа
		/// </summary>
		public class TaskProgram
		{
			/// <summary>
			/// Id госконтракта
			/// </summary>
			[XmlIgnore]
			public string IdGosContract { get; set; }
			/// <summary>
			/// Id контрагента
			/// </summary>
			[XmlIgnore]
			public string IdContractsGlobal { get; set; }
			/// <summary>
			/// Локальный Id (идентификатор из файла разбора)
			/// </summary>
			public string IdTaskProgramGlobal { get; set; }
			/// <summary>
			/// Наименование целевой программы
			/// </summary>
			public string TaskProgramName { get; set; }

			/// <summary>
			/// IdGosContract and IdContractsGlobal are local link fields (XmlIgnore) and are
			/// deliberately not passed on.
			/// </summary>
			public LgotaContractServiceReference.TaskProgram Transform()
			{
				// Only the global id and the programme name go to the service.
				return new LgotaContractServiceReference.TaskProgram {IdTaskProgramGlobal = IdTaskProgramGlobal, TaskProgramName = TaskProgramName };
			}
		}

		/// <summary>
		/// Поставщик
		/// </summary>
		[XmlInclude(typeof(ContractorLotWinner))]
		public class Contractor
		{
			#region Поля, уникальные для данного проекта

			/// <summary>
			/// Id госконтракта
			/// </summary>
			[XmlIgnore]
			public string IdGosContract { get; set; }
			/// <summary>
			/// Id контрагента
			/// </summary>
			[XmlIgnore]
			public string IdContractsGlobal { get; set; }
			/// <summary>
			/// Id заявки
			/// </summary>
			[XmlIgnore]
			public string IdOrderGlobal { get; set; }

			#endregion

			/// <summary>Локальный id</summary>
			[XmlElement("ID_CONTRACTOR_GLOBAL")]
			public string IdContractorGlobal { get; set; }
			/// <summary>Наименование контрагента</summary>
			[XmlElement("NAME")]
			public string Name { get; set; }
			/// <summary>Полное наименование контрагента</summary>
			[XmlElement("FULL_NAME")]
			public string FullName { get; set; }
			/// <summary>ИНН</summary>
			[XmlElement("INN")]
			public string Inn { get; set; }
			/// <summary>Адрес</summary>
			[XmlElement("ADDRESS")]
			public string Address { get; set; }
			/// <summary>Телефон</summary>
			[XmlElement("PHONE")]
			public string Phone { get; set; }
			/// <summary>ОКПО</summary>
			[XmlElement("OKPO")]
			public string Okpo { get; set; }
			/// <summary>ОКОНХ</summary>
			[XmlElement("OKONH")]
			public string Okonh { get; set; }
			/// <summary>КПП</summary>
			[XmlElement("KPP")]
			public string Kpp { get; set; }
			/// <summary>E-mail</summary>
			[XmlElement("EMAIL")]
			public string Email { get; set; }
			/// <summary>Банк</summary>
			[XmlElement("BANK")]
			public string Bank { get; set; }
			/// <summary>Банк-корреспондент</summary>
			[XmlElement("CORR_BANK")]
			public string CorrBank { get; set; }
			/// <summary>Счет</summary>
			[XmlElement("ACCOUNT")]
			public string Account { get; set; }
			/// <summary>Адрес банка</summary>
			[XmlElement("BANK_ADDRESS")]
			public string BankAddress { get; set; }
			/// <summary>Корреспондентский счет</summary>
			[XmlElement("CORR_ACCOUNT")]
			public string CorrAccount { get; set; }
			/// <summary>БИК</summary>
			[XmlElement("BIK")]
			public string Bik { get; set; }
			/// <summary>Мnemocode</summary>
			[XmlElement("MNEMOCODE")]
			public string Mnemocode { get; set; }
			/// <summary>
			/// Справочник подразделений
			/// </summary>
			[XmlElement("COD_ID")]
			public long CodId { get; set; }
			/// <summary>
			/// Id поставщика с периферии
			/// </summary>
			[XmlElement("COD_OUT_ID")]
			public string CodOutId { get; set; }
			/// <summary>
			/// Источник
			/// </summary>
			[XmlElement("COD_Source")]
			public string CodSource { get; set; }
			/// <summary>
			/// Долги
			/// </summary>
			[XmlElement("Depts")]
			public long Depts { get; set; }
			/// <summary>
			/// ОГРН
			/// </summary>
			[XmlElement("FO_OGRN")]
			public string FoOgrn { get; set; }
			/// <summary>
			/// Собственть
			/// </summary>
			[XmlElement("A_COD")]
			public long ACod { get; set; }
			/// <summary>
			/// Дата изменения
			/// </summary>
			[XmlElement("DATE_MODIFIED")]
			public DateTime DateModified { get; set; }
			/// <summary>
			/// Дата вставки
			/// </summary>
			[XmlElement("INSERTDATE")]
			public DateTime Insertdate { get; set; }
			/// <summary>
			/// Дата удаления
			/// </summary>
			[XmlElement("DATE_DELETED")]
			public DateTime DateDeleted { get; set; }
			/// <summary>
			/// Папка
			/// </summary>
			[XmlElement("ID_FOLDER")]
			public long IdFolder { get; set; }
			/// <summary>
			/// Провайдер импорта
			/// </summary>
			[XmlElement("IMPORT_PROVIDER")]
			public string ImportProvider { get; set; }
			/// <summary>
			/// Экспорт счетов-фактур электронного документооборота
			/// </summary>
			[XmlElement("ESFI_EXPORT_PATH")]
			public string EsfiExportPath { get; set; }
			/// <summary>
			/// Код АРМ
			/// </summary>
			[XmlElement("ESFI_CODE")]
			public string EsfiCode { get; set; }
			/// <summary>
			/// XML-фрагмент с описанием доп. свойств учреждения
			/// </summary>
			[XmlElement("XML_DETAIL")]
			public string XmlDetail { get; set; }
			/// <summary>
			/// Модель прайс-листа
			/// </summary>
			[XmlElement("ID_PRICING_PRICING_MODEL")]
			public long IdPricingPricingModel { get; set; }
			/// <summary>
			/// Имя файла с настройками обработки прайс-листов, полуаемых учреждением
			/// </summary>
			[XmlElement("INVOICE_LOADER_SETTINGS_FILE_NAME")]
			public string InvoiceLoaderSettingsFileName { get; set; }
			/// <summary>
			/// Внутренний код
			/// </summary>
			[XmlElement("CODE")]
			public string Code { get; set; }
			/// <summary>
			/// Опция запрета отгрузки под СФ
			/// </summary>
			[XmlElement("MAKE_SCHET_FACTURA")]
			public bool MakeSchetFactura { get; set; }
			/// <summary>
			/// Руководитель (ФИО)
			/// </summary>
			[XmlElement("DIRECTOR_FIO")]
			public string DirectorFio { get; set; }
			/// <summary>
			/// Главный бухгалтер (ФИО)
			/// </summary>
			[XmlElement("BUH_FIO")]
			public string BuhFio { get; set; }
			/// <summary>
			/// Предоставление данных в ФОИБДЛС
			/// </summary>
			[XmlElement("INVOICE_ACCESS_POINT")]
			public string InvoiceAccessPoint { get; set; }
			/// <summary>
			/// Материально ответственное лицо
			/// </summary>
			[XmlElement("ID_MOL")]
			public string IdMol { get; set; }
			/// <summary>
			/// Проверять госконтракт
			/// </summary>
			[XmlElement("CHECK_CONTRACTS")]
			public bool CheckContracts { get; set; }
			/// <summary>
			/// Плательщик НДС
			/// </summary>
			[XmlElement("USE_VAT")]
			public bool UseVat { get; set; }
			/// <summary>
			/// Префикс наименования
			/// </summary>
			[XmlElement("NAME_PREFIX")]
			public string NamePrefix { get; set; }
			/// <summary>
			/// Суффикс наименования
			/// </summary>
			[XmlElement("NAME_SUFFIX")]
			public string NameSuffix { get; set; }
			/// <summary>
			/// Номер и дата выдачи свидетельства налогоплательщика
			/// </summary>
			[XmlElement("TAX_REG_CERT")]
			public string TaxRegCert { get; set; }
			/// <summary>
			/// Юр.адрес
			/// </summary>
			[XmlElement("UR_ADDRESS")]
			public string UrAddress { get; set; }
			/// <summary>
			/// Название контракта
			/// </summary>
			[XmlElement("CONTRACT_NAME")]
			public string ContractName { get; set; }
			/// <summary>
			/// Организационная правовая форма
			/// </summary>
			[XmlElement("LEGAL_PERS_SHORT")]
			public string LegalPersShort { get; set; }
			/// <summary>
			/// Орг.правовая форма для Д-В
			/// </summary>
			[XmlElement("LEGAL_PERS")]
			public string LegalPers { get; set; }
			/// <summary>
			/// С точки доступа ФОИБДЛС
			/// </summary>
			[XmlElement("EXPORT_ACCESS_POINT")]
			public string ExportAccessPoint { get; set; }
			/// <summary>
			/// Документ
			/// </summary>
			[XmlElement("DIRECTOR_DOC")]
			public string DirectorDoc { get; set; }
			/// <summary>
			/// Документ
			/// </summary>
			[XmlElement("BUH_DOC")]
			public string BuhDoc { get; set; }
			/// <summary>
			/// Торговая лицензия
			/// </summary>
			[XmlElement("MED_LIC")]
			public string MedLic { get; set; }
			/// <summary>
			/// Фармацевтическая лицензия
			/// </summary>
			[XmlElement("FARM_LIC")]
			public string FarmLic { get; set; }
			/// <summary>
			/// 2я Лицензия
			/// </summary>
			[XmlElement("LIC_2")]
			public string Lic2 { get; set; }
			/// <summary>
			/// 3я Лицензия
			/// </summary>
			[XmlElement("LIC_3")]
			public string Lic3 { get; set; }
			/// <summary>
			/// Торговая лицензия с
			/// </summary>
			[XmlElement("MED_DATE")]
			public DateTime MedDate { get; set; }
			/// <summary>
			/// Фармацевтическая лицензия c
			/// </summary>
			[XmlElement("FARM_DATE")]
			public DateTime FarmDate { get; set; }
			/// <summary>
			/// Дата 2 лицензии
			/// </summary>
			[XmlElement("LIC2_DATE")]
			public DateTime Lic2Date { get; set; }
			/// <summary>
			/// Дата 3й лицензии
			/// </summary>
			[XmlElement("LIC3_DATE")]
			public DateTime Lic3Date { get; set; }
			/// <summary>
			/// Филиал
			/// </summary>
			[XmlElement("IS_FILIAL")]
			public bool IsFilial { get; set; }
			/// <summary>
			/// Has no ShouldSerialize method, so it is always written, 0 included.
			/// </summary>
			[XmlElement("OWNER_ID")]
			public long OwnerId { get; set; }

			/// <summary>
			/// Признак сериализации даты изменения
			/// </summary>
			/// <returns>true - сериализовать</returns>
			public bool ShouldSerializeDateModified()
			{
				// Each date in this class is omitted from the XML while it equals
				// DateTime.MinValue; the method names must match the property names exactly.
				return DateModified != DateTime.MinValue;
			}
			/// <summary>
			/// Признак сериализации даты вставки
			/// </summary>
			/// <returns>true - сериализовать</returns>
			public bool ShouldSerializeInsertdate()
			{
				// Leaves Insertdate out of the XML while it holds DateTime.MinValue.
				return Insertdate != DateTime.MinValue;
			}
			/// <summary>
			/// Признак сериализации даты удаления
			/// </summary>
			/// <returns>true - сериализовать</returns>
			public bool ShouldSerializeDateDeleted()
			{
				// Leaves DateDeleted out of the XML while it holds DateTime.MinValue.
				return DateDeleted != DateTime.MinValue;
			}
			/// <summary>
			/// Дата торговой лицензии
			/// </summary>
			/// <returns>true - сериализовать</returns>
			public bool ShouldSerializeMedDate()
			{
				// Leaves MedDate out of the XML while it holds DateTime.MinValue.
				return MedDate != DateTime.MinValue;
			}
			/// <summary>
			/// Дата фармацевтической лицензии
			/// </summary>
			/// <returns>true - сериализовать</returns>
			public bool ShouldSerializeFarmDate()
			{
				// Leaves FarmDate out of the XML while it holds DateTime.MinValue.
				return FarmDate != DateTime.MinValue;
			}
			/// <summary>
			/// Дата 2-ой лицензии
			/// </summary>
			/// <returns>true - сериализовать</returns>
			public bool ShouldSerializeLic2Date()
			{
				// Leaves Lic2Date out of the XML while it holds DateTime.MinValue.
				return Lic2Date != DateTime.MinValue;
			}
			/// <summary>
			/// Дата 3-ей лицензии
			/// </summary>
			/// <returns>true - сериализовать</returns>
			public bool ShouldSerializeLic3Date()
			{
				// Leaves Lic3Date out of the XML while it holds DateTime.MinValue.
				return Lic3Date != DateTime.MinValue;
			}

			/// <summary>
			/// Maps each property to the service field that has the same name as its XmlElement.
			/// The five dates use the MinValue-to-Specified rule; the long and bool fields are
			/// always sent, including zero or false.
			/// </summary>
			public LgotaContractServiceReference.Contractor Transform()
			{
				return new LgotaContractServiceReference.Contractor
					{
						ID_CONTRACTOR_GLOBAL = IdContractorGlobal,
						NAME = Name,
						FULL_NAME = FullName,
						INN = Inn,
						ADDRESS = Address,
						PHONE = Phone,
						OKPO = Okpo,
						OKONH = Okonh,
						KPP = Kpp,
						EMAIL = Email,
						BANK = Bank,
						CORR_BANK = CorrBank,
						ACCOUNT = Account,
						BANK_ADDRESS = BankAddress,
						CORR_ACCOUNT = CorrAccount,
						BIK = Bik,
						MNEMOCODE = Mnemocode,
						COD_ID = CodId,
						COD_OUT_ID = CodOutId,
						COD_Source = CodSource,
						Depts = Depts,
						FO_OGRN = FoOgrn,
						A_COD = ACod,
						DATE_MODIFIED = DateModified,
						DATE_MODIFIEDSpecified = DateModified != DateTime.MinValue,
						INSERTDATE = Insertdate,
						INSERTDATESpecified = Insertdate != DateTime.MinValue,
						DATE_DELETED = DateDeleted,
						DATE_DELETEDSpecified = DateDeleted != DateTime.MinValue,
						ID_FOLDER = IdFolder,
						IMPORT_PROVIDER = ImportProvider,
						ESFI_EXPORT_PATH = EsfiExportPath,
						ESFI_CODE = EsfiCode,
						XML_DETAIL = XmlDetail,
						ID_PRICING_PRICING_MODEL = IdPricingPricingModel,
						INVOICE_LOADER_SETTINGS_FILE_NAME = InvoiceLoaderSettingsFileName,
						CODE = Code,
						MAKE_SCHET_FACTURA = MakeSchetFactura,
						DIRECTOR_FIO = DirectorFio,
						BUH_FIO = BuhFio,
						INVOICE_ACCESS_POINT = InvoiceAccessPoint,
						ID_MOL = IdMol,
						CHECK_CONTRACTS = CheckContracts,
						USE_VAT = UseVat,
						NAME_PREFIX = NamePrefix,
						NAME_SUFFIX = NameSuffix,
						TAX_REG_CERT = TaxRegCert,
						UR_ADDRESS = UrAddress,
						CONTRACT_NAME = ContractName,
						LEGAL_PERS_SHORT = LegalPersShort,
						LEGAL_PERS = LegalPers,
						EXPORT_ACCESS_POINT = ExportAccessPoint,
						DIRECTOR_DOC = DirectorDoc,
						BUH_DOC = BuhDoc,
						MED_LIC = MedLic,
						FARM_LIC = FarmLic,
						LIC_2 = Lic2,
						LIC_3 = Lic3,
						MED_DATE = MedDate,
						MED_DATESpecified = MedDate != DateTime.MinValue,
						FARM_DATE = FarmDate,
						FARM_DATESpecified = FarmDate != DateTime.MinValue,
						LIC2_DATE = Lic2Date,
						LIC2_DATESpecified = Lic2Date != DateTime.MinValue,
						LIC3_DATE = Lic3Date,
						LIC3_DATESpecified = Lic3Date != DateTime.MinValue,
						IS_FILIAL = IsFilial,
						OWNER_ID = OwnerId
					};
			}
		}

		/// <summary>
		/// Победитель аукциона
		/// </summary>
		public class ContractorLotWinner : Contractor
		{
		}

		/// <summary>
		/// Товар из справочника товаров
		/// </summary>
		public class Goods
		{
			/// <summary>
			/// Id Contracts_Goods глобальный (Id_from Обработки Data_Loader)
			/// </summary>
			[XmlIgnore]
			public string IdContractsGoodsGlobal {get;set;}
			/// <summary>
			/// A local link field that is not serialized and not sent to the service.
			/// </summary>
			[XmlIgnore]
			public string IdGosContractGoods {get;set;}
			/// <summary>
			/// A local link field that is not serialized and not sent to the service.
			/// </summary>
			[XmlIgnore]
			public string IdOrderItemGlobal { get; set; }

			/// <summary>
			/// Used as it stands: serialized under its property name and copied to the service
			/// unchanged.
			/// </summary>
			public string CEs { get; set; }
			public string Code { get; set; }
			public string GoodsName { get; set; }
			public string ProducerName { get; set; }
			public string CountryName { get; set; }
			public string MnnName { get; set; }
			public string TrnName { get; set; }
			public string CureformName { get; set; }
			public string Dosage { get; set; }
			public string Barcode { get; set; }
			/// <summary>
			/// A value type, so it is always serialized and sent; an unset value goes out as 0.
			/// </summary>
			public int PackageSize { get; set; }

			/// <summary>
			/// Only the descriptive fields are copied; the three XmlIgnore ids stay local.
			/// </summary>
			public LgotaContractServiceReference.Goods Transform()
			{
				//Заполняем только то, что может попасть в Контракт
				return new LgotaContractServiceReference.Goods
					{
						CEs = CEs,
						Code = Code,
						GoodsName = GoodsName,
						ProducerName = ProducerName,
						CountryName = CountryName,
						MnnName = MnnName,
						TrnName = TrnName,
						CureformName = CureformName,
						Dosage = Dosage,
						Barcode = Barcode,
						PackageSize = PackageSize
					};
			}
		}
	}
}
