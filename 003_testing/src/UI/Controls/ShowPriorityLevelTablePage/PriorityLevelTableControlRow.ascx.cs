/*
 * Customizable subclass of BasePriorityLevelTableControlRow; it adds no members, so every row
 * behaviour comes from that base class.
 */
#region "Using statements"    

using System.Data.Common;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;
using BaseClasses.Web.UI.WebControls;

using testing.Business;
using testing.Data;

#endregion

namespace testing.UI.Controls.ShowPriorityLevelTablePage
{
#region "Section 1: Place your customizations here."

public class PriorityLevelTableControlRow : BasePriorityLevelTableControlRow
{
        
}

  
#endregion

}
