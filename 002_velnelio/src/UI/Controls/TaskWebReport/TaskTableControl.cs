/*
 * Concrete task table control that inherits all loading, paging, session state and row editing
 * unchanged.
 */
using System.Web;
using System.Web.UI;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;

using velnelio.Business;
using velnelio.Data;

namespace velnelio.UI.Controls.TaskWebReport
{
using System.Web; 
using velnelio.UI;

public class TaskTableControl : BaseTaskTableControl
{
   /// <summary>
   /// The base constructor still runs first and hooks the Init, Load and PreRender handlers.
   /// </summary>
   public TaskTableControl()
   {
   }
   
}

}
