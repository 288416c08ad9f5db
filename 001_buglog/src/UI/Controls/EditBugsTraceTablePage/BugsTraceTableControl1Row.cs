/*
 * Declares a row control class whose behavior comes entirely from its base class, adding only a
 * constructor.
 */
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;

namespace buglog.UI.Controls.EditBugsTraceTablePage {
    public class BugsTraceTableControl1Row: BaseBugsTraceTableControl1Row {
		
		
		
		/// <summary>
		/// Only calls the base constructor, so construction behaves exactly as the base class's
		/// does.
		/// </summary>
		public BugsTraceTableControl1Row()
            : base() {


		}

		
    }
}
