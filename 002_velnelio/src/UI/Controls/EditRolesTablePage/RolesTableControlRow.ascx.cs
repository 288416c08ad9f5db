using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BaseClasses.Web.UI.WebControls;
using velnelio.Business;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Utils;
using BaseClasses.Utils.ListControlUtils;

namespace velnelio.UI.Controls.EditRolesTablePage
{
 // 
 // This class is the code-behind class for the RolesTableControlRow Control.
 // If you wish to customize the behavior of this Control then
 // change the class that this Control derives from to your custom control class.
 // For Eg :
 // In the RolesTableControlRow.ascx file,
 //
 // <%@ Control Language="C#" AutoEventWireup="true" CodeFile="RolesTableControlRow.ascx.cs" Inherits="velnelio.UI.Controls.EditRolesTablePage.RolesTableControlRow" %>
 //
 // Change this to : Inherits="CustomRolesTableControlRow"
 //
 // Where CustomRolesTableControlRow must inherit velnelio.UI.Controls.EditRolesTablePage.BaseRolesTableControlRow
 // and implement all abstract method(s)
 
 public class RolesTableControlRow : BaseRolesTableControlRow
 {
        /// <summary>
        /// Adds nothing to BaseRolesTableControlRow. The base delete handler casts the row to this
        /// type when queueing it, so row controls must be this class or derive from it.
        /// </summary>
        public RolesTableControlRow()
        {
        }
    
 }
       
}
