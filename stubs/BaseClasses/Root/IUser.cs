// Stand-in for the runtime library's user/role model interfaces (BaseClasses.IUserRecord, IUserIdentityRecord,
// IUserRoleRecord, IUserTable, IUserIdentityTable, IUserRoleTable): implemented by the app's Users/Roles classes.
using System.Collections;
using BaseClasses.Data;

namespace BaseClasses
{
    public interface IUserRecord : IRecord
    {
        string GetUserId();
    }

    public interface IUserIdentityRecord : IUserRecord
    {
        string GetUserName();
        string GetUserPassword();
        string GetUserEmail();
        string[] GetUserRoles();
    }

    public interface IUserRoleRecord : IUserRecord
    {
        string GetUserRole();
    }

    public interface IUserTable : ITable
    {
        BaseColumn UserIdColumn { get; }
        ArrayList GetRecordList(string userId, BaseFilter filter, OrderBy orderBy, int pageNumber, int batchSize, ref int totalRows);
    }

    public interface IUserIdentityTable : IUserTable
    {
        BaseColumn UserNameColumn { get; }
        BaseColumn UserPasswordColumn { get; }
        BaseColumn UserEmailColumn { get; }
        IUserRoleTable GetUserRoleTable();
        ArrayList GetRecordList(string userName, string userPassword, BaseFilter filter, OrderBy orderBy, int pageNumber, int batchSize, ref int totalRows);
    }

    public interface IUserRoleTable : IUserTable
    {
        BaseColumn UserRoleColumn { get; }
    }
}
