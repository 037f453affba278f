/*
 * Holds one limit record: the organisation value and limit date are fixed when the object is
 * built, and the remaining values are filled in afterwards through setters, each property tagged
 * with an XmlProperty name.
 */
namespace ralraRex.UpdateServer.Tasks.SDSCardImport
{
	using System;

	using ralraRex.MetaData.Server;

	public class RawLimit
	{
		/// <summary>
		/// Readonly, so Org and LimitDate are set only by the constructor, which does not check org
		/// for null.
		/// </summary>
		private readonly string _org;
		private readonly DateTime _limitDate;

		[XmlProperty("ORG")]
		public string Org
		{
			get { return _org; }
		}

		[XmlProperty("LIMIT_DATE")]
		public DateTime LimitDate
		{
			get { return _limitDate; }
		}

		public RawLimit(string org, DateTime limitDate)
		{
			_org = org;
			_limitDate = limitDate;
		}

		private string _fam;
		private string _first;
		private string _mid;
		private string _tabN;
		private string _cardN;
		/// <summary>
		/// Stays 0 until Lim is assigned.
		/// </summary>
		private decimal _lim;

		[XmlProperty("FAM")]
		public string Fam
		{
			get { return _fam; }
			set { _fam = value; }
		}

		[XmlProperty("FNAM")]
		public string First
		{
			get { return _first; }
			set { _first = value; }
		}

		[XmlProperty("MNAM")]
		public string Mid
		{
			get { return _mid; }
			set { _mid = value; }
		}

		[XmlProperty("TABN")]
		public string TabN
		{
			get { return _tabN; }
			set { _tabN = value; }
		}

		[XmlProperty("CARDN")]
		public string CardN
		{
			get { return _cardN; }
			set { _cardN = value; }
		}

		[XmlProperty("LIMIT", false)]
		public decimal Lim
	{
			get { return _lim; }
			set { _lim = value; }
		}
	}
}
