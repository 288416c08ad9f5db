/*
 * Declares a table row control with no members of its own, so all its behavior comes from
 * BaseTestCasesTableControlRow.
 */
namespace velnelio.UI.Controls.EditTestCasesTablePage
{
  #region TestCasesTableControlRow

    public class TestCasesTableControlRow : BaseTestCasesTableControlRow
    {
        /// <summary>
        /// Only calls the base parameterless constructor and adds no setup.
        /// </summary>
        public TestCasesTableControlRow()
                : base()
        {
        }
    }

  #endregion
} // velnelio.UI.Controls.EditTestCasesTablePage
