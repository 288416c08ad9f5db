/*
 * Declares a task record control that adds nothing of its own, so all behavior comes from
 * BaseTaskRecordControl.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace velnelio.UI.Controls.SearchEditTaskPage
{
    public class TaskRecordControl : BaseTaskRecordControl
    {
        #region Constructors

        /// <summary>
        /// Forwards to the base constructor without doing any setup of its own.
        /// </summary>
        public TaskRecordControl() 
            : base()
        {}

        #endregion
    }
}
