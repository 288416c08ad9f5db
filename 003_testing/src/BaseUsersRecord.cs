/*
 * Wraps one row of the users table and reads and writes its columns through the inherited
 * GetValue, SetValue and SetString calls, each keyed by a column object taken from the shared
 * TableUtils instance. The identity members instead reach their columns through TableAccess cast
 * to IUserIdentityTable. GetUserRoles answers from the record itself when the record also
 * implements IUserRoleRecord. Otherwise it looks up role rows by this record's user id. Each
 * column has value, typed-field, Specified and Default accessors, and the typed getters convert
 * the stored ColumnValue on every read.
 */
using System;using System.Data;using System.Data.SqlClient;using System.Data.Common;using System.Collections;using System.Collections.Specialized;using System.Xml.Serialization;using BaseClasses;using BaseClasses.Data;namespace testing.Business{// Encapsulates properties and methods for accessing a record in the underlying database
// table or view
public class BaseUsersRecord : PrimaryKeyRecord, IUserIdentityRecord
{
	/// <summary>
	/// Every accessor below resolves its column through this single shared table instance, so all
	/// records of this type share one column set.
	/// </summary>
	public static readonly UsersTable TableUtils = UsersTable.Instance;

	protected BaseUsersRecord() : base(TableUtils) {}

	/// <summary>
	/// Builds this record from an existing record, with the users table as its table.
	/// </summary>
	protected BaseUsersRecord(PrimaryKeyRecord record) : base(record, TableUtils) {}

	#region IUserIdentityRecord Members

	public string GetUserId()
	{
		// The cast requires TableAccess to implement IUserIdentityTable; if it does not, the cast
		// throws InvalidCastException. The same cast is used by the other identity getters.
		return GetString(((IUserIdentityTable)TableAccess).UserIdColumn);
	}

	public string GetUserName()
	{
		return GetString(((IUserIdentityTable)TableAccess).UserNameColumn);
	}

	public string GetUserPassword()
	{
		return GetString(((IUserIdentityTable)TableAccess).UserPasswordColumn);
	}

	public string GetUserEmail()
	{
		return GetString(((IUserIdentityTable)TableAccess).UserEmailColumn);
	}

	/// <summary>
	/// Returns the roles in one of three ways: a one-element array from the record's own role, null
	/// when no role table is configured, or one entry per matching row of the role table.
	/// </summary>
	public string[] GetUserRoles()
	{
		// A record that carries its own role answers from that role without querying the table, so
		// the result always has exactly one element.
		if (this is IUserRoleRecord)
		{
			string role = ((IUserRoleRecord)this).GetUserRole();
			return new string[] { role };
		}
		else
		{
			IUserRoleTable userRoleTable = ((IUserIdentityTable)TableAccess).GetUserRoleTable();
			if (userRoleTable == null)
			{
				// Null here means no role table exists, which callers can tell apart from an empty
				// array when the user simply has no role rows.
				return null;
			}
			else
			{
				// Role rows are matched on GetUserId, the identity table's user-id column, not on
				// the UserId0 accessors further down.
				ColumnValueFilter filter = BaseClasses.Data.BaseFilter.CreateUserIdFilter(userRoleTable, GetUserId());
				OrderBy orderBy = new OrderBy(false, false);

				// Only a single request is made, starting at the minimum page number with the
				// maximum batch size.
				ArrayList records = userRoleTable.GetRecordList(filter, orderBy, BaseTable.MIN_PAGE_NUMBER, BaseTable.MAX_BATCH_SIZE);
				ArrayList roles = new ArrayList(records.Count);
				// The foreach casts each returned element to IUserRoleRecord, so an element of
				// another type throws InvalidCastException.
				foreach (IUserRoleRecord record in records)
				{
					roles.Add(record.GetUserRole());
				}
				// With zero matching rows this returns an empty string array, not null.
				return (string[])roles.ToArray(typeof(string));
			}
		}
	}

	#endregion

	public ColumnValue GetUserId0Value()
	{
		return this.GetValue(TableUtils.UserId0Column);
	}

	public int GetUserId0FieldValue()
	{
		// Converts on each call; the result depends on how ColumnValue.ToInt32 handles a null or
		// non-numeric value.
		return GetValue(TableUtils.UserId0Column).ToInt32();
	}

	public ColumnValue GetRegistrationDateValue()
	{
		return this.GetValue(TableUtils.RegistrationDateColumn);
	}

	public System.DateTime GetRegistrationDateFieldValue()
	{
		return GetValue(TableUtils.RegistrationDateColumn).ToDateTime();
	}

	public void SetRegistrationDateFieldValue(ColumnValue val)
	{
		this.SetValue(val, TableUtils.RegistrationDateColumn);
	}

	public void SetRegistrationDateFieldValue(string val)
	{
		// Hands the raw text to SetString instead of building a ColumnValue, unlike the DateTime
		// overload below.
		this.SetString(val, TableUtils.RegistrationDateColumn);
	}

	public void SetRegistrationDateFieldValue(System.DateTime val)
	{
		// Wraps the DateTime in a ColumnValue so it goes through the same SetValue path as the
		// ColumnValue overload.
		ColumnValue val_cv = new ColumnValue(val);
		this.SetValue(val_cv, TableUtils.RegistrationDateColumn);
	}

	public ColumnValue GetUserName0Value()
	{
		return this.GetValue(TableUtils.UserName0Column);
	}

	public string GetUserName0FieldValue()
	{
		return GetValue(TableUtils.UserName0Column).ToString();
	}

	public void SetUserName0FieldValue(ColumnValue val)
	{
		this.SetValue(val, TableUtils.UserName0Column);
	}

	public void SetUserName0FieldValue(string val)
	{
		ColumnValue val_cv = new ColumnValue(val);
		this.SetValue(val_cv, TableUtils.UserName0Column);
	}

	public ColumnValue GetPasswordValue()
	{
		return this.GetValue(TableUtils.PasswordColumn);
	}

	public string GetPasswordFieldValue()
	{
		return GetValue(TableUtils.PasswordColumn).ToString();
	}

	public void SetPasswordFieldValue(ColumnValue val)
	{
		this.SetValue(val, TableUtils.PasswordColumn);
	}

	public void SetPasswordFieldValue(string val)
	{
		ColumnValue val_cv = new ColumnValue(val);
		this.SetValue(val_cv, TableUtils.PasswordColumn);
	}

	public ColumnValue GetFirstNameValue()
	{
		return this.GetValue(TableUtils.FirstNameColumn);
	}

	public string GetFirstNameFieldValue()
	{
		return GetValue(TableUtils.FirstNameColumn).ToString();
	}

	public void SetFirstNameFieldValue(ColumnValue val)
	{
		this.SetValue(val, TableUtils.FirstNameColumn);
	}

	public void SetFirstNameFieldValue(string val)
	{
		ColumnValue val_cv = new ColumnValue(val);
		this.SetValue(val_cv, TableUtils.FirstNameColumn);
	}

	public ColumnValue GetLastNameValue()
	{
		return this.GetValue(TableUtils.LastNameColumn);
	}

	public string GetLastNameFieldValue()
	{
		return GetValue(TableUtils.LastNameColumn).ToString();
	}

	public void SetLastNameFieldValue(ColumnValue val)
	{
		this.SetValue(val, TableUtils.LastNameColumn);
	}

	public void SetLastNameFieldValue(string val)
	{
		ColumnValue val_cv = new ColumnValue(val);
		this.SetValue(val_cv, TableUtils.LastNameColumn);
	}

	public ColumnValue GetEmailAddressValue()
	{
		return this.GetValue(TableUtils.EmailAddressColumn);
	}

	public string GetEmailAddressFieldValue()
	{
		return GetValue(TableUtils.EmailAddressColumn).ToString();
	}

	public void SetEmailAddressFieldValue(ColumnValue val)
	{
		this.SetValue(val, TableUtils.EmailAddressColumn);
	}

	public void SetEmailAddressFieldValue(string val)
	{
		ColumnValue val_cv = new ColumnValue(val);
		this.SetValue(val_cv, TableUtils.EmailAddressColumn);
	}

	public ColumnValue GetRoleValue()
	{
		return this.GetValue(TableUtils.RoleColumn);
	}

	public string GetRoleFieldValue()
	{
		return GetValue(TableUtils.RoleColumn).ToString();
	}

	public void SetRoleFieldValue(ColumnValue val)
	{
		this.SetValue(val, TableUtils.RoleColumn);
	}

	public void SetRoleFieldValue(string val)
	{
		ColumnValue val_cv = new ColumnValue(val);
		this.SetValue(val_cv, TableUtils.RoleColumn);
	}

	/// <summary>
	/// The properties from here on repeat the Get/Set field methods as get/set pairs, which is the
	/// form that property-based consumers such as XmlSerializer bind to.
	/// </summary>
	public int UserId0
	{
		get
		{
			return this.GetValue(TableUtils.UserId0Column).ToInt32();
		}
		set
		{
			ColumnValue val = new ColumnValue(value);
			this.SetValue(val, TableUtils.UserId0Column);
		}
	}

	/// <summary>
	/// Follows the XmlSerializer XxxSpecified naming pattern: false when the column has no
	/// ColumnValue or holds a null one, true otherwise.
	/// </summary>
	public bool UserId0Specified
	{
		get
		{
			ColumnValue val = this.GetValue(TableUtils.UserId0Column);
			return !(val == null || val.IsNull);
		}
	}

	/// <summary>
	/// Returns the column's declared default as a string without converting it to int, unlike the
	/// UserId0 getter.
	/// </summary>
	public string UserId0Default
	{
		get
		{
			return TableUtils.UserId0Column.DefaultValue;
		}
	}

	/// <summary>
	/// Reads through ToDateTime on each access. The setter always stores a non-null value, so after
	/// any assignment RegistrationDateSpecified is true.
	/// </summary>
	public System.DateTime RegistrationDate
	{
		get
		{
			return this.GetValue(TableUtils.RegistrationDateColumn).ToDateTime();
		}
		set
		{
			ColumnValue val = new ColumnValue(value);
			this.SetValue(val, TableUtils.RegistrationDateColumn);
		}
	}

	public bool RegistrationDateSpecified
	{
		get
		{
			ColumnValue val = this.GetValue(TableUtils.RegistrationDateColumn);
			return !(val == null || val.IsNull);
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
	/// The getter returns ColumnValue.ToString(), so what it gives for a null column depends on
	/// ColumnValue, not on this property.
	/// </summary>
	public string UserName0
	{
		get
		{
			return this.GetValue(TableUtils.UserName0Column).ToString();
		}
		set
		{
			ColumnValue val = new ColumnValue(value);
			this.SetValue(val, TableUtils.UserName0Column);
		}
	}

	public bool UserName0Specified
	{
		get
		{
			ColumnValue val = this.GetValue(TableUtils.UserName0Column);
			return !(val == null || val.IsNull);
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
	/// Stores and returns the value exactly as given, with no transformation here.
	/// </summary>
	public string Password
	{
		get
		{
			return this.GetValue(TableUtils.PasswordColumn).ToString();
		}
		set
		{
			ColumnValue val = new ColumnValue(value);
			this.SetValue(val, TableUtils.PasswordColumn);
		}
	}

	public bool PasswordSpecified
	{
		get
		{
			ColumnValue val = this.GetValue(TableUtils.PasswordColumn);
			return !(val == null || val.IsNull);
		}
	}

	public string PasswordDefault
	{
		get
		{
			return TableUtils.PasswordColumn.DefaultValue;
		}
	}

	public string FirstName
	{
		get
		{
			return this.GetValue(TableUtils.FirstNameColumn).ToString();
		}
		set
		{
			ColumnValue val = new ColumnValue(value);
			this.SetValue(val, TableUtils.FirstNameColumn);
		}
	}

	public bool FirstNameSpecified
	{
		get
		{
			ColumnValue val = this.GetValue(TableUtils.FirstNameColumn);
			return !(val == null || val.IsNull);
		}
	}

	public string FirstNameDefault
	{
		get
		{
			return TableUtils.FirstNameColumn.DefaultValue;
		}
	}

	public string LastName
	{
		get
		{
			return this.GetValue(TableUtils.LastNameColumn).ToString();
		}
		set
		{
			ColumnValue val = new ColumnValue(value);
			this.SetValue(val, TableUtils.LastNameColumn);
		}
	}

	public bool LastNameSpecified
	{
		get
		{
			ColumnValue val = this.GetValue(TableUtils.LastNameColumn);
			return !(val == null || val.IsNull);
		}
	}

	public string LastNameDefault
	{
		get
		{
			return TableUtils.LastNameColumn.DefaultValue;
		}
	}

	public string EmailAddress
	{
		get
		{
			return this.GetValue(TableUtils.EmailAddressColumn).ToString();
		}
		set
		{
			ColumnValue val = new ColumnValue(value);
			this.SetValue(val, TableUtils.EmailAddressColumn);
		}
	}

	public bool EmailAddressSpecified
	{
		get
		{
			ColumnValue val = this.GetValue(TableUtils.EmailAddressColumn);
			return !(val == null || val.IsNull);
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
	/// Reads and writes the single role column that the IUserRoleRecord branch of GetUserRoles
	/// would use if a subclass exposed it through GetUserRole.
	/// </summary>
	public string Role
	{
		get
		{
			return this.GetValue(TableUtils.RoleColumn).ToString();
		}
		set
		{
			ColumnValue val = new ColumnValue(value);
			this.SetValue(val, TableUtils.RoleColumn);
		}
	}

	public bool RoleSpecified
	{
		get
		{
			ColumnValue val = this.GetValue(TableUtils.RoleColumn);
			return !(val == null || val.IsNull);
		}
	}

	/// <summary>
	/// Like the other Default properties, this reads the column metadata only and never the
	/// record's current value.
	/// </summary>
	public string RoleDefault
	{
		get
		{
			return TableUtils.RoleColumn.DefaultValue;
		}
	}
}
}
