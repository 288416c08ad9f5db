/*
 * Empty subclass of BaseStatusSqlTable, with only a default constructor, since constructors aren't
 * inherited.
 */
using System.Data.Common;
using System.Data.SqlClient;
using velnelio.Business;

namespace velnelio.Data
{
  public class StatusSqlTable : BaseStatusSqlTable
  {

  }
}
