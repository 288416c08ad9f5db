/*
 * Declares RolesTableControl as a subclass of BaseRolesTableControl that adds no members, so all
 * its behavior is inherited.
 */
#region Imports

using System.Xml.Serialization;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;
using BaseClasses.Web.UI;
using BaseClasses.Web.UI.WebControls;

using testing.Business;
using testing.Data;

#endregion

namespace testing.UI.Controls.EditRolesTablePage
{
#region "RolesTableControl class"
  
  public class RolesTableControl : BaseRolesTableControl
  {
    /// <summary>
    /// Adds no setup beyond the base class's parameterless constructor.
    /// </summary>
    public RolesTableControl()
    { 
    }
  }

#endregion

}
