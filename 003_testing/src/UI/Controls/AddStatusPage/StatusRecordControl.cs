namespace testing.UI.Controls.AddStatusPage
{
  
#region Section 1: Place your customizations here


/// <summary>
/// Customization point for the status record. Override LoadData, SaveData, Validate or Delete here
/// to change the base behaviour.
/// </summary>
public class StatusRecordControl
            : BaseStatusRecordControl
{
        
      // The BaseStatusRecordControl implements the LoadData, DataBind and other
      // methods to load and display the data in a row.  The BaseStatusRecordControl 
      // implements the code for a ROW within the <I>StatusTable</I> table. If you wish to 
      // customize and override the code implemented by BaseStatusRecordControl, this is the 
      // place to do it.
     

}

  
#endregion

  
}
