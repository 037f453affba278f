/*
 * Builds a tree of SQL filter conditions. Each leaf is one name, predicate and value test, and
 * each group keeps an ordered list of connectors that pair a child with the And, Or or AndNot rule
 * joining it to the child before. One tree renders three ways: a parameterised WHERE fragment
 * through a DbProvider, the matching parameter array from CreateParams, and a literal filter
 * expression from ToString. The fluent And, Or and AndNot calls append to the group and return it,
 * and they regroup the earlier children when a group follows a leaf. Enumeration flattens the tree
 * into its leaves in order.
 */
using System;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Globalization;
using System.Text;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Collections;
using ralraRex.Interfaces;
using System.Runtime.Serialization.Formatters.Soap;

namespace ralraRex.Common.Params
{	
	// ==============================  class ParamSet ================================
	[Serializable]
	public class ParamSet : ParamSetBase, IParamSetInternal, IParamSet, IEnumerable, IEnumerator
	{
		// ------------------------------ class SingleParamSet ----------------------
		[Serializable]
		public class SingleParamSet : ParamSetBase, IParamSetInternal, ISingleParamSet
		{
			private string name;
			/// <summary>
			/// SQL text of the predicate, converted once in the constructor and used by both
			/// renderers.
			/// </summary>
			private string strpredicat;
            private object value;
			private Predicate predicate;
		    /// <summary>
		    /// Suffix that gives distinct parameter names when one column name appears more than
		    /// once; zero adds no suffix.
		    /// </summary>
		    private int paramIndex;

		    public int ParamIndex
		    {
                get { return paramIndex; }
                set { paramIndex = value; }
		    }

            public string NameWithIndex
            {
                get
                {
                    // Example: name "Id" with index 2 gives "Id2"; with index 0 it stays "Id".
                    string result = name + ((paramIndex > 0) ? paramIndex.ToString() : string.Empty);
                    return result;
                }

            }

		    internal SingleParamSet(string name, Predicate pred, object val)
			{
				this.name = name;
				this.value = val;
				this.strpredicat = SqlPredicateConverter.ConvertToString(pred);
				this.predicate = pred;
			}

			#region IParamSetInternal Members

			IDbDataParameter[] IParamSetInternal.CreateParams(DbProvider p)
			{
                IDbDataParameter[] res = new IDbDataParameter[1];
			    // The indexed name is used exactly where GetParameterString appends the index:
			    // when the provider allows indexed names, or for LikeConverted, whose text always
			    // carries it. A null value is typed as DBNull because null has no type.
			    res[0] = p.CreateParameter((p.AllowIndexedParams || this.predicate == Predicate.LikeConverted) ? this.NameWithIndex : this.name, (this.value ?? DBNull.Value).GetType());
			    res[0].Value = value;
				return res;
			}

		    string IParamSetInternal.GetParameterString(DbProvider p, string alias)
			{
                // Every null form (null, DBNull, or a value for which ValueIsNull holds) becomes
                // an IS NULL test with no placeholder: Equal gives "is null", and any other
                // predicate gives "is not null".
                if (this.value == null || this.Value == DBNull.Value || value.ValueIsNull())
				{
				    return string.Format(@"{0} is {1}null", alias+"."+this.name, (predicate != Predicate.Equal) ? @"not " : "");
				}

			    string pname = alias + "." + this.name;
                string spname = p.ParameterDeclaration(this.name);
                string strIndex = (paramIndex > 0) ? paramIndex.ToString() : string.Empty;

			    // если задан предикат Like, то добавляем к значению проверяемого параметра %
				if (this.predicate == Predicate.Like) 
					spname = spname + " + '%'";
				// ContainLike matches the value anywhere in the column text, and ContainLikeEnd
				// matches it at the end.
				if (this.predicate == Predicate.ContainLike) 
					spname = "'%' + " + spname + " + '%'";
				if (this.predicate == Predicate.ContainLikeEnd) 
					spname = "'%' + " + spname;
			    // LikeConverted reverses the operands. The placeholder and its index come first,
			    // and the column, converted to varchar and followed by '%', is the pattern, so the
			    // test holds when the value starts with the column's text.
			    if (this.predicate == Predicate.LikeConverted)
			    {
			        pname = "convert(varchar, " + pname +  ") + '%'";
			        return string.Format("{0}{1} {2} {3}", spname, strIndex, this.strpredicat, pname);
			    }
			    else 
				    return string.Format("{0} {1} {2}{3}", pname, this.strpredicat, spname, p.AllowIndexedParams?strIndex:null);
			}

			#endregion
			
			public object Value
			{
				get {return this.value;}
				set {this.value = value;}
			}

			public string Name
			{
				get {return this.name;}
			}
			
			public override int Count
			{
				get {return 1;}
			}

			public override string ToString()
			{
                // Literal rendering: a null gives "is null" whatever the predicate, primitives
                // print unquoted in invariant culture, and other values are quoted with inner
                // quotes doubled, so O'Neil becomes 'O''Neil'.
                if (this.value == null || this.value is System.DBNull)
					return string.Format("{0} is null", this.name);
                if (this.value.GetType().IsPrimitive)
					return string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}", this.name, this.strpredicat,this.value);
				else 
					return string.Format("{0} {1} '{2}'", this.name, this.strpredicat, 
						Convert.ToString(value,CultureInfo.InvariantCulture).Replace("'","''"));
			}
		}
		
		#region class ParamConnector
		/// <summary>
		/// Pairs a child condition with the rule that joins it to the previous child; the renderers
		/// never write the first child's rule.
		/// </summary>
		[Serializable]
		public class ParamConnector
		{
			private ParamSetBase parameter;
			private SqlParamRule paramRule = SqlParamRule.NoRule;
			private string strrule;

			public ParamConnector(ParamSetBase param)
			{
				this.parameter = param;
				this.strrule = string.Empty;
			}

            public ParamConnector(ParamSetBase param, SqlParamRule rule)
			{
				this.parameter = param;
				this.paramRule = rule;
				this.strrule = SqlParamRuleConverter.ConvertToString(rule);
			}

			internal ParamSetBase Parameter
			{
				get {return this.parameter;}
			}

			internal string Rule
			{
				get {return this.strrule;}
			}

			internal SqlParamRule ParamRule
			{
				get {return this.paramRule;}
			}
		};
		#endregion
		
		#region ArrayList parameters;
		/// <summary>
		/// Ordered connectors of this group; their order fixes both the SQL text and the order of
		/// the parameter array.
		/// </summary>
		ArrayList parameters = new ArrayList();
		#endregion

		/// <summary>
		/// Cursor for the set acting as its own enumerator; -1 means before the first leaf.
		/// </summary>
		private int currentIndex = -1;
		
		#region Конструкторы

		protected ParamSet(ParamSetBase param)
		{
			this.parameters.Add(new ParamConnector(param));
			// A wrapped group adds all of its leaves, not one, to the leaf count.
			paramCount += param.Count;
		}

		public ParamSet()
		{
		}

		/// <summary>
		/// MinValue or MaxValue on either bound counts as open and adds no condition. With both
		/// bounds open the set is empty and its SQL text is empty. NotBetween takes what lies
		/// outside the period, giving "name &lt; begin OR name &gt; end".
		/// </summary>
		private static IParamSet Between(string name, Period period, bool not)
		{
		    const Predicate b = Predicate.MoreOrEqual;
		    const Predicate e = Predicate.LessOrEqual;
            // For NotBetween the bounds turn strict and are joined by Or, so begin B and end E
            // give "name < B OR name > E".
            Predicate p1 = (not) ? Predicate.LESS : b;
            Predicate p2 = (not) ? Predicate.GREATER : e;

		    IParamSet result = new ParamSet();
		    if (period.BeginDate != DateTime.MinValue && period.BeginDate != DateTime.MaxValue)
		    {
                result = result.And(name, p1, period.BeginDate);
            }
            if (period.EndDate != DateTime.MinValue && period.EndDate != DateTime.MaxValue)
            {
                // With the begin bound open, the end test becomes the first child, and its Or or
                // And is never rendered.
                result = (not) ? result.Or(name, p2, period.EndDate) : result.And(name, p2, period.EndDate);
            }
		    return result;
		}

	    public static IParamSet Between(string name, Period period)
	    {
            return ParamSet.Between(name, period, false);
	    }

        public static IParamSet NotBetween(string name, Period period)
        {
            return ParamSet.Between(name, period, true);
        }

	    /// <summary>
	    /// The condition "name is null".
	    /// </summary>
	    public ParamSet(string name) : this(name, Predicate.Equal, null){}

	    public ParamSet(string name, object val) : this(name, Predicate.Equal, val){}

		public ParamSet(string name, Predicate pred, object val) 
            : this((ParamSetBase)new SingleParamSet(name, pred, val)) { }

		public ParamSet(ISingleParamSet singleParamSet)
		{
            // The cast means the argument must be a SingleParamSet.
            this.parameters.Add(new ParamConnector((SingleParamSet)singleParamSet));
			paramCount++;
		}
        #endregion

		private void Reshape()
		{
			// строит выражение вида 
			// param1 OR (param2 AND param3)
			// из выражения param1 OR param2 AND param3

			int startIndex = 0; // индекс, с которого необходимо продолжить построение
			// Example: A OR B AND C is replayed into one new group p, and the list is replaced by
			// the single connector (A OR B AND C), which carries the first connector's rule.
			ParamConnector pc0 = (ParamConnector)this.parameters[startIndex];
			ParamSet p = new ParamSet(pc0.Parameter);
		    int ind = p.Count;
			for (int i = startIndex + 1; i < this.parameters.Count; i++) 
			{
				ParamConnector pc = (ParamConnector)this.parameters[i];
				if (pc.ParamRule == SqlParamRule.And)
					p.And(pc.Parameter);
				else
					if (pc.ParamRule == SqlParamRule.Or)
					p.Or(pc.Parameter);
				// ind sums the leaves of the replaced connectors; the adjustment below keeps
				// paramCount equal to the rebuilt group's leaves.
				ind += ((ParamConnector)this.parameters[i]).Parameter.Count;
			}

			// удаляем из parameters все использованные элементы
			this.parameters.RemoveRange(startIndex, this.parameters.Count -startIndex);
            this.parameters.Add(new ParamConnector(p, pc0.ParamRule));
			this.paramCount += p.Count - ind;
		}

		public IParamSet And(string name, Predicate pred, object val)
		{
            Add(new SingleParamSet(name, pred, val), SqlParamRule.And);
			return this;
		}

		public IParamSet And(string name, object val)
		{
			return And(name, Predicate.Equal, val);
		}
		

		private void Add (ParamSetBase paramset, SqlParamRule rule) 
		{
			// чтобы результат построения запроса был корректен,
			// перестраиваем внутреннее представление, 
			// объединяя все операторы And/Or в группы, 
			// чтобы также учитывались приоритеты операций

			if ((this.parameters.Count > 0) && 
			    (((ParamConnector)parameters[this.parameters.Count-1]).Parameter is ParamSet.SingleParamSet) && 
			    (!(paramset is ParamSet.SingleParamSet))) 
				this.Reshape();			
			
			// When a group follows a leaf, the Reshape above first brackets everything so far, so
			// the new group's rule joins the whole earlier expression instead of binding to the
			// last leaf. Leaves that follow leaves stay flat.
			this.parameters.Add(new ParamConnector(paramset, rule));
			// paramCount is the total leaf count, and it sizes the array CreateParams returns.
			this.paramCount += paramset.Count;
		}


		public new IParamSet And(ParamSetBase paramset)
		{
            this.Add(paramset, SqlParamRule.And);
			return this;
		}

	    /// <summary>
	    /// The interface overloads cast to ParamSetBase, so the argument must derive from it.
	    /// </summary>
	    IParamSet IParamSet.And(IParamSet Params)
		{
			return this.And((ParamSetBase)Params);
		}
		
		public IParamSet AndNot(string name, object val)
		{
			return this.AndNot(name, Predicate.Equal, val);
		}

		public IParamSet AndNot(string name, Predicate pred, object val)
		{
			this.Add(new SingleParamSet(name, pred, val), SqlParamRule.AndNot);
			return this;
		}

		IParamSet IParamSet.AndNot(IParamSet Params)
		{
			return this.AndNot((ParamSetBase)Params);
		}

		public new IParamSet AndNot(ParamSetBase paramset)
		{
            this.Add(paramset, SqlParamRule.AndNot);
			return this;
		}

		public IParamSet Or(string name, Predicate pred, object val)
		{
			this.Add(new SingleParamSet(name, pred, val), SqlParamRule.Or);
			return this;
		}

		public IParamSet Or(string name, object val)
		{
			return this.Or(name, Predicate.Equal, val);
		}

		public new IParamSet Or(ParamSetBase param)
		{
            this.Add(param, SqlParamRule.Or);
			return this;
		}

		IParamSet IParamSet.Or(IParamSet Params)
		{
			return this.Or((ParamSetBase)Params);
		}
		
		string IParamSetInternal.GetParameterString(DbProvider p, string alias)
		{
			if (this.parameters.Count == 0) return string.Empty;
			StringBuilder str = new StringBuilder("(");
			foreach (ParamConnector pc in this.parameters)
			{
				// A child that renders empty is skipped together with its rule, and the first
				// non-empty child is written without a rule. Example: A, an empty group, then B
				// with Or gives "(A OR B)". If every child is empty the result is an empty string
				// rather than "()".
				if (((IParamSetInternal)pc.Parameter).GetParameterString(p, alias).Length == 0) continue;
				if (str.Length == 1) 
				{
					str.Append(((IParamSetInternal)pc.Parameter).GetParameterString(p, alias));
				}
				else 
				{
					str.AppendFormat(" {0} {1}", pc.Rule, ((IParamSetInternal)pc.Parameter).GetParameterString(p, alias));
				}
			}
			if (str.Length == 1) return string.Empty;
			str.Append(")");
			return str.ToString();
		}

		IDbDataParameter[] IParamSetInternal.CreateParams(DbProvider p)
		{
			// Leaf arrays are joined in connector order into an array sized by paramCount, so that
			// count must equal the total leaves for the copies to fit.
			IDbDataParameter[] res = new IDbDataParameter[this.paramCount];
			int offset = 0;
			foreach (ParamConnector pc in this.parameters)
			{
                IDbDataParameter[] tmparr = ((IParamSetInternal)pc.Parameter).CreateParams(p);
				System.Array.Copy(tmparr, 0, res, offset, tmparr.Length);
				offset += tmparr.Length;
			}
			return res;
		}
		
		#region IEnumerable Members		
		private int paramCount;
		/// <summary>
		/// Leaf snapshot taken when enumeration starts; it does not change until the next
		/// GetEnumerator call.
		/// </summary>
		private SingleParamSet[] plainParams;
		
		public override int Count 
		{
			get { return paramCount; }
		}

		private void InitPlainParams()
		{
			// Nested groups are flattened depth-first into their leaves, and then the cursor is
			// rewound.
			this.plainParams = (SingleParamSet[]) this.GetPlainParams().ToArray(typeof (SingleParamSet));
            this.Reset();
		}

		private ArrayList GetPlainParams()
		{
			ArrayList prs = new ArrayList();
			foreach (ParamConnector pc in this.parameters)
			{
				ParamSet paramSet = pc.Parameter as ParamSet;
				if (paramSet != null) prs.AddRange(paramSet.GetPlainParams());
				else prs.Add(pc.Parameter);
			}
			return prs;
		}
		

		public IEnumerator GetEnumerator()
		{
			this.InitPlainParams();
			// The set itself is the enumerator, so the set and every enumeration of it share one
			// cursor.
			return this;
		}

		public bool MoveNext()
		{
			return (++currentIndex < this.plainParams.Length);
		}

		public void Reset()
		{
			currentIndex = -1;
		}

		public object Current
		{
			get { return plainParams[currentIndex]; }
		}

        public ISingleParamSet this[string paramName]
		{
			get
			{
				// Linear search over the flattened leaves that returns the first leaf whose plain
				// name matches, with no index suffix, or null if none matches.
				foreach (SingleParamSet param in this)
				{
					if (param.Name == paramName) return param;
				}
				return null;
			}
		}

		#endregion


		#region Object Members

        public override string ToString()
		{
			if (this.parameters.Count == 0) return string.Empty;
			StringBuilder str = new StringBuilder("(");
			foreach (ParamConnector pc in this.parameters)
			{
				// Same grouping and skipping as GetParameterString, but each leaf writes its
				// literal value instead of a placeholder.
				if (pc.Parameter.ToString().Length == 0) continue;
				if (str.Length == 1) 
					str.Append(((ParamConnector)pc).Parameter.ToString());
				else str.AppendFormat(" {0} {1}",
						((ParamConnector)pc).Rule,
						((ParamConnector)pc).Parameter.ToString());
			}
			if (str.Length == 1) return string.Empty;
			str.Append(")");
			return str.ToString();
		}
		
        string IParamSet.GetFilterExpression()
		{
            return ToString();
		}

		#endregion
	}
}
