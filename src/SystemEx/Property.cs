using System;
using System.Linq.Expressions;

namespace WELNEVEL.SystemEx
{
    /// <summary>
    /// Helpers that read member names from expressions.
    /// </summary>
    public static class Property
    {
        /// <summary>
        /// Returns the name of the member in an expression such as () => Value
        /// </summary>
        public static string GetPropertyName(Expression<Func<object>> expression)
        {
            Expression body = expression.Body;
            // A value-type member is boxed, so the member access is wrapped in a conversion.
            UnaryExpression conversion = body as UnaryExpression;
            if (conversion != null)
            {
                body = conversion.Operand;
            }

            return ((MemberExpression)body).Member.Name;
        }
    }
}
