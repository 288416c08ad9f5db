// Stand-in for the runtime library's record and table interfaces (BaseClasses.IRecord, IPrimaryKeyRecord,
// ITable, ISingleton): PrimaryKeyRecord and PrimaryKeyTable implement them; the app tables and records use them.
using System.Collections;
using BaseClasses.Data;

namespace BaseClasses
{
    public interface IRecord
    {
    }

    public interface IPrimaryKeyRecord : IRecord
    {
        void Create();
        KeyValue GetID();
        void SetString(string value, BaseColumn col);
    }

    public interface ITable
    {
        ArrayList GetRecordList(BaseFilter filter, OrderBy orderBy, int pageNumber, int batchSize);
        ArrayList GetRecordList(BaseFilter filter, OrderBy orderBy, int pageNumber, int batchSize, ref int totalRows);
    }

    // Marker of the app's table singletons.
    public interface ISingleton
    {
    }
}
