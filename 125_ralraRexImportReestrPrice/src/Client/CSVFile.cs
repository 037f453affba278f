using ralraRex.CommonEx.DataAccess;
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace ralraRex.ImportReestrPrice.Client
{
	public class CSVFile
	{
		private char decimalSeparator = ',';

    private string fieldSeparator = ";";

		private List<string> content = new List<string>();

		private List<SSTColumn> columns = new List<SSTColumn>();

		private int position;

		public bool HasMoreData()
		{
			// True while a line follows the current one. With three lines it is true at positions
			// 0 and 1 and false at 2. It is false for an empty or missing file.
			return position < content.Count - 1;
		}

		public void CreateColumnNumber( string name, int length, int prec )
		{
			columns.Add( new SSTColumnNumber( name, length, prec, decimalSeparator ) );
		}

    public void CreateColumnString( string name, int length )
    {
      columns.Add( new SSTColumnString( name, length ) );
    }

    public void CreateColumnDate( string name )
    {
      columns.Add( new SSTColumnDate( name, "dd.MM.yyyy" ) );
    }

    public void ReadLine()
    {
      position++;
    }

    public void ReadFile( string fileName )
    {
      if ( !File.Exists( fileName ) )
      {
        // A missing file is ignored and leaves content empty.
        return;
      }

      using ( StreamReader reader = new StreamReader( fileName, System.Text.Encoding.GetEncoding( 1251 ) ) )
      {
        string record;

        while ( ( record = reader.ReadLine() ) != null )
        {
          content.Add(record);
        }
      }
    }

    public object GetValue( string name )
    {
      if ( position < 0 || position > content.Count - 1 )
      {
        return null;
      }

      string line = content[position];

      // Empty fields are kept, so each field stays at the index of its column. The column's type
      // and format are not applied here, and the text is returned as it is.
      string[] recordColumns = line.Split( new string[] { fieldSeparator }, StringSplitOptions.None );

      int	currentPosition = -1;

      SSTColumn collumn = null;

      for ( int i = 0; i < columns.Count; i++ )
      {
        if ( columns[i].Name.Equals( name ) )
        {
          collumn = columns[i];
          currentPosition = i;

          break;
        }
      }

      // An unknown name gives null, and so does a line with fewer fields than the column's index.
      // With duplicate names, the first declared column wins.
      if ( currentPosition < 0 || collumn == null || currentPosition > recordColumns.Length - 1 )
      {
        return null;
      }

      return recordColumns[currentPosition];
    }
  }
}
