using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;

using velnelio.Business;

namespace velnelio.UI.Controls.SelectEditTaskPage
{
/// <summary>
/// Adds no members of its own, so all behaviour comes from BaseTaskRecordControl, which searches the tasks and edits them one at a time. Virtual members there,
/// such as LoadData and CreateWhereClause, can be overridden here.
/// </summary>
public class TaskRecordControl : BaseTaskRecordControl
{
    public TaskRecordControl()
    {
    }
}

}
