using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using testing.Business;
using BaseClasses.Resources;

namespace testing.UI.Controls.ShowStatusPage
{
  // Code-behind class for the StatusRecordControl control on the ShowStatusPage page.
  // Setting properties and handling events for the primary Web controls
  // should ideally be done in the Control_Load event handler.

	// The following are the properties available to set on the rendered Web controls from the codebehind:
	// 	Status(System.Web.UI.WebControls.Literal)
	// 	StatusID(System.Web.UI.WebControls.Literal)
	// 	StatusIDLabel(System.Web.UI.WebControls.Literal)
	// 	StatusLabel(System.Web.UI.WebControls.Literal)
	// 	StatusTitle(System.Web.UI.WebControls.Literal)
  


  public class StatusRecordControl : BaseStatusRecordControl
  {
	/// <summary>
	/// Adds nothing yet. Overriding the base class's virtual methods here changes the control's
	/// behaviour, because the base constructor wires the page events to them.
	/// </summary>
	public StatusRecordControl()
    {
    }
	}
}
