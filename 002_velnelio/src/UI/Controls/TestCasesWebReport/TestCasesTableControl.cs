/*
 * Gives pages a concrete table control that takes all its loading, binding, paging, session and
 * deletion behavior unchanged from BaseTestCasesTableControl.
 */
#region Using directives

using System.EnterpriseServices;
using System.Web;
using System.Web.Caching;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.XPath;

using BaseClasses;
using BaseClasses.Utils;
using BaseClasses.Data;
using BaseClasses.Web.UI.WebControls;

using velnelio.UI;
using velnelio.Business;
using velnelio.Data;

using BaseClasses.Resources;
#endregion

namespace velnelio.UI.Controls.TestCasesWebReport
{
    /// <summary>
    /// Control code for TestCasesTableControl
    /// </summary>
    public class TestCasesTableControl : BaseTestCasesTableControl
    {
        #region "Constructor"

        /// <summary>
        /// Adds no logic of its own; chaining to base() is what attaches the Init, Load and
        /// PreRender handlers.
        /// </summary>
        public TestCasesTableControl()
            : base()
        {
        }
        #endregion
    }
}
