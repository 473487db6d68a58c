using System.Windows.Forms;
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
                Assert.False(FormsHelper.Field<Button>(form, "btnSearch").Enabled);
                Assert.False(FormsHelper.Field<Button>(form, "btnSave").Enabled);
            }
        }

        [Fact]
        public void AboutBoxShowsTheVersion()
        {
            using (frmAbout form = new frmAbout())
            {
                Assert.Equal("Version " + App.GetVersionString(true), FormsHelper.Field<Label>(form, "lblVersion").Text);
                Assert.Equal("1.0", App.GetVersionString(true));
                Assert.Equal("1.0.0", App.GetVersionString(false));
            }
        }

        [Fact]
        public void ParseYearString()
        {
            Assert.Equal("1999", App.ParseYearString("1999"));
            Assert.Equal("", App.ParseYearString("1799"));
            Assert.Equal("", App.ParseYearString("abc"));
            Assert.Equal("2008–2013", App.ParseYearString("2008 – 2013"));
            Assert.Equal("2016–", App.ParseYearString("2016–"));
            Assert.Equal("", App.ParseYearString("2016–0"));
            Assert.Equal("", App.ParseYearString("2013–2008"));
            Assert.Equal("", App.ParseYearString(null));
        }

        [Fact]
        public void ParseRatingString()
        {
            Assert.Equal("8.0", App.ParseRatingString("8"));
            Assert.Equal("0.0", App.ParseRatingString("0"));
            Assert.Equal("", App.ParseRatingString("10.5"));
            Assert.Equal("", App.ParseRatingString("-1"));
            Assert.Equal("", App.ParseRatingString("good"));
            Assert.Equal("", App.ParseRatingString(null));
        }

        [Fact]
        public void ParseMPAARatingString()
        {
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
            Assert.Equal("http://www.imdb.com/title/tt0133093/", App.ParseIMDBURLString(" http://www.imdb.com/title/tt0133093/ "));
            Assert.Equal("https://www.imdb.com/title/tt0133093/", App.ParseIMDBURLString("https://www.imdb.com/title/tt0133093/"));
            Assert.Equal("", App.ParseIMDBURLString("http://www.imdb.com/title/tt0133093"));
            Assert.Equal("", App.ParseIMDBURLString("http://example.com/title/tt0133093/"));
            Assert.Equal("", App.ParseIMDBURLString("http://www.imdb.com/title/nm0133093/"));
            Assert.Equal("tt0133093", App.ParseIMDBIDString("tt0133093"));
            Assert.Equal("", App.ParseIMDBIDString("tt0"));
            Assert.Equal("", App.ParseIMDBIDString("tt 12"));
            Assert.Equal("", App.ParseIMDBIDString(null));
        }

        [Fact]
        public void ParseDurationString()
        {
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
            Assert.Equal("The Matrix Reloaded", App.FullTrim("  The \t Matrix\r\n  Reloaded  "));
            Assert.Equal("", App.FullTrim(" \n "));
        }

        [Fact]
        public void GetWeightOfNode()
        {
            Assert.True(App.GetWeightOfNode("Awards", "Media") < App.GetWeightOfNode("Companies", "Media"));
            Assert.True(App.GetWeightOfNode("Title", "Media") < App.GetWeightOfNode("Awards", "Media"));
            Assert.Equal(0, App.GetWeightOfNode("Award", "Awards"));
            Assert.Equal(1000 + 'a' + 'b', App.GetWeightOfNode("AB", "Media"));
        }
    }
}
