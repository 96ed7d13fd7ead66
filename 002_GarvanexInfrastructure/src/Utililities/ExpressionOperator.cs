/*
 * Reads member access chains out of expression trees. GetMemberExpression accepts a member
 * expression directly, or a lambda whose body is a member access, possibly wrapped in a unary node
 * such as a conversion. GetPropertyPath walks that chain from the innermost member outward into a
 * dotted name.
 */
using System.Linq.Expressions;
using System.Text;

namespace Garvanex.Infrastructure.Utililities
{
    public static class ExpressionOperator
    {
        public static MemberExpression GetMemberExpression(Expression expression)
        {
            // try to get the member expression
            var memberExpression = expression as MemberExpression;

            // if it's not a member expression, verify if it's a lambda expression
            if (memberExpression != null)
            {
                return memberExpression;
            }

            if (!(expression is LambdaExpression))
            {
                return null;
            }

            var lambdaExpression = expression as LambdaExpression;

            // from the lambda expression, get the body as a member expression
            var memberExpressionFromLambda = lambdaExpression.Body as MemberExpression;

            if (memberExpressionFromLambda != null)
            {
                return memberExpressionFromLambda;
            }

            var unaryExpressionFromLambda = lambdaExpression.Body as UnaryExpression;

            // Assumes the unary operand is a member access; a unary over anything else makes the
            // cast throw.
            return unaryExpressionFromLambda != null
                ? (MemberExpression)unaryExpressionFromLambda.Operand
                : null;
        }

        public static string GetPropertyPath(Expression expr)
        {
            var target = new StringBuilder();
            MemberExpression me = GetMemberExpression(expr);

            // Builds right to left: for x => x.A.B it inserts B, then A before it, and stops when
            // the remaining expression is the parameter, giving "A.B".
            do
            {
                if (target.Length > 0)
                    target.Insert(0, ".");

                target.Insert(0, me.Member.Name);

                me = GetMemberExpression(me.Expression);
            }
            while (me != null);
            
            return target.ToString();
        }
    }
}
