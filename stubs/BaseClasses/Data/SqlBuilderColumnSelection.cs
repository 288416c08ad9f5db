// Stand-in for the runtime library's BaseClasses.Data.SqlBuilderColumnSelection / SqlBuilderColumnOperation:
// the columns (optionally aggregated) of a value-list or statistics query.
using System.Collections.Generic;

namespace BaseClasses.Data
{
    public class SqlBuilderColumnSelection
    {
        internal readonly bool Distinct;
        internal readonly List<SqlBuilderColumnOperation> Columns = new List<SqlBuilderColumnOperation>();

        // flag1 does not change the query; distinct = one row per distinct value.
        public SqlBuilderColumnSelection(bool flag1, bool distinct)
        {
            Distinct = distinct;
        }

        public void AddColumn(BaseColumn column)
        {
            Columns.Add(new SqlBuilderColumnOperation(column, null));
        }

        public void AddColumn(BaseColumn column, SqlBuilderColumnOperation.OperationType operation)
        {
            Columns.Add(new SqlBuilderColumnOperation(column, operation));
        }
    }

    public class SqlBuilderColumnOperation
    {
        public enum OperationType
        {
            Sum,
            SUM = Sum,
            OPERATION_SUM = Sum,
            Count,
            COUNT = Count,
            OPERATION_COUNT = Count
        }

        internal readonly BaseColumn Column;
        internal readonly OperationType? Operation;

        internal SqlBuilderColumnOperation(BaseColumn column, OperationType? operation)
        {
            Column = column;
            Operation = operation;
        }

        internal string ToSql()
        {
            string col = SqlParams.Quote(Column.DbName);
            if (Operation == OperationType.Sum)
            {
                return "SUM(" + col + ")";
            }
            if (Operation == OperationType.Count)
            {
                return "COUNT(" + col + ")";
            }
            return col;
        }
    }
}
