namespace testing.UI.Controls.SearchEditRolesPage
{

#region "Class RolesRecordControl"

  public partial class RolesRecordControl:BaseRolesRecordControl
  {

    #region "Event Handlers"

    #endregion

    #region "Methods"

    #endregion

  }
#endregion
}
