namespace buglog.UI.Controls.ShowBugsTracePage
{
	#region Using Directives
	using buglog.Business;
	
	#endregion
	
	/// <summary>
	/// BugsTraceRecord user control class.
	/// </summary>
	/// <remarks>
	/// Customize the class BugsTraceRecordControl1 located in controls/ShowBugsTracePage
	/// to add more functionality to this control.
	/// </remarks>
	public class BugsTraceRecordControl1 : BaseBugsTraceRecordControl1
	{
		#region Class Methods

		/// <summary>
		/// Parameterless constructor with no own setup; all construction and behaviour come from
		/// BaseBugsTraceRecordControl1.
		/// </summary>
		public BugsTraceRecordControl1()
		{
		}

		#endregion
		
	}
}
