namespace buglog.UI.Controls.AddUsersPage
{
  #region "Imports"
    
  using System.Security;
  using System.Xml.XPath;
  using System.Xml.Xsl;
  using System.Xml.Serialization;

  using BaseClasses;
  using BaseClasses.Data;
  using BaseClasses.Data.SqlProvider;

  using buglog.Business;
  using buglog.Data;

  #endregion

  #region "Code Behind"
    
  /// <summary>
  /// Encapsulates all the logic and data of the UsersRecordControl control.
  /// </summary>
  public class UsersRecordControl : BaseUsersRecordControl
  {
        
    #region "Helper Functions"

    #endregion

    #region "Variables"
    #endregion
	
  }
    
  #endregion

}
