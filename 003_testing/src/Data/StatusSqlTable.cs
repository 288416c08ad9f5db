/*
 * Empty subclass, so every behavior is inherited unchanged from BaseStatusSqlTable.
 */
using System.Data.Common;
using System.Data.SqlClient;
using testing.Business;

namespace testing.Data
{
  public class StatusSqlTable : BaseStatusSqlTable
  {

  }
}
