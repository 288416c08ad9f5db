// Stand-in for the runtime library's BaseClasses.Data.WhereClause: a boolean filter built term by term
// (iAND/iOR, left to right: a iAND b iOR c = (a AND b) OR c); GetFilter hands it to the table queries.
namespace BaseClasses.Data
{
    public class WhereClause
    {
        private BaseFilter _filter;

        public WhereClause()
        {
            RunQuery = true;
        }

        // False = the caller should not query at all; adding a term sets it back to true.
        public bool RunQuery { get; set; }

        // The accumulated filter, or null when no term was added.
        public BaseFilter GetFilter()
        {
            return _filter;
        }

        public void iAND(WhereClause clause)
        {
            Add(CompoundFilter.CompoundingOperators.And_Operator, clause.GetFilter());
        }

        public void iAND(BaseColumn column, BaseFilter.ComparisonOperator op, string value)
        {
            Add(CompoundFilter.CompoundingOperators.And_Operator, new ColumnValueFilter(column, value, op));
        }

        public void iOR(BaseColumn column, BaseFilter.ComparisonOperator op, string value)
        {
            Add(CompoundFilter.CompoundingOperators.Or_Operator, new ColumnValueFilter(column, value, op));
        }

        // The two flags (text-search / unused) do not change the SQL: LIKE matching is already case-insensitive.
        public void iAND(BaseColumn column, BaseFilter.ComparisonOperator op, string value, bool flag1, bool flag2)
        {
            iAND(column, op, value);
        }

        public void iOR(BaseColumn column, BaseFilter.ComparisonOperator op, string value, bool flag1, bool flag2)
        {
            iOR(column, op, value);
        }

        private void Add(CompoundFilter.CompoundingOperators op, BaseFilter term)
        {
            _filter = BaseFilter.CombineFilters(op, _filter, term);
            RunQuery = true;
        }
    }
}
