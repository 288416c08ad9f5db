/*
 * Gives the page a concrete priority-level record control that takes all of its loading, binding,
 * saving, deleting and suggestion behaviour from BasePriorityLevelRecordControl without overriding
 * any of it.
 */
#region "Imports"

using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BaseClasses;
using BaseClasses.Utils;
using testing.Business;
using BaseClasses.Data;

#endregion

namespace testing.UI.Controls.AddPriorityLevelPage
{
#region "Class PriorityLevelRecordControl"

public class PriorityLevelRecordControl : BasePriorityLevelRecordControl
{
        public PriorityLevelRecordControl()
        {
        }
#region "Event Handlers"

#endregion
}
#endregion
}
