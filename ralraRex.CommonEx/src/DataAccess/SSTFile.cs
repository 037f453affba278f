using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ralraRex.CommonEx.DataAccess
{
	/// <summary>
	/// A text file of fixed-width fields (Windows-1251): the first line is the header, the others
	/// are body lines; each part has its own fields, one after another in the order they were
	/// declared. The file is read whole, then line by line.
	/// </summary>
	public class SSTFile
	{
		private const string DateFormat = "dd.MM.yyyy";

		private readonly Dictionary<SSTColumnLocation, List<SSTColumn>> _columns = new Dictionary<SSTColumnLocation, List<SSTColumn>>
		{
			{ SSTColumnLocation.Header, new List<SSTColumn>() },
			{ SSTColumnLocation.Body, new List<SSTColumn>() }
		};

		private readonly List<string> _lines = new List<string>();
		private int _position = -1;

		public void CreateColumnString(SSTColumnLocation location, string name, int length)
		{
			_columns[location].Add(new SSTColumnString(name, length));
		}

		public void CreateColumnNumber(SSTColumnLocation location, string name, int length, int precision)
		{
			_columns[location].Add(new SSTColumnNumber(name, length, precision, '.'));
		}

		public void CreateColumnDate(SSTColumnLocation location, string name)
		{
			_columns[location].Add(new SSTColumnDate(name, DateFormat));
		}

		/// <summary>
		/// Reads the file's lines (empty lines aside); a missing file gives none.
		/// </summary>
		public void ReadFile(string fileName)
		{
			_lines.Clear();
			_position = -1;
			if (!File.Exists(fileName))
				return;
			foreach (string line in File.ReadAllLines(fileName, Encoding.GetEncoding(1251)))
			{
				if (line.Trim().Length > 0)
					_lines.Add(line);
			}
		}

		protected bool hasMoreData()
		{
			return _position < _lines.Count - 1;
		}

		private SSTColumnLocation Location
		{
			get { return _position == 0 ? SSTColumnLocation.Header : SSTColumnLocation.Body; }
		}

		/// <summary>
		/// Moves to the next line; returns the part it belongs to.
		/// </summary>
		public SSTColumnLocation ReadLine()
		{
			_position++;
			return Location;
		}

		/// <summary>
		/// The value of the field of the current line (null when the line is of the other part, the
		/// field is unknown or empty). The header can be read while on any line.
		/// </summary>
		public object GetValue(SSTColumnLocation location, string name)
		{
			int index = location == SSTColumnLocation.Header ? 0 : _position;
			if (index < 0 || index >= _lines.Count || (location == SSTColumnLocation.Body && index == 0))
				return null;
			string line = _lines[index];
			int start = 0;
			foreach (SSTColumn column in _columns[location])
			{
				if (column.Name == name)
				{
					if (start >= line.Length)
						return null;
					return column.Parse(line.Substring(start, Math.Min(column.Length, line.Length - start)));
				}
				start += column.Length;
			}
			return null;
		}
	}
}
