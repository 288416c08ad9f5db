using System;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Utils;

namespace velnelio.Business
{
/// <summary>
/// The generated superclass for the <see cref="UsersRecord"></see> class.
/// </summary>
/// <remarks>
/// This class is not intended to be instantiated directly.  To obtain an instance of this class, use the methods of the <see cref="UsersTable"></see> class.
/// </remarks>
/// <seealso cref="UsersTable"></seealso>
/// <seealso cref="UsersRecord"></seealso>
public class BaseUsersRecord : PrimaryKeyRecord
{
	/// <summary>
	/// Every record shares this one table instance, so all column lookups and the table passed to
	/// the base constructors come from the same singleton; it is read during static initialization,
	/// before any constructor runs.
	/// </summary>
	public static readonly UsersTable TableUtils = UsersTable.Instance;

	/// <summary>
	/// Protected so that rows are created through the subclass or the table class; the base
	/// receives the shared table so it knows which columns this record holds.
	/// </summary>
	protected BaseUsersRecord()	: base(TableUtils)
	{
	}

	/// <summary>
	/// Wraps an existing record's data under this table's column set, letting a generic primary key
	/// record be viewed as a user row.
	/// </summary>
	protected BaseUsersRecord(PrimaryKeyRecord record) : base(record, TableUtils)
	{
	}

	#region Convenience methods to get field values by name

	/// <summary>
	/// Gets the value of the <see cref="UserId0 field"> </see> field.
	/// </summary>
	/// <returns>A <see cref="ColumnValue"></see> object that contains the value; <c>null</c> if value is not defined</returns>
	public ColumnValue GetUserId0Value()
	{
		// Returns the raw column value without conversion, so callers can inspect a missing or
		// database null value before converting it.
		return GetValue(TableUtils.UserId0Column);
	}



	/// <summary>
	/// Gets the value of the <see cref="UserId0 field"></see> field.
	/// </summary>
	/// <returns>An <see cref="System.Int32"></see> object that contains the value</returns>
	/// <remarks>
	/// An exception is thrown if <see cref="UserId0Specified"/> is <c>null</c>.
	/// </remarks>
	public int GetUserId0FieldValue()
	{
		// Converts straight to an integer with no presence check; test UserId0Specified first,
		// because a missing or null column value makes this call fail rather than return zero.
		return GetValue(TableUtils.UserId0Column).ToInt32();
	}


	/// <summary>
	/// Gets the value of the <see cref="RegistrationDate field"> </see> field.
	/// </summary>
	/// <returns>A <see cref="ColumnValue"></see> object that contains the value; <c>null</c> if value is not defined</returns>
	public ColumnValue GetRegistrationDateValue()
	{
		return GetValue(TableUtils.RegistrationDateColumn);
	}



	/// <summary>
	/// Gets the value of the <see cref="RegistrationDate field"></see> field.
	/// </summary>
	/// <returns>An <see cref="System.DateTime"></see> object that contains the value</returns>
	/// <remarks>
	/// An exception is thrown if <see cref="RegistrationDateSpecified"/> is <c>null</c>.
	/// </remarks>
	public System.DateTime GetRegistrationDateFieldValue()
	{
		// Converts with no presence check, so an unset registration date does not come back as a
		// default DateTime; check RegistrationDateSpecified first.
		return GetValue(TableUtils.RegistrationDateColumn).ToDateTime();
	}


	/// <summary>
	/// Sets the value of the <see cref="RegistrationDate field"></see> field.
	/// </summary>
	/// <param name="val">The <see cref="ColumnValue"></see> to put into this field</param>
	public void SetRegistrationDateFieldValue(ColumnValue val)
	{
		base.SetValue(val, TableUtils.RegistrationDateColumn);
	}


	/// <summary>
	/// Sets the value of the <see cref="RegistrationDate field"></see> field.
	/// </summary>
	/// <param name="val">The <see cref="System.DateTime"></see> value to put into this field</param>
	public void SetRegistrationDateFieldValue(string val)
	{
		// The text is handed to SetString together with the column, so converting it to a date
		// follows that column's rules rather than being done here; the string overloads for text
		// columns build a ColumnValue directly instead.
		SetString(val, TableUtils.RegistrationDateColumn);
	}


	/// <summary>
	/// Sets the value of the <see cref="RegistrationDate field"></see> field.
	/// </summary>
	/// <param name="val">The <see cref="System.DateTime"></see> value to put into this field</param>
	public void SetRegistrationDateFieldValue(System.DateTime val)
	{
		// Wrapping the DateTime keeps its type, so no text parsing takes place on this path.
		ColumnValue cv = new ColumnValue(val);
		base.SetValue(cv, TableUtils.RegistrationDateColumn);
	}


	/// <summary>
	/// Gets the value of the <see cref="UserName0 field"> </see> field.
	/// </summary>
	/// <returns>A <see cref="ColumnValue"></see> object that contains the value; <c>null</c> if value is not defined</returns>
	public ColumnValue GetUserName0Value()
	{
		return GetValue(TableUtils.UserName0Column);
	}



	/// <summary>
	/// Gets the value of the <see cref="UserName0 field"></see> field.
	/// </summary>
	/// <returns>An <see cref="System.String"></see> object that contains the value</returns>
	/// <remarks>
	/// An exception is thrown if <see cref="UserName0Specified"/> is <c>null</c>.
	/// </remarks>
	public string GetUserName0FieldValue()
	{
		// Text columns convert with ToString, and the call is made on whatever GetValue returns,
		// so a missing value fails here; check UserName0Specified first.
		return GetValue(TableUtils.UserName0Column).ToString();
	}


	/// <summary>
	/// Sets the value of the <see cref="UserName0 field"></see> field.
	/// </summary>
	/// <param name="val">The <see cref="ColumnValue"></see> to put into this field</param>
	public void SetUserName0FieldValue(ColumnValue val)
	{
		base.SetValue(val, TableUtils.UserName0Column);
	}


	/// <summary>
	/// Sets the value of the <see cref="UserName0 field"></see> field.
	/// </summary>
	/// <param name="val">The <see cref="System.String"></see> value to put into this field</param>
	public void SetUserName0FieldValue(string val)
	{
		// A null string is wrapped as it is, so it becomes a ColumnValue holding nothing rather
		// than an empty text value.
		ColumnValue cv = new ColumnValue(val);
		base.SetValue(cv, TableUtils.UserName0Column);
	}


	/// <summary>
	/// Gets the value of the <see cref="Password field"> </see> field.
	/// </summary>
	/// <returns>A <see cref="ColumnValue"></see> object that contains the value; <c>null</c> if value is not defined</returns>
	public ColumnValue GetPasswordValue()
	{
		return GetValue(TableUtils.PasswordColumn);
	}



	/// <summary>
	/// Gets the value of the <see cref="Password field"></see> field.
	/// </summary>
	/// <returns>An <see cref="System.String"></see> object that contains the value</returns>
	/// <remarks>
	/// An exception is thrown if <see cref="PasswordSpecified"/> is <c>null</c>.
	/// </remarks>
	public string GetPasswordFieldValue()
	{
		// Returns the stored column text exactly as held in the row; this class does not transform
		// the value on read or write.
		return GetValue(TableUtils.PasswordColumn).ToString();
	}


	/// <summary>
	/// Sets the value of the <see cref="Password field"></see> field.
	/// </summary>
	/// <param name="val">The <see cref="ColumnValue"></see> to put into this field</param>
	public void SetPasswordFieldValue(ColumnValue val)
	{
		base.SetValue(val, TableUtils.PasswordColumn);
	}


	/// <summary>
	/// Sets the value of the <see cref="Password field"></see> field.
	/// </summary>
	/// <param name="val">The <see cref="System.String"></see> value to put into this field</param>
	public void SetPasswordFieldValue(string val)
	{
		ColumnValue cv = new ColumnValue(val);
		// The string is written into the column unchanged, so whatever the caller passes is the
		// value the row will hold.
		base.SetValue(cv, TableUtils.PasswordColumn);
	}


	/// <summary>
	/// Gets the value of the <see cref="FirstName field"> </see> field.
	/// </summary>
	/// <returns>A <see cref="ColumnValue"></see> object that contains the value; <c>null</c> if value is not defined</returns>
	public ColumnValue GetFirstNameValue()
	{
		return GetValue(TableUtils.FirstNameColumn);
	}



	/// <summary>
	/// Gets the value of the <see cref="FirstName field"></see> field.
	/// </summary>
	/// <returns>An <see cref="System.String"></see> object that contains the value</returns>
	/// <remarks>
	/// An exception is thrown if <see cref="FirstNameSpecified"/> is <c>null</c>.
	/// </remarks>
	public string GetFirstNameFieldValue()
	{
		return GetValue(TableUtils.FirstNameColumn).ToString();
	}


	/// <summary>
	/// Sets the value of the <see cref="FirstName field"></see> field.
	/// </summary>
	/// <param name="val">The <see cref="ColumnValue"></see> to put into this field</param>
	public void SetFirstNameFieldValue(ColumnValue val)
	{
		base.SetValue(val, TableUtils.FirstNameColumn);
	}


	/// <summary>
	/// Sets the value of the <see cref="FirstName field"></see> field.
	/// </summary>
	/// <param name="val">The <see cref="System.String"></see> value to put into this field</param>
	public void SetFirstNameFieldValue(string val)
	{
		ColumnValue cv = new ColumnValue(val);
		base.SetValue(cv, TableUtils.FirstNameColumn);
	}


	/// <summary>
	/// Gets the value of the <see cref="LastName field"> </see> field.
	/// </summary>
	/// <returns>A <see cref="ColumnValue"></see> object that contains the value; <c>null</c> if value is not defined</returns>
	public ColumnValue GetLastNameValue()
	{
		return GetValue(TableUtils.LastNameColumn);
	}



	/// <summary>
	/// Gets the value of the <see cref="LastName field"></see> field.
	/// </summary>
	/// <returns>An <see cref="System.String"></see> object that contains the value</returns>
	/// <remarks>
	/// An exception is thrown if <see cref="LastNameSpecified"/> is <c>null</c>.
	/// </remarks>
	public string GetLastNameFieldValue()
	{
		return GetValue(TableUtils.LastNameColumn).ToString();
	}


	/// <summary>
	/// Sets the value of the <see cref="LastName field"></see> field.
	/// </summary>
	/// <param name="val">The <see cref="ColumnValue"></see> to put into this field</param>
	public void SetLastNameFieldValue(ColumnValue val)
	{
		base.SetValue(val, TableUtils.LastNameColumn);
	}


	/// <summary>
	/// Sets the value of the <see cref="LastName field"></see> field.
	/// </summary>
	/// <param name="val">The <see cref="System.String"></see> value to put into this field</param>
	public void SetLastNameFieldValue(string val)
	{
		ColumnValue cv = new ColumnValue(val);
		base.SetValue(cv, TableUtils.LastNameColumn);
	}


	/// <summary>
	/// Gets the value of the <see cref="EmailAddress field"> </see> field.
	/// </summary>
	/// <returns>A <see cref="ColumnValue"></see> object that contains the value; <c>null</c> if value is not defined</returns>
	public ColumnValue GetEmailAddressValue()
	{
		return GetValue(TableUtils.EmailAddressColumn);
	}



	/// <summary>
	/// Gets the value of the <see cref="EmailAddress field"></see> field.
	/// </summary>
	/// <returns>An <see cref="System.String"></see> object that contains the value</returns>
	/// <remarks>
	/// An exception is thrown if <see cref="EmailAddressSpecified"/> is <c>null</c>.
	/// </remarks>
	public string GetEmailAddressFieldValue()
	{
		return GetValue(TableUtils.EmailAddressColumn).ToString();
	}


	/// <summary>
	/// Sets the value of the <see cref="EmailAddress field"></see> field.
	/// </summary>
	/// <param name="val">The <see cref="ColumnValue"></see> to put into this field</param>
	public void SetEmailAddressFieldValue(ColumnValue val)
	{
		base.SetValue(val, TableUtils.EmailAddressColumn);
	}


	/// <summary>
	/// Sets the value of the <see cref="EmailAddress field"></see> field.
	/// </summary>
	/// <param name="val">The <see cref="System.String"></see> value to put into this field</param>
	public void SetEmailAddressFieldValue(string val)
	{
		ColumnValue cv = new ColumnValue(val);
		base.SetValue(cv, TableUtils.EmailAddressColumn);
	}


	/// <summary>
	/// Gets the value of the <see cref="Role field"> </see> field.
	/// </summary>
	/// <returns>A <see cref="ColumnValue"></see> object that contains the value; <c>null</c> if value is not defined</returns>
	public ColumnValue GetRoleValue()
	{
		return GetValue(TableUtils.RoleColumn);
	}



	/// <summary>
	/// Gets the value of the <see cref="Role field"></see> field.
	/// </summary>
	/// <returns>An <see cref="System.String"></see> object that contains the value</returns>
	/// <remarks>
	/// An exception is thrown if <see cref="RoleSpecified"/> is <c>null</c>.
	/// </remarks>
	public string GetRoleFieldValue()
	{
		return GetValue(TableUtils.RoleColumn).ToString();
	}


	/// <summary>
	/// Sets the value of the <see cref="Role field"></see> field.
	/// </summary>
	/// <param name="val">The <see cref="ColumnValue"></see> to put into this field</param>
	public void SetRoleFieldValue(ColumnValue val)
	{
		base.SetValue(val, TableUtils.RoleColumn);
	}


	/// <summary>
	/// Sets the value of the <see cref="Role field"></see> field.
	/// </summary>
	/// <param name="val">The <see cref="System.String"></see> value to put into this field</param>
	public void SetRoleFieldValue(string val)
	{
		ColumnValue cv = new ColumnValue(val);
		base.SetValue(cv, TableUtils.RoleColumn);
	}


	/// <summary>
	/// Gets the value of the <see cref="TaskID field"> </see> field.
	/// </summary>
	/// <returns>A <see cref="ColumnValue"></see> object that contains the value; <c>null</c> if value is not defined</returns>
	public ColumnValue GetTaskIDValue()
	{
		return GetValue(TableUtils.TaskIDColumn);
	}



	/// <summary>
	/// Gets the value of the <see cref="TaskID field"></see> field.
	/// </summary>
	/// <returns>An <see cref="System.Int32"></see> object that contains the value</returns>
	/// <remarks>
	/// An exception is thrown if <see cref="TaskIDSpecified"/> is <c>null</c>.
	/// </remarks>
	public int GetTaskIDFieldValue()
	{
		return GetValue(TableUtils.TaskIDColumn).ToInt32();
	}


	/// <summary>
	/// Sets the value of the <see cref="TaskID field"></see> field.
	/// </summary>
	/// <param name="val">The <see cref="ColumnValue"></see> to put into this field</param>
	public void SetTaskIDFieldValue(ColumnValue val)
	{
		base.SetValue(val, TableUtils.TaskIDColumn);
	}


	/// <summary>
	/// Sets the value of the <see cref="TaskID field"></see> field.
	/// </summary>
	/// <param name="val">The <see cref="System.Int32"></see> value to put into this field</param>
	public void SetTaskIDFieldValue(string val)
	{
		// A numeric column still accepts text: SetString leaves the conversion to the column,
		// unlike the double, decimal and long overloads, which wrap the value directly.
		SetString(val, TableUtils.TaskIDColumn);
	}


	/// <summary>
	/// Sets the value of the <see cref="TaskID field"></see> field.
	/// </summary>
	/// <param name="val">The <see cref="System.Int32"></see> value to put into this field</param>
	public void SetTaskIDFieldValue(double val)
	{
		// The double is stored as it is, even though the column is read back as an Int32;
		// fractional or out of range values surface only when TaskID or GetTaskIDFieldValue
		// converts them with ToInt32.
		ColumnValue cv = new ColumnValue(val);
		base.SetValue(cv, TableUtils.TaskIDColumn);
	}


	/// <summary>
	/// Sets the value of the <see cref="TaskID field"></see> field.
	/// </summary>
	/// <param name="val">The <see cref="System.Int32"></see> value to put into this field</param>
	public void SetTaskIDFieldValue(decimal val)
	{
		ColumnValue cv = new ColumnValue(val);
		base.SetValue(cv, TableUtils.TaskIDColumn);
	}


	/// <summary>
	/// Sets the value of the <see cref="TaskID field"></see> field.
	/// </summary>
	/// <param name="val">The <see cref="System.Int32"></see> value to put into this field</param>
	public void SetTaskIDFieldValue(long val)
	{
		// A long above Int32.MaxValue (2147483647), such as 3000000000, can be stored here but
		// cannot be read back through the Int32 getters.
		ColumnValue cv = new ColumnValue(val);
		base.SetValue(cv, TableUtils.TaskIDColumn);
	}


	#endregion

	#region Convenience properties to get/set field values


	/// <summary>
	/// Gets or sets the <see cref="UserId0 field">UsersTable.UserId0</see> field value.
	/// </summary>
	/// <value>An <see cref="System.Int32"></see> object that contains the value.</value>
	/// <remarks>
	/// An exception is thrown if <see cref="UserId0Specified"/> is <c>null</c>.
	/// </remarks>
	public int UserId0
	{
		get
		{
			// The property getter behaves like GetUserId0FieldValue: it converts without first
			// checking that a value is present.
			return GetValue(TableUtils.UserId0Column).ToInt32();
		}
		set
		{
			// The setter always writes a value; no setter on this class clears the column.
			ColumnValue cv = new ColumnValue(value);
			SetValue(cv, TableUtils.UserId0Column);
		}
	}


	/// <summary>
	/// Determines whether the field value is specified for <see cref="UserId0 field">UsersTable.UserId0</see> field.
	/// </summary>
	/// <value>A <see cref="System.Boolean"></see> value.</value>
	public bool UserId0Specified
	{
		get
		{
			ColumnValue cv = GetValue(TableUtils.UserId0Column);
			// Counts as specified only when a ColumnValue exists and is not null; an empty string
			// stored in a text column still counts as specified.
			return(cv != null && !cv.IsNull);
		}
	}

	/// <summary>
	/// The default comes from the column definition as text and is not converted to the field's
	/// type, nor applied to this row.
	/// </summary>
	public string UserId0Default
	{
		get
		{
			return TableUtils.UserId0Column.DefaultValue;
		}
	}


	/// <summary>
	/// Gets or sets the <see cref="RegistrationDate field">UsersTable.RegistrationDate</see> field value.
	/// </summary>
	/// <value>An <see cref="System.DateTime"></see> object that contains the value.</value>
	/// <remarks>
	/// An exception is thrown if <see cref="RegistrationDateSpecified"/> is <c>null</c>.
	/// </remarks>
	public System.DateTime RegistrationDate
	{
		get
		{
			return GetValue(TableUtils.RegistrationDateColumn).ToDateTime();
		}
		set
		{
			ColumnValue cv = new ColumnValue(value);
			SetValue(cv, TableUtils.RegistrationDateColumn);
		}
	}


	/// <summary>
	/// Determines whether the field value is specified for <see cref="RegistrationDate field">UsersTable.RegistrationDate</see> field.
	/// </summary>
	/// <value>A <see cref="System.Boolean"></see> value.</value>
	public bool RegistrationDateSpecified
	{
		get
		{
			ColumnValue cv = GetValue(TableUtils.RegistrationDateColumn);
			return(cv != null && !cv.IsNull);
		}
	}

	public string RegistrationDateDefault
	{
		get
		{
			return TableUtils.RegistrationDateColumn.DefaultValue;
		}
	}


	/// <summary>
	/// Gets or sets the <see cref="UserName0 field">UsersTable.UserName0</see> field value.
	/// </summary>
	/// <value>An <see cref="System.String"></see> object that contains the value.</value>
	/// <remarks>
	/// An exception is thrown if <see cref="UserName0Specified"/> is <c>null</c>.
	/// </remarks>
	public string UserName0
	{
		get
		{
			return GetValue(TableUtils.UserName0Column).ToString();
		}
		set
		{
			ColumnValue cv = new ColumnValue(value);
			SetValue(cv, TableUtils.UserName0Column);
		}
	}


	/// <summary>
	/// Determines whether the field value is specified for <see cref="UserName0 field">UsersTable.UserName0</see> field.
	/// </summary>
	/// <value>A <see cref="System.Boolean"></see> value.</value>
	public bool UserName0Specified
	{
		get
		{
			ColumnValue cv = GetValue(TableUtils.UserName0Column);
			return(cv != null && !cv.IsNull);
		}
	}

	public string UserName0Default
	{
		get
		{
			return TableUtils.UserName0Column.DefaultValue;
		}
	}


	/// <summary>
	/// Gets or sets the <see cref="Password field">UsersTable.Password</see> field value.
	/// </summary>
	/// <value>An <see cref="System.String"></see> object that contains the value.</value>
	/// <remarks>
	/// An exception is thrown if <see cref="PasswordSpecified"/> is <c>null</c>.
	/// </remarks>
	public string Password
	{
		get
		{
			return GetValue(TableUtils.PasswordColumn).ToString();
		}
		set
		{
			ColumnValue cv = new ColumnValue(value);
			SetValue(cv, TableUtils.PasswordColumn);
		}
	}


	/// <summary>
	/// Determines whether the field value is specified for <see cref="Password field">UsersTable.Password</see> field.
	/// </summary>
	/// <value>A <see cref="System.Boolean"></see> value.</value>
	public bool PasswordSpecified
	{
		get
		{
			ColumnValue cv = GetValue(TableUtils.PasswordColumn);
			return(cv != null && !cv.IsNull);
		}
	}

	public string PasswordDefault
	{
		get
		{
			return TableUtils.PasswordColumn.DefaultValue;
		}
	}


	/// <summary>
	/// Gets or sets the <see cref="FirstName field">UsersTable.FirstName</see> field value.
	/// </summary>
	/// <value>An <see cref="System.String"></see> object that contains the value.</value>
	/// <remarks>
	/// An exception is thrown if <see cref="FirstNameSpecified"/> is <c>null</c>.
	/// </remarks>
	public string FirstName
	{
		get
		{
			return GetValue(TableUtils.FirstNameColumn).ToString();
		}
		set
		{
			ColumnValue cv = new ColumnValue(value);
			SetValue(cv, TableUtils.FirstNameColumn);
		}
	}


	/// <summary>
	/// Determines whether the field value is specified for <see cref="FirstName field">UsersTable.FirstName</see> field.
	/// </summary>
	/// <value>A <see cref="System.Boolean"></see> value.</value>
	public bool FirstNameSpecified
	{
		get
		{
			ColumnValue cv = GetValue(TableUtils.FirstNameColumn);
			return(cv != null && !cv.IsNull);
		}
	}

	public string FirstNameDefault
	{
		get
		{
			return TableUtils.FirstNameColumn.DefaultValue;
		}
	}


	/// <summary>
	/// Gets or sets the <see cref="LastName field">UsersTable.LastName</see> field value.
	/// </summary>
	/// <value>An <see cref="System.String"></see> object that contains the value.</value>
	/// <remarks>
	/// An exception is thrown if <see cref="LastNameSpecified"/> is <c>null</c>.
	/// </remarks>
	public string LastName
	{
		get
		{
			return GetValue(TableUtils.LastNameColumn).ToString();
		}
		set
		{
			ColumnValue cv = new ColumnValue(value);
			SetValue(cv, TableUtils.LastNameColumn);
		}
	}


	/// <summary>
	/// Determines whether the field value is specified for <see cref="LastName field">UsersTable.LastName</see> field.
	/// </summary>
	/// <value>A <see cref="System.Boolean"></see> value.</value>
	public bool LastNameSpecified
	{
		get
		{
			ColumnValue cv = GetValue(TableUtils.LastNameColumn);
			return(cv != null && !cv.IsNull);
		}
	}

	public string LastNameDefault
	{
		get
		{
			return TableUtils.LastNameColumn.DefaultValue;
		}
	}


	/// <summary>
	/// Gets or sets the <see cref="EmailAddress field">UsersTable.EmailAddress</see> field value.
	/// </summary>
	/// <value>An <see cref="System.String"></see> object that contains the value.</value>
	/// <remarks>
	/// An exception is thrown if <see cref="EmailAddressSpecified"/> is <c>null</c>.
	/// </remarks>
	public string EmailAddress
	{
		get
		{
			return GetValue(TableUtils.EmailAddressColumn).ToString();
		}
		set
		{
			ColumnValue cv = new ColumnValue(value);
			SetValue(cv, TableUtils.EmailAddressColumn);
		}
	}


	/// <summary>
	/// Determines whether the field value is specified for <see cref="EmailAddress field">UsersTable.EmailAddress</see> field.
	/// </summary>
	/// <value>A <see cref="System.Boolean"></see> value.</value>
	public bool EmailAddressSpecified
	{
		get
		{
			ColumnValue cv = GetValue(TableUtils.EmailAddressColumn);
			return(cv != null && !cv.IsNull);
		}
	}

	public string EmailAddressDefault
	{
		get
		{
			return TableUtils.EmailAddressColumn.DefaultValue;
		}
	}


	/// <summary>
	/// Gets or sets the <see cref="Role field">UsersTable.Role</see> field value.
	/// </summary>
	/// <value>An <see cref="System.String"></see> object that contains the value.</value>
	/// <remarks>
	/// An exception is thrown if <see cref="RoleSpecified"/> is <c>null</c>.
	/// </remarks>
	public string Role
	{
		get
		{
			return GetValue(TableUtils.RoleColumn).ToString();
		}
		set
		{
			ColumnValue cv = new ColumnValue(value);
			SetValue(cv, TableUtils.RoleColumn);
		}
	}


	/// <summary>
	/// Determines whether the field value is specified for <see cref="Role field">UsersTable.Role</see> field.
	/// </summary>
	/// <value>A <see cref="System.Boolean"></see> value.</value>
	public bool RoleSpecified
	{
		get
		{
			ColumnValue cv = GetValue(TableUtils.RoleColumn);
			return(cv != null && !cv.IsNull);
		}
	}

	public string RoleDefault
	{
		get
		{
			return TableUtils.RoleColumn.DefaultValue;
		}
	}


	/// <summary>
	/// Gets or sets the <see cref="TaskID field">UsersTable.TaskID</see> field value.
	/// </summary>
	/// <value>An <see cref="System.Int32"></see> object that contains the value.</value>
	/// <remarks>
	/// An exception is thrown if <see cref="TaskIDSpecified"/> is <c>null</c>.
	/// </remarks>
	public int TaskID
	{
		get
		{
			// ToInt32 on the stored value: a value stored through the double or long setters is
			// converted here, so range and rounding problems appear on read, not on write.
			return GetValue(TableUtils.TaskIDColumn).ToInt32();
		}
		set
		{
			// The int setter is the only path that writes TaskID already typed to match its
			// getter.
			ColumnValue cv = new ColumnValue(value);
			SetValue(cv, TableUtils.TaskIDColumn);
		}
	}


	/// <summary>
	/// Determines whether the field value is specified for <see cref="TaskID field">UsersTable.TaskID</see> field.
	/// </summary>
	/// <value>A <see cref="System.Boolean"></see> value.</value>
	public bool TaskIDSpecified
	{
		get
		{
			// Same presence rule as the other fields: no ColumnValue, or one marked IsNull, both
			// report false.
			ColumnValue cv = GetValue(TableUtils.TaskIDColumn);
			return(cv != null && !cv.IsNull);
		}
	}

	public string TaskIDDefault
	{
		get
		{
			// A text default for a numeric column, so callers have to parse it themselves if they
			// need a number.
			return TableUtils.TaskIDColumn.DefaultValue;
		}
	}


	#endregion
}

}
