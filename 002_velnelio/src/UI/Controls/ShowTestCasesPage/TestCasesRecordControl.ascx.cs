/*
 * Declares TestCasesRecordControl as a subclass of BaseTestCasesRecordControl with only an empty
 * parameterless constructor, so all of its behavior comes from that base class.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BaseClasses.Web.UI.WebControls;
using velnelio.Business;
using System.Data.SqlTypes;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Utils.ListControlUtils;

namespace velnelio.UI.Controls.ShowTestCasesPage
{
public class TestCasesRecordControl : BaseTestCasesRecordControl
{
        public TestCasesRecordControl()
        {
        }
}

}
