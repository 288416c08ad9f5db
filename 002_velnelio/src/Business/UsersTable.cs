namespace velnelio.Business {
  using System;
  using System.Data.SqlClient;

  using BaseClasses.Data;

  /// <summary>
  /// The UsersTable class implements a singleton instance of the Users database table.
  /// </summary>
  /// <remarks>
  /// The UsersTable class is implemented as a singleton instance of the BaseUsersTable class.
  /// There is only one instance of this class and it can be accesed using the static Instance property.
  /// </remarks>
  [SerializableAttribute()]
  public class UsersTable : BaseUsersTable, System.Runtime.Serialization.ISerializable, BaseClasses.ISingleton
  {
    /// <summary>
    /// The singleton instance of the UsersTable class.
    /// </summary>
    public static readonly UsersTable Instance = new UsersTable();

    // ---- ISerializable Interface Implementation ----


    void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
      // Serialization writes the helper type instead of the table's own data.
      info.SetType(typeof(UsersTable.UsersTable_SerializationHelper));
    }

    // Serialization helper, we need this class to return the instance property because we want to always return the singleton instance
    [Serializable()]
    private class UsersTable_SerializationHelper: System.Runtime.Serialization.IObjectReference
    {
      /// <summary>
      /// When deserialized, the helper is replaced by the existing Instance, so no second
      /// UsersTable is created.
      /// </summary>
      public virtual object GetRealObject(System.Runtime.Serialization.StreamingContext context)
      {
        return UsersTable.Instance;
      }
    }

    /// <summary>
    /// A private constructor leaves Instance as the only object of this class.
    /// </summary>
    private UsersTable()
    {
    }

  }
}
