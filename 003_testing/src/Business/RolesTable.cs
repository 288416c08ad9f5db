/*
 * Gives the roles table a single shared instance. The constructor is private, so Instance is the
 * only object. Serialization stores only a helper type, whose GetRealObject hands back the
 * existing Instance when the stream is read, so every deserialized copy is that singleton.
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


namespace testing.Business
{
[Serializable()]
public class RolesTable : BaseRolesTable, ISerializable, BaseClasses.ISingleton
{
        #region Default Instance
        public static readonly RolesTable Instance = new RolesTable();

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Only the helper type is recorded; no table state is written.
            info.SetType(typeof(RolesTable_SerializationHelper));
        }

        [Serializable()]
        private class RolesTable_SerializationHelper : IObjectReference
        {
            public virtual Object GetRealObject(StreamingContext context)
            {
                return RolesTable.Instance;
            }
        }
		
        private RolesTable()
        { }
        #endregion
}

}
