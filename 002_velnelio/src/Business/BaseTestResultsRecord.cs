using System;
using System.Data;
using System.Web;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Web.UI.Validators;


namespace velnelio.Business
{
// Primary Key Record class that is used by TestResults table to
// encapsulate a single data row and allow for database operations to be 
// performed on it.    

public class BaseTestResultsRecord : PrimaryKeyRecord
{


    /// <summary>
    /// Every record built here is bound to the TestResults table through TableUtils.
    /// </summary>
    protected BaseTestResultsRecord() : base(TableUtils)
    {
    }

    protected BaseTestResultsRecord(PrimaryKeyRecord record) : base(record, TableUtils)
    {
    }


    /// <summary>
    /// Static initializers run before any instance constructor, so both constructors always hand
    /// this one shared table object to the base class.
    /// </summary>
    public static readonly TestResultsTable TableUtils = TestResultsTable.Instance;

    // Methods
    //-------------------------
        
    public ColumnValue GetTestResultIDValue()
    {
        return this.GetValue(TableUtils.TestResultIDColumn);
    }

    // This function is for backwards compatibility. Use GetValue instead.        
    public int GetTestResultIDFieldValue() {
        return this.GetValue(TableUtils.TestResultIDColumn).ToInt32();
    }        

    public ColumnValue GetTestResultValue()
    {
        return this.GetValue(TableUtils.TestResultColumn);
    }

    // This function is for backwards compatibility. Use GetValue instead.        
    public string GetTestResultFieldValue() {
        return this.GetValue(TableUtils.TestResultColumn).ToString();
    }        

    // This function is for backwards compatibility. Use SetValue instead.        
    public void SetTestResultFieldValue(ColumnValue val)
    {
        this.SetValue(val, TableUtils.TestResultColumn);
    }
        
    // This function is for backwards compatibility. Use SetValue instead.        
    public void SetTestResultFieldValue(String val)
    {
        ColumnValue columnValue = new ColumnValue(val);
        this.SetValue(columnValue, TableUtils.TestResultColumn);
    }

    // Properties
    //-------------------------    

    public int TestResultID
    {
        get
        {
            // Check TestResultIDSpecified before reading; for an unset key, the result is whatever
            // ToInt32 gives for a null value.
            return this.GetValue(TableUtils.TestResultIDColumn).ToInt32();
        }
        set
        {
            ColumnValue columnValue = new ColumnValue(value);
            this.SetValue(columnValue, TableUtils.TestResultIDColumn);
        }
    }
        
    public bool TestResultIDSpecified { 
        get {
            ColumnValue val = this.GetValue(TableUtils.TestResultIDColumn);
            // A missing value and a value flagged as null both count as not specified, which tells
            // an unset column from a stored one.
            if (val == null || val.IsNull)
                return false;
            
            return true;
        } 
    }
        
    public string TestResultIDDefault {
        get {
            // This is the column's configured default as text, not the value held by this record.
            return TableUtils.TestResultIDColumn.DefaultValue;
        }
    }
        
    public string TestResult
    {
        get
        {
            return this.GetValue(TableUtils.TestResultColumn).ToString();
        }
        set
        {
            ColumnValue columnValue = new ColumnValue(value);
            this.SetValue(columnValue, TableUtils.TestResultColumn);
        }
    }
        
    public bool TestResultSpecified { 
        get {
            ColumnValue val = this.GetValue(TableUtils.TestResultColumn);
            if (val == null || val.IsNull)
                return false;
            
            return true;
        } 
    }
        
    public string TestResultDefault {
        get {
            return TableUtils.TestResultColumn.DefaultValue;
        }
    }
        
}
  
}
