using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// Reads the rows of a CSV text asset. Columns are split at Delimiter. A column that starts with
/// Quote runs to the closing quote and may hold delimiters and line breaks; a doubled quote in it
/// stands for one quote character. Values are not trimmed.
/// </summary>
public class CsvFileReader : CsvFileCommon, IDisposable
{
	private StringReader _reader;
	private EmptyLineBehavior _emptyLineBehavior;

	public CsvFileReader(TextAsset textAsset, EmptyLineBehavior emptyLineBehavior)
	{
		_reader = new StringReader(textAsset.text);
		_emptyLineBehavior = emptyLineBehavior;
	}

	/// <summary>
	/// Replaces the contents of columns with the next row; false at the end of the text. An empty
	/// line gives no column, one empty column, is skipped or ends the reading, as the
	/// EmptyLineBehavior says.
	/// </summary>
	public bool ReadRow(List<string> columns)
	{
		string line;
		while (true)
		{
			line = _reader.ReadLine();
			if (null == line)
			{
				return false;
			}
			if (0 < line.Length)
			{
				break;
			}

			switch (_emptyLineBehavior)
			{
				case EmptyLineBehavior.NoColumns:
					columns.Clear();
					return true;
				case EmptyLineBehavior.EmptyColumn:
					columns.Clear();
					columns.Add(string.Empty);
					return true;
				case EmptyLineBehavior.EndOfFile:
					return false;
			}
		}

		columns.Clear();
		int pos = 0;
		while (true)
		{
			StringBuilder value = new StringBuilder();
			if (pos < line.Length && Quote == line[pos])
			{
				pos++;
				while (true)
				{
					if (pos == line.Length)
					{
						// The quoted value goes on in the next line.
						string nextLine = _reader.ReadLine();
						if (null == nextLine)
						{
							break;
						}
						value.Append('\n');
						line = nextLine;
						pos = 0;
						continue;
					}
					if (Quote == line[pos])
					{
						if (pos + 1 < line.Length && Quote == line[pos + 1])
						{
							value.Append(Quote);
							pos += 2;
							continue;
						}
						pos++;
						break;
					}
					value.Append(line[pos++]);
				}
			}

			while (pos < line.Length && Delimiter != line[pos])
			{
				value.Append(line[pos++]);
			}
			columns.Add(value.ToString());

			if (pos >= line.Length)
			{
				break;
			}
			// Skips the delimiter; one at the end of the line leaves an empty last column.
			pos++;
		}

		return true;
	}

	public void Dispose()
	{
		_reader.Dispose();
	}
}
