// Stand-in for TinyCsvParser (not served here): the value converters that mappers call directly.
using System.Globalization;

namespace TinyCsvParser.TypeConverter;

public class DecimalConverter(IFormatProvider formatProvider, NumberStyles numberStyles)
{
    public bool TryConvert(string value, out decimal result) =>
        decimal.TryParse(value, numberStyles, formatProvider, out result);
}

/// <summary>Parses exactly the given format (invariant culture: AM/PM designators).</summary>
public class DateTimeConverter(string dateTimeFormat)
{
    public bool TryConvert(string value, out DateTime result) =>
        DateTime.TryParseExact(value, dateTimeFormat, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out result);
}
