// Stand-in for the CSVFile package, which no registry serves here: its CSVSettings and a
// CSVReader that hands the parsing to CsvHelper.
using CsvHelper;
using CsvHelper.Configuration;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;

namespace CSVFile
{
    public class CSVSettings
    {
        public char FieldDelimiter { get; set; } = ',';

        public char TextQualifier { get; set; } = '"';

        public string LineSeparator { get; set; } = "\n";

        public bool HeaderRowIncluded { get; set; } = true;

        public bool AllowSepLine { get; set; } = true;
    }

    public class CSVReader
    {
        readonly TextReader reader;
        readonly CSVSettings settings;

        public CSVReader(TextReader reader, CSVSettings settings)
        {
            this.reader = reader;
            this.settings = settings;
        }

        // Records end at \r\n, \n or \r. A first line "sep=X" names the delimiter and is skipped
        // when AllowSepLine is set; the header row is skipped when HeaderRowIncluded is set.
        public IEnumerable<string[]> Lines()
        {
            var text = reader.ReadToEnd();
            var delimiter = settings.FieldDelimiter;
            var sepLine = Regex.Match(text, @"\Asep=(.)(\r\n|\n|\r|\z)");
            if (settings.AllowSepLine && sepLine.Success)
            {
                delimiter = sepLine.Groups[1].Value[0];
                text = text.Substring(sepLine.Length);
            }
            var config = new CsvConfiguration(CultureInfo.InvariantCulture) { Delimiter = delimiter.ToString(), Quote = settings.TextQualifier };
            using (var parser = new CsvParser(new StringReader(text), config))
            {
                var skipHeader = settings.HeaderRowIncluded;
                while (parser.Read())
                {
                    if (!skipHeader)
                    {
                        yield return parser.Record;
                    }
                    skipHeader = false;
                }
            }
        }
    }
}
