/*
 * Request that adds a free-text Query and a FilterType string to the members inherited from
 * ERecipeBaseRequest; both start null and are never checked here.
 */
using ralraRex.SyvoVex.Interfaces.Interfaces;

namespace ralraRex.SyvoVex.Interfaces.Requests
{
	public class ERecipeRequest : ERecipeBaseRequest, IERecipeRequest
	{
		#region Constructors

		public ERecipeRequest() { }

		#endregion

		#region Properties

		private string _query;
		public string Query
		{
			get { return _query; }
			set { _query = value; }
		}

		private string _filterType;
		public string FilterType
		{
			get { return _filterType; }
			set { _filterType = value; }
		}

		#endregion
	}
}
