namespace velnelio.UI.Controls.EditStatusTablePage {
  using System.Web.UI.WebControls;
  
  using BaseClasses;
  using BaseClasses.Utils;


  /// <summary>
  /// This class declares no members, so loading, paging, session and view-state handling, deferred
  /// deletion and saving all come unchanged from BaseStatusTableControl; override its virtual
  /// methods here to change that behavior.
  /// </summary>
  public class StatusTableControl : BaseStatusTableControl {
    // The BaseStatusTableControl implements code for a ASP.NET user control 
    // that participates in a two-part dynamic generation of a HTML fragment.
    // In the first part, an instance of a ASP.NET template user control class derived from this 
    // class is statically created on the page.
    // In the second part, during Page.Load, this instance is repopulated with data from a 
    // database, and a UI for it is dynamically generated. The UI generation for this instance is directed by
    // the ASPX template associated statically with this class.
    //
    // This class provides the following:
    //
    //
    // * An event handler for the static part of the instance that initializes it.
    // * An event handler that triggers the dynamic part of the instance to populate itself from the database.
    // * Miscellaneous housekeeping code to support incremental updating of an instance and its UI
    //   within the context of the two-part dynamic generation.
    // * Methods and properties of general interest.
  }
}
