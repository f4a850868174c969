// Stand-in for TinyCsvParser (not served here): the row model and the mapping of a row's tokens onto
// a new entity, step by step in the order they were declared.
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;
using TinyCsvParser.Model;

namespace TinyCsvParser.Model
{
    public class TokenizedRow(string[] tokens)
    {
        public string[] Tokens { get; } = tokens;
    }
}

namespace TinyCsvParser.Mapping
{
    /// <summary>Result is null for a row that failed to map.</summary>
    public class CsvMappingResult<TEntity>
    {
        public TEntity? Result { get; init; }
    }

    public interface ICsvMapping<TEntity>
    {
        CsvMappingResult<TEntity> Map(TokenizedRow values);
    }

    public abstract class CsvMapping<TEntity> : ICsvMapping<TEntity> where TEntity : new()
    {
        private readonly List<Func<TEntity, TokenizedRow, bool>> _steps = new();

        /// <summary>The column's token converted to the property's type; a missing column or a failed
        /// conversion fails the row.</summary>
        protected void MapProperty<TProperty>(int columnIndex, Expression<Func<TEntity, TProperty>> property)
        {
            var info = (PropertyInfo)((MemberExpression)property.Body).Member;
            var converter = TypeDescriptor.GetConverter(typeof(TProperty));
            _steps.Add((entity, row) =>
            {
                if (columnIndex >= row.Tokens.Length) return false;
                object? value;
                try { value = converter.ConvertFromInvariantString(row.Tokens[columnIndex]); }
                catch (Exception) { return false; }
                info.SetValue(entity, value);
                return true;
            });
        }

        /// <summary>Returning false fails the row; an exception thrown by the action is not caught.</summary>
        protected void MapUsing(Func<TEntity, TokenizedRow, bool> action) => _steps.Add(action);

        public CsvMappingResult<TEntity> Map(TokenizedRow values)
        {
            var entity = new TEntity();
            return new CsvMappingResult<TEntity> { Result = _steps.All(step => step(entity, values)) ? entity : default };
        }
    }
}
