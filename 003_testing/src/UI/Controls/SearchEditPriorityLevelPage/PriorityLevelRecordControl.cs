namespace testing.UI.Controls.SearchEditPriorityLevelPage
{
  
#region Section 1: Place your customizations here


/// <summary>
/// Customization point for the PriorityLevelTable row. Loading, binding and saving are all
/// inherited from BasePriorityLevelRecordControl.
/// </summary>
public class PriorityLevelRecordControl
            : BasePriorityLevelRecordControl
{
        
      // The BasePriorityLevelRecordControl implements the LoadData, DataBind and other
      // methods to load and display the data in a row.  The BasePriorityLevelRecordControl 
      // implements the code for a ROW within the <I>PriorityLevelTable</I> table. If you wish to 
      // customize and override the code implemented by BasePriorityLevelRecordControl, this is the 
      // place to do it.
     

}

  
#endregion

  
}
