using System;
using System.Collections;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;

namespace buglog.Business
{
/// <summary>
/// The generated superclass for the <see cref="RolesTable"></see> class: the schema of the
/// database table 'Roles', from which sign-in reads each user's roles (Role by UserId).
/// </summary>
[Serializable]
public class BaseRolesTable : PrimaryKeyTable, IUserRoleTable
{
        BaseClasses.Data.BaseColumn IUserTable.UserIdColumn
        {
            get { return this.UserId0Column; }
        }

        BaseClasses.Data.BaseColumn IUserRoleTable.UserRoleColumn
        {
            get { return this.RoleColumn; }
        }

        /// <summary>
        /// The role rows of the filter that belong to the user userId (all of them when null).
        /// </summary>
        public virtual System.Collections.ArrayList GetRecordList(string userId, BaseClasses.Data.BaseFilter filter, BaseClasses.Data.OrderBy orderBy, int pageNumber, int batchSize, ref int totalRows)
        {
            if (userId != null)
            {
                filter = BaseClasses.Data.BaseFilter.CombineFilters(BaseClasses.Data.CompoundFilter.CompoundingOperators.And_Operator, filter, BaseClasses.Data.BaseFilter.CreateUserIdFilter(this, userId));
            }
            return ((ITable)this).GetRecordList(filter, orderBy, pageNumber, batchSize, ref totalRows);
        }

        private readonly string TableDefinitionString = RolesDefinition.GetXMLString();

        // This class is a singleton, so BaseRolesTable only has a protected constructor.
        protected BaseRolesTable()
        {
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
            this.TableDefinition.TableClassName = System.Reflection.Assembly.CreateQualifiedName("App_Code", "buglog.Business.RolesTable");
            def.InitializeTableDefinition(this.TableDefinition);

            this.ConnectionName = def.GetConnectionName();
            this.RecordClassName = System.Reflection.Assembly.CreateQualifiedName("App_Code", "buglog.Business.RolesRecord");
            this.ApplicationName = "App_Code";
            this.DataAdapter = new buglog.Data.RolesSqlTable();
            (this.DataAdapter as buglog.Data.RolesSqlTable).ConnectionName = this.ConnectionName;
            (this.DataAdapter as buglog.Data.RolesSqlTable).ApplicationName = this.ApplicationName;
            this.TableDefinition.AdapterMetaData = this.DataAdapter.AdapterMetaData;
        }

        public BaseClasses.Data.NumberColumn RolesIDColumn
        {
            get { return (BaseClasses.Data.NumberColumn)(this.TableDefinition.ColumnList[0]); }
        }
        public static BaseClasses.Data.NumberColumn RolesID { get { return RolesTable.Instance.RolesIDColumn; } }

        public BaseClasses.Data.StringColumn RoleColumn
        {
            get { return (BaseClasses.Data.StringColumn)(this.TableDefinition.ColumnList[1]); }
        }
        public static BaseClasses.Data.StringColumn Role { get { return RolesTable.Instance.RoleColumn; } }

        public BaseClasses.Data.NumberColumn UserId0Column
        {
            get { return (BaseClasses.Data.NumberColumn)(this.TableDefinition.ColumnList[2]); }
        }
        public static BaseClasses.Data.NumberColumn UserId0 { get { return RolesTable.Instance.UserId0Column; } }
}
}
