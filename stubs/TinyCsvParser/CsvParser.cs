// Stand-in for TinyCsvParser (not served here): parser options and the parser that splits CSV text
// into rows of tokens (quoted fields may hold separators, line breaks and doubled quotes) and maps them.
using System.Text;
using TinyCsvParser.Mapping;
using TinyCsvParser.Model;

namespace TinyCsvParser;

public class CsvParserOptions(bool skipHeader, char fieldsSeparator)
{
    public bool SkipHeader { get; } = skipHeader;
    public char FieldsSeparator { get; } = fieldsSeparator;
}

public class CsvReaderOptions(string[] newLine)
{
    public string[] NewLine { get; } = newLine;
}

public class CsvParser<TEntity>(CsvParserOptions options, ICsvMapping<TEntity> mapping)
{
    public IEnumerable<CsvMappingResult<TEntity>> ReadFromFile(string fileName, Encoding encoding) =>
        ReadFromString(new CsvReaderOptions(["\r\n", "\n"]), File.ReadAllText(fileName, encoding));

    /// <summary>
    /// TinyCsvParser with these options splits the data into lines first and then splits each line
    /// on the separator alone, so a quoted separator or line break ends the field there. This stub
    /// keeps both inside the field.
    /// </summary>
    public IEnumerable<CsvMappingResult<TEntity>> ReadFromString(CsvReaderOptions readerOptions, string csvData) =>
        Tokenize(csvData, readerOptions.NewLine.OrderByDescending(x => x.Length).ToArray())
            .Skip(options.SkipHeader ? 1 : 0)
            .Where(tokens => tokens.Length > 1 || tokens[0].Length > 0) // blank lines are no rows
            .Select(tokens => mapping.Map(new TokenizedRow(tokens)));

    private IEnumerable<string[]> Tokenize(string text, string[] newLines)
    {
        var fields = new List<string>();
        var field = new StringBuilder();
        var quoted = false;
        for (var i = 0; i < text.Length; i++)
        {
            var c = text[i];
            if (quoted)
            {
                if (c != '"') field.Append(c);
                else if (i + 1 < text.Length && text[i + 1] == '"') field.Append(text[++i]);
                else quoted = false;
            }
            else if (c == '"') quoted = true;
            else if (c == options.FieldsSeparator) { fields.Add(field.ToString()); field.Clear(); }
            else if (newLines.FirstOrDefault(n => string.CompareOrdinal(text, i, n, 0, n.Length) == 0) is { } newLine)
            {
                fields.Add(field.ToString()); field.Clear();
                yield return fields.ToArray();
                fields.Clear();
                i += newLine.Length - 1;
            }
            else field.Append(c);
        }
        if (field.Length > 0 || fields.Count > 0) { fields.Add(field.ToString()); yield return fields.ToArray(); }
    }
}
