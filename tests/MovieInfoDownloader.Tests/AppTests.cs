/*
 * Unit tests for App's static parsers, for its checking, sorting and building of the shared
 * App.infoXML document, and for how the main window and About box start. The parser tests fix
 * which inputs come back normalized and which come back as an empty string, the result every
 * rejected input gets. The infoXML tests reload the document through EditorTests.LoadInfo before
 * changing it, because all tests share that static field. Test parallelization is turned off for
 * the assembly in FormsHelper.cs.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace MovieInfoDownloader.Tests
{
    public class AppTests
    {
        [Fact]
        public void MainWindowOpensWithItsTitle()
        {
            using (frmMain form = new frmMain())
            {
                Assert.Equal("Movie Information Downloader", form.Text);
                // Each control is private, so it is read by reflection through FormsHelper.Field.
                // The name must match the field in frmMain exactly, or the lookup fails and the
                // test throws.
                Assert.False(FormsHelper.Field<Button>(form, "btnSearch").Enabled);
                Assert.False(FormsHelper.Field<Button>(form, "btnSave").Enabled);
                Assert.False(FormsHelper.Field<Panel>(form, "pnlSaveDrag").Enabled);
                Assert.False(FormsHelper.Field<ToolStripMenuItem>(form, "mnuFileSaveAs").Enabled);
            }
        }

        [Fact]
        public void AboutBoxShowsTheVersion()
        {
            using (frmAbout form = new frmAbout())
            {
                // The label must hold the same string the About box builds from
                // App.GetVersionString(true). The next two lines pin the short form at two parts
                // and the long form at three.
                Assert.Equal("Version " + App.GetVersionString(true), FormsHelper.Field<Label>(form, "lblVersion").Text);
                Assert.Equal("1.0", App.GetVersionString(true));
                Assert.Equal("1.0.0", App.GetVersionString(false));
            }
        }

        [Fact]
        public void ParseYearString()
        {
            Assert.Equal("1999", App.ParseYearString("1999"));
            // An early year is rejected: 1799 gives an empty string while 1999 passes through.
            Assert.Equal("", App.ParseYearString("1799"));
            Assert.Equal("", App.ParseYearString("abc"));
            // A range loses the spaces around its dash, and an open range keeps its trailing dash.
            // A range is rejected when its end is 0 or comes before its start, and null is
            // rejected too.
            Assert.Equal("2008–2013", App.ParseYearString("2008 – 2013"));
            Assert.Equal("2016–", App.ParseYearString("2016–"));
            Assert.Equal("", App.ParseYearString("2016–0"));
            Assert.Equal("", App.ParseYearString("2013–2008"));
            Assert.Equal("", App.ParseYearString(null));
        }

        [Fact]
        public void ParseRatingString()
        {
            // A whole number gains one decimal place, so 8 becomes 8.0. Out-of-range values such
            // as 10.5 and -1 are rejected, and so is text.
            Assert.Equal("8.0", App.ParseRatingString("8"));
            Assert.Equal("0.0", App.ParseRatingString("0"));
            Assert.Equal("", App.ParseRatingString("10.5"));
            Assert.Equal("", App.ParseRatingString("-1"));
            Assert.Equal("", App.ParseRatingString("good"));
            Assert.Equal("", App.ParseRatingString(null));
            // Under a comma-decimal culture the result still uses a dot, so 8.7 stays 8.7.
            // InCulture restores the old culture even when the assertion throws.
            FormsHelper.InCulture("de-DE", () => Assert.Equal("8.7", App.ParseRatingString("8.7")));
        }

        [Fact]
        public void ParseMPAARatingString()
        {
            // Input is trimmed and matched without regard to case, then returned in its canonical
            // casing. A TV rating is not in the accepted set.
            Assert.Equal("PG-13", App.ParseMPAARatingString(" pg-13 "));
            Assert.Equal("NC-17", App.ParseMPAARatingString("nc-17"));
            Assert.Equal("Not Rated", App.ParseMPAARatingString("not rated"));
            Assert.Equal("Unrated", App.ParseMPAARatingString("UNRATED"));
            Assert.Equal("", App.ParseMPAARatingString("TV-14"));
            Assert.Equal("", App.ParseMPAARatingString(null));
        }

        [Fact]
        public void ParseIMDBURLAndIDStrings()
        {
            // The URL must end in a slash after a tt title ID on the imdb host. Both http and
            // https are kept, and surrounding spaces are trimmed. An nm ID, a missing slash or
            // another host is rejected.
            Assert.Equal("http://www.imdb.com/title/tt0133093/", App.ParseIMDBURLString(" http://www.imdb.com/title/tt0133093/ "));
            Assert.Equal("https://www.imdb.com/title/tt0133093/", App.ParseIMDBURLString("https://www.imdb.com/title/tt0133093/"));
            Assert.Equal("", App.ParseIMDBURLString("http://www.imdb.com/title/tt0133093"));
            Assert.Equal("", App.ParseIMDBURLString("http://example.com/title/tt0133093/"));
            Assert.Equal("", App.ParseIMDBURLString("http://www.imdb.com/title/nm0133093/"));
            // tt0 is too short and an embedded space breaks the ID, so both give an empty string.
            Assert.Equal("tt0133093", App.ParseIMDBIDString("tt0133093"));
            Assert.Equal("", App.ParseIMDBIDString("tt0"));
            Assert.Equal("", App.ParseIMDBIDString("tt 12"));
            Assert.Equal("", App.ParseIMDBIDString(null));
        }

        [Fact]
        public void ParseDurationString()
        {
            // The singular is kept for 1, while min and a bare number are expanded to minutes.
            // Zero and non-numeric text are rejected.
            Assert.Equal("1 minute", App.ParseDurationString("1 minute"));
            Assert.Equal("136 minutes", App.ParseDurationString("136 minutes"));
            Assert.Equal("136 minutes", App.ParseDurationString("136 min"));
            Assert.Equal("90 minutes", App.ParseDurationString("90"));
            Assert.Equal("", App.ParseDurationString("0 minutes"));
            Assert.Equal("", App.ParseDurationString("long"));
        }

        [Fact]
        public void FullTrim()
        {
            // Every run of whitespace, tabs and line breaks included, collapses to one space and
            // the ends are trimmed. Input that is only whitespace gives an empty string.
            Assert.Equal("The Matrix Reloaded", App.FullTrim("  The \t Matrix\r\n  Reloaded  "));
            Assert.Equal("", App.FullTrim(" \n "));
        }

        [Fact]
        public void GetWeightOfNode()
        {
            // Weights order the categories under Media: Title comes before Awards, and Awards
            // before Companies.
            Assert.True(App.GetWeightOfNode("Awards", "Media") < App.GetWeightOfNode("Companies", "Media"));
            Assert.True(App.GetWeightOfNode("Title", "Media") < App.GetWeightOfNode("Awards", "Media"));
            Assert.Equal(0, App.GetWeightOfNode("Award", "Awards"));
            // Award inside Awards weighs 0. AB is not a listed name, and the test expects 1000 +
            // 'a' + 'b' = 1000 + 97 + 98 = 1195, so the letters are lowercased before their codes
            // are summed.
            Assert.Equal(1000 + 'a' + 'b', App.GetWeightOfNode("AB", "Media"));
        }

        [Fact]
        public void ParseDateString()
        {
            // An accepted date comes back as day, full month name and year. Dashed and dotted
            // year-first forms are reordered, while month-year and year alone keep only that
            // precision.
            Assert.Equal("15 May 2014", App.ParseDateString("15 May 2014"));
            Assert.Equal("15 May 2014", App.ParseDateString("2014-05-15"));
            Assert.Equal("15 May 2014", App.ParseDateString("2014.05.15"));
            Assert.Equal("May 2014", App.ParseDateString("2014 May"));
            Assert.Equal("2014", App.ParseDateString("2014"));
            // Impossible days, misspelled months and four loose numbers are all rejected.
            Assert.Equal("", App.ParseDateString("31 February 2014"));
            Assert.Equal("", App.ParseDateString("15 Maybe 2014"));
            Assert.Equal("", App.ParseDateString("1 2 3 4"));
        }

        /// <summary>
        /// Returns the first child of the shared document's root that has the given name.
        /// </summary>
        private static XmlNode Info(string name)
        {
            return App.infoXML.DocumentElement.SelectSingleNode(name);
        }

        /// <summary>
        /// Turns the indices from GetInfoXMLNodesWithIssues back into category names by looking
        /// each one up among the root's children. The names keep the order in which App returns the
        /// indices.
        /// </summary>
        private static string[] NamesWithIssues()
        {
            return App.GetInfoXMLNodesWithIssues().Select(i => App.infoXML.DocumentElement.ChildNodes[i].Name).ToArray();
        }

        [Fact]
        public void CheckInfoXMLCountsValidUnknownAndDuplicateCategories()
        {
            // count holds the number of categories in the freshly loaded document, and all of them
            // are expected to be valid and unique.
            EditorTests.LoadInfo();
            int count = App.infoXML.DocumentElement.ChildNodes.Count;
            CheckInfoXMLDetail detail = App.CheckInfoXML();
            Assert.True(detail.IsRootNodeValid);
            Assert.Equal(count, detail.CountOfValidNodes);
            Assert.Equal(0, detail.CountOfInvalidNodes + detail.CountOfDuplicateValidNodes);

            // Trivia is not a known category, and a second Title duplicates one. The valid count
            // rises by one because the duplicate still counts as valid, and each problem is
            // counted once.
            App.infoXML.DocumentElement.AppendChild(App.infoXML.CreateElement("Trivia"));
            App.infoXML.DocumentElement.AppendChild(Info("Title").CloneNode(true));
            detail = App.CheckInfoXML();
            Assert.Equal(count + 1, detail.CountOfValidNodes);
            Assert.Equal(1, detail.CountOfInvalidNodes);
            Assert.Equal(1, detail.CountOfDuplicateValidNodes);

            // A root named Movie in place of the loaded document's root fails the root check.
            App.infoXML.LoadXml("<Movie><Title>x</Title></Movie>");
            Assert.False(App.CheckInfoXML().IsRootNodeValid);
        }

        [Fact]
        public void GetInfoXMLNodesWithIssuesFindsTheCategoriesThatBreakARule()
        {
            EditorTests.LoadInfo();
            Assert.Empty(App.GetInfoXMLNodesWithIssues());

            // Each line below breaks one category: a TV rating, a two-digit year, an emptied
            // Durations, a release date stripped of attributes, PlotKeywords with two fewer items,
            // an award without Event, a blank actor, and an unknown FullTitle appended last.
            Info("ContentRating").InnerText = "TV-14";
            Info("Year").InnerText = "99";
            Info("Durations").RemoveAll();
            Info("ReleaseDates").FirstChild.Attributes.RemoveAll();
            Info("PlotKeywords").RemoveChild(Info("PlotKeywords").FirstChild);
            Info("PlotKeywords").RemoveChild(Info("PlotKeywords").FirstChild);
            Info("Awards").FirstChild.Attributes.RemoveNamedItem("Event");
            Info("Cast").FirstChild.InnerText = " ";
            XmlElement fullTitle = App.infoXML.CreateElement("FullTitle");
            fullTitle.InnerText = "The Matrix (1999)";
            App.infoXML.DocumentElement.AppendChild(fullTitle);
            // The expected order differs from the order of the edits, so it follows the indices
            // App returns. The appended FullTitle comes last.
            Assert.Equal(new[] { "Year", "ContentRating", "Durations", "ReleaseDates", "Awards", "Cast", "PlotKeywords", "FullTitle" }, NamesWithIssues());

            EditorTests.LoadInfo();
            // With the media type set to TVSeries, an empty Durations is no longer an issue, while
            // an empty Colors still is.
            Info("MediaType").Attributes["ID"].Value = "TVSeries";
            Info("Durations").RemoveAll();
            Info("Colors").RemoveAll();
            Assert.Equal(new[] { "Colors" }, NamesWithIssues());
        }

        [Fact]
        public void SortInfoXMLPutsTheCategoriesInTheirOrder()
        {
            EditorTests.LoadInfo();
            // sorted records the order as loaded, which is taken to be already sorted. Prepending
            // each node in turn then reverses the children.
            string[] sorted = App.infoXML.DocumentElement.ChildNodes.Cast<XmlNode>().Select(n => n.Name).ToArray();
            foreach (XmlNode node in App.infoXML.DocumentElement.ChildNodes.Cast<XmlNode>().ToList())
            {
                App.infoXML.DocumentElement.PrependChild(node);
            }
            // Trivia is unknown and ends up last, while URL is appended at the end yet ends up
            // first. This shows the sort goes by weight, not by position.
            App.infoXML.DocumentElement.PrependChild(App.infoXML.CreateElement("Trivia"));
            App.infoXML.DocumentElement.AppendChild(App.CreateInfoXMLNode("URL", "Media"));
            App.SortInfoXML();
            Assert.Equal(new[] { "URL" }.Concat(sorted).Concat(new[] { "Trivia" }), App.infoXML.DocumentElement.ChildNodes.Cast<XmlNode>().Select(n => n.Name));
        }

        [Fact]
        public void CreateInfoXMLNodeMakesTheEmptyCategoryOrItem()
        {
            EditorTests.LoadInfo();
            // New nodes carry default content: URL holds a prefix awaiting an ID, MediaType a
            // Movie ID, and Award four empty attributes. A category is an empty element, and an
            // item requested under the wrong parent yields null.
            Assert.Equal("<URL>http://www.imdb.com/title/tt</URL>", App.CreateInfoXMLNode("URL", "Media").OuterXml);
            Assert.Equal("<MediaType ID=\"Movie\"></MediaType>", App.CreateInfoXMLNode("MediaType", "Media").OuterXml);
            Assert.Equal("<Award Outcome=\"\" Name=\"\" Year=\"\" Event=\"\"></Award>", App.CreateInfoXMLNode("Award", "Awards").OuterXml);
            Assert.Equal("<Awards />", App.CreateInfoXMLNode("Awards", "Media").OuterXml);
            Assert.Null(App.CreateInfoXMLNode("Award", "Media"));
        }

        [Fact]
        public void XMLNodeToTreeNodeKeepsThePathOfEachXMLNode()
        {
            // Whitespace is preserved so that the text nodes between elements count in the index
            // paths.
            XmlDocument doc = new XmlDocument();
            doc.PreserveWhitespace = true;
            doc.LoadXml("<Cast>\n  <Actor Character=\"Neo\" Note=\"\">Keanu Reeves</Actor>\n  <Actor>Hugo Weaving</Actor></Cast>");
            // The path passed in is the Cast node's own. Each child's path appends its index among
            // all XML children, whitespace included, so the second actor sits at 3: whitespace 0,
            // actor 1, whitespace 2, actor 3.
            TreeNode cast = App.XMLNodeToTreeNode(doc.DocumentElement, new[] { 0, 5 }, SystemFonts.DefaultFont, SystemColors.WindowText);
            InfoTreeNodeTag tag = (InfoTreeNodeTag)cast.Tag;
            Assert.Equal(InfoTreeNodeType.Element, tag.NodeType);
            Assert.Equal(new[] { 0, 5 }, tag.IndexPathOfXML);
            // Only the two elements become tree nodes; the whitespace text nodes are skipped.
            Assert.Equal(2, cast.Nodes.Count);
            Assert.Equal(new[] { 0, 5, 3 }, ((InfoTreeNodeTag)cast.Nodes[1].Tag).IndexPathOfXML);
            TreeNode actor = cast.Nodes[0];
            // An actor's text comes first, then its attributes as "Name: value". The empty Note
            // attribute gets no tree node.
            Assert.Equal(new[] { "Keanu Reeves", "Character: Neo" }, actor.Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.Equal(InfoTreeNodeType.Attribute, ((InfoTreeNodeTag)actor.Nodes[1].Tag).NodeType);
            Assert.Equal("Neo", ((InfoTreeNodeTag)actor.Nodes[1].Tag).Value);
            // The text of the first actor is its child 0, so its path is {0, 5, 1, 0}.
            Assert.Equal(new[] { 0, 5, 1, 0 }, ((InfoTreeNodeTag)actor.Nodes[0].Tag).IndexPathOfXML);
        }
    }
}
