/*
 * Checks, through the shared Sites object, that the task search's suggestion method finds text
 * containing plus signs, and that four edit pages refuse a save from a page loaded before another
 * session saved the same record.
 */
using Xunit;
using static Tests.Jobs.Sites;
using static Tests.Jobs.Velnelio.Steps;

namespace Tests.Jobs.Velnelio
{
    // The task, test-result and test-case pages: the task search box's suggestions and the check against saving over another user's change.
    [Collection("sites")]
    public class TaskResultJobTests
    {
        readonly Sites _sites;

        public TaskResultJobTests(Sites sites) { _sites = sites; }

        [Fact]
        public void SearchBoxSuggestsATaskTypedWithAPlusSign()
        {
            string tag = Tag("cp");
            Add(_sites, "Task", tag + " C++ port");
            // The prefix "tag C++" ends inside the stored "tag C++ port", so the assertion passes
            // only if the plus signs match as typed; count caps the list at 10.
            Assert.Contains(tag + " C++ port", _sites.Open("velnelio/Task/SearchEditTaskPage.aspx").PageMethod("GetAutoCompletionList_TaskSearchArea", "{\"prefixText\":\"" + tag + " C++\",\"count\":10}"));
        }

        [Theory]
        [InlineData("Task/SearchEditTaskPage.aspx", "Task", "TaskDscription")]
        [InlineData("Task/SelectEditTaskPage.aspx", "Task", "TaskDscription")]
        [InlineData("TestResults/SearchEditTestResultsPage.aspx", "TestResults", "TestResult")]
        [InlineData("TestCases/SelectEditTestCasesPage.aspx", "TestCases", "Requirements")]
        public void StaleRecordIsRefused(string page, string table, string column)
        {
            string tag = Tag("sr");
            string id = Add(_sites, table, tag);
            string url = "velnelio/" + page + "?" + table + "=" + id;
            // This page loads before the other session saves, so its copy of the record is stale
            // when it saves.
            var first = _sites.Open(url);
            _sites.Open(url).Click(table + "SaveButton", Set(column, tag + "b"));
            first.Click(table + "SaveButton", Set(column, tag + "a"));
            // The later, stale save must leave the earlier value "b" in place.
            Assert.Equal(tag + "b", Col(table, column, id));
            Assert.Contains("changed by another user", first.Html);
        }
    }
}
