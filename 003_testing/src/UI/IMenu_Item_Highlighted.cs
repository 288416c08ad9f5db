/*
 * Describes a highlighted menu item as a LinkButton and a settable Visible flag. It matches
 * IMenu_Item member for member, yet the two are separate types with no common base.
 */
#region "Imports"

using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BaseClasses.Web.UI.WebControls;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Security;

using testing;
using testing.Business;
using testing.Data;

#endregion

namespace testing.UI
{
public interface  IMenu_Item_Highlighted
{

       System.Web.UI.WebControls.LinkButton Button
        {
            get;
        }


       bool Visible
        {
            get; set;
        }

}

}
