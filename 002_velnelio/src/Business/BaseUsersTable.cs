/*
 * Describes the Users table for the BaseClasses data layer. It loads the table definition from an
 * XML string, wires a SQL data adapter, and exposes each column by its position in the
 * definition's column list. Instance members serve the identity interfaces: they map user id, name
 * and password to columns and narrow record queries with user-id or login filters. Static members
 * forward to the shared UsersTable.Instance, so callers can query, count, export, delete and
 * create records without holding a table reference. Initialize must run before the column
 * accessors are used, since they read TableDefinition.
 */
using System;
using System.Data;
using System.Collections;
using System.Reflection;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Utils;
using BaseClasses.Resources;


namespace velnelio.Business
{
/// <summary>
/// The generated superclass for the <see cref="UsersTable"></see> class.
/// Provides access to the schema information and record data of a database table or view named 'Users'.
/// The schema information consists of a description of the table and each of its fields.
/// </summary>
[Serializable]	
public class BaseUsersTable : PrimaryKeyTable, IUserIdentityTable
{
        public virtual BaseClasses.Data.BaseColumn UserId
        {
			// Columns are read by position, so indexes 0 to 8 must match the column order in the
			// table definition. UserId and UserId0Column both read index 0.
			get {return ((BaseClasses.Data.BaseColumn)(base.TableDefinition.ColumnList[0]));}
        }

        /// <summary>
        /// Explicit interface member that returns the same column object as UserId, so both views
        /// agree.
        /// </summary>
        BaseClasses.Data.BaseColumn IUserTable.UserIdColumn
        {
			get {return UserId;}
        }

        public virtual System.Collections.ArrayList GetRecordList(string userId, BaseClasses.Data.BaseFilter filter, BaseClasses.Data.OrderBy orderBy, int pageNumber, int batchSize, ref int totalRows)
        {
            // A null userId leaves the caller's filter unchanged; otherwise the user-id filter is
            // ANDed onto it.
            if (userId != null)
            {
                filter = BaseClasses.Data.BaseFilter.CombineFilters(BaseClasses.Data.CompoundFilter.CompoundingOperators.And_Operator, filter, BaseClasses.Data.BaseFilter.CreateUserIdFilter(this, userId));
            }
            // Casting to ITable selects the filter-based GetRecordList from the base, not either
            // overload declared here.
            return ((ITable)this).GetRecordList(filter, orderBy, pageNumber, batchSize, ref totalRows);
        }

        /// <summary>
        /// Index 2 is the same column that UserName0Column returns, here typed as a plain
        /// BaseColumn for the identity interface.
        /// </summary>
        public virtual BaseClasses.Data.BaseColumn UserName
        {
			get {return ((BaseClasses.Data.BaseColumn)(base.TableDefinition.ColumnList[2]));}
        }

        BaseClasses.Data.BaseColumn IUserIdentityTable.UserNameColumn
        {
			get {return UserName;}
        }

        /// <summary>
        /// Index 3 is the same column that PasswordColumn returns.
        /// </summary>
        public virtual BaseClasses.Data.BaseColumn UserPassword
        {
			get {return ((BaseClasses.Data.BaseColumn)(base.TableDefinition.ColumnList[3]));}
        }

        BaseClasses.Data.BaseColumn IUserIdentityTable.UserPasswordColumn
        {
			get {return UserPassword;}
        }

        public virtual BaseClasses.Data.BaseColumn UserEmail
        {
			// Returns null, so IUserIdentityTable.UserEmailColumn reports no email column even
			// though EmailAddressColumn exists at index 6.
			get {return null;}
        }

        BaseClasses.Data.BaseColumn IUserIdentityTable.UserEmailColumn
        {
			get {return UserEmail;}
        }

        public virtual IUserRoleTable GetUserRoleTable()
        {
            // Roles for these users come from the shared RolesTable instance.
            return RolesTable.Instance;
        }

        public virtual System.Collections.ArrayList GetRecordList(string userName, string userPassword, BaseClasses.Data.BaseFilter filter, BaseClasses.Data.OrderBy orderBy, int pageNumber, int batchSize, ref int totalRows)
        {
            // If either value is non-null, the authentication filter is built from both, and a
            // null one is passed through as null; only when both are null is the filter left
            // unchanged.
            if (userName != null || userPassword != null)
            {
                filter = BaseClasses.Data.BaseFilter.CombineFilters(BaseClasses.Data.CompoundFilter.CompoundingOperators.And_Operator, filter, BaseClasses.Data.BaseFilter.CreateUserAuthenticationFilter(this, userName, userPassword));
            }
            return ((ITable)this).GetRecordList(filter, orderBy, pageNumber, batchSize, ref totalRows);
        }
		
  /// <summary>
  /// Field initializers run before the constructor body, so this string is already set when the
  /// constructor calls Initialize.
  /// </summary>
  private readonly string TableDefinitionString = UsersDefinition.GetXMLString();

	// This class is a singleton, so BaseUsersTable only has a protected constructor.
	protected BaseUsersTable()
	{
    Initialize();
	}
	
	// Initialize the instance of this class.
	protected virtual void Initialize()
	{
		XmlTableDefinition staticXmlTableDefinition = new XmlTableDefinition(TableDefinitionString);
                // A fresh TableDefinition is created and given its class name before the XML
                // populates it.
                TableDefinition = new TableDefinition();

                TableDefinition.TableClassName =
                    Assembly.CreateQualifiedName("App_Code", "velnelio.Business.UsersTable");

		staticXmlTableDefinition.InitializeTableDefinition(TableDefinition);

		// The connection name comes from the XML, so it can only be read after
		// InitializeTableDefinition has run.
		ConnectionName = staticXmlTableDefinition.GetConnectionName();
                RecordClassName = Assembly.CreateQualifiedName("App_Code", "velnelio.Business.UsersRecord");
                this.ApplicationName = "App_Code";
                // The adapter is handed the connection and application names set just above, so
                // ConnectionName and ApplicationName must be assigned first.
                DataAdapter = new velnelio.Data.UsersSqlTable();
                ((velnelio.Data.UsersSqlTable)DataAdapter).ConnectionName = ConnectionName;
                ((velnelio.Data.UsersSqlTable)DataAdapter).ApplicationName = ApplicationName;
                // The adapter's metadata is copied into the definition last, once the adapter
                // exists.
                TableDefinition.AdapterMetaData = DataAdapter.AdapterMetaData;
  }
        /// <summary>
        /// Typed view of index 0, the column that UserId returns as a BaseColumn.
        /// </summary>
        public BaseClasses.Data.NumberColumn UserId0Column
        {
			get {return ((BaseClasses.Data.NumberColumn)(base.TableDefinition.ColumnList[0]));}
        }
		/// <summary>
		/// Static column shortcuts like this one resolve through UsersTable.Instance, so they need
		/// no table reference but always read the shared instance's definition.
		/// </summary>
		public static BaseClasses.Data.NumberColumn UserId0
        {
			get
			{
				return UsersTable.Instance.UserId0Column;
			}
        }
            
                
        public BaseClasses.Data.DateColumn RegistrationDateColumn
        {
			get {return ((BaseClasses.Data.DateColumn)(base.TableDefinition.ColumnList[1]));}
        }
		public static BaseClasses.Data.DateColumn RegistrationDate
        {
			get
			{
				return UsersTable.Instance.RegistrationDateColumn;
			}
        }
            
                
        public BaseClasses.Data.StringColumn UserName0Column
        {
			get {return ((BaseClasses.Data.StringColumn)(base.TableDefinition.ColumnList[2]));}
        }
		public static BaseClasses.Data.StringColumn UserName0
        {
			get
			{
				return UsersTable.Instance.UserName0Column;
			}
        }
            
                
        public BaseClasses.Data.PasswordColumn PasswordColumn
        {
			get {return ((BaseClasses.Data.PasswordColumn)(base.TableDefinition.ColumnList[3]));}
        }
		public static BaseClasses.Data.PasswordColumn Password
        {
			get
			{
				return UsersTable.Instance.PasswordColumn;
			}
        }
            
                
        public BaseClasses.Data.StringColumn FirstNameColumn
        {
			get {return ((BaseClasses.Data.StringColumn)(base.TableDefinition.ColumnList[4]));}
        }
		public static BaseClasses.Data.StringColumn FirstName
        {
			get
			{
				return UsersTable.Instance.FirstNameColumn;
			}
        }
            
                
        public BaseClasses.Data.StringColumn LastNameColumn
        {
			get {return ((BaseClasses.Data.StringColumn)(base.TableDefinition.ColumnList[5]));}
        }
		public static BaseClasses.Data.StringColumn LastName
        {
			get
			{
				return UsersTable.Instance.LastNameColumn;
			}
        }
            
                
        public BaseClasses.Data.EmailColumn EmailAddressColumn
        {
			get {return ((BaseClasses.Data.EmailColumn)(base.TableDefinition.ColumnList[6]));}
        }
		public static BaseClasses.Data.EmailColumn EmailAddress
        {
			get
			{
				return UsersTable.Instance.EmailAddressColumn;
			}
        }
            
                
        public BaseClasses.Data.StringColumn RoleColumn
        {
			get {return ((BaseClasses.Data.StringColumn)(base.TableDefinition.ColumnList[7]));}
        }
		public static BaseClasses.Data.StringColumn Role
        {
			get
			{
				return UsersTable.Instance.RoleColumn;
			}
        }
            
        /// <summary>
        /// Index 8 is the last of the nine columns read by position.
        /// </summary>
        public BaseClasses.Data.NumberColumn TaskIDColumn
        {
			get {return ((BaseClasses.Data.NumberColumn)(base.TableDefinition.ColumnList[8]));}
        }
		public static BaseClasses.Data.NumberColumn TaskID
        {
			get
			{
				return UsersTable.Instance.TaskIDColumn;
			}
        }
            
        
        
        
        #region ' Static methods on the Table '
        public static UsersRecord[] GetRecords(string where)
        {
			// Fetches page MIN_PAGE_NUMBER with MAX_BATCH_SIZE rows and no ordering.
			return GetRecords(where, null, BaseTable.MIN_PAGE_NUMBER, BaseTable.MAX_BATCH_SIZE);
        }
        
        public static UsersRecord[] GetRecords(string where, BaseClasses.Data.OrderBy orderBy)
        {
			return GetRecords(where, orderBy, BaseTable.MIN_PAGE_NUMBER, BaseTable.MAX_BATCH_SIZE);
        }

        public static UsersRecord[] GetRecords(string where, BaseClasses.Data.OrderBy orderBy, int pageIndex, int pageSize)
        {
            BaseClasses.Data.SqlFilter whereFilter = null;
            // A null, empty or whitespace-only clause leaves the filter null, so no WHERE
            // condition is passed; otherwise the text is wrapped in a SqlFilter.
            if (where != null && where.Trim() != "")
            {
                whereFilter = new BaseClasses.Data.SqlFilter(where);
            }
            
            System.Collections.ArrayList recList = UsersTable.Instance.GetRecordList(whereFilter, orderBy, pageIndex, pageSize);
            // Type.GetType with an unqualified name searches the calling assembly and mscorlib, so
            // UsersRecord must live in this assembly; ToArray builds an array of that element
            // type, which is why the cast to UsersRecord[] succeeds.
            return ((UsersRecord[])(recList.ToArray(System.Type.GetType("velnelio.Business.UsersRecord"))));
        }

        public static UsersRecord[] GetRecords(WhereClause where, BaseClasses.Data.OrderBy orderBy, int pageIndex, int pageSize)
        {
            // Same as the string overload, but the filter comes from the WhereClause; where must
            // not be null because GetFilter is called on it directly.
            System.Collections.ArrayList recList = UsersTable.Instance.GetRecordList(where.GetFilter(), orderBy, pageIndex, pageSize);
            return ((UsersRecord[])(recList.ToArray(System.Type.GetType("velnelio.Business.UsersRecord"))));            
        }

        public static int GetRecordCount(string where)
        {
            BaseClasses.Data.SqlFilter whereFilter = null;
            // A blank clause passes no filter; the library's count result is converted to int.
            if (where != null && where.Trim() != "")
            {
                whereFilter = new BaseClasses.Data.SqlFilter(where);
            }
                             
            return Convert.ToInt32(UsersTable.Instance.GetRecordListCount(whereFilter, null));
        }

        public static int GetRecordCount(WhereClause where)
        {
            return Convert.ToInt32(UsersTable.Instance.GetRecordListCount(where.GetFilter(), null));
        }
        
        /// <summary>
        /// Return a record specified the WHERE clause.
        /// </summary>
        /// <param name="where">WHERE clause to specify the record, 
        ///    e.x. "COLUMN1=VALUE1 AND COLUMN2='VALUE2' AND COLUMN3='VALUE 3'"</param>
        /// <returns>Returns the specified record if it was found or null if the record was not found.</returns>
        public static UsersRecord GetRecord(string where)
        {
            BaseClasses.Data.OrderBy orderBy = null;
            // Delegates with no ordering.
            return UsersTable.GetRecord(where, orderBy);
        }
        public static UsersRecord GetRecord(string where, BaseClasses.Data.OrderBy orderBy)
        {
            BaseClasses.Data.SqlFilter whereFilter = null;

            if (where != null && where.Trim() != "")
            {
                whereFilter = new BaseClasses.Data.SqlFilter(where);
            }

            // Only the first page at MIN_BATCH_SIZE is requested and the first returned record is
            // kept; an empty result gives null rather than an exception.
            System.Collections.ArrayList recList = UsersTable.Instance.GetRecordList(whereFilter, orderBy, BaseTable.MIN_PAGE_NUMBER, BaseTable.MIN_BATCH_SIZE);
            
            UsersRecord rec = null;
            if (recList.Count > 0)
            {       
                rec = (UsersRecord)recList[0];
            }
            return rec;
        }
		
        public static string[] GetValues(BaseColumn col, WhereClause where, OrderBy orderBy, int maxItems)
        {
            // Selects the single column col and returns its values as strings, at most maxItems
            // from the first page.
            BaseClasses.Data.SqlBuilderColumnSelection retCols = new BaseClasses.Data.SqlBuilderColumnSelection(false,true);
            retCols.AddColumn(col);
            return UsersTable.Instance.GetColumnValues(retCols, where.GetFilter(), orderBy, BaseTable.MIN_PAGE_NUMBER, maxItems);
        }

        public static DataTable GetDataTable(string where)
        {
            // Each GetDataTable overload loads records through the matching GetRecords overload
            // and then converts the whole array with CreateDataTable, so all rows are held in
            // memory first.
            UsersRecord[] recs = UsersTable.GetRecords(where);
            return UsersTable.Instance.CreateDataTable(recs, null);
        }

        public static DataTable GetDataTable(string where, OrderBy orderBy)
        {
            UsersRecord[] recs = UsersTable.GetRecords(where, orderBy);
            return UsersTable.Instance.CreateDataTable(recs, null);
        }

        public static DataTable GetDataTable(string where, OrderBy orderBy, int pageIndex, int pageSize)
        {
            UsersRecord[] recs = UsersTable.GetRecords(where, orderBy, pageIndex, pageSize);
            return UsersTable.Instance.CreateDataTable(recs, null);
        }

        public static void DeleteRecords(string where)
        {
        	if (where == null || where.Trim() == "")
				// to prevent accidentally deleting all records, we block them
				return;
            
            // Only a non-blank clause reaches here, so the filter passed to DeleteRecordList is
            // never null.
            BaseClasses.Data.SqlFilter whereFilter = new BaseClasses.Data.SqlFilter(where);
            UsersTable.Instance.DeleteRecordList(whereFilter);
        }

 		public static string Export(string where)
		{			
			BaseClasses.Data.SqlFilter whereFilter = null;
			// A blank clause exports with a null filter.
			if (where != null && where.Trim() != "")
			{
				whereFilter = new BaseClasses.Data.SqlFilter(where);
			}

			return UsersTable.Instance.ExportRecordData(whereFilter);
		}

		public static string Export(WhereClause where)
		{			
			BaseClasses.Data.BaseFilter whereFilter = null;
			// Unlike the other WhereClause overloads, this one accepts a null where and exports
			// with a null filter.
			if (where != null)
			{
				whereFilter = where.GetFilter();;
			}

			return UsersTable.Instance.ExportRecordData(whereFilter);
		}

		public static string GetSum(BaseColumn col, WhereClause where, OrderBy orderBy, int pageIndex, int pageSize)
		{
			// GetSum and GetCount both build a one-column selection carrying an aggregate
			// operation, and they return the statistic as a string from GetColumnStatistics,
			// limited by the given page.
			BaseClasses.Data.SqlBuilderColumnSelection listCols = new BaseClasses.Data.SqlBuilderColumnSelection(false, false);
			listCols.AddColumn(col, BaseClasses.Data.SqlBuilderColumnOperation.OperationType.OPERATION_SUM);
			return UsersTable.Instance.GetColumnStatistics(listCols, where.GetFilter(), orderBy, pageIndex, pageSize);
		}

		public static string GetCount(BaseColumn col, WhereClause where, OrderBy orderBy, int pageIndex, int pageSize)
		{
			BaseClasses.Data.SqlBuilderColumnSelection listCols = new BaseClasses.Data.SqlBuilderColumnSelection(false, false);
			listCols.AddColumn(col, BaseClasses.Data.SqlBuilderColumnOperation.OperationType.OPERATION_COUNT);
			return UsersTable.Instance.GetColumnStatistics(listCols, where.GetFilter(), orderBy, pageIndex, pageSize);
		}
		#endregion
		
	
		#region ' Helper methods for the Table '
		public static BaseClasses.Data.BaseColumn[] GetColumns()
		{				
			return UsersTable.Instance.TableDefinition.Columns;
		}

		public static BaseClasses.Data.ColumnList GetColumnList()
		{				
			return UsersTable.Instance.TableDefinition.ColumnList;
		}
				
		public static IRecord CreateNewRecord()
		{
			// New records are created by the shared instance; the tempId overload passes its
			// identifier through to CreateRecord.
			return UsersTable.Instance.CreateRecord();
		}

        public static IRecord CreateNewRecord(string tempId)
        {
            return UsersTable.Instance.CreateRecord(tempId);
        }
		public static bool isReadOnlyColumn(string columnName)
		{
			BaseClasses.Data.BaseColumn column = GetColumn(columnName);
			// When GetColumn gives null for an unknown name, the column is reported as read-only
			// (true).
			if (column == null || column.IsValuesReadOnly == true)
				return true;
			else
				return false;
		}
		
		public static BaseClasses.Data.BaseColumn GetColumn(string uniqueColumnName)
		{
			// Looks up by unique name, not internal name.
			BaseClasses.Data.BaseColumn returnCol = UsersTable.Instance.TableDefinition.ColumnList.GetByUniqueName(uniqueColumnName);
			
			return returnCol;
		}
		
		public static UsersRecord GetRecord(string id, bool bMutable)
		{
			// bMutable is forwarded to GetRecordData; the cast relies on the record class being
			// UsersRecord, as Initialize sets.
			return (UsersRecord)UsersTable.Instance.GetRecordData(id, bMutable);
		}
		
		public static UsersRecord GetRecord(BaseClasses.Data.KeyValue id, bool bMutable)
		{
			return (UsersRecord)UsersTable.Instance.GetRecordData(id, bMutable);
		}
		
			public BaseClasses.Data.KeyValue NewRecord(string RegistrationDateValue, string UserName0Value, string PasswordValue, string FirstNameValue, string LastNameValue, string EmailAddressValue, string RoleValue, string TaskIDValue)
			{
				// Every value, including the date and the numeric TaskID, is given as text and
				// converted by SetString for its column. UserId is not set here; the key returned
				// is read back from the record after Create. Example: a TaskIDValue of "7" sets
				// TaskID from the text "7".
				IPrimaryKeyRecord rec = (IPrimaryKeyRecord)CreateRecord();
				rec.SetString(RegistrationDateValue, RegistrationDateColumn);
				rec.SetString(UserName0Value, UserName0Column);
				rec.SetString(PasswordValue, PasswordColumn);
				rec.SetString(FirstNameValue, FirstNameColumn);
				rec.SetString(LastNameValue, LastNameColumn);
				rec.SetString(EmailAddressValue, EmailAddressColumn);
				rec.SetString(RoleValue, RoleColumn);
				rec.SetString(TaskIDValue, TaskIDColumn);
				rec.Create();
				return rec.GetID();
			}
			
			public static void DeleteRecord(BaseClasses.Data.KeyValue kv)
			{
				UsersTable.Instance.DeleteOneRecord(kv);
			}
						
			public static bool DoesRecordExist(BaseClasses.Data.KeyValue kv)
			{
				bool result = true;

				// Existence is tested by loading the record read-only. Any exception from the
				// load, not just a missing row, makes the result false.
				try
				{
					GetRecord(kv, false);
				}
				catch (Exception)
				{
					result = false;
				}

				return result;
			}

		
		public static BaseClasses.Data.ColumnList GetPrimaryKeyColumns()
		{
                  // Returns null when the definition has no primary key, so callers must check
                  // before iterating.
                  if(UsersTable.Instance.TableDefinition.PrimaryKey != null)
                  {
		          return ((BaseClasses.Data.BaseKey)UsersTable.Instance.TableDefinition.PrimaryKey).Columns;
                  }

                  return null;
		}
		
		
		// used only when the primary key of this table is not composite
		// obtains a the list of primary keys in the table filtered by the passed in key parameter 
		public static BaseClasses.Data.KeyValue GetKeyValue(object key)
		{
                  // Stays null when the table has no primary key.
                  BaseClasses.Data.KeyValue keyValue = null;

                  if(UsersTable.Instance.TableDefinition.PrimaryKey != null)
                  {

                    bool isCompositeKey = false;

				   isCompositeKey = ((BaseClasses.Data.BaseKey)UsersTable.Instance.TableDefinition.PrimaryKey).IsCompositeKey;

				  // Only an array key on a composite primary key is split per column; every other
				  // case goes to ParseValue on key.ToString().
				  if (isCompositeKey && key.GetType().IsArray)
					{
					  keyValue = new BaseClasses.Data.KeyValue();
					  Array keyArray = ((Array)key);

						if (keyArray != null)
						{
						  BaseClasses.Data.ColumnList pkCol = ((BaseClasses.Data.BaseKey)UsersTable.Instance.TableDefinition.PrimaryKey).Columns;
						  int i = 0;
						  // Array elements pair with key columns by position: element 0 with the
						  // first key column, and so on. Example: key {5, "a"} for a two-column
						  // key adds the elements "5" and "a".
						  foreach (BaseClasses.Data.BaseColumn col in pkCol)
						  {
							 string stringKeyValue = keyArray.GetValue(i).ToString();
							 // XML-typed tables key elements by unique name, all others by
							 // internal name.
							 if (UsersTable.Instance.TableDefinition.TableType == BaseClasses.Data.TableDefinition.TableTypes.XML)
							 {
								keyValue.AddElement(col.UniqueName, stringKeyValue);	// XML data adapter requires unique name of the column
							 }
							 else
							 {
								keyValue.AddElement(col.InternalName, stringKeyValue);
							 }
							 i++;
						  }
						}
					  }
                      // this is not a compositeKey, key is just a string
                      else
                      {
                        // Example: an int key 42 becomes the text "42", which the primary key
                        // parses into a KeyValue.
                        keyValue = ((BaseClasses.Data.BaseKey)UsersTable.Instance.TableDefinition.PrimaryKey).ParseValue(key.ToString());
                      }
                  }
                  
				  return keyValue;
		}
		#endregion
}
}
