/*
 * Extension methods that read or write the property that a lambda such as () => obj.Name refers
 * to.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;

namespace SYRERIX.Core
{
    public static class ExpressionHelpers
    {
        public static T GetPropertyValue<T>(this Expression<Func<T>> lamba)
        {
            // The expression is compiled again on every call.
            return lamba.Compile().Invoke();
        }

        public static void SetPropertyValue<T>(this Expression<Func<T>> lamba, T value)
        {
            // The body must be a member access to a property, or these casts throw. The owner
            // expression is compiled and run to get the instance whose property is set.
            var expression = (MemberExpression)lamba.Body;
            var propertyInfo = (PropertyInfo)expression.Member;
            object target = Expression.Lambda(expression.Expression).Compile().DynamicInvoke();
            propertyInfo.SetValue(target, value);
        }
    }
}
