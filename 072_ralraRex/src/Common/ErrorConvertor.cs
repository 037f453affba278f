/*
 * Turns database exceptions from the SQL Server client into exceptions chosen from a configurable
 * map. SqlErrorXmlConvertor reads ErrorMap entries from an XML file into SqlError2Exception
 * objects, and InitSqlErrors groups them by SQL error number. Convert scores every error inside a
 * SqlException against the entries for that number, then builds the best-scoring target exception.
 * Before the exception is built, PropertyFormatter fills name placeholders in its message from a
 * property source. Exceptions that are not SqlException, and SQL errors with no entry for their
 * number, are returned unchanged.
 */
using System;
using System.Collections;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using System.Xml;
using ralraRex.Interfaces;

namespace ralraRex.Common
{
	/// <summary>
	/// Absract class for error conversion.
	/// </summary>
	public abstract class ErrorConvertor
	{
		/// <summary>
		/// Converts incoming exception to user-friendly one.
		/// </summary>
		/// <param name="exception">exception to convert</param>
		/// <param name="formattingPropertySource">object of type which contains needed properties</param>
		/// <returns>converted exception</returns>
		public abstract Exception Convert(Exception exception, object formattingPropertySource);
	}

	public abstract class SqlErrorMapConvertor : ErrorConvertor
	{

		/// <summary>
		/// Each key holds a list because several entries may share one error number and differ only
		/// by message pattern.
		/// </summary>
		private Hashtable /*Sql error number -> ArrayList list of SqlError2Exception */  convertableSqlErrors = new Hashtable();


		protected SqlErrorMapConvertor()
		{
		}
		protected SqlErrorMapConvertor( SqlError2Exception[] map )
		{
			InitSqlErrors( map );
		}

		protected void InitSqlErrors( SqlError2Exception[] map )
		{
			foreach( SqlError2Exception item in map )
			{
				// Calling InitSqlErrors again appends to the existing lists rather than replacing
				// them, so repeated entries accumulate.
				ArrayList list = ( ArrayList )convertableSqlErrors[ item.ErrorNumber ];
				if( list == null )
					list = new ArrayList( 1 );
				list.Add( item );
				convertableSqlErrors[ item.ErrorNumber ] = list;
			}
		}

		public override System.Exception Convert( Exception exception, object formattingPropertySource )
		{
			SqlException ex = exception as SqlException;
			if( ex == null )
				return exception;

			SqlError2Exception result = null;
			// Weights start at 0 and only a strictly greater score replaces the current choice, so
			// on a tie the earlier error and entry win. Every entry scores at least 0.1 even when
			// its pattern fails, so a known error number alone is enough to convert. Example:
			// entry A for number 2627 fails its pattern (0.1) and entry B matches (0.9), so B is
			// chosen.
			decimal matchWeight = 0;
			foreach( SqlError sqlError in ex.Errors )
			{
				ArrayList list = convertableSqlErrors[ sqlError.Number ] as ArrayList;

				if( list != null )
				{
					foreach( SqlError2Exception item in list )
					{
						decimal localMatchWeight = item.Match( sqlError.Message );
						if( localMatchWeight > matchWeight )
						{
							result = item;
							matchWeight = localMatchWeight;
						}
					}
				}
			}
			if( result != null )
				return result.GetException( new PropertyFormatter( formattingPropertySource ) );
			else
				return ex;
		}


		public abstract class StringFormatter
		{
			public abstract string Format( string str );
		}

		public class PropertyFormatter : StringFormatter
		{
			/// <summary>
			/// The lookarounds capture the text between angle brackets without the brackets: "Value
			/// &lt;NAME&gt; exists" yields "NAME".
			/// </summary>
			private Regex regex = new Regex("((?<=<)[^>]*(?=>))");

			public PropertyFormatter( object propertySource )
			{
				this.propertySource = propertySource;
				if( propertySource != null )
					propertyAccessHelper = PropertyAccessHelperFactory.Create( propertySource.GetType() );
			}


			private object propertySource;
			private IPropertyAccessHelper propertyAccessHelper;

			public override string Format( string str )
			{
				// With no property source there is nothing to substitute, so the message is
				// returned as written.
				if( propertySource == null )
					return str;

				string returnString = str;
				MatchCollection matches = regex.Matches(returnString);
				foreach(Match group in matches)
				{
					string propertyName = group.Value;
					// The captured text is used as the property name as is, and a property whose
					// value is null leaves the text unchanged.
					object actualValue = propertyAccessHelper.GetValue( propertySource, propertyName );
					if( actualValue != null )
						returnString = returnString.Replace(propertyName, actualValue.ToString());
				}
				return returnString;
			}
		}

		/// <summary>
		/// One map entry, pairing an error number and a message regex with the exception type and
		/// message template to produce.
		/// </summary>
		protected class SqlError2Exception
		{
			/// <summary>
			/// Without an explicit weight, a pattern match scores 0.9.
			/// </summary>
			public SqlError2Exception( int errorNumber, string sqlErrorMessage, Type targetExceptionType, string targetExceptionMessage )
				: this( errorNumber, sqlErrorMessage, targetExceptionType, targetExceptionMessage, 0.9m )
			{
			}
			public SqlError2Exception( int errorNumber, string sqlErrorMessage, Type targetExceptionType, string targetExceptionMessage, decimal matchValue )
			{
				this.matchValue = matchValue;
				this.targetExceptionType = targetExceptionType;
				this.targetExceptionMessage = targetExceptionMessage;
				this.errorNumber = errorNumber;
				// The pattern is compiled once here, so a null or invalid pattern throws during
				// construction.
				this.sqlErrorMessagePattern = new Regex( sqlErrorMessage );
			}

			public void Convert( string errorMessage )
			{
				
			}


			public Exception GetException( StringFormatter formatter )
			{
				string stringMessage = formatter.Format( targetExceptionMessage );
				// The target type needs a public constructor that takes a single string, or
				// CreateInstance throws.
				return ( Exception )Activator.CreateInstance( targetExceptionType, new object[] {stringMessage} );
			}

			public decimal Match( string errorMessage )
			{
				Match match = sqlErrorMessagePattern.Match( errorMessage );
				if( match.Success )
					return matchValue;
				return baseMatch;
			}


			public string SqlErrorMessage
			{
				get{ return sqlErrorMessagePattern.ToString(); }
			}
			public Type TargetExceptionType
			{
				get{ return targetExceptionType; }
			}
			public string TargetExceptionMessage
			{
				get{ return targetExceptionMessage; }
			}
			public int ErrorNumber
			{
				get{ return errorNumber; }
			}

			/// <summary>
			/// Score given to an entry whose error number matched but whose pattern did not; it is
			/// shared by all entries.
			/// </summary>
			static decimal baseMatch = 0.1m;	
			Regex sqlErrorMessagePattern;
			Type targetExceptionType;
			string targetExceptionMessage;
			int errorNumber;
			decimal matchValue;
		}
	}

	public class SqlErrorXmlConvertor : SqlErrorMapConvertor
	{
		public SqlErrorXmlConvertor( string mapFileName )
		{
			Initialize( mapFileName );
		}

		public void Initialize( string mapFileName )
		{
			// Reads the map file as a stream of nodes, checked in order: declaration, root, then
			// entries.
			XmlTextReader textReader = new XmlTextReader( mapFileName );
			// With no resolver, external DTDs and entities referenced by the file are not fetched.
			textReader.XmlResolver = null;
			XmlReader reader = textReader;

			// The first node must be the XML declaration, whose node name is "xml".
			if( !reader.Read() || reader.Name != "xml" )
			{
				throw new ApplicationException( "Неверный формат файла '" + mapFileName + "'" );
			}
			while( reader.Read() && ( reader.Name == null || reader.Name == string.Empty ) );

			if( reader.Name != "Shortcuts" )
			{
				throw new ApplicationException( "Неверный формат файла '" + mapFileName + "'" );
			}

			ArrayList maps = new ArrayList();

			// Every later node named ErrorMap is examined, whatever its depth.
			while( reader.Read() )
			{
				if( reader.Name == "ErrorMap" )
				{
					string sqlErrorMessagePatternString = null;

					string exceptionTypeString = null;
					string exceptionMessageString = null;

					int sqlErrorNumber = 0;
					// Missing or empty TargetExceptionType leaves the plain Exception type.
					Type exceptionType = typeof( Exception );

					try
					{
						sqlErrorNumber = int.Parse( reader.GetAttribute( "SqlErrorNumber" ) );
						sqlErrorMessagePatternString = reader.GetAttribute( "SqlErrorMessage" );

						exceptionTypeString = reader.GetAttribute( "TargetExceptionType" );
						exceptionMessageString = reader.GetAttribute( "TargetExceptionMessage" );

						if( exceptionTypeString != null && exceptionTypeString != string.Empty )
							exceptionType = Utils.GetType( exceptionTypeString );

						maps.Add( new SqlError2Exception( sqlErrorNumber, sqlErrorMessagePatternString, exceptionType, exceptionMessageString ) );
					}
					catch( System.Exception )
					{
					}
				}
			}
			// The untyped list is copied to a typed array because InitSqlErrors takes
			// SqlError2Exception[].
			InitSqlErrors( ( SqlError2Exception[] )maps.ToArray( typeof( SqlError2Exception ) ) );
		}
	}
}
