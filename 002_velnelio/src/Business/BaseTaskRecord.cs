/*
 * Gives a task row typed read and write access to its five columns, on top of the generic
 * primary-key record base. Each accessor finds its column through the shared TableUtils table
 * object. Getters read a ColumnValue from the base record and convert it to a .NET type. Setters
 * wrap the value in a ColumnValue, or pass text to SetString, and store it through the base
 * record. The Specified properties let callers test for an absent or null value before using a
 * typed getter, and the Default properties expose each column's default as held on the table.
 */
using System;
using System.Data;

using BaseClasses.Data;
namespace velnelio.Business
{
  public class BaseTaskRecord : BaseClasses.Data.PrimaryKeyRecord
  {
		

    /// <summary>
    /// One table descriptor shared by every task record; new hides the base class member of the
    /// same name, so references through BaseTaskRecord get the TaskTable type.
    /// </summary>
    public new static readonly TaskTable TableUtils = TaskTable.Instance;
  
		
		// Constructors		
    protected BaseTaskRecord() : base(TableUtils) { }

    /// <summary>
    /// Both constructors are protected, so records are created through subclasses; this one copies
    /// an existing record onto the task table, while the parameterless one binds a fresh record to
    /// the same table.
    /// </summary>
    protected BaseTaskRecord(BaseClasses.Data.PrimaryKeyRecord record) : base(record, TableUtils) {}
		
		//	Data Access methods to get typed ColumnValue's

    public BaseClasses.Data.ColumnValue GetTaskIDValue() {
      // Returns the raw ColumnValue, which lets a caller check IsNull instead of converting.
      return this.GetValue(TableUtils.TaskIDColumn);
    }

    /// <summary>
    /// TaskID has no Set...FieldValue overloads; only the TaskID property setter writes it.
    /// </summary>
    public int GetTaskIDFieldValue() {
      return GetValue(TableUtils.TaskIDColumn).ToInt32();
    }

    public BaseClasses.Data.ColumnValue GetStartedDateValue() {
      return this.GetValue(TableUtils.StartedDateColumn);
    }

    public System.DateTime GetStartedDateFieldValue() {
      return GetValue(TableUtils.StartedDateColumn).ToDateTime();
    }

    public void SetStartedDateFieldValue(BaseClasses.Data.ColumnValue val) {
      this.SetValue(val, TableUtils.StartedDateColumn);
    }
    /// <summary>
    /// Text goes through SetString, leaving its conversion to the base record, while the DateTime
    /// overload below wraps the value itself.
    /// </summary>
    public void SetStartedDateFieldValue(string val) {
      this.SetString(val, TableUtils.StartedDateColumn);
    }
    public void SetStartedDateFieldValue(System.DateTime val) {
      ColumnValue cv = new ColumnValue(val);
      this.SetValue(cv, TableUtils.StartedDateColumn);
    }
    public BaseClasses.Data.ColumnValue GetTaskDscriptionValue() {
      return this.GetValue(TableUtils.TaskDscriptionColumn);
    }

    public string GetTaskDscriptionFieldValue() {
      return GetValue(TableUtils.TaskDscriptionColumn).ToString();
    }

    public void SetTaskDscriptionFieldValue(BaseClasses.Data.ColumnValue val) {
      this.SetValue(val, TableUtils.TaskDscriptionColumn);
    }
    /// <summary>
    /// Unlike the date and UserId0 string overloads, the text is wrapped directly in a ColumnValue
    /// rather than passed to SetString.
    /// </summary>
    public void SetTaskDscriptionFieldValue(string val) {
      ColumnValue cv = new ColumnValue(val);
      this.SetValue(cv, TableUtils.TaskDscriptionColumn);
    }
    public BaseClasses.Data.ColumnValue GetExpectedEndDateValue() {
      return this.GetValue(TableUtils.ExpectedEndDateColumn);
    }

    public System.DateTime GetExpectedEndDateFieldValue() {
      return GetValue(TableUtils.ExpectedEndDateColumn).ToDateTime();
    }

    public void SetExpectedEndDateFieldValue(BaseClasses.Data.ColumnValue val) {
      this.SetValue(val, TableUtils.ExpectedEndDateColumn);
    }
    public void SetExpectedEndDateFieldValue(string val) {
      this.SetString(val, TableUtils.ExpectedEndDateColumn);
    }
    public void SetExpectedEndDateFieldValue(System.DateTime val) {
      ColumnValue cv = new ColumnValue(val);
      this.SetValue(cv, TableUtils.ExpectedEndDateColumn);
    }
    public BaseClasses.Data.ColumnValue GetUserId0Value() {
      return this.GetValue(TableUtils.UserId0Column);
    }

    public int GetUserId0FieldValue() {
      return GetValue(TableUtils.UserId0Column).ToInt32();
    }

    public void SetUserId0FieldValue(BaseClasses.Data.ColumnValue val) {
      this.SetValue(val, TableUtils.UserId0Column);
    }
    public void SetUserId0FieldValue(string val) {
      this.SetString(val, TableUtils.UserId0Column);
    }
    /// <summary>
    /// UserId0 can be set from double, decimal, long or string, yet both getters read it back with
    /// ToInt32.
    /// </summary>
    public void SetUserId0FieldValue(double val) {
      ColumnValue cv = new ColumnValue(val);
      this.SetValue(cv, TableUtils.UserId0Column);
    }
    public void SetUserId0FieldValue(decimal val) {
      ColumnValue cv = new ColumnValue(val);
      this.SetValue(cv, TableUtils.UserId0Column);
    }
    public void SetUserId0FieldValue(long val) {
      ColumnValue cv = new ColumnValue(val);
      this.SetValue(cv, TableUtils.UserId0Column);
    }
		
		//	Typed access to all columns
    public int TaskID {
      get {
        return GetValue(TableUtils.TaskIDColumn).ToInt32();
      }
      set {
        ColumnValue cv = new ColumnValue(value);
        this.SetValue(cv, TableUtils.TaskIDColumn);
      }
    }
    public bool TaskIDSpecified {
      get {
        ColumnValue cv = this.GetValue(TableUtils.TaskIDColumn);
        // A missing ColumnValue and one flagged IsNull both count as not specified, so check this
        // before reading TaskID from a row that may lack it.
        if(cv == null || cv.IsNull)
        {
          return false;
        }
        return true;
      }
    }
    public string TaskIDDefault {
      get {
        // Returns the column default as text from the table; it is neither converted to int nor
        // applied to this record.
        return TableUtils.TaskIDColumn.DefaultValue;
      }
    }
    /// <summary>
    /// Reads the same value as GetStartedDateFieldValue, and the setter matches its DateTime
    /// overload.
    /// </summary>
    public System.DateTime StartedDate {
      get {
        return GetValue(TableUtils.StartedDateColumn).ToDateTime();
      }
      set {
        ColumnValue cv = new ColumnValue(value);
        this.SetValue(cv, TableUtils.StartedDateColumn);
      }
    }
    public bool StartedDateSpecified {
      get {
        ColumnValue cv = this.GetValue(TableUtils.StartedDateColumn);
        if(cv == null || cv.IsNull)
        {
          return false;
        }
        return true;
      }
    }
    public string StartedDateDefault {
      get {
        return TableUtils.StartedDateColumn.DefaultValue;
      }
    }
    public string TaskDscription {
      get {
        return GetValue(TableUtils.TaskDscriptionColumn).ToString();
      }
      set {
        ColumnValue cv = new ColumnValue(value);
        this.SetValue(cv, TableUtils.TaskDscriptionColumn);
      }
    }
    public bool TaskDscriptionSpecified {
      get {
        // Same null test as TaskIDSpecified; an empty but non-null description still counts as
        // specified.
        ColumnValue cv = this.GetValue(TableUtils.TaskDscriptionColumn);
        if(cv == null || cv.IsNull)
        {
          return false;
        }
        return true;
      }
    }
    public string TaskDscriptionDefault {
      get {
        return TableUtils.TaskDscriptionColumn.DefaultValue;
      }
    }
    public System.DateTime ExpectedEndDate {
      get {
        return GetValue(TableUtils.ExpectedEndDateColumn).ToDateTime();
      }
      set {
        ColumnValue cv = new ColumnValue(value);
        this.SetValue(cv, TableUtils.ExpectedEndDateColumn);
      }
    }
    public bool ExpectedEndDateSpecified {
      get {
        ColumnValue cv = this.GetValue(TableUtils.ExpectedEndDateColumn);
        if(cv == null || cv.IsNull)
        {
          return false;
        }
        return true;
      }
    }
    public string ExpectedEndDateDefault {
      get {
        return TableUtils.ExpectedEndDateColumn.DefaultValue;
      }
    }
    /// <summary>
    /// The setter takes only int, narrower than the double, decimal and long method overloads.
    /// </summary>
    public int UserId0 {
      get {
        return GetValue(TableUtils.UserId0Column).ToInt32();
      }
      set {
        ColumnValue cv = new ColumnValue(value);
        this.SetValue(cv, TableUtils.UserId0Column);
      }
    }
    public bool UserId0Specified {
      get {
        ColumnValue cv = this.GetValue(TableUtils.UserId0Column);
        if(cv == null || cv.IsNull)
        {
          return false;
        }
        return true;
      }
    }
    public string UserId0Default {
      get {
        // Read from the shared TableUtils, so every record returns the same default.
        return TableUtils.UserId0Column.DefaultValue;
      }
    }
  }
}
