using System.Globalization;
using CsvHelper;
using CsvHelper.Configuration;

namespace Works.Dispatcher.Web.Utils;

/// <summary>
/// Shared CsvHelper reading for the uploaded CSV files: fields are read by column index.
/// </summary>
public static class CSVUtils
{
    /// <summary>
    /// A short row reads its missing fields as null and a stray quote is kept as text, instead of
    /// failing the whole file.
    /// </summary>
    public static readonly CsvConfiguration Config = new(CultureInfo.InvariantCulture)
    {
        MissingFieldFound = null,
        BadDataFound = null
    };

    /// <summary>
    /// Dates as the exports write them, day first: "27/03/2025 02:15 PM", "27/03/2025 14:15" or
    /// "27/03/2025".
    /// </summary>
    public static class DateTimeConverter
    {
        private static readonly string[] Formats = ["d/M/yyyy h:mm tt", "d/M/yyyy H:mm", "d/M/yyyy"];

        public static bool TryConvert(string value, out DateTime result) =>
            DateTime.TryParseExact(value, Formats, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out result);
    }

    /// <summary>
    /// The field at index as a decimal, e.g. "$1,234.50" or "-12.5"; an empty or unreadable field
    /// gives 0.
    /// </summary>
    public static decimal ReadDecimal(CsvReader reader, int index) =>
        decimal.TryParse((reader.GetField<string>(index) ?? string.Empty).Replace("$", ""), NumberStyles.Number,
            CultureInfo.InvariantCulture, out var value) ? value : 0m;
}
