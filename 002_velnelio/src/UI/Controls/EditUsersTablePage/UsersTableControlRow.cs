namespace velnelio.UI.Controls.EditUsersTablePage
{
  #region Using Directives
  using velnelio.Business; 
  

  #endregion

  /// <summary>
  /// Represents the UsersTableControlRow control.
  /// </summary>
  /// <remarks>
  /// No default implementation is provided for the Initialize, Load
  /// and PreRender methods. To customize the control, you
  /// can override these methods in the BaseUsersTableControlRow class.
  /// </remarks>
  /// 
  /// 
  public class UsersTableControlRow : BaseUsersTableControlRow
  {
    // The BaseUsersTableControlRow implements code for a ROW within the
    // the UsersTableControl table. This file is supposed to be customized. 
    //
    // The BaseUsersTableControlRow defines event handlers and 
    // properties and a few utility methods. No code is defined for event handlers or methods 
    // that are likely to be customized. 
    // 
    // You can easily change the behavior of the BaseUsersTableControlRow by
    // overriding the Control methods such as Control_Load etc.
    // You can change the appearance by modifying the aspx.cs file.

  }
  
  
}
