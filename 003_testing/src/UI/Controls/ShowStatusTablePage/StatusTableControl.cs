/*
 * Derives StatusTableControl from BaseStatusTableControl without adding members, so all status
 * table behaviour comes from the base class.
 */
namespace testing.UI.Controls.ShowStatusTablePage
{
  using System.Web;
  using System.Web.UI;
  using System.Web.UI.WebControls;
  using System.Web.UI.HtmlControls;
  using BaseClasses;
  using BaseClasses.Utils;
  using BaseClasses.Data;
  using BaseClasses.Web.UI.WebControls;
  using testing;
  using testing.Business;

  
public class StatusTableControl : BaseStatusTableControl
{
        public StatusTableControl()
        {
        }
}

}
