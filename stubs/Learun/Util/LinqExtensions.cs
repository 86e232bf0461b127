// Stand-in for Learun.Util (Learun framework): LinqExtensions, the combination of query conditions.
using System;
using System.Linq.Expressions;

namespace Learun.Util
{
    /// <summary>
    /// Linq 条件拼接
    /// </summary>
    public static class LinqExtensions
    {
        /// <summary>
        /// 恒真条件
        /// </summary>
        public static Expression<Func<T, bool>> True<T>()
        {
            return param => true;
        }

        /// <summary>
        /// 恒假条件
        /// </summary>
        public static Expression<Func<T, bool>> False<T>()
        {
            return param => false;
        }

        /// <summary>
        /// 条件与
        /// </summary>
        public static Expression<Func<T, bool>> And<T>(this Expression<Func<T, bool>> first, Expression<Func<T, bool>> second)
        {
            return Compose(first, second, Expression.AndAlso);
        }

        /// <summary>
        /// 条件或
        /// </summary>
        public static Expression<Func<T, bool>> Or<T>(this Expression<Func<T, bool>> first, Expression<Func<T, bool>> second)
        {
            return Compose(first, second, Expression.OrElse);
        }

        private static Expression<Func<T, bool>> Compose<T>(Expression<Func<T, bool>> first, Expression<Func<T, bool>> second, Func<Expression, Expression, Expression> merge)
        {
            var parameter = first.Parameters[0];
            var secondBody = new ParameterRebinder(second.Parameters[0], parameter).Visit(second.Body);
            return Expression.Lambda<Func<T, bool>>(merge(first.Body, secondBody), parameter);
        }

        /// <summary>
        /// 把一个参数换成另一个参数
        /// </summary>
        private class ParameterRebinder : ExpressionVisitor
        {
            private readonly ParameterExpression from;
            private readonly ParameterExpression to;

            public ParameterRebinder(ParameterExpression from, ParameterExpression to)
            {
                this.from = from;
                this.to = to;
            }

            protected override Expression VisitParameter(ParameterExpression node)
            {
                return node == from ? to : base.VisitParameter(node);
            }
        }
    }
}
