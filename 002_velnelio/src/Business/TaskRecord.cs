using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BaseClasses.Utils;
using BaseClasses.Data;

namespace velnelio.Business
{
/// <summary>
/// The TaskRecord class represents the application logic
/// interface to a Task business object. It
/// extends the BaseTaskRecord class.
/// </summary>
[Serializable()]
public class TaskRecord : BaseTaskRecord
{

}

}
