/*
 * Loads the data rows of a delimited text file into Rows. Read first checks that the first
 * non-blank line contains the separator, then parses the file with quoted fields. It keeps only
 * rows in which at least one field reads as a number, and drops a trailing empty field.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using BRASAREX.WelmeRen.Common;
using Microsoft.VisualBasic.FileIO;

namespace BRASAREX.CadIntegration
{
    /// <summary>
    /// Чтение строк CSV файла: поля в кавычках, строки без единого числа (заголовки, разделители
    /// разделов "---") пропускаются, пустое поле после разделителя в конце строки отбрасывается.
    /// </summary>
    public sealed class ReadCsvTask
    {
        public char Separator { get; set; } = ';';

        public IList<string[]> Rows => _rows;

        /// <summary>
        /// Первая непустая строка файла должна содержать разделитель, иначе InvalidDelimiterException.
        /// </summary>
        public void Read(string fileName, string separator)
        {
            if (fileName == null)
            {
                throw new ArgumentNullException(nameof(fileName));
            }

            // Rows from a previous Read are discarded even when the file turns out to be empty.
            _rows.Clear();
            var firstLine = File.ReadLines(fileName, Encoding.UTF8).FirstOrDefault(l => l.Trim().Length > 0);
            if (firstLine == null)
            {
                // An empty or whitespace-only file leaves Rows empty without raising an error.
                return;
            }

            if (!firstLine.Contains(separator))
            {
                throw new InvalidDelimiterException(IoC.LanguageIsEnglish
                    ? $"The file has no \"{separator}\" separator: {fileName}"
                    : $"В файле нет разделителя \"{separator}\": {fileName}");
            }

            using var csvReader = new TextFieldParser(fileName, Encoding.UTF8)
            {
                Delimiters = new[] { Separator.ToString() },
                HasFieldsEnclosedInQuotes = true
            };
            while (!csvReader.EndOfData)
            {
                var items = csvReader.ReadFields();
                // A row is kept if any field parses as a number after commas become dots. For
                // example, "Id;Name" is skipped and "12;Drift" is kept.
                if (items == null || items.All(s => !double.TryParse(s.Replace(',', '.'), NumberStyles.Any,
                        CultureInfo.InvariantCulture, out _)))
                {
                    continue;
                }

                // Example: "1;2;" splits into 1, 2 and an empty field, and is stored as just 1 and
                // 2.
                _rows.Add(items.Length > 1 && items[items.Length - 1].Length == 0
                    ? items.Take(items.Length - 1).ToArray()
                    : items);
            }
        }

        private readonly List<string[]> _rows = new List<string[]>();
    }
}
