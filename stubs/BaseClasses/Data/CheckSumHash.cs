// Stand-in for the runtime library's BaseClasses.Data.CheckSumHash: the optimistic-concurrency token of a
// record (a hash of its row values as read from the database).
namespace BaseClasses.Data
{
    public class CheckSumHash
    {
        public string Value { get; private set; }

        internal CheckSumHash(string value)
        {
            Value = value;
        }
    }
}
