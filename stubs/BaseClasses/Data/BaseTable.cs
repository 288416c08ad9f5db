// Stand-in for the runtime library's BaseClasses.Data.BaseTable: a table's definition and the paging constants
// (page numbers are 0-based; MAX_BATCH_SIZE = all rows).
namespace BaseClasses.Data
{
    public class BaseTable
    {
        public const int MIN_PAGE_NUMBER = 0;
        public const int MIN_BATCH_SIZE = 1;
        public const int MAX_BATCH_SIZE = int.MaxValue;

        public TableDefinition TableDefinition { get; set; }
    }
}
