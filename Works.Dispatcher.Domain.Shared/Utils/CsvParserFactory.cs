/*
 * Builds TinyCsvParser parsers for any given mapping that skip the first (header) line and split
 * fields on commas.
 */
using TinyCsvParser;
using TinyCsvParser.Mapping;

namespace Works.Dispatcher.Utils
{
    public class CsvParserFactory
    {
        public static CsvParser<T> Create<T>(ICsvMapping<T> csvMapper)
        {
            var csvParserOptions = new CsvParserOptions(true, ',');
            return new CsvParser<T>(csvParserOptions, csvMapper);
        }

    }
}
