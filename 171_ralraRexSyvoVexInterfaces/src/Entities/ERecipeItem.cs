/*
 * Holds one recipe item as a mutable set of stored values, plus read-only values worked out on
 * each read from them. The copy constructor takes any IERecipeItem and copies only its stored
 * values, so the computed ones follow from the copies rather than being carried over. PharmacyInfo
 * is a separate plain holder of a name, an id and an Ogrn string.
 */
using ralraRex.SyvoVex.Interfaces.Interfaces;

namespace ralraRex.SyvoVex.Interfaces.Entities
{
	public class ERecipeItem : IERecipeItem
	{
		#region Constructors

		/// <summary>
		/// Leaves every string null, QuantityAtom and BenefitPrice null, QuantityTake and TotalSum
		/// 0 and Released false until the properties are set.
		/// </summary>
		public ERecipeItem()
		{
		}

		/// <summary>
		/// Copies all 18 stored values from any IERecipeItem implementation; a null argument throws
		/// NullReferenceException on the first read. A property added to the interface must also be
		/// copied here, or the copy silently keeps its default.
		/// </summary>
		public ERecipeItem(IERecipeItem recipeItem)
		{
			MnnName = recipeItem.MnnName;
			QuantityAtom = recipeItem.QuantityAtom;
			Unit = recipeItem.Unit;
			QuantityTake = recipeItem.QuantityTake;
			Released = recipeItem.Released;
			TrnName = recipeItem.TrnName;
			LotName = recipeItem.LotName;
			SearchQuery = recipeItem.SearchQuery;
			ItemGuid = recipeItem.ItemGuid;
			CureFormName = recipeItem.CureFormName;
			SalesBefore = recipeItem.SalesBefore;
			ProductName = recipeItem.ProductName;
			Dosage = recipeItem.Dosage;
			RecipeGuid = recipeItem.RecipeGuid;
			SigText = recipeItem.SigText;
			PrefixSearchQuery = recipeItem.PrefixSearchQuery;
			BenefitPrice = recipeItem.BenefitPrice;
			TotalSum = recipeItem.TotalSum;
		}

		#endregion

		#region Fields
		private string _mnnName;
		private int? _quantityAtom;
		private string _unit;
		private int _quantityTake;
		private bool _released;
		private string _trnName;
		private string _lotName;
		private string _searchQuery;
		private string _itemGuid;
		private string _cureFormName;
		private string _salesBefore;
		private string _productName;
		private string _dosage;
		private string _recipeGuid;
		private string _sigText;
		private string _prefixSearchQuery;
		private decimal? _benefitPrice;
		private decimal _totalSum;
		#endregion

		public string MnnName
		{
			get { return _mnnName; }
			set { _mnnName = value; }
		}

		/// <summary>
		/// Not stored: recomputed on every read from CureFormName and Dosage, so changing either
		/// changes this value too.
		/// </summary>
		public string CureFormAndDosage
		{
			get { return SyvoVexInterfacesUtils.GetCureFormAndDosage(CureFormName, Dosage); }
		}

		public int? QuantityAtom
		{
			get { return _quantityAtom; }
			set { _quantityAtom = value; }
		}

		public string Unit
		{
			get { return _unit; }
			set { _unit = value; }
		}

		/// <summary>
		/// Likewise derived on each read from QuantityAtom and Unit.
		/// </summary>
		public string QuantityAtomView
		{
			get { return SyvoVexInterfacesUtils.GetQuantityAtomView(QuantityAtom, Unit); }
		}

		public int QuantityTake
		{
			get { return _quantityTake; }
			set { _quantityTake = value; }
		}

		public bool Released
		{
			get { return _released; }
			set { _released = value; }
		}

		public string TrnName
		{
			get { return _trnName; }
			set { _trnName = value; }
		}

		public string LotName
		{
			get { return _lotName; }
			set { _lotName = value; }
		}

		public string SearchQuery
		{
			get { return _searchQuery; }
			set { _searchQuery = value; }
		}

		public string ItemGuid
		{
			get { return _itemGuid; }
			set { _itemGuid = value; }
		}

		public string CureFormName
		{
			get { return _cureFormName; }
			set { _cureFormName = value; }
		}

		public string SalesBefore
		{
			get { return _salesBefore; }
			set { _salesBefore = value; }
		}

		public string ProductName
		{
			get { return _productName; }
			set { _productName = value; }
		}

		public string Dosage
		{
			get { return _dosage; }
			set { _dosage = value; }
		}

		public string RecipeGuid
		{
			get { return _recipeGuid; }
			set { _recipeGuid = value; }
		}

		public string SigText
		{
			get { return _sigText; }
			set { _sigText = value; }
		}

		public string PrefixSearchQuery
		{
			get { return _prefixSearchQuery; }
			set { _prefixSearchQuery = value; }
		}

		public decimal? BenefitPrice
		{
			get { return _benefitPrice; }
			set { _benefitPrice = value; }
		}

		/// <summary>
		/// Lifted nullable multiplication, where int? is widened to decimal?: null when either
		/// QuantityAtom or BenefitPrice is null, otherwise their product, e.g. 3 * 12.50 gives
		/// 37.50.
		/// </summary>
		public decimal? BenefitSum
		{
			get { return QuantityAtom * BenefitPrice; }
		}

		/// <summary>
		/// Stored on its own and non-nullable, defaulting to 0; nothing in this class derives it
		/// from BenefitSum or QuantityTake.
		/// </summary>
		public decimal TotalSum
		{
			get { return _totalSum; }
			set { _totalSum = value; }
		}
	}

	/// <summary>
	/// Plain holder with no link to ERecipeItem in this code; all three values start null.
	/// </summary>
	public class PharmacyInfo
	{
		private string _name;
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}
		private string _id;
		public string Id
		{
			get { return _id; }
			set { _id = value; }
		}
	
		private string _ogrn;
		public string Ogrn
		{
			get { return _ogrn; }
			set { _ogrn = value; }
		}
	}
}
