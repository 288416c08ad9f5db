using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;

namespace buglog.Business
{
/// <summary>
/// The generated superclass for the <see cref="UsersRecord"></see> class.
/// Provides access to the schema information and record data of a database table or view.
/// <p>
/// The following information is from the database table/view named Users <br />
/// <br />
/// Primary Key: UserId <br />
/// </p>
/// </summary>
/// <remarks>
/// Do not use this class to create new records in the database or to find existing records. Instead, use
/// the methods on the <see cref="UsersRecord"></see> class, which inherits from this class.
/// </remarks>
/// <seealso cref="UsersRecord"></seealso>
public class BaseUsersRecord : PrimaryKeyRecord, IUserIdentityRecord 
{
  
  /// <summary>
  /// A single shared table instance supplies the column metadata for every field accessor below and
  /// is passed to both constructors.
  /// </summary>
  public static readonly UsersTable TableUtils = UsersTable.Instance;

  // constructors

  protected BaseUsersRecord() : base(TableUtils)
  {
  }

  /// <summary>
  /// Builds this record from an existing primary-key record, bound to the same Users table
  /// metadata.
  /// </summary>
  protected BaseUsersRecord(PrimaryKeyRecord record) : base(record, TableUtils)
  {
  }

  // interface implementation method for BaseClasses.IUserRecord
  public string GetUserId() {
    // The id is read through the IUserTable column mapping rather than a named column. This
    // requires the table behind TableAccess to implement IUserTable, or the cast throws.
    return (string)this.GetString(((IUserTable)this.TableAccess).UserIdColumn);
  }


  // interface implementation method for BaseClasses.IUserIdentityRecord
  public string GetUserName() {
    // The name, password and e-mail getters resolve their columns through IUserIdentityTable, so
    // they follow whatever columns that table maps to the identity fields.
    return (string)this.GetString(((IUserIdentityTable)this.TableAccess).UserNameColumn);
  }

  // interface implementation method for BaseClasses.IUserIdentityRecord
  public string GetUserPassword() {
    return (string)this.GetString(((IUserIdentityTable)this.TableAccess).UserPasswordColumn);
  }
  
  // interface implementation method for BaseClasses.IUserIdentityRecord
  public string GetUserEmail() {
    return (string)this.GetString(((IUserIdentityTable)this.TableAccess).UserEmailColumn);
  }
  
  // interface implementation method for BaseClasses.IUserIdentityRecord
  public string[] GetUserRoles() {
    // A record that implements IUserRoleRecord keeps its role in its own row, so the result is
    // always a one-element array holding that role and no role table is queried.
    if (this is IUserRoleRecord) {
      // This value is placed in the array as returned, so a blank role still yields one entry
      // rather than an empty array.
      string userRole = ((IUserRoleRecord)this).GetUserRole();
      string[] arrayRole = new string[] {userRole};
      return arrayRole;
    } 

    // The other path reads roles from a separate role table that the identity table exposes, which
    // allows one user to hold several roles.
    IUserRoleTable userRoleTable = ((IUserIdentityTable)TableAccess).GetUserRoleTable();
    // Null here means no role table is configured. It is distinct from an empty array, which means
    // the table exists but holds no rows for this user, so callers must handle both cases.
    if (userRoleTable == null) {
      return null;
    }
    // Only rows whose user id matches this record's id are selected. The role table is cast to
    // IUserTable for the filter, so it must implement that interface as well.
    ColumnValueFilter userFilter = BaseFilter.CreateUserIdFilter((IUserTable) userRoleTable, this.GetUserId());
    // No caller-specified sort is applied, so the role order is not defined by this method.
    BaseClasses.Data.OrderBy orderBy = new BaseClasses.Data.OrderBy(false, false); 
    // Only the first page is read, sized by MAX_BATCH_SIZE. A user with more role rows than that
    // gets a truncated list.
    ArrayList userRoles = ((ITable)userRoleTable).GetRecordList(userFilter, orderBy, BaseTable.MIN_PAGE_NUMBER, BaseTable.MAX_BATCH_SIZE);
    // The capacity is preset to the row count because each row adds exactly one role string.
    ArrayList records = new ArrayList(userRoles.Count);
    // Each row must implement IUserRoleRecord. A row that does not will make the loop's implicit
    // cast throw.
    foreach(IUserRoleRecord record in userRoles) {
      records.Add(record.GetUserRole());
    } 
    // The ArrayList is converted to a typed array, so every element must be a string or null.
    return (string[]) records.ToArray(typeof(string));
  }
  

  // default value getters

  public ColumnValue GetUserId0Value() {
  
    return this.GetValue(TableUtils.UserId0Column);
  }
          
  /// <summary>
  /// Converts the stored value with ToInt32. Check UserId0Specified first when the column may be
  /// null.
  /// </summary>
  public int GetUserId0FieldValue() {
  
    return this.GetValue(TableUtils.UserId0Column).ToInt32();
  }
          
  public ColumnValue GetDataRegistrationValue() {
  
    return this.GetValue(TableUtils.DataRegistrationColumn);
  }
          
  public DateTime GetDataRegistrationFieldValue() {
  
    // Converts with ToDateTime. Check DataRegistrationSpecified first when the date may be unset.
    return this.GetValue(TableUtils.DataRegistrationColumn).ToDateTime();
  }
  
  public void SetDataRegistrationFieldValue(ColumnValue val) {
  
    this.SetValue(val, TableUtils.DataRegistrationColumn);
  }

  /// <summary>
  /// Unlike the other string setters, this overload passes the raw text to SetString instead of
  /// wrapping it in a ColumnValue, so the conversion of the text to a date is left to the base
  /// class.
  /// </summary>
  public void SetDataRegistrationFieldValue(string val) {
  
    this.SetString(val, TableUtils.DataRegistrationColumn);
  }
  
  public void SetDataRegistrationFieldValue(DateTime val) {
  
    // The DateTime is wrapped as a typed value, so no string parsing takes place on this path.
    ColumnValue columnValue = new ColumnValue(val);
    this.SetValue(columnValue, TableUtils.DataRegistrationColumn);
  }
  
  public ColumnValue GetUserName0Value() {
  
    return this.GetValue(TableUtils.UserName0Column);
  }
          
  public string GetUserName0FieldValue() {
  
    return this.GetValue(TableUtils.UserName0Column).ToString();
  }
  
  public void SetUserName0FieldValue(ColumnValue val) {
  
    this.SetValue(val, TableUtils.UserName0Column);
  }

  public void SetUserName0FieldValue(string val) {
  
    ColumnValue columnValue = new ColumnValue(val);
    this.SetValue(columnValue, TableUtils.UserName0Column);
  }
  
  public ColumnValue GetPasswordValue() {
  
    return this.GetValue(TableUtils.PasswordColumn);
  }
          
  public string GetPasswordFieldValue() {
  
    return this.GetValue(TableUtils.PasswordColumn).ToString();
  }
  
  public void SetPasswordFieldValue(ColumnValue val) {
  
    this.SetValue(val, TableUtils.PasswordColumn);
  }

  public void SetPasswordFieldValue(string val) {
  
    ColumnValue columnValue = new ColumnValue(val);
    this.SetValue(columnValue, TableUtils.PasswordColumn);
  }
  
  public ColumnValue GetFirstNameValue() {
  
    return this.GetValue(TableUtils.FirstNameColumn);
  }
          
  public string GetFirstNameFieldValue() {
  
    return this.GetValue(TableUtils.FirstNameColumn).ToString();
  }
  
  public void SetFirstNameFieldValue(ColumnValue val) {
  
    this.SetValue(val, TableUtils.FirstNameColumn);
  }

  public void SetFirstNameFieldValue(string val) {
  
    ColumnValue columnValue = new ColumnValue(val);
    this.SetValue(columnValue, TableUtils.FirstNameColumn);
  }
  
  public ColumnValue GetLastNameValue() {
  
    return this.GetValue(TableUtils.LastNameColumn);
  }
          
  public string GetLastNameFieldValue() {
  
    return this.GetValue(TableUtils.LastNameColumn).ToString();
  }
  
  public void SetLastNameFieldValue(ColumnValue val) {
  
    this.SetValue(val, TableUtils.LastNameColumn);
  }

  public void SetLastNameFieldValue(string val) {
  
    ColumnValue columnValue = new ColumnValue(val);
    this.SetValue(columnValue, TableUtils.LastNameColumn);
  }
  
  public ColumnValue GetRoleValue() {
  
    return this.GetValue(TableUtils.RoleColumn);
  }
          
  public string GetRoleFieldValue() {
  
    return this.GetValue(TableUtils.RoleColumn).ToString();
  }
  
  public void SetRoleFieldValue(ColumnValue val) {
  
    this.SetValue(val, TableUtils.RoleColumn);
  }

  public void SetRoleFieldValue(string val) {
  
    ColumnValue columnValue = new ColumnValue(val);
    this.SetValue(columnValue, TableUtils.RoleColumn);
  }
  
  public ColumnValue GetTesterEMailValue() {
  
    return this.GetValue(TableUtils.TesterEMailColumn);
  }
          
  public string GetTesterEMailFieldValue() {
  
    return this.GetValue(TableUtils.TesterEMailColumn).ToString();
  }
  
  public void SetTesterEMailFieldValue(ColumnValue val) {
  
    this.SetValue(val, TableUtils.TesterEMailColumn);
  }

  public void SetTesterEMailFieldValue(string val) {
  
    ColumnValue columnValue = new ColumnValue(val);
    this.SetValue(columnValue, TableUtils.TesterEMailColumn);
  }

  // Properties for the underlying database fields.

  /// <summary>This property returns the value of the UserId0 field. (see <see cref="TableUtils.UserId0Column"></see>)</summary>
  /// <value>This property returns the value of the UserId0 field.</value>
  public int UserId0
  {
    get
    {
      return this.GetValue(TableUtils.UserId0Column).ToInt32();
    }
    set
    {
      // Assigning an int always stores a concrete value. This property cannot set the column to
      // null; use a ColumnValue for that.
      ColumnValue colVal = new ColumnValue(value);
      this.SetValue(colVal, TableUtils.UserId0Column);
    }
  }
  
  /// <summary>This property returns true if the UserId0 field has been set; otherwise it returns false. (see <see cref="TableUtils.UserId0Column"></see>)</summary>
  public bool UserId0Specified
  {
    get
    {
      ColumnValue val = this.GetValue(TableUtils.UserId0Column);
      // A field counts as set only when a value object exists and is not a database null. Both the
      // missing case and the DBNull case report false.
      return val != null && !val.IsNull;
    }
  }

  /// <summary>This property returns the default value for the UserId0 field. (see <see cref="TableUtils.UserId0Column"></see>)</summary>
  public String UserId0Default
  {
    get
    {
      // The default comes from the column metadata as text, not as an int, so callers must convert
      // it themselves.
      return TableUtils.UserId0Column.DefaultValue;
    }
  }

 /// <summary>This property returns the value of the DataRegistration field. (see <see cref="TableUtils.DataRegistrationColumn"></see>)</summary>
  /// <value>This property returns the value of the DataRegistration field.</value>
  public DateTime DataRegistration
  {
    get
    {
      return this.GetValue(TableUtils.DataRegistrationColumn).ToDateTime();
    }
    set
    {
      // The DateTime is wrapped directly, so the stored value keeps the full time part and not
      // just the date.
      ColumnValue colVal = new ColumnValue(value);
      this.SetValue(colVal, TableUtils.DataRegistrationColumn);
    }
  }
  
  /// <summary>This property returns true if the DataRegistration field has been set; otherwise it returns false. (see <see cref="TableUtils.DataRegistrationColumn"></see>)</summary>
  public bool DataRegistrationSpecified
  {
    get
    {
      ColumnValue val = this.GetValue(TableUtils.DataRegistrationColumn);
      return val != null && !val.IsNull;
    }
  }

  /// <summary>This property returns the default value for the DataRegistration field. (see <see cref="TableUtils.DataRegistrationColumn"></see>)</summary>
  public String DataRegistrationDefault
  {
    get
    {
      // The default is returned as text even though the field is a date.
      return TableUtils.DataRegistrationColumn.DefaultValue;
    }
  }

 /// <summary>This property returns the value of the UserName0 field. (see <see cref="TableUtils.UserName0Column"></see>)</summary>
  /// <value>This property returns the value of the UserName0 field.</value>
  public string UserName0
  {
    get
    {
      // ToString is applied to the stored value. Use UserName0Specified to tell an unset name
      // apart from whatever text a null value converts to.
      return this.GetValue(TableUtils.UserName0Column).ToString();
    }
    set
    {
      ColumnValue colVal = new ColumnValue(value);
      this.SetValue(colVal, TableUtils.UserName0Column);
    }
  }
  
  /// <summary>This property returns true if the UserName0 field has been set; otherwise it returns false. (see <see cref="TableUtils.UserName0Column"></see>)</summary>
  public bool UserName0Specified
  {
    get
    {
      ColumnValue val = this.GetValue(TableUtils.UserName0Column);
      return val != null && !val.IsNull;
    }
  }

  /// <summary>This property returns the default value for the UserName0 field. (see <see cref="TableUtils.UserName0Column"></see>)</summary>
  public String UserName0Default
  {
    get
    {
      return TableUtils.UserName0Column.DefaultValue;
    }
  }

 /// <summary>This property returns the value of the Password field. (see <see cref="TableUtils.PasswordColumn"></see>)</summary>
  /// <value>This property returns the value of the Password field.</value>
  public string Password
  {
    get
    {
      // Returns the stored password text exactly as held in the column.
      return this.GetValue(TableUtils.PasswordColumn).ToString();
    }
    set
    {
      // The text is stored exactly as given. This setter performs no transformation of the
      // password.
      ColumnValue colVal = new ColumnValue(value);
      this.SetValue(colVal, TableUtils.PasswordColumn);
    }
  }
  
  /// <summary>This property returns true if the Password field has been set; otherwise it returns false. (see <see cref="TableUtils.PasswordColumn"></see>)</summary>
  public bool PasswordSpecified
  {
    get
    {
      ColumnValue val = this.GetValue(TableUtils.PasswordColumn);
      return val != null && !val.IsNull;
    }
  }

  /// <summary>This property returns the default value for the Password field. (see <see cref="TableUtils.PasswordColumn"></see>)</summary>
  public String PasswordDefault
  {
    get
    {
      return TableUtils.PasswordColumn.DefaultValue;
    }
  }

 /// <summary>This property returns the value of the FirstName field. (see <see cref="TableUtils.FirstNameColumn"></see>)</summary>
  /// <value>This property returns the value of the FirstName field.</value>
  public string FirstName
  {
    get
    {
      return this.GetValue(TableUtils.FirstNameColumn).ToString();
    }
    set
    {
      ColumnValue colVal = new ColumnValue(value);
      this.SetValue(colVal, TableUtils.FirstNameColumn);
    }
  }
  
  /// <summary>This property returns true if the FirstName field has been set; otherwise it returns false. (see <see cref="TableUtils.FirstNameColumn"></see>)</summary>
  public bool FirstNameSpecified
  {
    get
    {
      ColumnValue val = this.GetValue(TableUtils.FirstNameColumn);
      return val != null && !val.IsNull;
    }
  }

  /// <summary>This property returns the default value for the FirstName field. (see <see cref="TableUtils.FirstNameColumn"></see>)</summary>
  public String FirstNameDefault
  {
    get
    {
      return TableUtils.FirstNameColumn.DefaultValue;
    }
  }

 /// <summary>This property returns the value of the LastName field. (see <see cref="TableUtils.LastNameColumn"></see>)</summary>
  /// <value>This property returns the value of the LastName field.</value>
  public string LastName
  {
    get
    {
      return this.GetValue(TableUtils.LastNameColumn).ToString();
    }
    set
    {
      ColumnValue colVal = new ColumnValue(value);
      this.SetValue(colVal, TableUtils.LastNameColumn);
    }
  }
  
  /// <summary>This property returns true if the LastName field has been set; otherwise it returns false. (see <see cref="TableUtils.LastNameColumn"></see>)</summary>
  public bool LastNameSpecified
  {
    get
    {
      ColumnValue val = this.GetValue(TableUtils.LastNameColumn);
      return val != null && !val.IsNull;
    }
  }

  /// <summary>This property returns the default value for the LastName field. (see <see cref="TableUtils.LastNameColumn"></see>)</summary>
  public String LastNameDefault
  {
    get
    {
      return TableUtils.LastNameColumn.DefaultValue;
    }
  }

 /// <summary>This property returns the value of the Role field. (see <see cref="TableUtils.RoleColumn"></see>)</summary>
  /// <value>This property returns the value of the Role field.</value>
  public string Role
  {
    get
    {
      return this.GetValue(TableUtils.RoleColumn).ToString();
    }
    set
    {
      ColumnValue colVal = new ColumnValue(value);
      // This sets the single Role column that GetUserRoles returns only when this class also
      // implements IUserRoleRecord.
      this.SetValue(colVal, TableUtils.RoleColumn);
    }
  }
  
  /// <summary>This property returns true if the Role field has been set; otherwise it returns false. (see <see cref="TableUtils.RoleColumn"></see>)</summary>
  public bool RoleSpecified
  {
    get
    {
      ColumnValue val = this.GetValue(TableUtils.RoleColumn);
      return val != null && !val.IsNull;
    }
  }

  /// <summary>This property returns the default value for the Role field. (see <see cref="TableUtils.RoleColumn"></see>)</summary>
  public String RoleDefault
  {
    get
    {
      return TableUtils.RoleColumn.DefaultValue;
    }
  }

 /// <summary>This property returns the value of the TesterEMail field. (see <see cref="TableUtils.TesterEMailColumn"></see>)</summary>
  /// <value>This property returns the value of the TesterEMail field.</value>
  public string TesterEMail
  {
    get
    {
      return this.GetValue(TableUtils.TesterEMailColumn).ToString();
    }
    set
    {
      ColumnValue colVal = new ColumnValue(value);
      // The tester address is stored separately from the identity e-mail column that GetUserEmail
      // reads through the table mapping.
      this.SetValue(colVal, TableUtils.TesterEMailColumn);
    }
  }
  
  /// <summary>This property returns true if the TesterEMail field has been set; otherwise it returns false. (see <see cref="TableUtils.TesterEMailColumn"></see>)</summary>
  public bool TesterEMailSpecified
  {
    get
    {
      ColumnValue val = this.GetValue(TableUtils.TesterEMailColumn);
      return val != null && !val.IsNull;
    }
  }

  /// <summary>This property returns the default value for the TesterEMail field. (see <see cref="TableUtils.TesterEMailColumn"></see>)</summary>
  public String TesterEMailDefault
  {
    get
    {
      return TableUtils.TesterEMailColumn.DefaultValue;
    }
  }


 }
  
}
