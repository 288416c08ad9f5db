/*
 * Holds the single shared PriorityLevelTable object in Instance, and the private constructor
 * prevents any other. Serialization writes only a helper type whose GetRealObject returns
 * Instance, so deserializing yields the existing singleton instead of a second table.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.Common;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;

using System.Runtime.Serialization;


namespace velnelio.Business
{
[Serializable()]
public class PriorityLevelTable : BasePriorityLevelTable, ISerializable, BaseClasses.ISingleton
{
        #region Default Instance
        public static readonly PriorityLevelTable Instance = new PriorityLevelTable();

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Writes no field data; only the helper's type is recorded for deserialization.
            info.SetType(typeof(PriorityLevelTable_SerializationHelper));
        }

        [Serializable()]
        private class PriorityLevelTable_SerializationHelper : IObjectReference
        {
            public virtual Object GetRealObject(StreamingContext context)
            {
                return PriorityLevelTable.Instance;
            }
        }
		
        private PriorityLevelTable()
        { }
        #endregion

}

}
