namespace velnelio.UI
{
	/// <summary>
	/// Base of the import file readers (CsvParser): hands out the file one row of fields at a time.
	/// </summary>
	public abstract class Parser
	{
		/// <summary>
		/// Starts reading again from the first row.
		/// </summary>
		public abstract void Reset();

		/// <summary>
		/// Returns the fields of the next row, or null at the end of the file.
		/// </summary>
		public abstract string[] GetNextRow();

		/// <summary>
		/// Releases the file.
		/// </summary>
		public abstract void Close();
	}
}
