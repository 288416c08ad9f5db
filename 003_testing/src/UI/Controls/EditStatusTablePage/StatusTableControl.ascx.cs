/*
 * Declares StatusTableControl, which adds nothing to BaseStatusTableControl, so every behavior of
 * the control on the EditStatusTablePage comes from that base class.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BaseClasses.Data;
using BaseClasses.Web.UI;
using BaseClasses.Web.UI.WebControls;
using BaseClasses.Utils;
using testing;
using testing.Data;
using testing.UI;
using testing.Business;

namespace testing.UI.Controls.EditStatusTablePage
{
#region "Class StatusTableControl"

    /// <summary>
    /// Represents the StatusTableControl Class.
    /// </summary>
    /// <remarks>
    /// StatusTableControl
    /// </remarks>
    public class StatusTableControl : BaseStatusTableControl
    {
        /// <summary>
        /// The constructor body is empty, and the base class's parameterless constructor still runs
        /// implicitly before it.
        /// </summary>
        public StatusTableControl() { }
    }

#endregion

} // end of namespace testing.UI.Controls.EditStatusTablePage
