/*
 * Loads the rows of one stage from a tab-delimited, quote-aware UTF-8 text file. Read turns its
 * second argument into a stage number, clears earlier rows and scans each record. A row with
 * "GUID" in its fourth field becomes the titles, an END/MAIN row stops the scan, and rows with no
 * numeric field are skipped. Rows whose Stage column equals the stage number are kept in Rows.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using BRASAREX.WelmeRen.Common;
using Microsoft.VisualBasic.FileIO;

namespace BRASAREX.CadIntegration.UI.Import_From_Ventsim
{
	public class CustomReaderCSV
	{
		public char Separator { get; set; } = ';';

		public IList<string[]> Rows => _rows;

		public IList<string> Titles => _titles;

		/// <summary>
		/// Turns the stage argument into the number compared with the Stage column: a non-number or
		/// 0 becomes 1, so "3" gives 3 and "abc" gives 1.
		/// </summary>
		private int NormalizeStages(string item)
		{
			var number = 0;

			if (int.TryParse(item, out var parsed))
			{
				number = parsed;
			}

			if (number == 0)
			{
				number = 1;
			}

			return number;
		}

		public void Read(string fileName, string separator)
		{
			// The second argument is read as the stage number, not as a delimiter; the delimiter
			// is fixed to tab below.
			var stages = NormalizeStages(separator);

			if (fileName == null)
			{
				throw new ArgumentNullException(nameof(fileName));
			}

			// Only rows are cleared; titles from an earlier file stay until a new GUID row
			// replaces them.
			_rows.Clear();

			ErrorHandler.TryExecuteFileAction(() =>
			{
				using var reader = new StreamReader(fileName,Encoding.UTF8);
				using var csvReader = new TextFieldParser(reader)
					{
						Delimiters = new string[] {"\t"}, HasFieldsEnclosedInQuotes = true
					};
				while (!csvReader.EndOfData)
				{
					var items = csvReader.ReadFields();

					// находя подуровень отвечающий за заголовки стадий 
					if (items != null && items.Length > 10 && items[3] == "GUID")
					{
						// This runs before the text-only filter below, which would otherwise skip
						// the all-text header row.
						_titles = items.ToList();
					}

					// если закончились стадии то выходим из цикла
					if (items != null && items[0] == "END" && items[1] == "MAIN")
					{
						// This is checked before the filter because the END/MAIN row is all text
						// and would otherwise just be skipped.
						break;
					}

					// добавить слои
					// отфильтровываем нулевые строки
					if (items.Length > 1)
					{
						// Commas become dots before parsing, so "1,5" counts as a number and keeps
						// its row.
						if (items.All(s =>
						{
							return !double.TryParse(s.Replace(",", "."), NumberStyles.Any,
								new CultureInfo("en-US"), out _);
						}))
						{
							continue;
						}
					}


					// The Stage column is found by title, so with stage 2 a row whose Stage field
					// is "2" is added.
					if (_titles != null && _titles.Count > 0 && _titles.IndexOf("Stage") != -1 &&
					    int.Parse(items[_titles.IndexOf("Stage")]) == stages)
					{
						_rows.Add(items);
					}
				}
			});
		}

		private List<string[]> _rows = new List<string[]>();
		private List<string> _titles = new List<string>();
	}
}
