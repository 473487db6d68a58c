/*
 * Drives the main window frmMain through its controls as a user would: type a query, click Search,
 * wait for results, click Get Info, then wait for the tree and the Save button. Downloads report
 * back through the current synchronization context, so the tests install one that posts to the
 * window, then pump its message loop with PumpUntil until the expected state appears.
 * WebRequest.DefaultWebProxy is pointed at the fixture's server, or at a port that refuses
 * connections. Controls are reached by field name through FormsHelper. Dialogs are answered by
 * handlers registered with FormsHelper.WhenDialogOpens before the action that opens them.
 */
using System;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace MovieInfoDownloader.Tests
{
    public class MainWindowTests : IClassFixture<IMDBStandIn>
    {
        private readonly IMDBStandIn standIn;

        public MainWindowTests(IMDBStandIn standIn)
        {
            this.standIn = standIn;
        }

        // Posts to the window's thread. Mono's WindowsFormsSynchronizationContext posts to the thread that made the first
        // control, which is another test's thread when xunit has moved on to a new one.
        private sealed class WindowSynchronizationContext : SynchronizationContext
        {
            private readonly Control window;

            public WindowSynchronizationContext(Control window)
            {
                this.window = window;
            }

            /// <summary>
            /// Only Post is overridden. BeginInvoke queues the callback onto the thread that owns
            /// the window's handle, where it runs the next time that thread's message loop is
            /// pumped.
            /// </summary>
            public override void Post(SendOrPostCallback d, object state)
            {
                window.BeginInvoke(d, state);
            }
        }

        // The program's message loop posts the downloads' callbacks to its thread, as Application.Run sets it up.
        private static frmMain OpenMainWindow()
        {
            frmMain form = new frmMain();
            form.Show();
            // Set after Show, because BeginInvoke needs the window's handle to exist. The context
            // is installed on the test's current thread, which is the thread that starts the
            // downloads.
            SynchronizationContext.SetSynchronizationContext(new WindowSynchronizationContext(form));
            return form;
        }

        // Runs the window's message loop until the condition holds or the time is up.
        public static void PumpUntil(Func<bool> condition)
        {
            // Polls every 10 ms for at most 30 seconds. The final assertion checks the condition
            // again, so a timeout fails the test instead of letting it continue.
            DateTime end = DateTime.Now.AddSeconds(30);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.True(condition());
        }

        // The main window as its user sees it after searching for the query and retrieving the first result.
        public frmMain OpenWithRetrievedInformation(string query)
        {
            // Every web request the window makes goes through the fixture's server on its port.
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", standIn.Port);
            frmMain form = OpenMainWindow();
            FormsHelper.Field<TextBox>(form, "txtSearch").Text = query;
            FormsHelper.Field<Button>(form, "btnSearch").PerformClick();
            ListView results = FormsHelper.Field<ListView>(form, "lsvSearchResults");
            // The results must arrive, and Get Info must become enabled, before it is clicked.
            PumpUntil(() => results.Items.Count > 0);
            Button btnGetInfo = FormsHelper.Field<Button>(form, "btnGetInfo");
            PumpUntil(() => btnGetInfo.Enabled);
            btnGetInfo.PerformClick();
            TreeView tree = FormsHelper.Field<TreeView>(form, "trvInfo");
            // Exactly one root node together with an enabled Save button marks the end of the
            // retrieval.
            PumpUntil(() => tree.Nodes.Count == 1 && FormsHelper.Field<Button>(form, "btnSave").Enabled);
            return form;
        }

        [Fact]
        public void SearchAndRetrieveFillTheTree()
        {
            using (frmMain form = OpenWithRetrievedInformation("matrix"))
            {
                Assert.Equal(2, FormsHelper.Field<ListView>(form, "lsvSearchResults").Items.Count);
                Assert.Equal("The Matrix (1999)", FormsHelper.Field<ListView>(form, "lsvSearchResults").Items[0].SubItems[2].Text);
                TreeNode media = FormsHelper.Field<TreeView>(form, "trvInfo").Nodes[0];
                Assert.Equal("Media", ((InfoTreeNodeTag)media.Tag).Name);
                // The root node has one child for each category in App.infoXML.
                Assert.Equal(App.infoXML.DocumentElement.ChildNodes.Count, media.Nodes.Count);
                Assert.Equal("tt0133093", App.infoXML.DocumentElement.SelectSingleNode("ID").InnerText);
                // The same seven pages are counted as in the provider's own retrieval test.
                Assert.StartsWith("IMDB pages downloaded: 7,", FormsHelper.Field<Label>(form, "lblStatPages").Text);
            }
        }

        [Fact]
        public void RetrieveReadsTheRatingAndDurationsOnACommaDecimalLocale()
        {
            // de-DE uses a comma as its decimal separator. Even so, the rating must be stored as
            // "8.7", and the download time shown, read with invariant rules, must be under 60
            // seconds; the assertion message includes the captured text.
            FormsHelper.InCulture("de-DE", () =>
            {
                using (frmMain form = OpenWithRetrievedInformation("matrix"))
                {
                    Assert.Equal("8.7", App.infoXML.DocumentElement.SelectSingleNode("Rating").InnerText);
                    string seconds = Regex.Match(FormsHelper.Field<Label>(form, "lblStatDuration").Text, @"download: ([\d,.]+) s").Groups[1].Value;
                    Assert.True(double.Parse(seconds, CultureInfo.InvariantCulture) < 60, seconds + " s");
                }
            });
        }

        [Fact]
        public void RetrievedIssuesOpenFixIssuesAndItsOKPutsTheCategoriesBack()
        {
            string title = null;
            // The handlers are nested: when the first box opens, its handler registers the handler
            // for the editor before clicking OK, so the editor that follows is caught as well.
            // Both handlers are registered before the retrieval that opens these dialogs.
            FormsHelper.WhenDialogOpens(box =>
            {
                FormsHelper.WhenDialogOpens(editor =>
                {
                    title = editor.Text;
                    // Choosing PG-13 here must show up both in App.infoXML and in the tree once OK
                    // is pressed.
                    FormsHelper.Field<RadioButton>(editor, "rbtnMPAAPG13").Checked = true;
                    FormsHelper.Click(editor, "OK");
                });
                FormsHelper.Click(box, "OK");
            });
            using (frmMain form = OpenWithRetrievedInformation("breaking bad"))
            {
                Assert.Equal("Fix Issues of Information Categories", title);
                Assert.Equal("PG-13", App.infoXML.DocumentElement.SelectSingleNode("ContentRating").InnerText);
                Assert.Equal("PG-13", EditorTests.Category(form, "ContentRating").Nodes[0].Text);
                Assert.Equal("TV Series", EditorTests.Category(form, "MediaType").Nodes[0].Text);
            }
        }

        [Fact]
        public void SearchNeedsAQueryAndReportsAnUnreachableIMDB()
        {
            // A listener is started and stopped only to obtain a port on which nothing listens, so
            // the search's connection is refused.
            TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", ((IPEndPoint)closed.LocalEndpoint).Port);
            closed.Stop();
            using (frmMain form = OpenMainWindow())
            {
                TextBox query = FormsHelper.Field<TextBox>(form, "txtSearch");
                Button search = FormsHelper.Field<Button>(form, "btnSearch");
                // A query of only spaces keeps Search disabled.
                query.Text = "  ";
                Assert.False(search.Enabled);
                query.Text = "matrix";
                string message = null;
                // The message is captured and the box is closed, so PumpUntil can see the text and
                // the window is not left blocked.
                FormsHelper.WhenDialogOpens(box => { message = FormsHelper.MessageOf(box); FormsHelper.Click(box, "OK"); });
                search.PerformClick();
                PumpUntil(() => message != null);
                Assert.Contains("IMDB search is not accessible", message);
            }
        }
    }
}
