/*
 * Exercises IMDBInfoProvider's asynchronous search, title retrieval, image download and
 * cancellation, against the local server that the shared IMDBStandIn fixture runs or against a
 * listener that never replies. Each operation reports through a callback that runs on another
 * thread. The tests therefore block on a wait handle that the callback sets, giving up after 30
 * seconds, and then assert on the values the callback stored. Expected title data is read from the
 * same titles.xml that the server uses, and is compared through IMDBStandIn.Canonical so that
 * attribute order does not matter.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml;
using BradaVik.IMDB;
using Xunit;

namespace MovieInfoDownloader.Tests
{
    /// <summary>
    /// IClassFixture makes xunit create one IMDBStandIn for all tests in this class, pass it to the
    /// constructor, and dispose it after the last test, so the server process starts only once.
    /// </summary>
    public class IMDBInfoProviderTests : IClassFixture<IMDBStandIn>
    {
        private readonly IMDBStandIn standIn;

        public IMDBInfoProviderTests(IMDBStandIn standIn)
        {
            this.standIn = standIn;
        }

        /// <summary>
        /// Runs GetIMDBInfo on a fresh provider and blocks until its callback fires, then returns
        /// the document and error flag that the callback received. If no callback arrives within 30
        /// seconds, the assertion fails instead of the test hanging. The cancel flag is ignored.
        /// </summary>
        private XmlDocument Retrieve(string url, out bool error)
        {
            ManualResetEvent done = new ManualResetEvent(false);
            XmlDocument result = null;
            bool failed = false;
            standIn.CreateProvider().GetIMDBInfo(url, delegate (XmlDocument info, string u, bool err, bool cancel)
            {
                // Set comes last, so both values are stored before the waiting thread resumes and
                // reads them.
                result = info; failed = err; done.Set();
            });
            Assert.True(done.WaitOne(30000));
            error = failed;
            return result;
        }

        [Fact]
        public void SearchListsTheTitlesThatMatchEveryWord()
        {
            ManualResetEvent done = new ManualResetEvent(false);
            List<IMDBSearchResult> found = null;
            IMDBInfoProvider imdb = standIn.CreateProvider();
            imdb.IMDBSearch("MATRIX", delegate (List<IMDBSearchResult> results, string query, bool error, bool cancel)
            {
                Assert.False(error);
                found = results; done.Set();
            });
            Assert.True(done.WaitOne(30000));
            // The upper-case query still finds both titles, and they are expected in this order.
            Assert.Equal(new[] { "The Matrix (1999)", "The Matrix Reloaded (2003)" }, found.ConvertAll(r => r.MovieTitle));
            Assert.Equal("http://www.imdb.com/title/tt0133093/", found[0].IMDBURL);
            // The thumbnail URL must be the Posters/URL of the matching entry in titles.xml.
            Assert.Equal(IMDBStandIn.TitleData("tt0133093").SelectSingleNode("Posters/URL").InnerText, found[0].ThumbImageURL);

            // Without the reset, the handle would still be signalled from the first search, and
            // the second wait would return at once.
            done.Reset();
            // Each of these words matches some title, but no title has both, so an empty list is
            // expected rather than null or an error.
            imdb.IMDBSearch("matrix breaking", delegate (List<IMDBSearchResult> results, string query, bool error, bool cancel)
            {
                found = results; done.Set();
            });
            Assert.True(done.WaitOne(30000));
            Assert.Empty(found);
        }

        [Theory]
        [InlineData("tt0133093", "The Matrix (1999)")]
        [InlineData("tt0903747", "Breaking Bad (2008–2013)")]
        public void RetrieveYieldsTheTitlesDataFromAllItsPages(string id, string fullTitle)
        {
            bool error;
            XmlDocument info = Retrieve("http://www.imdb.com/title/" + id + "/", out error);
            Assert.False(error);
            // Every category under the expected Media element must appear under the same name in
            // the retrieved document, with the same canonical text. Categories that exist only in
            // the retrieved document, such as FullTitle and the page count, are checked separately
            // below.
            foreach (XmlNode category in IMDBStandIn.TitleData(id).ChildNodes)
            {
                Assert.Equal(IMDBStandIn.Canonical(category), IMDBStandIn.Canonical(info.DocumentElement.SelectSingleNode(category.Name)));
            }
            Assert.Equal(fullTitle, info.DocumentElement.SelectSingleNode("FullTitle").InnerText);
            Assert.Equal("7", info.DocumentElement.SelectSingleNode("InfoTotalDownloadedPages").InnerText);
        }

        [Fact]
        public void RetrieveOfAnUnknownTitleReportsAnError()
        {
            bool error;
            // The title ID is unknown, so the callback must report an error.
            Retrieve("http://www.imdb.com/title/tt0000001/", out error);
            Assert.True(error);
        }

        [Fact]
        public void GetIMDBImageDownloadsTheImage()
        {
            ManualResetEvent done = new ManualResetEvent(false);
            Image image = null;
            standIn.CreateProvider().GetIMDBImage("http://www.imdb.com/images/tt0133093.png", delegate (Image img, string url, bool error, bool cancel)
            {
                image = img; done.Set();
            });
            Assert.True(done.WaitOne(30000));
            Assert.NotNull(image);
            // A positive width shows that the downloaded bytes were decoded into a real image.
            Assert.True(image.Width > 0);
        }

        [Fact]
        public void CancelStopsARunningSearchAndRetrieval()
        {
            TcpListener silent = new TcpListener(IPAddress.Loopback, 0); // takes the requests and never answers
            silent.Start();
            // Port 0 lets the operating system pick a free port. Because the provider sends its
            // requests through that port as a proxy, each request stays pending until it is
            // cancelled.
            IMDBInfoProvider imdb = new IMDBInfoProvider(IMDBDownloaderProxy.Custom, "127.0.0.1", ((IPEndPoint)silent.LocalEndpoint).Port);
            // AutoResetEvent clears itself when a wait succeeds, so the same handle serves both
            // the search half and the retrieval half.
            AutoResetEvent done = new AutoResetEvent(false);
            bool cancelled = false;
            imdb.IMDBSearch("matrix", delegate (List<IMDBSearchResult> results, string query, bool error, bool cancel)
            {
                cancelled = cancel; done.Set();
            });
            // Busy must still be true right after the call, which proves that the request is in
            // flight when it is cancelled.
            Assert.True(imdb.IsBusyWithSearch);
            imdb.CancelIMDBSearch();
            Assert.True(done.WaitOne(30000));
            Assert.True(cancelled);

            cancelled = false;
            imdb.GetIMDBInfo("http://www.imdb.com/title/tt0133093/", delegate (XmlDocument info, string url, bool error, bool cancel)
            {
                cancelled = cancel; done.Set();
            });
            Assert.True(imdb.IsBusyWithGetInfo);
            imdb.CancelGetIMDBInfo();
            Assert.True(done.WaitOne(30000));
            Assert.True(cancelled);
            silent.Stop();
        }
    }
}
