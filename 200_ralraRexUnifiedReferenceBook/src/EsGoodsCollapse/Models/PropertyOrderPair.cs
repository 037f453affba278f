using System;

namespace ralraRex.UnifiedReferenceBook.EsGoodsCollapse.Models
{
	/// <summary>
	/// Имя свойства и его порядок (PropertyOrderAttribute) для PropertySorter: сравнивается по
	/// порядку, при равном порядке — по имени.
	/// </summary>
	public class PropertyOrderPair : IComparable
	{
		private readonly string _name;
		private readonly int _order;

		public PropertyOrderPair(string name, int order)
		{
			_name = name;
			_order = order;
		}

		public string Name
		{
			get { return _name; }
		}

		public int CompareTo(object obj)
		{
			var other = (PropertyOrderPair)obj;
			if (_order != other._order)
				return _order.CompareTo(other._order);
			return string.Compare(_name, other._name, StringComparison.Ordinal);
		}
	}
}
