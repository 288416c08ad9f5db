using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;

using velnelio.Business;

namespace velnelio.UI.Controls.EditTaskTablePage
{
/// <summary>
/// Adds no members of its own, so all behaviour comes from BaseTaskTableControl, which loads, shows and saves the task grid. Virtual members there,
/// such as LoadData and CreateWhereClause, can be overridden here.
/// </summary>
public class TaskTableControl : BaseTaskTableControl
{
    public TaskTableControl()
    {
    }
}

}
