namespace testing.UI.Controls.LargeListSelector
{
  
#region Section 1: Place your customizations here


/// <summary>
/// Customization point for the ItemsTable row. Loading, binding and saving are all inherited from
/// BaseItemsTableRecordControl.
/// </summary>
public class ItemsTableRecordControl
            : BaseItemsTableRecordControl
{
        
      // The BaseItemsTableRecordControl implements the LoadData, DataBind and other
      // methods to load and display the data in a row.  The BaseItemsTableRecordControl 
      // implements the code for a ROW within the <I>ItemsTable</I> table. If you wish to 
      // customize and override the code implemented by BaseItemsTableRecordControl, this is the 
      // place to do it.
     

}

  
#endregion

  
}
