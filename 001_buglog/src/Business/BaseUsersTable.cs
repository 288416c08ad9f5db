/*
 * Describes the Users table to the runtime library and lets its sign-in code treat this table as
 * the identity table. Explicit interface members map the generic user id, name, password and
 * e-mail columns onto UserId0, UserName0, Password and TesterEMail. GetUserRoleTable sends role
 * lookups to RolesTable.Instance. The two GetRecordList overloads narrow the caller's filter with
 * an AND term before handing it to the ITable query. As with the other tables, creating
 * UsersTable.Instance runs Initialize once, column properties index the parsed definition by
 * position, and the static methods wrap the singleton.
 */
using System;
using System.Collections;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;

namespace buglog.Business
{
/// <summary>
/// The generated superclass for the <see cref="UsersTable"></see> class: the schema of the
/// database table 'Users', the sign-in table of the application (UserId, UserName, Password,
/// TesterEMail; roles come from <see cref="RolesTable"/>).
/// </summary>
[Serializable]
public class BaseUsersTable : PrimaryKeyTable, IUserIdentityTable
{
        /// <summary>
        /// Explicit implementations are reachable only through an interface reference, so library
        /// code gets the concrete columns without these names appearing on the class's public
        /// surface.
        /// </summary>
        BaseClasses.Data.BaseColumn IUserTable.UserIdColumn
        {
            get { return this.UserId0Column; }
        }

        BaseClasses.Data.BaseColumn IUserIdentityTable.UserNameColumn
        {
            get { return this.UserName0Column; }
        }

        /// <summary>
        /// Maps the identity password onto Password, which is index 3 of the definition.
        /// </summary>
        BaseClasses.Data.BaseColumn IUserIdentityTable.UserPasswordColumn
        {
            get { return this.PasswordColumn; }
        }

        BaseClasses.Data.BaseColumn IUserIdentityTable.UserEmailColumn
        {
            // The interface's e-mail column is TesterEMail.
            get { return this.TesterEMailColumn; }
        }

        /// <summary>
        /// Roles live in a separate table, and returning the singleton keeps every caller on the
        /// same RolesTable object.
        /// </summary>
        public virtual IUserRoleTable GetUserRoleTable()
        {
            return RolesTable.Instance;
        }

        /// <summary>
        /// The records of the filter that belong to the user userId (all of them when null).
        /// </summary>
        public virtual System.Collections.ArrayList GetRecordList(string userId, BaseClasses.Data.BaseFilter filter, BaseClasses.Data.OrderBy orderBy, int pageNumber, int batchSize, ref int totalRows)
        {
            // When userId is null, the filter is passed on unchanged. Otherwise the user-id
            // condition is ANDed onto it, so a row must meet both.
            if (userId != null)
            {
                filter = BaseClasses.Data.BaseFilter.CombineFilters(BaseClasses.Data.CompoundFilter.CompoundingOperators.And_Operator, filter, BaseClasses.Data.BaseFilter.CreateUserIdFilter(this, userId));
            }
            // The signature here differs from the ITable GetRecordList, so the cast calls that
            // method and this overload does not recurse. totalRows comes back through the same
            // ref.
            return ((ITable)this).GetRecordList(filter, orderBy, pageNumber, batchSize, ref totalRows);
        }

        /// <summary>
        /// The records of the filter whose user name and password match (sign-in); with both null,
        /// only the filter applies.
        /// </summary>
        public virtual System.Collections.ArrayList GetRecordList(string userName, string userPassword, BaseClasses.Data.BaseFilter filter, BaseClasses.Data.OrderBy orderBy, int pageNumber, int batchSize, ref int totalRows)
        {
            // Either value alone adds the authentication term. For example, a user name with a
            // null password still adds it, and what that null matches is decided by
            // CreateUserAuthenticationFilter.
            if (userName != null || userPassword != null)
            {
                filter = BaseClasses.Data.BaseFilter.CombineFilters(BaseClasses.Data.CompoundFilter.CompoundingOperators.And_Operator, filter, BaseClasses.Data.BaseFilter.CreateUserAuthenticationFilter(this, userName, userPassword));
            }
            return ((ITable)this).GetRecordList(filter, orderBy, pageNumber, batchSize, ref totalRows);
        }

        private readonly string TableDefinitionString = UsersDefinition.GetXMLString();

        // This class is a singleton, so BaseUsersTable only has a protected constructor.
        protected BaseUsersTable()
        {
            // This is a virtual call from the constructor, so an override in UsersTable runs
            // before UsersTable's own constructor body.
            Initialize();
        }

        /// <summary>
        /// Order matters: the definition is filled before the connection name is read from it, and
        /// the adapter gets that name before its metadata is copied into the definition.
        /// </summary>
        protected virtual void Initialize()
        {
            XmlTableDefinition def = new XmlTableDefinition(this.TableDefinitionString);
            this.TableDefinition = new TableDefinition();
            // This resolves to "buglog.Business.UsersTable, App_Code".
            this.TableDefinition.TableClassName = System.Reflection.Assembly.CreateQualifiedName("App_Code", "buglog.Business.UsersTable");
            def.InitializeTableDefinition(this.TableDefinition);

            this.ConnectionName = def.GetConnectionName();
            this.RecordClassName = System.Reflection.Assembly.CreateQualifiedName("App_Code", "buglog.Business.UsersRecord");
            this.ApplicationName = "App_Code";
            // The adapter's names are assigned on the next two lines, before its metadata is
            // copied.
            this.DataAdapter = new buglog.Data.UsersSqlTable();
            (this.DataAdapter as buglog.Data.UsersSqlTable).ConnectionName = this.ConnectionName;
            (this.DataAdapter as buglog.Data.UsersSqlTable).ApplicationName = this.ApplicationName;
            this.TableDefinition.AdapterMetaData = this.DataAdapter.AdapterMetaData;
        }

        /// <summary>
        /// Positions in ColumnList follow the XML definition, and a reordered definition makes
        /// these casts throw or return another column.
        /// </summary>
        public BaseClasses.Data.NumberColumn UserId0Column
        {
            get { return (BaseClasses.Data.NumberColumn)(this.TableDefinition.ColumnList[0]); }
        }
        public static BaseClasses.Data.NumberColumn UserId0 { get { return UsersTable.Instance.UserId0Column; } }

        public BaseClasses.Data.DateColumn DataRegistrationColumn
        {
            get { return (BaseClasses.Data.DateColumn)(this.TableDefinition.ColumnList[1]); }
        }
        public static BaseClasses.Data.DateColumn DataRegistration { get { return UsersTable.Instance.DataRegistrationColumn; } }

        public BaseClasses.Data.StringColumn UserName0Column
        {
            get { return (BaseClasses.Data.StringColumn)(this.TableDefinition.ColumnList[2]); }
        }
        public static BaseClasses.Data.StringColumn UserName0 { get { return UsersTable.Instance.UserName0Column; } }

        public BaseClasses.Data.PasswordColumn PasswordColumn
        {
            get { return (BaseClasses.Data.PasswordColumn)(this.TableDefinition.ColumnList[3]); }
        }
        public static BaseClasses.Data.PasswordColumn Password { get { return UsersTable.Instance.PasswordColumn; } }

        public BaseClasses.Data.StringColumn FirstNameColumn
        {
            get { return (BaseClasses.Data.StringColumn)(this.TableDefinition.ColumnList[4]); }
        }
        public static BaseClasses.Data.StringColumn FirstName { get { return UsersTable.Instance.FirstNameColumn; } }

        public BaseClasses.Data.StringColumn LastNameColumn
        {
            get { return (BaseClasses.Data.StringColumn)(this.TableDefinition.ColumnList[5]); }
        }
        public static BaseClasses.Data.StringColumn LastName { get { return UsersTable.Instance.LastNameColumn; } }

        /// <summary>
        /// This Role column belongs to Users itself. The roles read at sign-in come from RolesTable
        /// through GetUserRoleTable.
        /// </summary>
        public BaseClasses.Data.StringColumn RoleColumn
        {
            get { return (BaseClasses.Data.StringColumn)(this.TableDefinition.ColumnList[6]); }
        }
        public static BaseClasses.Data.StringColumn Role { get { return UsersTable.Instance.RoleColumn; } }

        public BaseClasses.Data.EmailColumn TesterEMailColumn
        {
            get { return (BaseClasses.Data.EmailColumn)(this.TableDefinition.ColumnList[7]); }
        }
        public static BaseClasses.Data.EmailColumn TesterEMail { get { return UsersTable.Instance.TesterEMailColumn; } }

        #region ' Static methods on the Table '
        public static UsersRecord[] GetRecords(WhereClause where, BaseClasses.Data.OrderBy orderBy, int pageIndex, int pageSize)
        {
            // The four-argument GetRecordList is called, not the overloads above, so no user or
            // sign-in condition is added to the filter.
            ArrayList recList = UsersTable.Instance.GetRecordList(where.GetFilter(), orderBy, pageIndex, pageSize);
            // ToArray throws InvalidCastException if any element is not a UsersRecord.
            return (UsersRecord[])recList.ToArray(typeof(UsersRecord));
        }

        public static int GetRecordCount(WhereClause where)
        {
            // The count uses no order, and a null where throws NullReferenceException.
            return Convert.ToInt32(UsersTable.Instance.GetRecordListCount(where.GetFilter(), null));
        }

        public static UsersRecord GetRecord(string id, bool bMutable)
        {
            // The record is looked up by its key as a string and then cast to UsersRecord.
            return (UsersRecord)UsersTable.Instance.GetRecordData(id, bMutable);
        }

        public static void DeleteRecord(BaseClasses.Data.KeyValue kv)
        {
            UsersTable.Instance.DeleteOneRecord(kv);
        }
        #endregion
}
}
