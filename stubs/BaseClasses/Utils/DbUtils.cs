// Stand-in for the runtime library's BaseClasses.Utils.DbUtils: the per-request transaction scope of the
// event handlers (Start ... page Commit/RollBack ... End). See BaseClasses.Data.DbConnections.
using BaseClasses.Data;

namespace BaseClasses.Utils
{
    public static class DbUtils
    {
        public static void StartTransaction()
        {
            DbConnections.Start();
        }

        // Rolls back what was not committed and closes; safe when nothing was started.
        public static void EndTransaction()
        {
            DbConnections.End();
        }

        // For the page's CommitTransaction(sender).
        public static void CommitTransaction()
        {
            DbConnections.Commit();
        }

        // For the page's RollBackTransaction(sender).
        public static void RollBackTransaction()
        {
            DbConnections.RollBack();
        }
    }
}
