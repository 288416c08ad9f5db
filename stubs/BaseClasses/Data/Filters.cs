// Stand-in for the runtime library's filters (BaseClasses.Data.BaseFilter, SqlFilter, ColumnValueFilter,
// CompoundFilter): a filter renders itself as a SQL condition, taking values as command parameters.
using System;
using System.Collections.Generic;

namespace BaseClasses.Data
{
    public abstract class BaseFilter
    {
        public enum ComparisonOperator
        {
            EqualsTo,
            Equals = EqualsTo,
            Contains,
            Starts_With,
            StartsWith = Starts_With,
            BeginsWith = Starts_With,
            BeingWith = Starts_With,
            EqualsStart = Starts_With,
            Like,
            Greater_Than_Or_Equal,
            GreaterThanOrEqualsTo = Greater_Than_Or_Equal,
            EqualsOrGreaterThan = Greater_Than_Or_Equal,
            Less_Than_Or_Equal,
            LessThanOrEqualsTo = Less_Than_Or_Equal,
            EqualsOrLessThan = Less_Than_Or_Equal
        }

        internal abstract string ToSql(SqlParams parameters);

        // a combined with b; either may be null.
        public static BaseFilter CombineFilters(CompoundFilter.CompoundingOperators op, BaseFilter a, BaseFilter b)
        {
            if (a == null)
            {
                return b;
            }
            if (b == null)
            {
                return a;
            }
            return new CompoundFilter(op, a, b);
        }

        // Rows whose user id column equals userId.
        public static ColumnValueFilter CreateUserIdFilter(ITable table, string userId)
        {
            return new ColumnValueFilter(((IUserTable)table).UserIdColumn, userId, ComparisonOperator.EqualsTo);
        }

        // Rows whose user name and password equal the given ones (a null one is not checked).
        public static BaseFilter CreateUserAuthenticationFilter(ITable table, string userName, string password)
        {
            IUserIdentityTable users = (IUserIdentityTable)table;
            BaseFilter filter = null;
            if (userName != null)
            {
                filter = new ColumnValueFilter(users.UserNameColumn, userName, ComparisonOperator.EqualsTo);
            }
            if (password != null)
            {
                filter = CombineFilters(CompoundFilter.CompoundingOperators.And_Operator, filter,
                    new ColumnValueFilter(users.UserPasswordColumn, password, ComparisonOperator.EqualsTo));
            }
            return filter;
        }
    }

    // A raw SQL condition given by the app.
    public class SqlFilter : BaseFilter
    {
        private readonly string _sql;

        public SqlFilter(string sql)
        {
            _sql = sql;
        }

        internal override string ToSql(SqlParams parameters)
        {
            return "(" + _sql + ")";
        }
    }

    // column <op> value, the value given as text and converted to the column's type.
    public class ColumnValueFilter : BaseFilter
    {
        private readonly BaseColumn _column;
        private readonly string _value;
        private readonly ComparisonOperator _op;

        internal ColumnValueFilter(BaseColumn column, string value, ComparisonOperator op)
        {
            _column = column;
            _value = value;
            _op = op;
        }

        internal override string ToSql(SqlParams parameters)
        {
            string col = SqlParams.Quote(_column.DbName);
            switch (_op)
            {
                case ComparisonOperator.Contains:
                case ComparisonOperator.Like:
                    return col + " LIKE " + parameters.Add("%" + _value + "%");
                case ComparisonOperator.Starts_With:
                    return col + " LIKE " + parameters.Add(_value + "%");
            }
            object typed = _column.ParseText(_value);
            if (typed == null)
            {
                return col + " IS NULL";
            }
            string p = parameters.Add(SqlParams.ToDbValue(typed));
            switch (_op)
            {
                case ComparisonOperator.Greater_Than_Or_Equal:
                    return col + " >= " + p;
                case ComparisonOperator.Less_Than_Or_Equal:
                    return col + " <= " + p;
                default:
                    return col + " = " + p;
            }
        }
    }

    // Two or more filters joined by AND or OR.
    public class CompoundFilter : BaseFilter
    {
        public enum CompoundingOperators
        {
            And_Operator,
            Or_Operator
        }

        private readonly CompoundingOperators _op;
        private readonly List<BaseFilter> _filters = new List<BaseFilter>();

        internal CompoundFilter(CompoundingOperators op, BaseFilter a, BaseFilter b)
        {
            _op = op;
            _filters.Add(a);
            _filters.Add(b);
        }

        internal override string ToSql(SqlParams parameters)
        {
            string join = _op == CompoundingOperators.Or_Operator ? " OR " : " AND ";
            List<string> parts = new List<string>();
            foreach (BaseFilter f in _filters)
            {
                parts.Add(f.ToSql(parameters));
            }
            return "(" + string.Join(join, parts.ToArray()) + ")";
        }
    }
}
