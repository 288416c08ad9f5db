// Stand-in for the runtime library's BaseClasses.Data.IRelationalDataAdapter: the type of a table's DataAdapter.
namespace BaseClasses.Data
{
    public interface IRelationalDataAdapter
    {
        object AdapterMetaData { get; }
    }
}
