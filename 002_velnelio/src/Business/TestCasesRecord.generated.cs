using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using BaseClasses;
using BaseClasses.Configuration;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Security;
using BaseClasses.Utils;

namespace velnelio.Business
{
  #region BaseTestCasesRecord Class

  /// <summary>
  /// The BaseTestCasesRecord type implements the Record Class
  /// for working with data from the dbo.TestCases table.
  /// </summary>
  public class BaseTestCasesRecord : BaseClasses.Data.PrimaryKeyRecord
  {
    #region Constructors

    /// <summary>
    /// TableUtils is the single shared table descriptor that every accessor below resolves its
    /// column from; both constructors pass it to the base record, so all instances of this class
    /// read and write through the same table definition.
    /// </summary>
    public static readonly TestCasesTable TableUtils = TestCasesTable.Instance;

    /// <summary>
    /// Default constructor for BaseTestCasesRecord.
    /// </summary>
    protected BaseTestCasesRecord() : base(TableUtils)
    {
    }

    /// <summary>
    /// Copy Constructor for BaseTestCasesRecord.
    /// </summary>
    protected BaseTestCasesRecord(BaseClasses.Data.PrimaryKeyRecord record) : base(record, TableUtils)
    {
    }

    #endregion

    #region Convenience methods to get field names

    /// <summary>
    /// This method retrieves value of the TestCaseID record field. 
    /// </summary>
    /// <returns>Field value.</returns>
    public BaseClasses.Data.ColumnValue GetTestCaseIDValue()
    {
      // Returns the raw ColumnValue, which keeps null information that the Int32 shortcut below
      // loses.
      return this.GetValue(TableUtils.TestCaseIDColumn);
    }

    /// <summary>
    /// This is a shortcut method, which returns underlying Int32 value of the TestCaseID record field. 
    /// </summary>
    /// <returns>Field value.</returns>
    public int GetTestCaseIDFieldValue()
    {
      return this.GetValue(TableUtils.TestCaseIDColumn).ToInt32();
    }
    /// <summary>
    /// This method retrieves value of the taskID record field. 
    /// </summary>
    /// <returns>Field value.</returns>
    public BaseClasses.Data.ColumnValue GettaskIDValue()
    {
      return this.GetValue(TableUtils.taskIDColumn);
    }

    /// <summary>
    /// This is a shortcut method, which returns underlying Int32 value of the taskID record field. 
    /// </summary>
    /// <returns>Field value.</returns>
    public int GettaskIDFieldValue()
    {
      // Reads the task link as Int32; a record whose task is not set can be detected with
      // taskIDSpecified instead of relying on the converted number.
      return this.GetValue(TableUtils.taskIDColumn).ToInt32();
    }

    /// <summary>
    /// This method sets new value in the taskID record field.
    /// </summary>
    /// <param name="val">The new value for field.</param>
    public void SettaskIDFieldValue(BaseClasses.Data.ColumnValue val)
    {
      this.SetValue(val, TableUtils.taskIDColumn);
    }

    /// <summary>
    /// This is a shortcut method, which sets new string into the taskID record field.
    /// </summary>
    /// <param name="val">The new value for field.</param>
    public void SettaskIDFieldValue(string val)
    {
      // The string overload goes through SetString rather than wrapping the text in a ColumnValue
      // as the name and text fields do, so conversion of the text into this integer column is left
      // to the base record.
      this.SetString(val, TableUtils.taskIDColumn);
    }

    /// <summary>
    /// This is a shortcut method, which sets new System.Double into the taskID record field.
    /// </summary>
    /// <param name="val">The new value for field.</param>
    public void SettaskIDFieldValue(double val)
    {
      // Double, decimal and long overloads all store the given number in a ColumnValue unchanged;
      // none narrows it to Int32 here, so a value outside the Int32 range or with a fraction
      // reaches the record as given.
      this.SetValue(new BaseClasses.Data.ColumnValue(val), TableUtils.taskIDColumn);
    }


    /// <summary>
    /// This is a shortcut method, which sets new System.Decimal value in the taskID record field.
    /// </summary>
    /// <param name="val">The new value for field.</param>
    public void SettaskIDFieldValue(decimal val)
    {
      this.SetValue(new BaseClasses.Data.ColumnValue(val), TableUtils.taskIDColumn);
    }

    /// <summary>
    /// This is a shortcut method, which sets new System.Int64 value in the taskID record field.
    /// </summary>
    /// <param name="val">The new value for field.</param>
    public void SettaskIDFieldValue(long val)
    {
      this.SetValue(new BaseClasses.Data.ColumnValue(val), TableUtils.taskIDColumn);
    }

    /// <summary>
    /// This method retrieves value of the TestCaseName record field. 
    /// </summary>
    /// <returns>Field value.</returns>
    public BaseClasses.Data.ColumnValue GetTestCaseNameValue()
    {
      return this.GetValue(TableUtils.TestCaseNameColumn);
    }

    /// <summary>
    /// This is a shortcut method, which returns underlying String value of the TestCaseName record field. 
    /// </summary>
    /// <returns>Field value.</returns>
    public string GetTestCaseNameFieldValue()
    {
      // Text getters call ToString on the stored value, so a null field does not come back as a
      // null reference from this line; use the matching Specified property to tell null from
      // stored text.
      return this.GetValue(TableUtils.TestCaseNameColumn).ToString();
    }

    /// <summary>
    /// This method sets new value in the TestCaseName record field.
    /// </summary>
    /// <param name="val">The new value for field.</param>
    public void SetTestCaseNameFieldValue(BaseClasses.Data.ColumnValue val)
    {
      this.SetValue(val, TableUtils.TestCaseNameColumn);
    }

    /// <summary>
    /// This is a shortcut method, which sets new string into the TestCaseName record field.
    /// </summary>
    /// <param name="val">The new value for field.</param>
    public void SetTestCaseNameFieldValue(string val)
    {
      // Text setters wrap the string directly, unlike the integer columns, which take strings
      // through SetString.
      this.SetValue(new BaseClasses.Data.ColumnValue(val), TableUtils.TestCaseNameColumn);
    }

    /// <summary>
    /// This method retrieves value of the Requirements record field. 
    /// </summary>
    /// <returns>Field value.</returns>
    public BaseClasses.Data.ColumnValue GetRequirementsValue()
    {
      return this.GetValue(TableUtils.RequirementsColumn);
    }

    /// <summary>
    /// This is a shortcut method, which returns underlying String value of the Requirements record field. 
    /// </summary>
    /// <returns>Field value.</returns>
    public string GetRequirementsFieldValue()
    {
      return this.GetValue(TableUtils.RequirementsColumn).ToString();
    }

    /// <summary>
    /// This method sets new value in the Requirements record field.
    /// </summary>
    /// <param name="val">The new value for field.</param>
    public void SetRequirementsFieldValue(BaseClasses.Data.ColumnValue val)
    {
      this.SetValue(val, TableUtils.RequirementsColumn);
    }

    /// <summary>
    /// This is a shortcut method, which sets new string into the Requirements record field.
    /// </summary>
    /// <param name="val">The new value for field.</param>
    public void SetRequirementsFieldValue(string val)
    {
      this.SetValue(new BaseClasses.Data.ColumnValue(val), TableUtils.RequirementsColumn);
    }

    /// <summary>
    /// This method retrieves value of the Prerequisite record field. 
    /// </summary>
    /// <returns>Field value.</returns>
    public BaseClasses.Data.ColumnValue GetPrerequisiteValue()
    {
      return this.GetValue(TableUtils.PrerequisiteColumn);
    }

    /// <summary>
    /// This is a shortcut method, which returns underlying String value of the Prerequisite record field. 
    /// </summary>
    /// <returns>Field value.</returns>
    public string GetPrerequisiteFieldValue()
    {
      return this.GetValue(TableUtils.PrerequisiteColumn).ToString();
    }

    /// <summary>
    /// This method sets new value in the Prerequisite record field.
    /// </summary>
    /// <param name="val">The new value for field.</param>
    public void SetPrerequisiteFieldValue(BaseClasses.Data.ColumnValue val)
    {
      this.SetValue(val, TableUtils.PrerequisiteColumn);
    }

    /// <summary>
    /// This is a shortcut method, which sets new string into the Prerequisite record field.
    /// </summary>
    /// <param name="val">The new value for field.</param>
    public void SetPrerequisiteFieldValue(string val)
    {
      this.SetValue(new BaseClasses.Data.ColumnValue(val), TableUtils.PrerequisiteColumn);
    }

    /// <summary>
    /// This method retrieves value of the ReprSteps record field. 
    /// </summary>
    /// <returns>Field value.</returns>
    public BaseClasses.Data.ColumnValue GetReprStepsValue()
    {
      return this.GetValue(TableUtils.ReprStepsColumn);
    }

    /// <summary>
    /// This is a shortcut method, which returns underlying String value of the ReprSteps record field. 
    /// </summary>
    /// <returns>Field value.</returns>
    public string GetReprStepsFieldValue()
    {
      return this.GetValue(TableUtils.ReprStepsColumn).ToString();
    }

    /// <summary>
    /// This method sets new value in the ReprSteps record field.
    /// </summary>
    /// <param name="val">The new value for field.</param>
    public void SetReprStepsFieldValue(BaseClasses.Data.ColumnValue val)
    {
      this.SetValue(val, TableUtils.ReprStepsColumn);
    }

    /// <summary>
    /// This is a shortcut method, which sets new string into the ReprSteps record field.
    /// </summary>
    /// <param name="val">The new value for field.</param>
    public void SetReprStepsFieldValue(string val)
    {
      this.SetValue(new BaseClasses.Data.ColumnValue(val), TableUtils.ReprStepsColumn);
    }

    /// <summary>
    /// This method retrieves value of the ExpectedResult record field. 
    /// </summary>
    /// <returns>Field value.</returns>
    public BaseClasses.Data.ColumnValue GetExpectedResultValue()
    {
      return this.GetValue(TableUtils.ExpectedResultColumn);
    }

    /// <summary>
    /// This is a shortcut method, which returns underlying String value of the ExpectedResult record field. 
    /// </summary>
    /// <returns>Field value.</returns>
    public string GetExpectedResultFieldValue()
    {
      return this.GetValue(TableUtils.ExpectedResultColumn).ToString();
    }

    /// <summary>
    /// This method sets new value in the ExpectedResult record field.
    /// </summary>
    /// <param name="val">The new value for field.</param>
    public void SetExpectedResultFieldValue(BaseClasses.Data.ColumnValue val)
    {
      this.SetValue(val, TableUtils.ExpectedResultColumn);
    }

    /// <summary>
    /// This is a shortcut method, which sets new string into the ExpectedResult record field.
    /// </summary>
    /// <param name="val">The new value for field.</param>
    public void SetExpectedResultFieldValue(string val)
    {
      this.SetValue(new BaseClasses.Data.ColumnValue(val), TableUtils.ExpectedResultColumn);
    }

    /// <summary>
    /// This method retrieves value of the TestResult record field. 
    /// </summary>
    /// <returns>Field value.</returns>
    public BaseClasses.Data.ColumnValue GetTestResultValue()
    {
      return this.GetValue(TableUtils.TestResultColumn);
    }

    /// <summary>
    /// This is a shortcut method, which returns underlying Int32 value of the TestResult record field. 
    /// </summary>
    /// <returns>Field value.</returns>
    public int GetTestResultFieldValue()
    {
      // TestResult is stored as an integer code; this getter returns the raw code without mapping
      // it to any named outcome.
      return this.GetValue(TableUtils.TestResultColumn).ToInt32();
    }

    /// <summary>
    /// This method sets new value in the TestResult record field.
    /// </summary>
    /// <param name="val">The new value for field.</param>
    public void SetTestResultFieldValue(BaseClasses.Data.ColumnValue val)
    {
      this.SetValue(val, TableUtils.TestResultColumn);
    }

    /// <summary>
    /// This is a shortcut method, which sets new string into the TestResult record field.
    /// </summary>
    /// <param name="val">The new value for field.</param>
    public void SetTestResultFieldValue(string val)
    {
      // Like taskID, a string result code is handed to SetString so the base record handles
      // converting it into the integer column.
      this.SetString(val, TableUtils.TestResultColumn);
    }

    /// <summary>
    /// This is a shortcut method, which sets new System.Double into the TestResult record field.
    /// </summary>
    /// <param name="val">The new value for field.</param>
    public void SetTestResultFieldValue(double val)
    {
      this.SetValue(new BaseClasses.Data.ColumnValue(val), TableUtils.TestResultColumn);
    }


    /// <summary>
    /// This is a shortcut method, which sets new System.Decimal value in the TestResult record field.
    /// </summary>
    /// <param name="val">The new value for field.</param>
    public void SetTestResultFieldValue(decimal val)
    {
      this.SetValue(new BaseClasses.Data.ColumnValue(val), TableUtils.TestResultColumn);
    }

    /// <summary>
    /// This is a shortcut method, which sets new System.Int64 value in the TestResult record field.
    /// </summary>
    /// <param name="val">The new value for field.</param>
    public void SetTestResultFieldValue(long val)
    {
      this.SetValue(new BaseClasses.Data.ColumnValue(val), TableUtils.TestResultColumn);
    }

    /// <summary>
    /// This method retrieves value of the UserId0 record field. 
    /// </summary>
    /// <returns>Field value.</returns>
    public BaseClasses.Data.ColumnValue GetUserId0Value()
    {
      return this.GetValue(TableUtils.UserId0Column);
    }

    /// <summary>
    /// This is a shortcut method, which returns underlying Int32 value of the UserId0 record field. 
    /// </summary>
    /// <returns>Field value.</returns>
    public int GetUserId0FieldValue()
    {
      // UserId0 holds the assigned user as an Int32; read UserId0Specified first when an
      // unassigned case must be told apart from a stored number.
      return this.GetValue(TableUtils.UserId0Column).ToInt32();
    }

    /// <summary>
    /// This method sets new value in the UserId0 record field.
    /// </summary>
    /// <param name="val">The new value for field.</param>
    public void SetUserId0FieldValue(BaseClasses.Data.ColumnValue val)
    {
      this.SetValue(val, TableUtils.UserId0Column);
    }

    /// <summary>
    /// This is a shortcut method, which sets new string into the UserId0 record field.
    /// </summary>
    /// <param name="val">The new value for field.</param>
    public void SetUserId0FieldValue(string val)
    {
      // A string user identifier is passed through SetString, matching the other integer columns
      // of this record.
      this.SetString(val, TableUtils.UserId0Column);
    }

    /// <summary>
    /// This is a shortcut method, which sets new System.Double into the UserId0 record field.
    /// </summary>
    /// <param name="val">The new value for field.</param>
    public void SetUserId0FieldValue(double val)
    {
      this.SetValue(new BaseClasses.Data.ColumnValue(val), TableUtils.UserId0Column);
    }


    /// <summary>
    /// This is a shortcut method, which sets new System.Decimal value in the UserId0 record field.
    /// </summary>
    /// <param name="val">The new value for field.</param>
    public void SetUserId0FieldValue(decimal val)
    {
      this.SetValue(new BaseClasses.Data.ColumnValue(val), TableUtils.UserId0Column);
    }

    /// <summary>
    /// This is a shortcut method, which sets new System.Int64 value in the UserId0 record field.
    /// </summary>
    /// <param name="val">The new value for field.</param>
    public void SetUserId0FieldValue(long val)
    {
      this.SetValue(new BaseClasses.Data.ColumnValue(val), TableUtils.UserId0Column);
    }


    #endregion

    #region Properties

	
		public int TestCaseID
		{
			get
			{
				// The typed getter converts whatever the record holds to Int32; read
				// TestCaseIDSpecified first when an unset or null identifier must be told apart
				// from a real number.
				return this.GetValue(TableUtils.TestCaseIDColumn).ToInt32();
			}
			set
			{
				// Setting the identifier wraps the int in a new ColumnValue each time, so the
				// record holds the value given here rather than any earlier ColumnValue object.
				this.SetValue(new BaseClasses.Data.ColumnValue(value), TableUtils.TestCaseIDColumn);
			}
		}
      
		
		public bool TestCaseIDSpecified
		{
            get
            {
                ColumnValue val = this.GetValue(TableUtils.TestCaseIDColumn);
                // A field counts as specified only when the base record returns a value object and
                // that value is not a database null; a missing value and a null value both give
                // false, so check this before trusting the typed getter.
                return (val != null && !val.IsNull);
            }
		}
		
		public string TestCaseIDDefault
		{
            get
            {
                // The default is returned as the column's raw string text, not as an int, so
                // callers must parse it themselves before comparing it with TestCaseID.
                return TableUtils.TestCaseIDColumn.DefaultValue;
            }
		}
		
      				
		public int taskID
		{
			get
			{
				return this.GetValue(TableUtils.taskIDColumn).ToInt32();
			}
			set
			{
				// The property setter accepts only int, while the Set method overloads above also
				// accept string, double, decimal and long for the same column.
				this.SetValue(new BaseClasses.Data.ColumnValue(value), TableUtils.taskIDColumn);
			}
		}
      
		public bool taskIDSpecified
		{
            get
            {
                ColumnValue val = this.GetValue(TableUtils.taskIDColumn);
                return (val != null && !val.IsNull);
            }
		}
		
		public string taskIDDefault
		{
            get
            {
                // Like every Default property here, this exposes the column's declared default as
                // text without applying it to the record.
                return TableUtils.taskIDColumn.DefaultValue;
            }
		}
		
      				
		public string TestCaseName
		{
			get
			{
				// Same conversion as GetTestCaseNameFieldValue; the property and the method read
				// the same column and can be used interchangeably.
				return this.GetValue(TableUtils.TestCaseNameColumn).ToString();
			}
			set
			{
				this.SetValue(new BaseClasses.Data.ColumnValue(value), TableUtils.TestCaseNameColumn);
			}
		}
      
		
		public bool TestCaseNameSpecified
		{
            get
            {
                ColumnValue val = this.GetValue(TableUtils.TestCaseNameColumn);
                return (val != null && !val.IsNull);
            }
		}
		
		public string TestCaseNameDefault
		{
            get
            {
                return TableUtils.TestCaseNameColumn.DefaultValue;
            }
		}
		
      				
		public string Requirements
		{
			get
			{
				return this.GetValue(TableUtils.RequirementsColumn).ToString();
			}
			set
			{
				this.SetValue(new BaseClasses.Data.ColumnValue(value), TableUtils.RequirementsColumn);
			}
		}
      
		
		public bool RequirementsSpecified
		{
            get
            {
                ColumnValue val = this.GetValue(TableUtils.RequirementsColumn);
                return (val != null && !val.IsNull);
            }
		}
		
		public string RequirementsDefault
		{
            get
            {
                return TableUtils.RequirementsColumn.DefaultValue;
            }
		}
		
      				
		public string Prerequisite
		{
			get
			{
				return this.GetValue(TableUtils.PrerequisiteColumn).ToString();
			}
			set
			{
				this.SetValue(new BaseClasses.Data.ColumnValue(value), TableUtils.PrerequisiteColumn);
			}
		}
      
		
		public bool PrerequisiteSpecified
		{
            get
            {
                ColumnValue val = this.GetValue(TableUtils.PrerequisiteColumn);
                return (val != null && !val.IsNull);
            }
		}
		
		public string PrerequisiteDefault
		{
            get
            {
                return TableUtils.PrerequisiteColumn.DefaultValue;
            }
		}
		
      				
		public string ReprSteps
		{
			get
			{
				return this.GetValue(TableUtils.ReprStepsColumn).ToString();
			}
			set
			{
				this.SetValue(new BaseClasses.Data.ColumnValue(value), TableUtils.ReprStepsColumn);
			}
		}
      
		
		public bool ReprStepsSpecified
		{
            get
            {
                ColumnValue val = this.GetValue(TableUtils.ReprStepsColumn);
                return (val != null && !val.IsNull);
            }
		}
		
		public string ReprStepsDefault
		{
            get
            {
                return TableUtils.ReprStepsColumn.DefaultValue;
            }
		}
		
      				
		public string ExpectedResult
		{
			get
			{
				return this.GetValue(TableUtils.ExpectedResultColumn).ToString();
			}
			set
			{
				this.SetValue(new BaseClasses.Data.ColumnValue(value), TableUtils.ExpectedResultColumn);
			}
		}
      
		
		public bool ExpectedResultSpecified
		{
            get
            {
                ColumnValue val = this.GetValue(TableUtils.ExpectedResultColumn);
                return (val != null && !val.IsNull);
            }
		}
		
		public string ExpectedResultDefault
		{
            get
            {
                return TableUtils.ExpectedResultColumn.DefaultValue;
            }
		}
		
      				
		public int TestResult
		{
			get
			{
				// Equivalent to GetTestResultFieldValue; both convert the stored code with
				// ToInt32.
				return this.GetValue(TableUtils.TestResultColumn).ToInt32();
			}
			set
			{
				this.SetValue(new BaseClasses.Data.ColumnValue(value), TableUtils.TestResultColumn);
			}
		}
      
		
		public bool TestResultSpecified
		{
            get
            {
                ColumnValue val = this.GetValue(TableUtils.TestResultColumn);
                return (val != null && !val.IsNull);
            }
		}
		
		public string TestResultDefault
		{
            get
            {
                return TableUtils.TestResultColumn.DefaultValue;
            }
		}
		
      				
		public int UserId0
		{
			get
			{
				// Equivalent to GetUserId0FieldValue; both read the same column through the shared
				// table descriptor.
				return this.GetValue(TableUtils.UserId0Column).ToInt32();
			}
			set
			{
				this.SetValue(new BaseClasses.Data.ColumnValue(value), TableUtils.UserId0Column);
			}
		}
      
		
		public bool UserId0Specified
		{
            get
            {
                ColumnValue val = this.GetValue(TableUtils.UserId0Column);
                return (val != null && !val.IsNull);
            }
		}
		
		public string UserId0Default
		{
            get
            {
                return TableUtils.UserId0Column.DefaultValue;
            }
		}
		
      
    #endregion

			
  }

  #endregion
}
