using System;
using System.Linq;
using System.Linq.Expressions;

namespace JALRINEX.Repository.Common
{
    /// <summary>
    /// Builds search predicates from a model: one condition for each named property that has a
    /// value in the model, all of them joined with AND.
    /// </summary>
    public static class ExpressionBuilder
    {
        /// <summary>
        /// A string property matches when the column contains the model's text; any other
        /// property matches on equality. Properties that are null or empty in the model are left
        /// out, so a model with none of them set matches every row. The values are read from the
        /// model when the query runs, so they reach the database as parameters.
        /// </summary>
        public static Expression<Func<T, bool>> BuildPredicate<T>(T model, string commaSeparatedProperties)
        {
            ParameterExpression parameter = Expression.Parameter(typeof(T), "x");
            Expression body = null;
            foreach (string name in commaSeparatedProperties.Split(',').Select(x => x.Trim()).Where(x => x.Length > 0))
            {
                var property = typeof(T).GetProperty(name);
                object value = property.GetValue(model, null);
                if (value == null || (value is string && string.IsNullOrEmpty((string)value)))
                {
                    continue;
                }
                Expression column = Expression.Property(parameter, property);
                Expression modelValue = Expression.Property(Expression.Constant(model, typeof(T)), property);
                Expression condition = property.PropertyType == typeof(string)
                    ? (Expression)Expression.Call(column, typeof(string).GetMethod("Contains", new[] { typeof(string) }), modelValue)
                    : Expression.Equal(column, modelValue);
                body = body == null ? condition : Expression.AndAlso(body, condition);
            }
            return Expression.Lambda<Func<T, bool>>(body ?? Expression.Constant(true), parameter);
        }
    }
}
