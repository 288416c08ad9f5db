/*
 * Table class that adds only a public parameterless constructor to BaseRolesSqlTable.
 */
namespace testing.Data
{
  using System.Data.SqlTypes;
  using System.Data.Common;

  using BaseClasses;
  using BaseClasses.Data;
  using BaseClasses.Data.SqlProvider;
  using testing.Business;
  
public class RolesSqlTable : BaseRolesSqlTable
{
        public RolesSqlTable() : base()
        {
        }
 }
  
}
