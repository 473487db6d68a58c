using System;
using System.Net;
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

        // Runs the window's message loop until the condition holds or the time is up.
        public static void PumpUntil(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(30);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.True(condition());
        }

        // The main window as its user sees it after searching for "matrix" and retrieving the first result.
        public frmMain OpenWithRetrievedInformation()
        {
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", standIn.Port);
            frmMain form = new frmMain();
            form.Show();
            FormsHelper.Field<TextBox>(form, "txtSearch").Text = "matrix";
            FormsHelper.Field<Button>(form, "btnSearch").PerformClick();
            ListView results = FormsHelper.Field<ListView>(form, "lsvSearchResults");
            PumpUntil(() => results.Items.Count == 2);
            Button btnGetInfo = FormsHelper.Field<Button>(form, "btnGetInfo");
            PumpUntil(() => btnGetInfo.Enabled);
            btnGetInfo.PerformClick();
            TreeView tree = FormsHelper.Field<TreeView>(form, "trvInfo");
            PumpUntil(() => tree.Nodes.Count == 1 && FormsHelper.Field<Button>(form, "btnSave").Enabled);
            return form;
        }

        [Fact]
        public void SearchAndRetrieveFillTheTree()
        {
            using (frmMain form = OpenWithRetrievedInformation())
            {
                Assert.Equal("The Matrix (1999)", FormsHelper.Field<ListView>(form, "lsvSearchResults").Items[0].SubItems[2].Text);
                TreeNode media = FormsHelper.Field<TreeView>(form, "trvInfo").Nodes[0];
                Assert.Equal("Media", ((InfoTreeNodeTag)media.Tag).Name);
                Assert.Equal(App.infoXML.DocumentElement.ChildNodes.Count, media.Nodes.Count);
                Assert.Equal("tt0133093", App.infoXML.DocumentElement.SelectSingleNode("ID").InnerText);
                Assert.StartsWith("IMDB pages downloaded: 7,", FormsHelper.Field<Label>(form, "lblStatPages").Text);
            }
        }
    }
}
