/*
 * Adds nothing to BasePriorityLevelRecordControl, so all of its behaviour comes from that base
 * class.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


namespace velnelio.UI.Controls.ShowPriorityLevelPage
{	
	public class PriorityLevelRecordControl : BasePriorityLevelRecordControl
	{
	}
}
