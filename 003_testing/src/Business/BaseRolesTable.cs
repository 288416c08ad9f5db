/*
 * Provides a roles table whose column layout comes from an XML definition, plus static helpers
 * that query, count, export and delete roles through RolesTable.Instance. The constructor calls
 * Initialize, which builds the table definition, names the record and table classes, and wires up
 * the SQL adapter. Column accessors pick columns by position: 0 is the role ID, 1 is the role and
 * 2 is the user id. The user and role interface members reuse positions 2 and 1. The string-based
 * helpers turn a where string into a SqlFilter only when it is non-blank, so a null or blank
 * string means no filter.
 */
using System;
using System.Data;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;

namespace testing.Business
{
    
[Serializable]
public class BaseRolesTable : BaseClasses.Data.PrimaryKeyTable, BaseClasses.IUserRoleTable, BaseClasses.IUserTable, BaseClasses.ITable
{
        
  public virtual BaseClasses.Data.BaseColumn UserId
  {
    get
    {
      // Position 2 is the same column that UserId0Column returns, but here it is typed as a plain
      // BaseColumn.
      return ((BaseClasses.Data.BaseColumn)(this.TableDefinition.ColumnList[2]));
    }
  }
  
  /// <summary>
  /// This is an explicit interface implementation, so it can only be reached through an IUserTable
  /// reference.
  /// </summary>
  BaseClasses.Data.BaseColumn BaseClasses.IUserTable.UserIdColumn
  {
    get
    {
      return this.UserId;
    }
  }
  
  public virtual System.Collections.ArrayList GetRecordList(string userId, BaseClasses.Data.BaseFilter filter, BaseClasses.Data.OrderBy orderBy, int pageNumber, int batchSize, ref int totalRows)
  {
    // A null userId leaves the caller's filter unchanged; otherwise a user-id filter for this
    // table is ANDed onto it.
    if (userId != null)
    {
      filter = BaseClasses.Data.BaseFilter.CombineFilters(BaseClasses.Data.CompoundFilter.CompoundingOperators.And_Operator, filter, BaseClasses.Data.BaseFilter.CreateUserIdFilter(this, userId));
    }
    // The cast makes the call go to the ITable member with five parameters, which receives the
    // combined filter and sets totalRows.
    return ((BaseClasses.ITable)(this)).GetRecordList(filter, orderBy, pageNumber, batchSize, ref totalRows);
  }
  
  public virtual BaseClasses.Data.BaseColumn UserRole
  {
    get
    {
      // Position 1 is the same column that RoleColumn returns.
      return ((BaseClasses.Data.BaseColumn)(this.TableDefinition.ColumnList[1]));
    }
  }
  
  BaseClasses.Data.BaseColumn BaseClasses.IUserRoleTable.UserRoleColumn
  {
    get
    {
      return this.UserRole;
    }
  }
  
  // Generate the Table structure from the Xml
  private readonly string TableDefinitionString = RolesDefinition.GetXMLString();
  
  protected BaseRolesTable() : 
          base()
  {
    // Initialize is virtual and runs from this constructor, so an override in a subclass runs
    // before that subclass's own constructor body.
    this.Initialize();
  }
  
  protected virtual void Initialize()
  {
    // The XML string is parsed first, and the column list must be filled before any column
    // accessor can index it.
    BaseClasses.Data.XmlTableDefinition def = new BaseClasses.Data.XmlTableDefinition(TableDefinitionString);
    this.TableDefinition = new BaseClasses.Data.TableDefinition();
    // CreateQualifiedName produces the text "testing.Business.RolesTable, App_Code", which names
    // the type together with its assembly.
    this.TableDefinition.TableClassName = System.Reflection.Assembly.CreateQualifiedName("App_Code", "testing.Business.RolesTable");
    def.InitializeTableDefinition(base.TableDefinition);
    // The connection name is read from the XML and must be set before it is copied into the
    // adapter below.
    this.ConnectionName = def.GetConnectionName();
    this.RecordClassName = System.Reflection.Assembly.CreateQualifiedName("App_Code", "testing.Business.RolesRecord");
    this.ApplicationName = "App_Code";
    this.DataAdapter = new testing.Data.RolesSqlTable();
    (this.DataAdapter as testing.Data.RolesSqlTable).ConnectionName = this.ConnectionName;
    (this.DataAdapter as testing.Data.RolesSqlTable).ApplicationName = this.ApplicationName;
    // The adapter's metadata is copied into the definition only after the adapter exists, so this
    // step must stay last.
    this.TableDefinition.AdapterMetaData = this.DataAdapter.AdapterMetaData;
  }
    
  public BaseClasses.Data.NumberColumn RoleIDColumn
  {
    get
    {
      return ((BaseClasses.Data.NumberColumn)(this.TableDefinition.ColumnList[0]));
    }
  }
      
  /// <summary>
  /// This static accessor and the ones below it go through RolesTable.Instance, so callers can read
  /// columns without creating a table.
  /// </summary>
  public static BaseClasses.Data.NumberColumn RoleID
  {
    get
    {
      return RolesTable.Instance.RoleIDColumn;
    }
  }
      
  public BaseClasses.Data.StringColumn RoleColumn
  {
    get
    {
      return ((BaseClasses.Data.StringColumn)(this.TableDefinition.ColumnList[1]));
    }
  }
      
  public static BaseClasses.Data.StringColumn Role
  {
    get
    {
      return RolesTable.Instance.RoleColumn;
    }
  }
      
  public BaseClasses.Data.NumberColumn UserId0Column
  {
    get
    {
      return ((BaseClasses.Data.NumberColumn)(this.TableDefinition.ColumnList[2]));
    }
  }
      
  public static BaseClasses.Data.NumberColumn UserId0
  {
    get
    {
      return RolesTable.Instance.UserId0Column;
    }
  }
      
      
  #region Convenience methods to get/set values without creating an instance

  public static RolesRecord[] GetRecords(string where)
  {
    // With no paging given, this reads from the first page using the largest allowed batch.
    return BaseRolesTable.GetRecords(where, null, BaseTable.MIN_PAGE_NUMBER, BaseTable.MAX_BATCH_SIZE);
  }


  public static RolesRecord[] GetRecords(string where, OrderBy orderBy)
  {    
    return BaseRolesTable.GetRecords(where, orderBy, BaseTable.MIN_PAGE_NUMBER, BaseTable.MAX_BATCH_SIZE);
  }
  
  
  public static RolesRecord[] GetRecords(string where, OrderBy orderBy, int pageIndex, int pageSize)
  {    
    BaseFilter joinFilter = null;
    // A where string that is null or only whitespace leaves joinFilter null, so no SQL condition
    // is added.
    if (where != null && where.Trim() != "")
      joinFilter = new SqlFilter(where);

    System.Collections.ArrayList recList = RolesTable.Instance.GetRecordList(joinFilter, orderBy, pageIndex, pageSize);

    // ToArray with the RolesRecord type builds an array of that element type, which the cast to
    // RolesRecord[] needs.
    return (RolesRecord[])recList.ToArray(Type.GetType("testing.Business.RolesRecord"));
  }

  
  public static RolesRecord[] GetRecords(WhereClause where, OrderBy orderBy, int pageIndex, int pageSize)
  {    
    // GetFilter is called directly on where, so a null WhereClause is not handled in this
    // overload, unlike Export(WhereClause).
    System.Collections.ArrayList recList = RolesTable.Instance.GetRecordList(where.GetFilter(), orderBy, pageIndex, pageSize);

    return (RolesRecord[])recList.ToArray(Type.GetType("testing.Business.RolesRecord"));
  }

    
  public static int GetRecordCount(string where)
  {
    SqlFilter joinFilter = null;
    if (where != null && where.Trim() != "")
      joinFilter = new SqlFilter(where);

    // The count from GetRecordListCount is narrowed to int.
    return (int)RolesTable.Instance.GetRecordListCount(joinFilter, null);
  }


  public static int GetRecordCount(WhereClause where)
  {
    return (int)RolesTable.Instance.GetRecordListCount(where.GetFilter(), null);
  }


  public static RolesRecord GetRecord(string where)
  {
    OrderBy orderBy = null; 
    return GetRecord(where, orderBy);
  }


  public static RolesRecord GetRecord(string where, OrderBy orderBy)
  {
    SqlFilter joinFilter = null;
    if (where != null && where.Trim() != "")
      joinFilter = new SqlFilter(where);

    // A single-record lookup asks for the smallest batch on the first page. The first match is
    // returned, or null if nothing matches.
    System.Collections.ArrayList recList = RolesTable.Instance.GetRecordList(joinFilter, orderBy, BaseTable.MIN_PAGE_NUMBER, BaseTable.MIN_BATCH_SIZE);

    RolesRecord rec = null;
    if (recList.Count > 0)
      rec = (RolesRecord)recList[0];

    return rec;
  }

  
  public static string[] GetValues(BaseColumn col, WhereClause where, OrderBy orderBy, int maxItems)
  {    
    // maxItems is passed as the page size for the first page, which limits how many values come
    // back.
    SqlBuilderColumnSelection sbcols = new SqlBuilderColumnSelection(false, true);
    sbcols.AddColumn(col);
    return RolesTable.Instance.GetColumnValues(sbcols, where.GetFilter(), orderBy, BaseTable.MIN_PAGE_NUMBER, maxItems);
  }


  public static System.Data.DataTable GetDataTable(string where)
  {
    // The records are fetched first and then turned into a DataTable. No extra column list is
    // passed to CreateDataTable.
    RolesRecord[] recs = RolesTable.GetRecords(where);
  
    return RolesTable.Instance.CreateDataTable(recs, null);
  }
  

  public static System.Data.DataTable GetDataTable(string where, OrderBy orderBy)
  {
    RolesRecord[] recs = RolesTable.GetRecords(where, orderBy);
  
    return RolesTable.Instance.CreateDataTable(recs, null);
  }
  

  public static System.Data.DataTable GetDataTable(string where, OrderBy orderBy, int pageIndex, int pageSize)
  {
    RolesRecord[] recs = RolesTable.GetRecords(where, orderBy, pageIndex, pageSize);
  
    return RolesTable.Instance.CreateDataTable(recs, null);
  }
      

  public static void DeleteRecords(string where)
  {
    // A blank or null where returns without deleting anything, so this helper never runs a delete
    // with no filter.
    if (where == null || where.Trim() == "")
      return;

    BaseFilter joinFilter = new SqlFilter(where);
    RolesTable.Instance.DeleteRecordList(joinFilter);
  }
  
         
  public static string Export(string where)
  {
    BaseFilter joinFilter = null;
    if (where != null && where.Trim() != "")
      joinFilter = new SqlFilter(where);

    return RolesTable.Instance.ExportRecordData(joinFilter);
  }


  public static string Export(WhereClause where)
  {
    BaseFilter joinFilter = null;
    // A null WhereClause passes a null filter to ExportRecordData instead of calling GetFilter.
    if(where != null)
      joinFilter = where.GetFilter();

    return RolesTable.Instance.ExportRecordData(joinFilter);
  }
      
  public static string GetSum(BaseColumn col, WhereClause where, OrderBy orderBy, int pageIndex, int pageSize)
  {
    BaseClasses.Data.SqlBuilderColumnSelection sbcols = new BaseClasses.Data.SqlBuilderColumnSelection(false, false);
    // The column is added with a Sum operation. GetColumnStatistics returns the aggregate as a
    // string.
    sbcols.AddColumn(col, BaseClasses.Data.SqlBuilderColumnOperation.OperationType.Sum);
    return RolesTable.Instance.GetColumnStatistics(sbcols, where.GetFilter(), orderBy, pageIndex, pageSize);
  }

  public static string GetCount(BaseColumn col, WhereClause where, OrderBy orderBy, int pageIndex, int pageSize)
  {
    BaseClasses.Data.SqlBuilderColumnSelection sbcols = new BaseClasses.Data.SqlBuilderColumnSelection(false, false);
    // This is the same as GetSum except that the operation is Count.
    sbcols.AddColumn(col, BaseClasses.Data.SqlBuilderColumnOperation.OperationType.Count);
    return RolesTable.Instance.GetColumnStatistics(sbcols, where.GetFilter(), orderBy, pageIndex, pageSize);
  }

  
  public static BaseColumn[] GetColumns()
  {
    return RolesTable.Instance.TableDefinition.Columns;
  }

  public static ColumnList GetColumnList()
  {
    return RolesTable.Instance.TableDefinition.ColumnList;
  }

    //-------------------------------------------------------------
  //  public methods
  //-------------------------------------------------------------

  public static BaseClasses.IRecord CreateNewRecord()
  {
    return RolesTable.Instance.CreateRecord();
  }
  
  public static BaseClasses.IRecord CreateNewRecord(string tempId)
  {
    BaseClasses.IRecord record = RolesTable.Instance.CreateRecord(tempId);
    return record;
  }

    
    public static bool isReadOnlyColumn(string columnName) 
    {
      BaseColumn column = GetColumn(columnName);
      // A column name that is not found counts as read-only, just like a column whose values are
      // marked read-only.
      return (column == null || column.IsValuesReadOnly);
    }
    
    public static BaseColumn GetColumn(string uniqueColumnName)
    {
      // The lookup uses the column's unique name, not its internal name.
      BaseClasses.Data.BaseColumn col = RolesTable.Instance.TableDefinition.ColumnList.GetByUniqueName(uniqueColumnName) ;
      return col;
    }
    
  #endregion

  #region Parse methods

  public static RolesRecord GetRecord(string id, bool bMutable)
  {
    // The id string and the mutability flag are passed to GetRecordData, and the result is cast to
    // RolesRecord.
    return (RolesRecord)RolesTable.Instance.GetRecordData(id, bMutable);
  }

  public static RolesRecord GetRecord(KeyValue id, bool bMutable)
  {
    return (RolesRecord)RolesTable.Instance.GetRecordData(id, bMutable);
  }

  #endregion

  #region Static Constructors
    
  
  /// <summary>
  /// This is an instance method despite the region name. It sets the role and user id as strings,
  /// then Create stores the record, and its key is returned.
  /// </summary>
  public KeyValue NewRecord(string RoleValue, string UserId0Value)
  {
    IPrimaryKeyRecord rec = (IPrimaryKeyRecord)this.CreateRecord();
  
    rec.SetString(RoleValue, RoleColumn);
    rec.SetString(UserId0Value, UserId0Column);
  
    rec.Create();
    return rec.GetID();
  }
  
  
  #endregion

  public static void DeleteRecord(KeyValue kv)
  {
    RolesTable.Instance.DeleteOneRecord(kv);
  }

  public static bool DoesRecordExist(KeyValue kv)
  {
    // A record counts as existing unless the lookup throws. Any exception, not just "not found",
    // gives false.
    bool recordExists = true;
    try
    {
      BaseRolesTable.GetRecord(kv, false);
    }
    catch (System.Exception)
    {
      recordExists = false;
    }

    return recordExists;
  }


  public static ColumnList GetPrimaryKeyColumns()
  {
    // Returns null when the definition has no primary key.
    if (RolesTable.Instance.TableDefinition.PrimaryKey != null)
    {
      return ((BaseKey)RolesTable.Instance.TableDefinition.PrimaryKey).Columns;
    };
    return null;
  }

  public static KeyValue GetKeyValue(object key)
  {
    KeyValue pkVal = null;
    if (RolesTable.Instance.TableDefinition.PrimaryKey != null)
    {
      bool isCompositeKey = false;

      // An array key is split across the columns only when the primary key is composite. Any other
      // key goes to ParseValue through its string form.
      isCompositeKey = ((BaseKey)RolesTable.Instance.TableDefinition.PrimaryKey).IsCompositeKey;
      if (isCompositeKey == true && key.GetType().IsArray == true)
      {
        pkVal = new KeyValue();
        System.Array paramValues = (System.Array)key;
        if (paramValues != null)
        {
          ColumnList pkCols = ((BaseKey)RolesTable.Instance.TableDefinition.PrimaryKey).Columns;
          int i = 0;
          // Array elements are matched to key columns by position. For example, {3, 8} against
          // columns A and B gives A="3" and B="8".
          foreach(BaseColumn col in pkCols)
          {
            string val = paramValues.GetValue(i).ToString();
            // XML-based tables name each key element by the column's UniqueName; other tables use
            // its InternalName.
            if (RolesTable.Instance.TableDefinition.TableType == BaseClasses.Data.TableDefinition.TableTypes.Xml)
            {
              pkVal.AddElement(col.UniqueName, val);
            }
            else
            {
              pkVal.AddElement(col.InternalName, val);
            }
            ++i;
          }
        }
      }
      else
      {
        pkVal = RolesTable.Instance.TableDefinition.PrimaryKey.ParseValue(key.ToString());
      }
    }
    // The result stays null when the table has no primary key.
    return pkVal;
  }
}

}
