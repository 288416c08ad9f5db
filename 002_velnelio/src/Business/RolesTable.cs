/*
 * Keeps a single shared RolesTable object. When it is serialized, the stream records only a helper
 * type, and deserializing that helper hands back the existing static Instance instead of building
 * a second table.
 */
#region "Using directives"

using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Utils;


using velnelio.Business;
#endregion


namespace velnelio.Business
{
    /// <summary>
    /// The RolesTable class represents the RolesTable table in the velnelio Database.
    /// </summary>
    ///
    /// <seealso cref="Role"/>
    ///
    
  
  
  [Serializable]
  public class RolesTable : BaseRolesTable, ISerializable,  BaseClasses.ISingleton
  {
        #region "ObjectReference Serialization methods"

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        { 
            // Only the type is recorded here, no field values, so nothing of this object's state
            // is written.
            info.SetType(typeof(RolesTable_SerializationHelper));
        }

        [Serializable]
        private class RolesTable_SerializationHelper : IObjectReference
        {
			public virtual object GetRealObject(StreamingContext context)
        	{
				// Each deserialized reference resolves to this one shared object.
				return RolesTable.Instance;
      		}
        }
        #endregion

        #region "Singleton Implementation"
        
        /// <summary>
        /// Private, so Instance is the only place an object is created.
        /// </summary>
        private RolesTable()
        {
        }
		
		public static readonly RolesTable Instance = new RolesTable();
        #endregion
    }
}
