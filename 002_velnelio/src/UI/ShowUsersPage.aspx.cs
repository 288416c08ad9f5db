using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using BaseClasses;
using BaseClasses.Utils;
using BaseClasses.Data;
using BaseClasses.Web.UI.WebControls;
using BaseClasses.Data.SqlProvider;

using velnelio.Business;
using velnelio.UI.Controls;
using velnelio.UI.Controls.ShowUsersPage;

namespace velnelio.UI
{
  public partial class ShowUsersPage 
    :  
      BaseApplicationPage
    
  {

  }
        
}
