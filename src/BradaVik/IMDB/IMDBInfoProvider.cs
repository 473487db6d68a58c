/*
 * Runs three kinds of asynchronous IMDb web work: a title search that scrapes a results table into
 * a list, a poster or thumbnail download that is loaded as an image, and a multi-page title crawl
 * that scrapes HTML into an XmlDocument. Each kind has its own WebClient and status field, so one
 * of each can run at the same time, and a repeat call while that kind is busy returns without
 * doing anything. The crawl parses the main title page, keeps any follow-up page links it finds in
 * fields, and then its completion handler fetches those pages one by one in a fixed order, merging
 * each page's data into the same XML before the callback gets it. Private helpers collapse
 * whitespace, turn duration and date text into uniform strings, pull years out of text and resolve
 * relative links.
 */
using System;
using System.IO;
using System.Net;
using System.Xml;
using System.Text;
using System.Linq;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.Collections.Generic;
using HtmlAgilityPack;
using System.ComponentModel;
using HtmlDocument = HtmlAgilityPack.HtmlDocument;

namespace BradaVik.IMDB
{
    /// <summary>
    /// Keeps the per-crawl state (pending page links, counters, timers and the XML under
    /// construction) in instance fields, so each instance runs only one info crawl at a time;
    /// results reach the caller only through the callbacks held in the request tokens.
    /// </summary>
    public class IMDBInfoProvider
    {
        /// <summary>
        /// Element and attribute names written into the generated XML; anything reading that XML
        /// looks nodes up by these exact strings, so renaming one changes the output format.
        /// </summary>
        public const string TAG_IMDB_URL = "URL";
        public const string TAG_IMDB_ID = "ID";
        public const string TAG_IMDB_NAME = "Name";
        public const string TAG_IMDB_DESCRIPTION = "Description";
        public const string TAG_IMDB_ACTOR = "Actor";
        public const string TAG_IMDB_CREDIT = "Credit";
        public const string TAG_IMDB_CHARACTER = "Character";
        public const string TAG_IMDB_EVENT = "Event";
        public const string TAG_IMDB_OUTCOME = "Outcome";
        public const string TAG_IMDB_FAVORITE = "Favorite";
        public const string TAG_IMDB_YES = "Yes";
        public const string TAG_IMDB_NO = "No";
        public const string TAG_IMDB_MEDIA = "Media";
        public const string TAG_IMDB_MEDIA_TYPE = "MediaType";
        public const string TAG_IMDB_POSTERS = "Posters";
        public const string TAG_IMDB_TITLE = "Title";
        public const string TAG_IMDB_FULL_TITLE = "FullTitle";
        public const string TAG_IMDB_YEAR = "Year";
        public const string TAG_IMDB_CONTENT_RATING = "ContentRating";
        public const string TAG_IMDB_DURATIONS = "Durations";
        public const string TAG_IMDB_DURATION = "Duration";
        public const string TAG_IMDB_GENRES = "Genres";
        public const string TAG_IMDB_GENRE = "Genre";
        public const string TAG_IMDB_RELEASE_DATES = "ReleaseDates";
        public const string TAG_IMDB_RELEASE_DATE = "ReleaseDate";
        public const string TAG_IMDB_RATING = "Rating";
        public const string TAG_IMDB_DIRECTORS = "Directors";
        public const string TAG_IMDB_DIRECTOR = "Director";
        public const string TAG_IMDB_PRODUCERS = "Producers";
        public const string TAG_IMDB_PRODUCER = "Producer";
        public const string TAG_IMDB_WRITERS = "Writers";
        public const string TAG_IMDB_WRITER = "Writer";
        public const string TAG_IMDB_CAST = "Cast";
        public const string TAG_IMDB_MUSIC = "Music";
        public const string TAG_IMDB_PLOT_KEYWORDS = "PlotKeywords";
        public const string TAG_IMDB_PLOT_KEYWORD = "PlotKeyword";
        public const string TAG_IMDB_COUNTRIES = "Countries";
        public const string TAG_IMDB_COUNTRY = "Country";
        public const string TAG_IMDB_LANGUAGES = "Languages";
        public const string TAG_IMDB_LANGUAGE = "Language";
        public const string TAG_IMDB_AKA = "AKA";
        public const string TAG_IMDB_COMPANIES = "Companies";
        public const string TAG_IMDB_COMPANY = "Company";
        public const string TAG_IMDB_COLORS = "Colors";
        public const string TAG_IMDB_COLOR = "Color";
        public const string TAG_IMDB_AWARDS = "Awards";
        public const string TAG_IMDB_AWARD = "Award";

        /// <summary>
        /// Statistics elements appended to the root only once, when a crawl ends with a non-null
        /// document.
        /// </summary>
        public const string TAG_INFOSYS_TOTAL_DOWNLOAD = "InfoTotalDownloadedBytes";
        public const string TAG_INFOSYS_TOTAL_PAGES = "InfoTotalDownloadedPages";
        public const string TAG_INFOSYS_DOWNLOAD_DURATION = "InfoDownloadDuration";
        public const string TAG_INFOSYS_PROCESS_DURATION = "InfoProcessDuration";

        /// <summary>
        /// Base addresses: IMDB_URL is the search host and the base for search result links, and
        /// both schemes are accepted as title-page prefixes.
        /// </summary>
        public const string IMDB_URL = "http://www.imdb.com/";
        public const string IMDB_URL_S = "https://www.imdb.com/";

        /// <summary>
        /// Title-page prefixes, checked case-insensitively in IsIMDBTitleURL and stripped from the
        /// start of the crawl URL when the ID is pulled out.
        /// </summary>
        public const string IMDB_TITLE_URL = IMDB_URL + "title/";
        public const string IMDB_TITLE_URL_S = IMDB_URL_S + "title/";
        /// <summary>
        /// Title IDs start with these two letters followed by digits, for example "tt0012345" gives
        /// the number 12345 after the prefix.
        /// </summary>
        public const string IMDB_TITLE_ID_PREFIX = "tt";

        /// <summary>
        /// One client per kind of request, because a WebClient runs only one asynchronous operation
        /// at a time and reports that through IsBusy.
        /// </summary>
        private WebClient wclSearch, wclGetImage, wclGetInfo;
        /// <summary>
        /// Each status is set before its download starts and returned to Idle just before that
        /// kind's callback; statusGetInfo also tells the info handler which page parser to run.
        /// </summary>
        private IMDBDownloaderStatus statusSearch, statusGetImage, statusGetInfo;
        /// <summary>
        /// Folder for downloaded image files; they stay there until ClearWorkingDirectory deletes
        /// them.
        /// </summary>
        private string workingDirectory;

        /// <summary>
        /// Links to follow-up pages found while parsing; an empty string means no page is pending,
        /// and the completion handler clears each link as it starts that download, so each is
        /// fetched at most once per crawl.
        /// </summary>
        private string urlMovieAwards;
        private string urlMovieFullCredits;
        private string urlMovieKeywords;
        private string urlMovieCompanyCredits;
        private string urlMovieReleaseInfo;
        private string urlMovieParentalGuide;

        /// <summary>
        /// Reset to Movie at the start of every crawl and changed only by the infobar label on the
        /// main page.
        /// </summary>
        private IMDBMediaType mediaType;
        /// <summary>
        /// Totals across every page of one crawl, written into the XML when the crawl ends.
        /// </summary>
        private long totalDownloadedBytes;
        private int totalDownloadedPages;
        private TimeSpan tsDownloadDuration;
        private TimeSpan tsProcessDuration;
        /// <summary>
        /// dtDownloadStart is reset before each page request and dtProcessStart at each completion,
        /// so the two TimeSpans add up network time and parsing time separately.
        /// </summary>
        private DateTime dtDownloadStart;
        private DateTime dtProcessStart;

        /// <summary>
        /// Read only when building the clients, and only used when the proxy mode is Custom.
        /// </summary>
        private string proxyHost;
        private int proxyPort;

        private IMDBDownloaderProxy proxy;
        /// <summary>
        /// The same encoding is set on the clients, used to decode downloaded HTML bytes and named
        /// in the XML declaration.
        /// </summary>
        private readonly Encoding ENCODING = Encoding.UTF8;
        /// <summary>
        /// Built while the main page is parsed, extended by each follow-up page, and set back to
        /// null right after the final callback so the next crawl starts with a new document.
        /// </summary>
        private XmlDocument xml = null;

        /// <summary>
        /// Stores an empty host and port 0 because they are only read in Custom mode; the proxy
        /// fields must be set before InitializeWebClients, which reads them.
        /// </summary>
        public IMDBInfoProvider(IMDBDownloaderProxy proxy)
        {
            this.proxy = proxy;
            this.proxyHost = "";
            this.proxyPort = 0;
            InitializeWebClients();
            InitializeWorkingDirectory();
        }

        /// <summary>
        /// The host and port are assigned before InitializeWebClients, since that method builds the
        /// Custom WebProxy objects from these fields.
        /// </summary>
        public IMDBInfoProvider(IMDBDownloaderProxy proxy, string proxyHost, int proxyPort)
        {
            this.proxy = proxy;
            this.proxyHost = proxyHost;
            this.proxyPort = proxyPort;
            InitializeWebClients();
            InitializeWorkingDirectory();
        }

        /// <summary>
        /// The status field stays non-Idle between chained downloads, so during an info crawl
        /// IsBusyWithGetInfo stays true across every page, not only while bytes are moving.
        /// </summary>
        public bool IsBusyWithSearch
        {
            get { return (statusSearch != IMDBDownloaderStatus.Idle || wclSearch.IsBusy); }
        }

        /// <summary>
        /// True from the GetIMDBImage call until the status returns to Idle just before the image
        /// callback.
        /// </summary>
        public bool IsBusyWithGetImage
        {
            get { return (statusGetImage != IMDBDownloaderStatus.Idle || wclGetImage.IsBusy); }
        }

        /// <summary>
        /// True for the whole crawl, including the moments between one page completing and the next
        /// request starting.
        /// </summary>
        public bool IsBusyWithGetInfo
        {
            get { return (statusGetInfo != IMDBDownloaderStatus.Idle || wclGetInfo.IsBusy); }
        }

        #region Init Helpers

        /// <summary>
        /// Creates the three clients, sets their encoding, wires each client to its own completion
        /// handler and applies the proxy mode; both constructors call it once, after the proxy
        /// fields are set.
        /// </summary>
        private void InitializeWebClients()
        {
            // Initialize the state of the web clients
            statusSearch = IMDBDownloaderStatus.Idle;
            statusGetImage = IMDBDownloaderStatus.Idle;
            statusGetInfo = IMDBDownloaderStatus.Idle;
            // Initialize the web clients
            wclSearch = new WebClient();
            wclGetImage = new WebClient();
            wclGetInfo = new WebClient();
            wclSearch.Encoding = this.ENCODING;
            wclGetImage.Encoding = this.ENCODING;
            wclGetInfo.Encoding = this.ENCODING;
            // Initialize delegate methods
            wclSearch.DownloadDataCompleted += new DownloadDataCompletedEventHandler(IMDBSearchCompleted);
            // The image client uses the file-download event, because the image is written to disk
            // and loaded from there, while search and info keep the response bytes in memory.
            wclGetImage.DownloadFileCompleted += new AsyncCompletedEventHandler(GetIMDBImageCompleted);
            wclGetInfo.DownloadDataCompleted += new DownloadDataCompletedEventHandler(GetIMDBInfoCompleted);
            // Update the proxy settings of the web clients
            if (proxy == IMDBDownloaderProxy.NoProxy)
            {
                // A null proxy makes the client connect directly; a mode other than the three
                // handled here leaves each new client's default proxy as it is.
                wclSearch.Proxy = null;
                wclGetImage.Proxy = null;
                wclGetInfo.Proxy = null;
            }
            else if (proxy == IMDBDownloaderProxy.IEProxy)
            {
                // The system default proxy, read through WebRequest.DefaultWebProxy, is shared by
                // all three clients.
                wclSearch.Proxy = WebRequest.DefaultWebProxy;
                wclGetImage.Proxy = WebRequest.DefaultWebProxy;
                wclGetInfo.Proxy = WebRequest.DefaultWebProxy;
            }
            else if (proxy == IMDBDownloaderProxy.Custom)
            {
                // Each client gets its own WebProxy built from the host and port passed to the
                // constructor.
                wclSearch.Proxy = new WebProxy(proxyHost, proxyPort);
                wclGetImage.Proxy = new WebProxy(proxyHost, proxyPort);
                wclGetInfo.Proxy = new WebProxy(proxyHost, proxyPort);
            }
        }

        /// <summary>
        /// Uses an "iip" folder under the application's startup path and creates it when missing;
        /// any failure is swallowed, so a missing folder only shows up later when an image download
        /// fails and its callback gets the error flag.
        /// </summary>
        private void InitializeWorkingDirectory()
        {
            // Initialise working directory path
            workingDirectory = Path.Combine(Application.StartupPath, "iip");
            // Errors from the existence check or from creating the folder are ignored so that
            // building the provider does not throw.
            try
            {
                // Create working directory if it does not exist
                if (!Directory.Exists(workingDirectory))
                {
                    Directory.CreateDirectory(workingDirectory);
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region Control and Info Methods

        /// <summary>
        /// Deletes the top-level files in the working folder one by one; a failure to list the
        /// folder means nothing is deleted, and a failure on one file moves on to the next instead
        /// of stopping.
        /// </summary>
        public void ClearWorkingDirectory()
        {
            // Read list of files in working directory
            string[] filesToBeDelete;
            try
            {
                // Subfolders and their contents are left alone because only the top directory is
                // searched.
                filesToBeDelete = Directory.GetFiles(workingDirectory, "*", SearchOption.TopDirectoryOnly);
            }
            catch
            {
                // An empty list makes the loop below do nothing when the folder cannot be read.
                filesToBeDelete = new string[0];
            }
            // Go through the files list
            foreach (string file in filesToBeDelete)
            {
                // Try to delete the file
                try
                {
                    // Image.FromFile keeps the file open until the image is disposed, so a file
                    // whose image the caller still holds may fail here and stay on disk.
                    File.Delete(file);
                }
                catch
                {
                    // Continue with the next file on exception
                }
            }

        }

        /// <summary>
        /// Builds a file name from the current tick count, for example ticks 638000000000000000
        /// give "638000000000000000.tmp" inside the working folder.
        /// </summary>
        private string GetATempFileName()
        {
            string tempFileName = Path.Combine(workingDirectory, DateTime.Now.Ticks.ToString().Trim() + ".tmp");
            return tempFileName;
        }

        /// <summary>
        /// Only a client that is busy is asked to cancel; its completion event still fires with
        /// Cancelled set, so the search callback still runs and gets an empty result list.
        /// </summary>
        public void CancelIMDBSearch()
        {
            if (wclSearch.IsBusy)
            {
                wclSearch.CancelAsync();
            }
        }

        /// <summary>
        /// Cancelling still raises the file-completion event, so the image callback runs with a
        /// null image and the cancel flag set.
        /// </summary>
        public void CancelGetIMDBImage()
        {
            if (wclGetImage.IsBusy)
            {
                wclGetImage.CancelAsync();
            }
        }

        /// <summary>
        /// A cancelled page reaches the info handler with Cancelled set, which stops the chain of
        /// follow-up pages and sends the document built so far to the callback.
        /// </summary>
        public void CancelGetIMDBInfo()
        {
            if (wclGetInfo.IsBusy)
            {
                wclGetInfo.CancelAsync();
            }
        }
        #endregion

        #region Submit and Completion Methods

        /// <summary>
        /// Starts one search at a time; while a search is running, a new call returns at once and
        /// its callback is never called.
        /// </summary>
        public void IMDBSearch(string searchQuery, CallbackIMDBSearchComplete callbackMethod)
        {
            if (IsBusyWithSearch)
            {
                return;
            }
            // The status is set before the download starts so that IsBusyWithSearch already
            // reports busy right after this call returns.
            statusSearch = IMDBDownloaderStatus.Search;
            // Relative links are resolved against the http base address here.
            Uri baseURL = new Uri(IMDB_URL);
            // The query is trimmed and escaped, so "Star Wars " becomes "find?s=tt&q=Star%20Wars";
            // a null query throws on Trim before any request is made.
            Uri requestURL = new Uri(baseURL, "find?s=tt&q=" + Uri.EscapeDataString(searchQuery.Trim()));
            // The token carries the callback and the original query text to the completion
            // handler, which passes both back to the caller.
            TokenIMDBSearch token = new TokenIMDBSearch(callbackMethod, searchQuery);
            // Completion is handled in IMDBSearchCompleted, which gets this token back as
            // e.UserState.
            wclSearch.DownloadDataAsync(requestURL, token);
        }

        /// <summary>
        /// Turns the search page into a list of results: the bytes become an HTML tree, the results
        /// table is found, and each result row gives a title, a thumbnail address and an absolute
        /// link; the callback is invoked at the end whatever the outcome, with an empty list on
        /// error, cancel or unreadable markup.
        /// </summary>
        private void IMDBSearchCompleted(object sender, DownloadDataCompletedEventArgs e)
        {
            // Initialize objects
            TokenIMDBSearch token = (TokenIMDBSearch)(e.UserState);
            // The response bytes are read only when there was no error and no cancel, because
            // reading e.Result in those cases throws.
            bool exceptionRaised = (e.Error != null);
            // Stays null on error, cancel or a load failure, and every later step checks it before
            // use.
            HtmlDocument doc = null;
            // Parse the HTML code
            if (!e.Cancelled && !exceptionRaised)
            {
                // A new parser per response, so nothing carries over from an earlier search.
                doc = new HtmlDocument();
                try
                {
                    // The bytes are decoded as UTF-8 to match the client encoding.
                    doc.Load(new MemoryStream(e.Result), ENCODING);
                }
                catch
                {
                    // A load failure is reported to the caller as an error, the same as a network
                    // failure.
                    exceptionRaised = true;
                    doc = null;
                }
            }
            // Retrieve results table node
            HtmlNode tbl = null;
            // Without a parsed document there is no table to look for, and the result list stays
            // empty.
            if (doc != null)
            {
                try
                {
                    // The first table whose class is exactly "findList"; when none exists tbl is
                    // null, the next line throws, and the catch leaves tbl null so the result list
                    // stays empty.
                    tbl = doc.DocumentNode.Descendants("table").FirstOrDefault(x => x.Attributes.Contains("class") && x.Attributes["class"].Value == "findList");
                    // Rows may sit under a tbody element, so the search moves down into it when it
                    // is there.
                    if (tbl.Element("tbody") != null)
                    {
                        tbl = tbl.Element("tbody");
                    }
                }
                catch
                {
                    // Just keep values as they are
                }
            }

            // Parse results to a list
            List<IMDBSearchResult> results = new List<IMDBSearchResult>();
            // Both the document and the table are needed; otherwise an empty list goes to the
            // callback.
            if (doc != null && tbl != null)
            {
                try
                {
                    String url;
                    String thumbURL;
                    String title;
                    HtmlNode t;
                    // Only direct row children are scanned; a row counts as a result when its
                    // class contains "findResult".
                    foreach (HtmlNode tr in (tbl.Elements("tr")))
                    {
                        // A row without a class attribute, or with another class, is skipped
                        // without raising an error.
                        if (tr.Attributes.Contains("class") && tr.Attributes["class"].Value.Contains("findResult"))
                        {
                            // The photo cell and its image are optional; when either is missing
                            // the thumbnail address becomes an empty string.
                            t = (tr.Elements("td")).FirstOrDefault(x => x.Attributes.Contains("class") && x.Attributes["class"].Value == "primary_photo");
                            t = (t == null ? null : (t.Descendants("img")).FirstOrDefault());
                            // A present image with no src attribute throws, which empties the
                            // whole list in the catch below.
                            thumbURL = (t == null ? "" : t.Attributes["src"].Value.Trim());
                            // The text cell is required: if it is missing, the InnerText call
                            // throws and every result found so far is discarded, not just this
                            // row.
                            t = (tr.Elements("td")).FirstOrDefault(x => x.Attributes.Contains("class") && x.Attributes["class"].Value == "result_text");
                            // The whole cell text, decoded and with whitespace collapsed, becomes
                            // the title shown to the caller.
                            title = TrimAnyWhere(t.InnerText);
                            t = (t.Descendants("a")).FirstOrDefault();
                            // The first link in the text cell gives the result address; a link
                            // without href also throws into the catch below.
                            url = t.Attributes["href"].Value.Trim();
                            // Relative links are resolved against the http base, with query and
                            // fragment dropped because both flags are false.
                            url = MakeAbsoluteIMDBURL(url, IMDB_URL, false, false);
                            results.Add(new IMDBSearchResult(title, thumbURL, url));
                        }
                    }
                }
                catch
                {
                    // Just keep values as they are
                    results.Clear();
                }
            }

            //Prepare the results
            statusSearch = IMDBDownloaderStatus.Idle;
            // Status goes back to Idle before the callback, so the callback itself can start a new
            // search.
            token.CompleteCallback(results, token.SearchQuery, exceptionRaised, e.Cancelled);
        }

        /// <summary>
        /// Starts one image download at a time into a new temporary file; a busy client makes the
        /// call return without a callback.
        /// </summary>
        public void GetIMDBImage(string imageURL, CallbackGetIMDBImageComplete callbackMethod)
        {
            if (IsBusyWithGetImage)
            {
                return;
            }
            //Intialze token information
            statusGetImage = IMDBDownloaderStatus.GetThumbImage;
            // The temporary path is chosen now and kept in the token, so the completion handler
            // knows which file to load.
            TokenGetIMDBImage token = new TokenGetIMDBImage(callbackMethod, imageURL, GetATempFileName());
            //Download the image
            wclGetImage.DownloadFileAsync(new Uri(imageURL), token.ImageDownloadPath, token);
        }

        /// <summary>
        /// Loads the downloaded file as an Image when the download neither failed nor was
        /// cancelled; a file that cannot be decoded is reported as an error, and the callback gets
        /// the image, the original address and both flags.
        /// </summary>
        private void GetIMDBImageCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // Check for exceptions
            bool exceptionRaised = (e.Error != null);
            // Initialize the token
            TokenGetIMDBImage token = (TokenGetIMDBImage)(e.UserState);
            // The image variable
            Image img = null;
            // Loading is skipped on error or cancel, and the callback then gets a null image.
            if (!exceptionRaised && !e.Cancelled)
            {
                try
                {
                    // The temporary file is not deleted here; it remains until
                    // ClearWorkingDirectory runs.
                    img = Image.FromFile(token.ImageDownloadPath);
                }
                catch
                {
                    exceptionRaised = true;
                    img = null;
                }
            }

            // Prepare the results
            statusGetImage = IMDBDownloaderStatus.Idle;
            // Status is reset first, so the callback can start another image download.
            token.CompleteCallback(img, token.ImageDownloadURL, exceptionRaised, e.Cancelled);
        }

        /// <summary>
        /// Starts a crawl from a title page address; a busy crawl makes the call return without a
        /// callback, and otherwise all per-crawl fields are reset before the first request.
        /// </summary>
        public void GetIMDBInfo(string imdbURL, CallbackGetIMDBInfoComplete callbackMethod)
        {
            if (IsBusyWithGetInfo)
            {
                return;
            }
            //Intialze token information
            statusGetInfo = IMDBDownloaderStatus.GetMovieMainInfo;
            // The same token is reused for every page of the crawl, so its address stays the
            // starting page and its callback is the one invoked at the end.
            TokenGetIMDBInfo token = new TokenGetIMDBInfo(callbackMethod, imdbURL);
            // Media type starts as Movie and only changes if the main page shows a recognised
            // label.
            mediaType = IMDBMediaType.Movie;
            // Clearing the page links matters because a crawl that was cancelled can leave links
            // set, and the chain would otherwise fetch them for this title.
            urlMovieAwards = urlMovieFullCredits = urlMovieKeywords = urlMovieCompanyCredits = urlMovieReleaseInfo = urlMovieParentalGuide = "";
            // Both clocks start now; the download clock is restarted before every later request.
            dtDownloadStart = dtProcessStart = DateTime.Now;
            tsDownloadDuration = tsProcessDuration = TimeSpan.Zero;
            // The counters restart at zero so the statistics in the XML cover only this crawl.
            totalDownloadedBytes = 0;
            totalDownloadedPages = 0;
            //Download the page
            wclGetInfo.DownloadDataAsync(new Uri(imdbURL), token);
        }

        /// <summary>
        /// Runs once for every page of a crawl: it updates the statistics, parses the page with the
        /// parser chosen by statusGetInfo, merges the results into the shared xml, then either
        /// starts the next pending page with the same token or, when none is left or the page was
        /// cancelled, writes the statistics and calls the callback.
        /// </summary>
        private void GetIMDBInfoCompleted(object sender, DownloadDataCompletedEventArgs e)
        {
            XmlNodeList list;
            XmlElement elmtNode;
            String strPValue;
            // Adds the time since the request started, so after three pages taking 1.0, 0.5 and
            // 0.7 seconds the total is 2.2 seconds.
            tsDownloadDuration = tsDownloadDuration.Add(DateTime.Now.Subtract(dtDownloadStart));
            // Every completion counts as a page, including failed and cancelled ones.
            totalDownloadedPages = totalDownloadedPages + 1;
            // Bytes are only added when there was no error, because e.Result cannot be read after
            // a failure.
            if (e.Error == null)
            {
                totalDownloadedBytes = totalDownloadedBytes + e.Result.Length;
            }
            // Parsing time for this page is measured from here to the end of the chain logic.
            dtProcessStart = DateTime.Now;
            // Check for exceptions
            TokenGetIMDBInfo token = (TokenGetIMDBInfo)(e.UserState);
            // This flag covers only the current page; the value passed to the callback comes from
            // the last page handled.
            bool exceptionRaised = (e.Error != null);
            if (!exceptionRaised)
            {
                // The token's address must start with one of the title prefixes; because the token
                // keeps the starting address, this check gives the same answer on every page of
                // the crawl.
                exceptionRaised = !IsIMDBTitleURL(token.MovieURL);
            }
            // Parse the HTML code
            HtmlDocument doc = null;
            // Parsing is skipped on cancel or error, and a page that cannot be loaded also counts
            // as an error.
            if (!e.Cancelled && !exceptionRaised)
            {
                doc = new HtmlDocument();
                try
                {
                    doc.Load(new MemoryStream(e.Result), ENCODING);
                }
                catch
                {
                    exceptionRaised = true;
                    doc = null;
                }
            }

            // Extract information from the HTML code
            if (doc != null && statusGetInfo == IMDBDownloaderStatus.GetMovieMainInfo)
            {
                // Main title page parser. Each field is read in its own try block, so a missing
                // piece of markup only loses that field; several later blocks reuse tmpNode and
                // tblRootNode as left by earlier ones, so the order of these blocks matters.
                HtmlNode tmpNode = null;
                HtmlNode tmpNodeP = null;
                HtmlNode tblRootNode = null;
                XmlNode rootNode;
                XmlNode addedE;
                Int32 iP, iY, iM, iD;
                String strName;
                String[] strSs;
                Double dblR;
                try
                {
                    // A new document per crawl, created only while parsing the main page;
                    // follow-up parsers add to this same object.
                    xml = new XmlDocument();
                    // The declaration takes its encoding name from the encoding's BodyName in
                    // upper case, which gives "UTF-8" for UTF-8.
                    xml.AppendChild(xml.CreateXmlDeclaration("1.0", this.ENCODING.BodyName.ToUpper(), null));
                    // Every element below is added under this root; if creating the document
                    // fails, xml is null and every later block throws and is skipped.
                    xml.AppendChild(xml.CreateElement(TAG_IMDB_MEDIA));
                }
                catch
                {
                    exceptionRaised = true;
                    xml = null;
                }
                try
                {
                    // Walks html, body, div#main_top and the overview table; if any step is
                    // missing, tblRootNode ends up null or the walk throws, and every block that
                    // uses it is skipped.
                    tblRootNode = doc.DocumentNode.ChildNodes["html"].ChildNodes["body"];
                    tblRootNode = tblRootNode.Descendants("div").FirstOrDefault(x => x.Id == "main_top");
                    tblRootNode = tblRootNode.Descendants("table").FirstOrDefault(x => x.Id == "title-overview-widget-layout");
                }
                catch
                {
                }
                // Movie URL
                try
                {
                    // The address, ID and media type share one try block, so an exception in the
                    // media type lookup leaves the address and ID already added.
                    addedE = xml.DocumentElement.AppendChild(xml.CreateElement(TAG_IMDB_URL));
                    addedE.AppendChild(xml.CreateTextNode(token.MovieURL.Trim()));
                    // Movie ID
                    strPValue = token.MovieURL.Trim();
                    // The prefix test here is case-sensitive, so an address with different casing
                    // keeps its prefix and then fails the ID parse below.
                    if (strPValue.StartsWith(IMDB_TITLE_URL))
                    {
                        strPValue = strPValue.Substring(IMDB_TITLE_URL.Length);
                    }
                    else if (strPValue.StartsWith(IMDB_TITLE_URL_S))
                    {
                        strPValue = strPValue.Substring(IMDB_TITLE_URL_S.Length);
                    }
                    if (strPValue.StartsWith("/"))
                    {
                        strPValue = strPValue.Substring(1);
                    }
                    // Anything after the ID, such as "/?ref=x", is cut at the first slash, for
                    // example "tt0012345/?ref=x" becomes "tt0012345".
                    iP = strPValue.IndexOf("/");
                    if (iP > 0)
                    {
                        strPValue = strPValue.Substring(0, iP);
                    }
                    // Reset so that a value without the prefix leaves iP at 0 and no ID element is
                    // written.
                    iP = 0;
                    // The prefix test ignores case, so "TT0012345" is accepted as well.
                    if (strPValue.StartsWith(IMDB_TITLE_ID_PREFIX, StringComparison.OrdinalIgnoreCase))
                    {
                        // A failed parse leaves iP at 0; "tt0012345" parses to 12345.
                        Int32.TryParse(strPValue.Substring(IMDB_TITLE_ID_PREFIX.Length), out iP);
                    }
                    // Only a positive number writes the ID, and the text written keeps the prefix
                    // and leading zeros, for example "tt0012345".
                    if (iP > 0)
                    {
                        addedE = xml.DocumentElement.AppendChild(xml.CreateElement(TAG_IMDB_ID));
                        addedE.AppendChild(xml.CreateTextNode(strPValue));
                    }
                    // Media type movie, video, tvseries, etc.
                    tmpNode = tblRootNode.Descendants("td").FirstOrDefault(x => x.Id == "overview-top");
                    // The infobar div must be a descendant of the overview cell, and its first
                    // child's text is taken as the media label.
                    tmpNode = tmpNode.Descendants("div").FirstOrDefault(x => x.Attributes.Contains("class") && x.Attributes["class"].Value == "infobar");
                    // The label is HTML-decoded and has its whitespace collapsed before it is
                    // compared.
                    strPValue = TrimAnyWhere(tmpNode.FirstChild.InnerText); // TV Series, TV Mini-Series, Video Game
                    // Labels are compared ignoring case; a label that matches none of these, or is
                    // empty, keeps the media type as Movie.
                    if (string.Compare(strPValue, "TV Movie", true) == 0)
                    {
                        mediaType = IMDBMediaType.TVMovie;
                    }
                    else if (string.Compare(strPValue, "TV Series", true) == 0)
                    {
                        mediaType = IMDBMediaType.TVSeries;
                    }
                    else if (string.Compare(strPValue, "TV Mini-Series", true) == 0)
                    {
                        mediaType = IMDBMediaType.TVMiniSeries;
                    }
                    else if (string.Compare(strPValue, "TV Episode", true) == 0)
                    {
                        mediaType = IMDBMediaType.TVEpisode;
                    }
                    else if (string.Compare(strPValue, "Video Game", true) == 0)
                    {
                        mediaType = IMDBMediaType.VideoGame;
                    }
                    else
                    {
                        mediaType = IMDBMediaType.Movie;
                    }
                    // Writes the enum name as an attribute and the raw label as text, for example
                    // <MediaType ID="TVSeries">TV Series</MediaType>.
                    elmtNode = xml.CreateElement(TAG_IMDB_MEDIA_TYPE);
                    // The attribute name reuses the ID tag string, so readers find the enum name
                    // under "ID".
                    elmtNode.SetAttribute(TAG_IMDB_ID, Enum.GetName(typeof(IMDBMediaType), mediaType));
                    // An empty label writes the element with only the attribute and no text.
                    if (strPValue.Length > 0)
                    {
                        elmtNode.AppendChild(xml.CreateTextNode(strPValue)); // TV Series, TV Mini-Series, Video Game
                    }
                    xml.DocumentElement.AppendChild(elmtNode);
                }
                catch
                {
                }
                // Movie posters
                try
                {
                    // The poster comes from the first img inside div.image in td#img_primary; any
                    // missing step throws and no Posters element is added.
                    tmpNode = tblRootNode.Descendants("td").FirstOrDefault(x => x.Id == "img_primary");
                    tmpNodeP = tmpNode.Descendants("div").FirstOrDefault(x => x.Attributes.Contains("class") && x.Attributes["class"].Value == "image");
                    tmpNodeP = tmpNodeP.Descendants("img").FirstOrDefault();
                    // Posters holds a single URL child taken from the image's src, trimmed.
                    rootNode = xml.DocumentElement.AppendChild(xml.CreateElement(TAG_IMDB_POSTERS));
                    addedE = rootNode.AppendChild(xml.CreateElement(TAG_IMDB_URL));
                    addedE.AppendChild(xml.CreateTextNode(tmpNodeP.Attributes["src"].Value.Trim()));
                }
                catch
                {
                }
                // Movie name
                try
                {
                    // Sets tmpNode to the overview cell, which the year, content rating, duration,
                    // genre, date, rating, director, writer and actor blocks below read again, so
                    // this assignment must stay ahead of them.
                    tmpNode = tblRootNode.Descendants("td").FirstOrDefault(x => x.Id == "overview-top");
                    tmpNodeP = tmpNode.Descendants("h1").FirstOrDefault(x => x.Attributes.Contains("class") && x.Attributes["class"].Value == "header");
                    tmpNodeP = tmpNodeP.Descendants("span").FirstOrDefault(x => x.Attributes.Contains("itemprop") && x.Attributes["itemprop"].Value == "name");
                    // The title is the decoded, whitespace-collapsed text of the name span inside
                    // the h1 header.
                    addedE = xml.DocumentElement.AppendChild(xml.CreateElement(TAG_IMDB_TITLE));
                    addedE.AppendChild(xml.CreateTextNode(TrimAnyWhere(tmpNodeP.InnerText)));
                }
                catch
                {
                }
                // Movie year
                try
                {
                    // The year span is looked up again in the same header as the title, using
                    // tmpNode from the title block.
                    tmpNodeP = tmpNode.Descendants("h1").FirstOrDefault(x => x.Attributes.Contains("class") && x.Attributes["class"].Value == "header");
                    tmpNodeP = tmpNodeP.Descendants("span").FirstOrDefault(x => x.Attributes.Contains("class") && x.Attributes["class"].Value == "nobr");
                    // For example "(2008–2013)" loses its parentheses below and becomes
                    // "2008–2013".
                    strPValue = TrimAnyWhere(tmpNodeP.InnerText);
                    if (strPValue.StartsWith("("))
                    {
                        strPValue = strPValue.Substring(1);
                    }
                    if (strPValue.EndsWith(")"))
                    {
                        strPValue = strPValue.Substring(0, strPValue.Length - 1);
                    }
                    strPValue = strPValue.Trim();
                    // The split character is an en dash, so a plain hyphen does not mark a range
                    // and the value is treated as one year.
                    strSs = strPValue.Split(new char[] { '–' });
                    // A single part becomes its year or "?", for example "1999" gives "1999" and
                    // text without a year in 1800 to 3000 gives "?".
                    if (strSs.Length < 2)
                    {
                        // ExtractYear returns -1 when nothing fits, which is turned into "?" here.
                        iP = ExtractYear(strPValue);
                        strPValue = (iP == -1 ? "?" : iP.ToString(CultureInfo.InvariantCulture));
                    }
                    else
                    {
                        // Both ends are reduced to years, so "2010–" splits into "2010" and an
                        // empty end and becomes "2010–?".
                        iP = ExtractYear(strSs[0]);
                        strSs[0] = (iP == -1 ? "?" : iP.ToString(CultureInfo.InvariantCulture));
                        iP = ExtractYear(strSs[1]);
                        strSs[1] = (iP == -1 ? "?" : iP.ToString(CultureInfo.InvariantCulture));
                        strPValue = strSs[0] + "–" + strSs[1];
                    }
                    // The year text is written as built, using an en dash between range ends.
                    addedE = xml.DocumentElement.AppendChild(xml.CreateElement(TAG_IMDB_YEAR));
                    addedE.AppendChild(xml.CreateTextNode(strPValue));
                }
                catch
                {
                }
                // Movie full name
                try
                {
                    // Builds FullTitle from the Title and Year nodes already added, for example
                    // "Heat" and "1995" give "Heat (1995)"; with a title and no year only the
                    // title is used.
                    rootNode = xml.DocumentElement.SelectSingleNode(TAG_IMDB_TITLE);
                    addedE = xml.DocumentElement.SelectSingleNode(TAG_IMDB_YEAR);
                    strName = "";
                    // Both nodes are found relative to the root, so they must have been added by
                    // the blocks above.
                    if (rootNode != null && addedE != null)
                    {
                        strName = rootNode.InnerText + " (" + addedE.InnerText + ")";
                    }
                    else if (rootNode != null)
                    {
                        strName = rootNode.InnerText;
                    }
                    if (strName.Length > 0)
                    {
                        addedE = xml.DocumentElement.AppendChild(xml.CreateElement(TAG_IMDB_FULL_TITLE));
                        addedE.AppendChild(xml.CreateTextNode(strName));
                    }
                }
                catch
                {
                }
                // Movie contetn rating
                try
                {
                    // The content rating comes from a meta tag's content attribute in the infobar;
                    // a missing tag throws and no element is added here.
                    tmpNodeP = tmpNode.Descendants("div").FirstOrDefault(x => x.Attributes.Contains("class") && x.Attributes["class"].Value == "infobar");
                    tmpNodeP = tmpNodeP.Elements("meta").FirstOrDefault(x => x.Attributes.Contains("itemprop") && x.Attributes["itemprop"].Value == "contentRating");
                    strPValue = TrimAnyWhere(tmpNodeP.Attributes["content"].Value);
                    // An empty value is stored as "Not Rated"; the parental guide page may later
                    // overwrite this element's text.
                    if (strPValue.Length == 0)
                    {
                        strPValue = "Not Rated";
                    }
                    addedE = xml.DocumentElement.AppendChild(xml.CreateElement(TAG_IMDB_CONTENT_RATING));
                    addedE.AppendChild(xml.CreateTextNode(strPValue));
                }
                catch
                {
                }
                // Movie duration
                try
                {
                    // The running time comes from the first time element with itemprop duration
                    // directly under the infobar.
                    tmpNodeP = tmpNode.Descendants("div").FirstOrDefault(x => x.Attributes.Contains("class") && x.Attributes["class"].Value == "infobar");
                    tmpNodeP = tmpNodeP.Elements("time").FirstOrDefault(x => x.Attributes.Contains("itemprop") && x.Attributes["itemprop"].Value == "duration");
                    // The datetime attribute is preferred, for example "PT142M" gives 142;
                    // otherwise the text "142 min" also gives 142.
                    if (tmpNodeP.Attributes.Contains("datetime"))
                    {
                        iP = DateTimeAttributeToDuration(tmpNodeP.Attributes["datetime"].Value);
                    }
                    else
                    {
                        iP = DurationStringToDuration(tmpNodeP.InnerText);
                    }
                    // Only a positive number of minutes creates the Durations element, and its
                    // text is "142 minutes".
                    if (iP > 0)
                    {
                        rootNode = xml.DocumentElement.AppendChild(xml.CreateElement(TAG_IMDB_DURATIONS));
                        addedE = rootNode.AppendChild(xml.CreateElement(TAG_IMDB_DURATION));
                        addedE.AppendChild(xml.CreateTextNode(GetUniformDurationString(iP)));
                    }
                }
                catch
                {
                }
                // Movie genres
                try
                {
                    // The Genres element is added before the loop, so it stays in the document,
                    // possibly empty, even if the infobar lookup then fails.
                    tmpNodeP = tmpNode.Descendants("div").FirstOrDefault(x => x.Attributes.Contains("class") && x.Attributes["class"].Value == "infobar");
                    rootNode = xml.DocumentElement.AppendChild(xml.CreateElement(TAG_IMDB_GENRES));
                    // Each span with itemprop genre anywhere under the infobar adds one Genre
                    // element; the storyline block further down may replace this list.
                    foreach (HtmlNode v in tmpNodeP.Descendants("span").Where(x => x.Attributes.Contains("itemprop") && x.Attributes["itemprop"].Value == "genre"))
                    {
                        addedE = rootNode.AppendChild(xml.CreateElement(TAG_IMDB_GENRE));
                        addedE.AppendChild(xml.CreateTextNode(TrimAnyWhere(v.InnerText)));
                    }
                }
                catch
                {
                }
                // Movie release date
                try
                {
                    // The release date is read from a meta tag's content, for example
                    // "1995-12-15".
                    tmpNodeP = tmpNode.Descendants("div").FirstOrDefault(x => x.Attributes.Contains("class") && x.Attributes["class"].Value == "infobar");
                    tmpNodeP = tmpNodeP.Descendants("meta").FirstOrDefault(x => x.Attributes.Contains("itemprop") && x.Attributes["itemprop"].Value == "datePublished");
                    strPValue = TrimAnyWhere(tmpNodeP.Attributes["content"].Value);
                    // The parts swap so that "1995-12-15" ends as year 1995, month 12, day 15,
                    // written below as "15 December 1995".
                    DateStringToDate(strPValue, out iY, out iM, out iD);
                    strPValue = GetUniformDateString(iY, iM, iD);
                    rootNode = xml.DocumentElement.AppendChild(xml.CreateElement(TAG_IMDB_RELEASE_DATES));
                    addedE = rootNode.AppendChild(xml.CreateElement(TAG_IMDB_RELEASE_DATE));
                    addedE.AppendChild(xml.CreateTextNode(strPValue));
                    // The link to the release page is taken from the year span only if nothing has
                    // set it yet in this crawl.
                    if (urlMovieReleaseInfo == "")
                    {
                        tmpNodeP = tmpNode.Descendants("div").FirstOrDefault(x => x.Attributes.Contains("class") && x.Attributes["class"].Value == "infobar");
                        tmpNodeP = tmpNodeP.Descendants("span").FirstOrDefault(x => x.Attributes.Contains("class") && x.Attributes["class"].Value == "nobr");
                        // The link is resolved against the crawl address with query and fragment
                        // dropped, and is fetched later by the chain.
                        urlMovieReleaseInfo = MakeAbsoluteIMDBURL(tmpNodeP.Element("a").Attributes["href"].Value, token.MovieURL, false, false);
                    }
                }
                catch
                {
                }
                // Movie rating out of 10
                try
                {
                    // The rating box is found by a class that contains "star-box", so extra class
                    // names on it still match.
                    tmpNodeP = tmpNode.Descendants("div").FirstOrDefault(x => x.Attributes.Contains("class") && x.Attributes["class"].Value.Contains("star-box"));
                    tmpNodeP = tmpNodeP.Descendants("span").FirstOrDefault(x => x.Attributes.Contains("itemprop") && x.Attributes["itemprop"].Value == "ratingValue");
                    strPValue = TrimAnyWhere(tmpNodeP.InnerText);
                    // Parsed with the invariant culture, so "8.3" means eight point three on any
                    // machine; a failed parse leaves 0.
                    double.TryParse(strPValue, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out dblR);
                    // Values outside 0 to 10 are stored as 0.
                    if (dblR < 0.0d || dblR > 10.0d)
                    {
                        dblR = 0.0d;
                    }
                    // Always written with one decimal, so "7" becomes "7.0" and "8.25" becomes
                    // "8.3".
                    strPValue = dblR.ToString("F1", CultureInfo.InvariantCulture);
                    addedE = xml.DocumentElement.AppendChild(xml.CreateElement(TAG_IMDB_RATING));
                    addedE.AppendChild(xml.CreateTextNode(strPValue));
                }
                catch
                {
                }
                // Movie directors
                try
                {
                    // The container is added before the loop, so an empty Directors element is
                    // left if the director div is missing; the full credits page may replace this
                    // list.
                    tmpNodeP = tmpNode.Descendants("div").FirstOrDefault(x => x.Attributes.Contains("itemprop") && x.Attributes["itemprop"].Value == "director");
                    // Each name span inside the director div becomes one Director element, in page
                    // order.
                    rootNode = xml.DocumentElement.AppendChild(xml.CreateElement(TAG_IMDB_DIRECTORS));
                    foreach (HtmlNode v in tmpNodeP.Descendants("span").Where(x => x.Attributes.Contains("itemprop") && x.Attributes["itemprop"].Value == "name"))
                    {
                        addedE = rootNode.AppendChild(xml.CreateElement(TAG_IMDB_DIRECTOR));
                        addedE.AppendChild(xml.CreateTextNode(TrimAnyWhere(v.InnerText)));
                    }
                }
                catch
                {
                }
                // Movie Writers
                try
                {
                    // Writers come from the div with itemprop creator, in the same way as
                    // directors.
                    tmpNodeP = tmpNode.Descendants("div").FirstOrDefault(x => x.Attributes.Contains("itemprop") && x.Attributes["itemprop"].Value == "creator");
                    rootNode = xml.DocumentElement.AppendChild(xml.CreateElement(TAG_IMDB_WRITERS));
                    foreach (HtmlNode v in tmpNodeP.Descendants("span").Where(x => x.Attributes.Contains("itemprop") && x.Attributes["itemprop"].Value == "name"))
                    {
                        addedE = rootNode.AppendChild(xml.CreateElement(TAG_IMDB_WRITER));
                        addedE.AppendChild(xml.CreateTextNode(TrimAnyWhere(v.InnerText)));
                    }
                }
                catch
                {
                }
                // Movie actors
                try
                {
                    // This first cast list comes from the overview and is replaced when the cast
                    // table further down is found.
                    tmpNodeP = tmpNode.Descendants("div").FirstOrDefault(x => x.Attributes.Contains("itemprop") && x.Attributes["itemprop"].Value == "actors");
                    rootNode = xml.DocumentElement.AppendChild(xml.CreateElement(TAG_IMDB_CAST));
                    foreach (HtmlNode v in tmpNodeP.Descendants("span").Where(x => x.Attributes.Contains("itemprop") && x.Attributes["itemprop"].Value == "name"))
                    {
                        addedE = rootNode.AppendChild(xml.CreateElement(TAG_IMDB_ACTOR));
                        addedE.AppendChild(xml.CreateTextNode(TrimAnyWhere(v.InnerText)));
                    }
                    // The full credits link is taken from the "see-more" span in the actors div,
                    // only when it has not been set yet.
                    if (urlMovieFullCredits == "")
                    {
                        // The class only has to contain "see-more", so extra class names still
                        // match.
                        tmpNodeP = tmpNodeP.Descendants("span").FirstOrDefault(x => x.Attributes.Contains("class") && x.Attributes["class"].Value.Contains("see-more"));
                        urlMovieFullCredits = MakeAbsoluteIMDBURL(tmpNodeP.Element("a").Attributes["href"].Value, token.MovieURL, false, false);
                    }
                }
                catch
                {
                }
                // Firstly acessing bottom part of the movie page
                try
                {
                    // From here the blocks search the lower part of the page; if div#main_bottom
                    // is missing, each of them fails and is skipped.
                    tblRootNode = doc.DocumentNode.ChildNodes["html"].ChildNodes["body"];
                    tblRootNode =  tblRootNode.Descendants("div").FirstOrDefault(x => x.Id == "main_bottom");
                }
                catch
                {
                }
                // Movie awards page
                try
                {
                    // This is the only place the awards link is found; without it the chain never
                    // fetches the awards page.
                    tmpNode = tblRootNode.Descendants("div").FirstOrDefault(x => x.Id == "titleAwardsRanks");
                    tmpNodeP = tmpNode.Descendants("span").FirstOrDefault(x => x.Attributes.Contains("class") && x.Attributes["class"].Value.Contains("see-more"));
                    tmpNodeP = tmpNodeP.Element("a");
                    urlMovieAwards = MakeAbsoluteIMDBURL(tmpNodeP.Attributes["href"].Value, token.MovieURL, false, false);
                }
                catch
                {
                }
                // Movie cast
                try
                {
                    // The cast table is looked up first, so if it is missing the code throws
                    // before RemoveAll and the overview actors stay.
                    tmpNodeP = tblRootNode.Descendants("div").FirstOrDefault(x => x.Id == "titleCast");
                    tmpNodeP = tmpNodeP.Descendants("table").FirstOrDefault(x => x.Attributes.Contains("class") && x.Attributes["class"].Value == "cast_list");
                    // RemoveAll clears the children and attributes of the existing Cast element so
                    // the table's rows replace the overview list.
                    list = xml.DocumentElement.SelectNodes(TAG_IMDB_CAST);
                    if (list.Count >= 1)
                    {
                        rootNode = list[0];
                        rootNode.RemoveAll(); // replace with new
                    }
                    else
                    {
                        rootNode = xml.DocumentElement.AppendChild(xml.CreateElement(TAG_IMDB_CAST)); // new
                    }
                    // Only rows whose class is exactly "odd" or "even" are read; other rows are
                    // skipped.
                    foreach (HtmlNode tr in tmpNodeP.Elements("tr").Where(x => x.Attributes.Contains("class") && (x.Attributes["class"].Value == "odd" || x.Attributes["class"].Value == "even")))
                    {
                        elmtNode = xml.CreateElement(TAG_IMDB_ACTOR);
                        // The actor cell is required: a row without it throws and stops the loop,
                        // keeping the actors already added.
                        tmpNode = tr.Elements("td").FirstOrDefault(x => x.Attributes.Contains("itemprop") && x.Attributes["itemprop"].Value == "actor");
                        elmtNode.AppendChild(xml.CreateTextNode(TrimAnyWhere(tmpNode.InnerText)));
                        // The character cell is optional and, when present, goes into a Character
                        // attribute.
                        tmpNode = tr.Elements("td").FirstOrDefault(x => x.Attributes.Contains("class") && x.Attributes["class"].Value == "character");
                        if (tmpNode != null)
                        {
                            elmtNode.SetAttribute(TAG_IMDB_CHARACTER, TrimAnyWhere(tmpNode.InnerText));
                        }
                        rootNode.AppendChild(elmtNode);
                    }
                    // A second place to find the full credits link, used only when the actors div
                    // gave none.
                    if (urlMovieFullCredits == "")
                    {
                        tmpNode = tblRootNode.Descendants("div").FirstOrDefault(x => x.Id == "titleCast");
                        tmpNode = tmpNode.Descendants("div").FirstOrDefault(x => x.Attributes.Contains("class") && x.Attributes["class"].Value == "see-more");
                        tmpNodeP = tmpNode.Element("a");
                        urlMovieFullCredits = MakeAbsoluteIMDBURL(tmpNodeP.Attributes["href"].Value, token.MovieURL, false, false);
                    }
                }
                catch
                {
                }
                // Movie keywords
                try
                {
                    // Keywords come from the keywords div directly under div#titleStoryLine; the
                    // lookup comes before the list is cleared.
                    tmpNode = tblRootNode.Descendants("div").FirstOrDefault(x => x.Id == "titleStoryLine");
                    tmpNode = tmpNode.Elements("div").FirstOrDefault(x => x.Attributes.Contains("itemprop") && x.Attributes["itemprop"].Value == "keywords");
                    // The replace-or-create step is the same one the follow-up parsers use, so the
                    // page parsed last decides the list.
                    list = xml.DocumentElement.SelectNodes(TAG_IMDB_PLOT_KEYWORDS);
                    if (list.Count >= 1)
                    {
                        rootNode = list[0];
                        rootNode.RemoveAll(); // replace with new
                    }
                    else
                    {
                        rootNode = xml.DocumentElement.AppendChild(xml.CreateElement(TAG_IMDB_PLOT_KEYWORDS)); // new
                    }
                    // Each span with itemprop keywords becomes one PlotKeyword element; the
                    // keywords page may later replace this list.
                    foreach (HtmlNode v in tmpNode.Descendants("span").Where(x => x.Attributes.Contains("itemprop") && x.Attributes["itemprop"].Value == "keywords"))
                    {
                        elmtNode = xml.CreateElement(TAG_IMDB_PLOT_KEYWORD);
                        elmtNode.AppendChild(xml.CreateTextNode(TrimAnyWhere(v.InnerText)));
                        rootNode.AppendChild(elmtNode);
                    }
                    // The keywords page link comes from the first nobr element's link in that div,
                    // only when not already set.
                    if (urlMovieKeywords == "")
                    {
                        tmpNodeP = tmpNode.Element("nobr");
                        tmpNodeP = tmpNodeP.Element("a");
                        urlMovieKeywords = MakeAbsoluteIMDBURL(tmpNodeP.Attributes["href"].Value, token.MovieURL, false, false);
                    }
                }
                catch
                {
                }
                // Movie genres
                try
                {
                    // Storyline genres replace the infobar genres, and the lookup runs before
                    // RemoveAll so a missing genre div keeps the infobar list.
                    tmpNode = tblRootNode.Descendants("div").FirstOrDefault(x => x.Id == "titleStoryLine");
                    tmpNode = tmpNode.Elements("div").FirstOrDefault(x => x.Attributes.Contains("itemprop") && x.Attributes["itemprop"].Value == "genre");
                    list = xml.DocumentElement.SelectNodes(TAG_IMDB_GENRES);
                    if (list.Count >= 1)
                    {
                        rootNode = list[0];
                        rootNode.RemoveAll(); // replace with new
                    }
                    else
                    {
                        rootNode = xml.DocumentElement.AppendChild(xml.CreateElement(TAG_IMDB_GENRES)); // new
                    }
                    // Each direct link child of the genre div adds one Genre element.
                    foreach (HtmlNode v in tmpNode.Elements("a"))
                    {
                        elmtNode = xml.CreateElement(TAG_IMDB_GENRE);
                        elmtNode.AppendChild(xml.CreateTextNode(TrimAnyWhere(v.InnerText)));
                        rootNode.AppendChild(elmtNode);
                    }
                }
                catch
                {
                }
                // Mpaa rating and Parental guide page
                try
                {
                    // Starting at the content rating span, the loop walks forward through its
                    // siblings until it finds a span whose class contains "see-more".
                    tmpNode = tblRootNode.Descendants("div").FirstOrDefault(x => x.Id == "titleStoryLine");
                    tmpNode = tmpNode.Descendants("span").FirstOrDefault(x => x.Attributes.Contains("itemprop") && x.Attributes["itemprop"].Value == "contentRating");
                    // If no such sibling exists, the loop ends with tmpNode null, the next line
                    // throws and no parental guide link is stored.
                    while (tmpNode != null)
                    {
                        if (tmpNode.Name == "span" && tmpNode.Attributes.Contains("class") && tmpNode.Attributes["class"].Value.Contains("see-more"))
                        {
                            break;
                        }
                        tmpNode = tmpNode.NextSibling;
                    }
                    // The first link in that span gives the parental guide address, resolved
                    // against the crawl address.
                    tmpNodeP = tmpNode.Element("a");
                    strPValue = tmpNodeP.Attributes["href"].Value.Trim();
                    urlMovieParentalGuide = MakeAbsoluteIMDBURL(strPValue, token.MovieURL, false, false);
                }
                catch
                {
                }
                // Access the side section of the movie page
                try
                {
                    // Narrows the search to the details panel; the following blocks look only at
                    // its direct child divs with class "txt-block".
                    tblRootNode = tblRootNode.Descendants("div").FirstOrDefault(x => x.Id == "titleDetails");
                }
                catch
                {
                }
                // Movie countries
                try
                {
                    // tmpNode is replaced before the search so a node from the previous block is
                    // not reused.
                    tmpNode = HtmlNode.CreateNode("");
                    // The block whose h4 starts with "Country:" (ignoring case) is chosen; the
                    // loop stops at the first match.
                    foreach (HtmlNode div in tblRootNode.Elements("div").Where(x => x.Attributes.Contains("class") && x.Attributes["class"].Value == "txt-block"))
                    {
                        if (div.Element("h4") != null)
                        {
                            if (div.Element("h4").InnerText.StartsWith("Country:", StringComparison.OrdinalIgnoreCase))
                            {
                                tmpNode = div;
                                break;
                            }
                        }
                    }
                    // The Countries element is created or cleared before the links are read.
                    list = xml.DocumentElement.SelectNodes(TAG_IMDB_COUNTRIES);
                    if (list.Count >= 1)
                    {
                        rootNode = list[0];
                        rootNode.RemoveAll(); // replace with new
                    }
                    else
                    {
                        rootNode = xml.DocumentElement.AppendChild(xml.CreateElement(TAG_IMDB_COUNTRIES)); // new
                    }
                    // Each direct link child with itemprop url adds one Country element with its
                    // decoded text.
                    foreach (HtmlNode v in tmpNode.Elements("a").Where(x => x.Attributes.Contains("itemprop") && x.Attributes["itemprop"].Value == "url"))
                    {
                        addedE = rootNode.AppendChild(xml.CreateElement(TAG_IMDB_COUNTRY));
                        addedE.AppendChild(xml.CreateTextNode(TrimAnyWhere(v.InnerText)));
                    }
                }
                catch
                {
                }
                // Movie languages
                try
                {
                    // Same block search as countries, matching the "Language:" heading.
                    tmpNode = HtmlNode.CreateNode("");
                    foreach (HtmlNode div in tblRootNode.Elements("div").Where(x => x.Attributes.Contains("class") && x.Attributes["class"].Value == "txt-block"))
                    {
                        if (div.Element("h4") != null)
                        {
                            if (div.Element("h4").InnerText.StartsWith("Language:", StringComparison.OrdinalIgnoreCase))
                            {
                                tmpNode = div;
                                break;
                            }
                        }
                    }
                    list = xml.DocumentElement.SelectNodes(TAG_IMDB_LANGUAGES);
                    if (list.Count >= 1)
                    {
                        rootNode = list[0];
                        rootNode.RemoveAll(); // replace with new
                    }
                    else
                    {
                        rootNode = xml.DocumentElement.AppendChild(xml.CreateElement(TAG_IMDB_LANGUAGES)); // new
                    }
                    foreach (HtmlNode v in tmpNode.Elements("a").Where(x => x.Attributes.Contains("itemprop") && x.Attributes["itemprop"].Value == "url"))
                    {
                        addedE = rootNode.AppendChild(xml.CreateElement(TAG_IMDB_LANGUAGE));
                        addedE.AppendChild(xml.CreateTextNode(TrimAnyWhere(v.InnerText)));
                    }
                }
                catch
                {
                }
                // Movie release dates
                try
                {
                    // Same block search as countries, matching the "Release Date:" heading.
                    tmpNode = HtmlNode.CreateNode("");
                    foreach (HtmlNode div in tblRootNode.Elements("div").Where(x => x.Attributes.Contains("class") && x.Attributes["class"].Value == "txt-block"))
                    {
                        if (div.Element("h4") != null)
                        {
                            if (div.Element("h4").InnerText.StartsWith("Release Date:", StringComparison.OrdinalIgnoreCase))
                            {
                                tmpNode = div;
                                break;
                            }
                        }
                    }
                    // Replaces the single date taken from the infobar, unless the RemoveAll step
                    // is skipped.
                    list = xml.DocumentElement.SelectNodes(TAG_IMDB_RELEASE_DATES);
                    if (list.Count >= 1)
                    {
                        rootNode = list[0];
                        if (tmpNode != null) // the infobar's date stays when the details panel has no Release Date block
                        {
                            rootNode.RemoveAll(); // replace with new
                        }
                    }
                    else
                    {
                        rootNode = xml.DocumentElement.AppendChild(xml.CreateElement(TAG_IMDB_RELEASE_DATES)); // new
                    }
                    // For each h4 in the block, the normalised text of the node right after it
                    // becomes one ReleaseDate element.
                    foreach (HtmlNode v in tmpNode.Elements("h4"))
                    {
                        addedE = rootNode.AppendChild(xml.CreateElement(TAG_IMDB_RELEASE_DATE));
                        addedE.AppendChild(xml.CreateTextNode(TrimAnyWhere(v.NextSibling.InnerText)));
                    }
                    // A second source for the release page link, used when the infobar did not
                    // provide one.
                    if (urlMovieReleaseInfo == "")
                    {
                        tmpNode = tmpNode.Elements("span").FirstOrDefault(x => x.Attributes.Contains("class") && x.Attributes["class"].Value.Contains("see-more"));
                        urlMovieReleaseInfo = MakeAbsoluteIMDBURL(tmpNode.Element("a").Attributes["href"].Value, token.MovieURL, false, false);
                    }
                }
                catch
                {
                }
                // Movie aka
                try
                {
                    // Same block search as countries, matching the "Also Known As:" heading; the
                    // titles go into AKA as Title elements.
                    tmpNode = HtmlNode.CreateNode("");
                    foreach (HtmlNode div in tblRootNode.Elements("div").Where(x => x.Attributes.Contains("class") && x.Attributes["class"].Value == "txt-block"))
                    {
                        if (div.Element("h4") != null)
                        {
                            if (div.Element("h4").InnerText.StartsWith("Also Known As:", StringComparison.OrdinalIgnoreCase))
                            {
                                tmpNode = div;
                                break;
                            }
                        }
                    }
                    list = xml.DocumentElement.SelectNodes(TAG_IMDB_AKA);
                    if (list.Count >= 1)
                    {
                        rootNode = list[0];
                        rootNode.RemoveAll(); // replace with new
                    }
                    else
                    {
                        rootNode = xml.DocumentElement.AppendChild(xml.CreateElement(TAG_IMDB_AKA)); // new
                    }
                    // The text after each h4 becomes an alternative title; the release page may
                    // later replace this list with a fuller table.
                    foreach (HtmlNode v in tmpNode.Elements("h4"))
                    {
                        addedE = rootNode.AppendChild(xml.CreateElement(TAG_IMDB_TITLE));
                        addedE.AppendChild(xml.CreateTextNode(TrimAnyWhere(v.NextSibling.InnerText)));
                    }
                    // The release page also lists alternative titles, so this block can supply its
                    // link too.
                    if (urlMovieReleaseInfo == "")
                    {
                        tmpNode = tmpNode.Elements("span").FirstOrDefault(x => x.Attributes.Contains("class") && x.Attributes["class"].Value.Contains("see-more"));
                        urlMovieReleaseInfo = MakeAbsoluteIMDBURL(tmpNode.Element("a").Attributes["href"].Value, token.MovieURL, false, false);
                    }
                }
                catch
                {
                }
                // Movie companies
                try
                {
                    // Same block search as countries, matching the "Production Co:" heading.
                    tmpNode = HtmlNode.CreateNode("");
                    foreach (HtmlNode div in tblRootNode.Elements("div").Where(x => x.Attributes.Contains("class") && x.Attributes["class"].Value == "txt-block"))
                    {
                        if (div.Element("h4") != null)
                        {
                            if (div.Element("h4").InnerText.StartsWith("Production Co:", StringComparison.OrdinalIgnoreCase))
                            {
                                tmpNode = div;
                                break;
                            }
                        }
                    }
                    list = xml.DocumentElement.SelectNodes(TAG_IMDB_COMPANIES);
                    if (list.Count >= 1)
                    {
                        rootNode = list[0];
                        rootNode.RemoveAll(); // replace with new
                    }
                    else
                    {
                        rootNode = xml.DocumentElement.AppendChild(xml.CreateElement(TAG_IMDB_COMPANIES)); // new
                    }
                    // Each direct span child with itemprop creator adds one Company element.
                    foreach (HtmlNode v in tmpNode.Elements("span").Where(x => x.Attributes.Contains("itemprop") && x.Attributes["itemprop"].Value == "creator"))
                    {
                        addedE = rootNode.AppendChild(xml.CreateElement(TAG_IMDB_COMPANY));
                        addedE.AppendChild(xml.CreateTextNode(TrimAnyWhere(v.InnerText)));
                    }
                    // This is the only place the company credits link is found; without it that
                    // page is not fetched.
                    if (urlMovieCompanyCredits == "")
                    {
                        tmpNode = tmpNode.Elements("span").FirstOrDefault(x => x.Attributes.Contains("class") && x.Attributes["class"].Value.Contains("see-more"));
                        urlMovieCompanyCredits = MakeAbsoluteIMDBURL(tmpNode.Element("a").Attributes["href"].Value, token.MovieURL, false, false);
                    }
                }
                catch
                {
                }
                // Movie ruantimes
                try
                {
                    // Same block search as countries, matching the "Runtime:" heading.
                    tmpNode = HtmlNode.CreateNode("");
                    foreach (HtmlNode div in tblRootNode.Elements("div").Where(x => x.Attributes.Contains("class") && x.Attributes["class"].Value == "txt-block"))
                    {
                        if (div.Element("h4") != null)
                        {
                            if (div.Element("h4").InnerText.StartsWith("Runtime:", StringComparison.OrdinalIgnoreCase))
                            {
                                tmpNode = div;
                                break;
                            }
                        }
                    }
                    // The list is cleared before any time element is read, so if the block gives
                    // no positive durations the infobar duration is gone.
                    list = xml.DocumentElement.SelectNodes(TAG_IMDB_DURATIONS);
                    if (list.Count >= 1)
                    {
                        rootNode = list[0];
                        rootNode.RemoveAll(); // replace with new
                    }
                    else
                    {
                        rootNode = xml.DocumentElement.AppendChild(xml.CreateElement(TAG_IMDB_DURATIONS)); // new
                    }
                    // Each direct time child gives one duration, using datetime first and the text
                    // second, as the infobar block does.
                    foreach (HtmlNode v in tmpNode.Elements("time").Where(x => x.Attributes.Contains("itemprop") && x.Attributes["itemprop"].Value == "duration"))
                    {
                        elmtNode = xml.CreateElement(TAG_IMDB_DURATION);
                        if (v.Attributes.Contains("datetime"))
                        {
                            iP = DateTimeAttributeToDuration(v.Attributes["datetime"].Value);
                        }
                        else
                        {
                            iP = DurationStringToDuration(v.InnerText);
                        }
                        if (iP > 0)
                        {
                            elmtNode.AppendChild(xml.CreateTextNode(GetUniformDurationString(iP)));
                        }
                        // Text right after the time element, such as a version note, becomes a
                        // Description attribute when it is not empty.
                        strPValue = "";
                        if (v.NextSibling.NodeType == HtmlNodeType.Text)
                        {
                            strPValue = TrimAnyWhere(v.NextSibling.InnerText);
                        }
                        if (strPValue.Length > 0)
                        {
                            elmtNode.SetAttribute(TAG_IMDB_DESCRIPTION, strPValue);
                        }
                        // Entries whose duration is not positive are left out even when they have
                        // a description.
                        if (iP > 0)
                        {
                            rootNode.AppendChild(elmtNode);
                        }
                    }
                }
                catch
                {
                }
                // Movie colors
                try
                {
                    // Same block search as countries, matching the "Color:" heading, with one
                    // Color element per link.
                    tmpNode = HtmlNode.CreateNode("");
                    foreach (HtmlNode div in tblRootNode.Elements("div").Where(x => x.Attributes.Contains("class") && x.Attributes["class"].Value == "txt-block"))
                    {
                        if (div.Element("h4") != null)
                        {
                            if (div.Element("h4").InnerText.StartsWith("Color:", StringComparison.OrdinalIgnoreCase))
                            {
                                tmpNode = div;
                                break;
                            }
                        }
                    }
                    list = xml.DocumentElement.SelectNodes(TAG_IMDB_COLORS);
                    if (list.Count >= 1)
                    {
                        rootNode = list[0];
                        rootNode.RemoveAll(); // replace with new
                    }
                    else
                    {
                        rootNode = xml.DocumentElement.AppendChild(xml.CreateElement(TAG_IMDB_COLORS)); // new
                    }
                    foreach (HtmlNode v in tmpNode.Elements("a").Where(x => x.Attributes.Contains("itemprop") && x.Attributes["itemprop"].Value == "url"))
                    {
                        addedE = rootNode.AppendChild(xml.CreateElement(TAG_IMDB_COLOR));
                        addedE.AppendChild(xml.CreateTextNode(TrimAnyWhere(v.InnerText)));
                    }
                }
                catch
                {
                }
            }

            // Extract information from the HTML code
            if (doc != null && statusGetInfo == IMDBDownloaderStatus.GetMovieAwards)
            {
                // Awards page parser. Four blocks run in turn, each for one festival name, and
                // they all add to the same Awards element without clearing it, so their entries
                // build up in the order the blocks run.
                HtmlNode tmpNode = null;
                HtmlNode tmpNodeP = null;
                HtmlNode tblRootNode = null;
                XmlNode rootNode = null;
                Int32 iY;
                String strEvent, strOutcome, strAwardName, strYear, strDesc;
                try
                {
                    // Walks html, body, div#main and then the div whose class contains both
                    // "article" and "listo"; if that fails, each festival block is skipped.
                    tblRootNode = doc.DocumentNode.ChildNodes["html"].ChildNodes["body"];
                    tblRootNode = tblRootNode.Descendants("div").FirstOrDefault(x => x.Id == "main");
                    tblRootNode = tblRootNode.Descendants("div").FirstOrDefault(x => x.Attributes.Contains("class") && x.Attributes["class"].Value.Contains("article") && x.Attributes["class"].Value.Contains("listo"));
                }
                catch
                {
                }
                // Movie awards page - Academy Awards
                try
                {
                    // Reset so that values from a previous festival block cannot leak into this
                    // one.
                    strYear = strEvent = strOutcome = strAwardName = strDesc = "";
                    rootNode = null;
                    tmpNode = tmpNodeP = null;
                    // Only direct h3 children are checked, and the first one whose first child
                    // text starts with the festival name is used.
                    foreach (HtmlNode h3 in tblRootNode.Elements("h3"))
                    {
                        // If no heading matches, tmpNodeP stays null, tmpNode stays null and the
                        // tmpNode.Element call below throws, so the block adds nothing.
                        strEvent = TrimAnyWhere(h3.FirstChild.InnerText);
                        if (strEvent.StartsWith("Academy Awards", StringComparison.OrdinalIgnoreCase))
                        {
                            // The year link has class "event_year"; a missing link throws and the
                            // block adds nothing.
                            tmpNodeP = (h3.Elements("a")).FirstOrDefault(x => x.Attributes.Contains("class") && x.Attributes["class"].Value == "event_year");
                            iY = ExtractYear(TrimAnyWhere(tmpNodeP.InnerText));
                            // ExtractYear gives -1 when the link text holds no year in 1800 to
                            // 3000, and that value is written as the string "-1".
                            strYear = iY.ToString(CultureInfo.InvariantCulture);
                            tmpNodeP = h3;
                            break;
                        }
                    }
                    // The table must come right after the heading, with at most one text node in
                    // between, and have the class "awards".
                    if (tmpNodeP != null)
                    {
                        // One text node, such as a line break, is skipped so that the table after
                        // it can be found.
                        if (tmpNodeP.NextSibling.NodeType == HtmlNodeType.Text)
                        {
                            tmpNodeP = tmpNodeP.NextSibling;
                        }
                        if (tmpNodeP.NextSibling != null && tmpNodeP.NextSibling.Name == "table" && tmpNodeP.NextSibling.Attributes.Contains("class") && tmpNodeP.NextSibling.Attributes["class"].Value == "awards")
                        {
                            tmpNode = tmpNodeP.NextSibling;
                        }
                        // When the table was not found, tmpNode is still null and this line
                        // throws, ending the block.
                        if (tmpNode.Element("tbody") != null)
                        {
                            tmpNode = tmpNode.Element("tbody");
                        }
                    }
                    // The Awards container is only looked up or created when the table has at
                    // least one row, and it is never cleared.
                    if (tmpNode.Element("tr") != null)
                    {
                        list = xml.DocumentElement.SelectNodes(TAG_IMDB_AWARDS);
                        if (list.Count >= 1)
                        {
                            rootNode = list[0];
                        }
                        else
                        {
                            rootNode = xml.DocumentElement.AppendChild(xml.CreateElement(TAG_IMDB_AWARDS)); // new
                        }
                    }
                    // Outcome and award name are kept from the previous row unless this row has
                    // its own outcome cell, so a row with only a description gets the last row's
                    // outcome and name; the description is reset on every row.
                    foreach (HtmlNode tr in tmpNode.Elements("tr"))
                    {
                        strDesc = "";
                        // The first cell is checked for an outcome; if it has one, the second cell
                        // is checked for the description, otherwise the first cell itself is.
                        tmpNodeP = tr.Elements("td").ElementAtOrDefault(0);
                        if (tmpNodeP != null)
                        {
                            // The outcome comes from the bold element and the award name from the
                            // span, both inside this cell; a missing one throws and stops the
                            // loop.
                            if (tmpNodeP.Attributes.Contains("class") && tmpNodeP.Attributes["class"].Value == "title_award_outcome")
                            {
                                strOutcome = TrimAnyWhere(tmpNodeP.Element("b").InnerText);
                                strAwardName = TrimAnyWhere(tmpNodeP.Element("span").InnerText);
                                tmpNodeP = tr.Elements("td").ElementAtOrDefault(1);
                            }
                        }
                        // The description is taken only when the cell's first child is a text
                        // node, so text starting inside a tag is not used.
                        if (tmpNodeP != null)
                        {
                            if (tmpNodeP.Attributes.Contains("class") && tmpNodeP.Attributes["class"].Value == "award_description")
                            {
                                if (tmpNodeP.FirstChild.NodeType == HtmlNodeType.Text)
                                {
                                    strDesc = TrimAnyWhere(tmpNodeP.FirstChild.InnerText);
                                }
                            }
                        }
                        // Outcome, Name, Year and Event attributes are each written only when not
                        // empty, and the description becomes the text.
                        elmtNode = xml.CreateElement(TAG_IMDB_AWARD);
                        if (strOutcome.Length > 0)
                        {
                            elmtNode.SetAttribute(TAG_IMDB_OUTCOME, strOutcome);
                        }
                        if (strAwardName.Length > 0)
                        {
                            elmtNode.SetAttribute(TAG_IMDB_NAME, strAwardName);
                        }
                        if (strYear.Length > 0)
                        {
                            elmtNode.SetAttribute(TAG_IMDB_YEAR, strYear);
                        }
                        if (strEvent.Length > 0)
                        {
                            elmtNode.SetAttribute(TAG_IMDB_EVENT, strEvent);
                        }
                        if (strDesc.Length > 0)
                        {
                            elmtNode.AppendChild(xml.CreateTextNode(strDesc));
                        }
                        // An award with neither attributes nor text is not added.
                        if (elmtNode.Attributes.Count > 0 || elmtNode.ChildNodes.Count > 0)
                        {
                            rootNode.AppendChild(elmtNode);
                        }
                    }
                }
                catch
                {
                }
                // Movie awards page - Golden Globes
                try
                {
                    // Same steps as the Academy Awards block, for headings starting with "Golden
                    // Globes".
                    strYear = strEvent = strOutcome = strAwardName = strDesc = "";
                    rootNode = null;
                    tmpNode = tmpNodeP = null;
                    foreach (HtmlNode h3 in tblRootNode.Elements("h3"))
                    {
                        strEvent = TrimAnyWhere(h3.FirstChild.InnerText);
                        if (strEvent.StartsWith("Golden Globes", StringComparison.OrdinalIgnoreCase))
                        {
                            tmpNodeP = (h3.Elements("a")).FirstOrDefault(x => x.Attributes.Contains("class") && x.Attributes["class"].Value == "event_year");
                            iY = ExtractYear(TrimAnyWhere(tmpNodeP.InnerText));
                            strYear = iY.ToString(CultureInfo.InvariantCulture);
                            tmpNodeP = h3;
                            break;
                        }
                    }
                    if (tmpNodeP != null)
                    {
                        if (tmpNodeP.NextSibling.NodeType == HtmlNodeType.Text)
                        {
                            tmpNodeP = tmpNodeP.NextSibling;
                        }
                        if (tmpNodeP.NextSibling != null && tmpNodeP.NextSibling.Name == "table" && tmpNodeP.NextSibling.Attributes.Contains("class") && tmpNodeP.NextSibling.Attributes["class"].Value == "awards")
                        {
                            tmpNode = tmpNodeP.NextSibling;
                        }
                        if (tmpNode.Element("tbody") != null)
                        {
                            tmpNode = tmpNode.Element("tbody");
                        }
                    }
                    if (tmpNode.Element("tr") != null)
                    {
                        list = xml.DocumentElement.SelectNodes(TAG_IMDB_AWARDS);
                        if (list.Count >= 1)
                        {
                            rootNode = list[0];
                        }
                        else
                        {
                            rootNode = xml.DocumentElement.AppendChild(xml.CreateElement(TAG_IMDB_AWARDS)); // new
                        }
                    }
                    foreach (HtmlNode tr in tmpNode.Elements("tr"))
                    {
                        strDesc = "";
                        tmpNodeP = tr.Elements("td").ElementAtOrDefault(0);
                        if (tmpNodeP != null)
                        {
                            if (tmpNodeP.Attributes.Contains("class") && tmpNodeP.Attributes["class"].Value == "title_award_outcome")
                            {
                                strOutcome = TrimAnyWhere(tmpNodeP.Element("b").InnerText);
                                strAwardName = TrimAnyWhere(tmpNodeP.Element("span").InnerText);
                                tmpNodeP = tr.Elements("td").ElementAtOrDefault(1);
                            }
                        }
                        if (tmpNodeP != null)
                        {
                            if (tmpNodeP.Attributes.Contains("class") && tmpNodeP.Attributes["class"].Value == "award_description")
                            {
                                if (tmpNodeP.FirstChild.NodeType == HtmlNodeType.Text)
                                {
                                    strDesc = TrimAnyWhere(tmpNodeP.FirstChild.InnerText);
                                }
                            }
                        }
                        elmtNode = xml.CreateElement(TAG_IMDB_AWARD);
                        if (strOutcome.Length > 0)
                        {
                            elmtNode.SetAttribute(TAG_IMDB_OUTCOME, strOutcome);
                        }
                        if (strAwardName.Length > 0)
                        {
                            elmtNode.SetAttribute(TAG_IMDB_NAME, strAwardName);
                        }
                        if (strYear.Length > 0)
                        {
                            elmtNode.SetAttribute(TAG_IMDB_YEAR, strYear);
                        }
                        if (strEvent.Length > 0)
                        {
                            elmtNode.SetAttribute(TAG_IMDB_EVENT, strEvent);
                        }
                        if (strDesc.Length > 0)
                        {
                            elmtNode.AppendChild(xml.CreateTextNode(strDesc));
                        }
                        if (elmtNode.ChildNodes.Count > 0 || elmtNode.Attributes.Count > 0)
                        {
                            rootNode.AppendChild(elmtNode);
                        }
                    }
                }
                catch
                {
                }
                // Movie awards page - Cannes Film Festival
                try
                {
                    // Same steps as the Academy Awards block, for headings starting with "Cannes
                    // Film Festival".
                    strYear = strEvent = strOutcome = strAwardName = strDesc = "";
                    rootNode = null;
                    tmpNode = tmpNodeP = null;
                    foreach (HtmlNode h3 in tblRootNode.Elements("h3"))
                    {
                        strEvent = TrimAnyWhere(h3.FirstChild.InnerText);
                        if (strEvent.StartsWith("Cannes Film Festival", StringComparison.OrdinalIgnoreCase))
                        {
                            tmpNodeP = (h3.Elements("a")).FirstOrDefault(x => x.Attributes.Contains("class") && x.Attributes["class"].Value == "event_year");
                            iY = ExtractYear(TrimAnyWhere(tmpNodeP.InnerText));
                            strYear = iY.ToString(CultureInfo.InvariantCulture);
                            tmpNodeP = h3;
                            break;
                        }
                    }
                    if (tmpNodeP != null)
                    {
                        if (tmpNodeP.NextSibling.NodeType == HtmlNodeType.Text)
                        {
                            tmpNodeP = tmpNodeP.NextSibling;
                        }
                        if (tmpNodeP.NextSibling != null && tmpNodeP.NextSibling.Name == "table" && tmpNodeP.NextSibling.Attributes.Contains("class") && tmpNodeP.NextSibling.Attributes["class"].Value == "awards")
                        {
                            tmpNode = tmpNodeP.NextSibling;
                        }
                        if (tmpNode.Element("tbody") != null)
                        {
                            tmpNode = tmpNode.Element("tbody");
                        }
                    }
                    if (tmpNode.Element("tr") != null)
                    {
                        list = xml.DocumentElement.SelectNodes(TAG_IMDB_AWARDS);
                        if (list.Count >= 1)
                        {
                            rootNode = list[0];
                        }
                        else
                        {
                            rootNode = xml.DocumentElement.AppendChild(xml.CreateElement(TAG_IMDB_AWARDS)); // new
                        }
                    }
                    foreach (HtmlNode tr in tmpNode.Elements("tr"))
                    {
                        strDesc = "";
                        tmpNodeP = tr.Elements("td").ElementAtOrDefault(0);
                        if (tmpNodeP != null)
                        {
                            if (tmpNodeP.Attributes.Contains("class") && tmpNodeP.Attributes["class"].Value == "title_award_outcome")
                            {
                                strOutcome = TrimAnyWhere(tmpNodeP.Element("b").InnerText);
                                strAwardName = TrimAnyWhere(tmpNodeP.Element("span").InnerText);
                                tmpNodeP = tr.Elements("td").ElementAtOrDefault(1);
                            }
                        }
                        if (tmpNodeP != null)
                        {
                            if (tmpNodeP.Attributes.Contains("class") && tmpNodeP.Attributes["class"].Value == "award_description")
                            {
                                if (tmpNodeP.FirstChild.NodeType == HtmlNodeType.Text)
                                {
                                    strDesc = TrimAnyWhere(tmpNodeP.FirstChild.InnerText);
                                }
                            }
                        }
                        elmtNode = xml.CreateElement(TAG_IMDB_AWARD);
                        if (strOutcome.Length > 0)
                        {
                            elmtNode.SetAttribute(TAG_IMDB_OUTCOME, strOutcome);
                        }
                        if (strAwardName.Length > 0)
                        {
                            elmtNode.SetAttribute(TAG_IMDB_NAME, strAwardName);
                        }
                        if (strYear.Length > 0)
                        {
                            elmtNode.SetAttribute(TAG_IMDB_YEAR, strYear);
                        }
                        if (strEvent.Length > 0)
                        {
                            elmtNode.SetAttribute(TAG_IMDB_EVENT, strEvent);
                        }
                        if (strDesc.Length > 0)
                        {
                            elmtNode.AppendChild(xml.CreateTextNode(strDesc));
                        }
                        if (elmtNode.ChildNodes.Count > 0 || elmtNode.Attributes.Count > 0)
                        {
                            rootNode.AppendChild(elmtNode);
                        }
                    }
                }
                catch
                {
                }
                // Movie awards page - Fajr Film Festival
                try
                {
                    // Same steps as the Academy Awards block, for headings starting with "Fajr
                    // Film Festival".
                    strYear = strEvent = strOutcome = strAwardName = strDesc = "";
                    rootNode = null;
                    tmpNode = tmpNodeP = null;
                    foreach (HtmlNode h3 in tblRootNode.Elements("h3"))
                    {
                        strEvent = TrimAnyWhere(h3.FirstChild.InnerText);
                        if (strEvent.StartsWith("Fajr Film Festival", StringComparison.OrdinalIgnoreCase))
                        {
                            tmpNodeP = (h3.Elements("a")).FirstOrDefault(x => x.Attributes.Contains("class") && x.Attributes["class"].Value == "event_year");
                            iY = ExtractYear(TrimAnyWhere(tmpNodeP.InnerText));
                            strYear = iY.ToString(CultureInfo.InvariantCulture);
                            tmpNodeP = h3;
                            break;
                        }
                    }
                    if (tmpNodeP != null)
                    {
                        if (tmpNodeP.NextSibling.NodeType == HtmlNodeType.Text)
                        {
                            tmpNodeP = tmpNodeP.NextSibling;
                        }
                        if (tmpNodeP.NextSibling != null && tmpNodeP.NextSibling.Name == "table" && tmpNodeP.NextSibling.Attributes.Contains("class") && tmpNodeP.NextSibling.Attributes["class"].Value == "awards")
                        {
                            tmpNode = tmpNodeP.NextSibling;
                        }
                        if (tmpNode.Element("tbody") != null)
                        {
                            tmpNode = tmpNode.Element("tbody");
                        }
                    }
                    if (tmpNode.Element("tr") != null)
                    {
                        list = xml.DocumentElement.SelectNodes(TAG_IMDB_AWARDS);
                        if (list.Count >= 1)
                        {
                            rootNode = list[0];
                        }
                        else
                        {
                            rootNode = xml.DocumentElement.AppendChild(xml.CreateElement(TAG_IMDB_AWARDS)); // new
                        }
                    }
                    foreach (HtmlNode tr in tmpNode.Elements("tr"))
                    {
                        strDesc = "";
                        tmpNodeP = tr.Elements("td").ElementAtOrDefault(0);
                        if (tmpNodeP != null)
                        {
                            if (tmpNodeP.Attributes.Contains("class") && tmpNodeP.Attributes["class"].Value == "title_award_outcome")
                            {
                                strOutcome = TrimAnyWhere(tmpNodeP.Element("b").InnerText);
                                strAwardName = TrimAnyWhere(tmpNodeP.Element("span").InnerText);
                                tmpNodeP = tr.Elements("td").ElementAtOrDefault(1);
                            }
                        }
                        if (tmpNodeP != null)
                        {
                            if (tmpNodeP.Attributes.Contains("class") && tmpNodeP.Attributes["class"].Value == "award_description")
                            {
                                if (tmpNodeP.FirstChild.NodeType == HtmlNodeType.Text)
                                {
                                    strDesc = TrimAnyWhere(tmpNodeP.FirstChild.InnerText);
                                }
                            }
                        }
                        elmtNode = xml.CreateElement(TAG_IMDB_AWARD);
                        if (strOutcome.Length > 0)
                        {
                            elmtNode.SetAttribute(TAG_IMDB_OUTCOME, strOutcome);
                        }
                        if (strAwardName.Length > 0)
                        {
                            elmtNode.SetAttribute(TAG_IMDB_NAME, strAwardName);
                        }
                        if (strYear.Length > 0)
                        {
                            elmtNode.SetAttribute(TAG_IMDB_YEAR, strYear);
                        }
                        if (strEvent.Length > 0)
                        {
                            elmtNode.SetAttribute(TAG_IMDB_EVENT, strEvent);
                        }
                        if (strDesc.Length > 0)
                        {
                            elmtNode.AppendChild(xml.CreateTextNode(strDesc));
                        }
                        if (elmtNode.ChildNodes.Count > 0 || elmtNode.Attributes.Count > 0)
                        {
                            rootNode.AppendChild(elmtNode);
                        }
                    }
                }
                catch
                {
                }
            }

            // Extract information from the HTML code
            if (doc != null && statusGetInfo == IMDBDownloaderStatus.GetMovieFullCredits)
            {
                // Full credits page parser. Each block finds a heading, takes the table right
                // after it and replaces the matching list from the main page, but only when that
                // table has at least one row.
                HtmlNode tmpNode = null;
                HtmlNode tmpNodeP = null;
                HtmlNode tblRootNode = null;
                XmlNode rootNode;
                try
                {
                    // Walks html, body, div#main and div#fullcredits_content; the blocks only look
                    // at direct h4 children of that last div.
                    tblRootNode = doc.DocumentNode.ChildNodes["html"].ChildNodes["body"];
                    tblRootNode = tblRootNode.Descendants("div").FirstOrDefault(x => x.Id == "main");
                    tblRootNode = tblRootNode.Descendants("div").FirstOrDefault(x => x.Id == "fullcredits_content");
                }
                catch
                {
                }
                // Directed by
                try
                {
                    // rootNode is reset so that a table without rows leaves it null, and the loop
                    // then has no rows to add.
                    tmpNode = tmpNodeP = null;
                    rootNode = null;
                    // The first h4 whose text starts with "Directed by" (ignoring case) is used.
                    foreach (HtmlNode h4 in tblRootNode.Elements("h4"))
                    {
                        strPValue = TrimAnyWhere(h4.InnerText);
                        if (strPValue.StartsWith("Directed by", StringComparison.OrdinalIgnoreCase))
                        {
                            tmpNodeP = h4;
                            break;
                        }
                    }
                    // The table must come right after the heading, at most one text node between,
                    // with a class containing "simpleTable".
                    if (tmpNodeP != null)
                    {
                        if (tmpNodeP.NextSibling.NodeType == HtmlNodeType.Text)
                        {
                            tmpNodeP = tmpNodeP.NextSibling;
                        }
                        if (tmpNodeP.NextSibling != null && tmpNodeP.NextSibling.Name == "table" && tmpNodeP.NextSibling.Attributes.Contains("class") && tmpNodeP.NextSibling.Attributes["class"].Value.Contains("simpleTable"))
                        {
                            tmpNode = tmpNodeP.NextSibling;
                        }
                        if (tmpNode.Element("tbody") != null)
                        {
                            tmpNode = tmpNode.Element("tbody");
                        }
                    }
                    // The row check comes before RemoveAll, so a page with an empty table keeps
                    // the directors from the main page.
                    if (tmpNode.Element("tr") != null)
                    {
                        list = xml.DocumentElement.SelectNodes(TAG_IMDB_DIRECTORS);
                        if (list.Count >= 1)
                        {
                            rootNode = list[0];
                            rootNode.RemoveAll(); // replace with new
                        }
                        else
                        {
                            rootNode = xml.DocumentElement.AppendChild(xml.CreateElement(TAG_IMDB_DIRECTORS)); // new
                        }
                    }
                    // Each row gives a Director element with the name cell as text and the credit
                    // cell as a Credit attribute.
                    foreach (HtmlNode tr in tmpNode.Elements("tr"))
                    {
                        elmtNode = xml.CreateElement(TAG_IMDB_DIRECTOR);
                        tmpNodeP = (tr.Elements("td")).FirstOrDefault(x => x.Attributes.Contains("class") && x.Attributes["class"].Value == "name");
                        if (tmpNodeP != null)
                        {
                            elmtNode.AppendChild(xml.CreateTextNode(TrimAnyWhere(tmpNodeP.InnerText)));
                        }
                        tmpNodeP = (tr.Elements("td")).FirstOrDefault(x => x.Attributes.Contains("class") && x.Attributes["class"].Value == "credit");
                        strPValue = "";
                        if (tmpNodeP != null)
                        {
                            strPValue = TrimAnyWhere(tmpNodeP.InnerText);
                        }
                        // Trailing joiners are removed in this order, so "(screenplay) and &"
                        // becomes "(screenplay) and" and then "(screenplay)".
                        if (strPValue.EndsWith("&"))
                        {
                            strPValue = strPValue.Substring(0, strPValue.Length - 1).TrimEnd();
                        }
                        // The match is case-sensitive and needs the leading space, so "Band" is
                        // left alone while "co-director and" loses " and".
                        if (strPValue.EndsWith(" and", StringComparison.Ordinal))
                        {
                            strPValue = strPValue.Substring(0, strPValue.Length - 4).TrimEnd();
                        }
                        if (strPValue.Length > 0)
                        {
                            elmtNode.SetAttribute(TAG_IMDB_CREDIT, strPValue);
                        }
                        // Rows with neither a name nor a credit, such as spacer rows, are not
                        // added.
                        if (elmtNode.ChildNodes.Count > 0 || elmtNode.Attributes.Count > 0)
                        {
                            rootNode.AppendChild(elmtNode);
                        }
                    }
                }
                catch
                {
                }
                // Writing Credits
                try
                {
                    // Same steps as the directors block for the "Writing Credits" heading, filling
                    // Writers with Writer elements.
                    tmpNode = tmpNodeP = null;
                    rootNode = null;
                    foreach (HtmlNode h4 in tblRootNode.Elements("h4"))
                    {
                        strPValue = TrimAnyWhere(h4.InnerText);
                        if (strPValue.StartsWith("Writing Credits", StringComparison.OrdinalIgnoreCase))
                        {
                            tmpNodeP = h4;
                            break;
                        }
                    }
                    if (tmpNodeP != null)
                    {
                        if (tmpNodeP.NextSibling.NodeType == HtmlNodeType.Text)
                        {
                            tmpNodeP = tmpNodeP.NextSibling;
                        }
                        if (tmpNodeP.NextSibling != null && tmpNodeP.NextSibling.Name == "table" && tmpNodeP.NextSibling.Attributes.Contains("class") && tmpNodeP.NextSibling.Attributes["class"].Value.Contains("simpleTable"))
                        {
                            tmpNode = tmpNodeP.NextSibling;
                        }
                        if (tmpNode.Element("tbody") != null)
                        {
                            tmpNode = tmpNode.Element("tbody");
                        }
                    }
                    if (tmpNode.Element("tr") != null)
                    {
                        list = xml.DocumentElement.SelectNodes(TAG_IMDB_WRITERS);
                        if (list.Count >= 1)
                        {
                            rootNode = list[0];
                            rootNode.RemoveAll(); // replace with new
                        }
                        else
                        {
                            rootNode = xml.DocumentElement.AppendChild(xml.CreateElement(TAG_IMDB_WRITERS)); // new
                        }
                    }
                    foreach (HtmlNode tr in tmpNode.Elements("tr"))
                    {
                        elmtNode = xml.CreateElement(TAG_IMDB_WRITER);
                        tmpNodeP = (tr.Elements("td")).FirstOrDefault(x => x.Attributes.Contains("class") && x.Attributes["class"].Value == "name");
                        if (tmpNodeP != null)
                        {
                            elmtNode.AppendChild(xml.CreateTextNode(TrimAnyWhere(tmpNodeP.InnerText)));
                        }
                        tmpNodeP = (tr.Elements("td")).FirstOrDefault(x => x.Attributes.Contains("class") && x.Attributes["class"].Value == "credit");
                        strPValue = "";
                        if (tmpNodeP != null)
                        {
                            strPValue = TrimAnyWhere(tmpNodeP.InnerText);
                        }
                        if (strPValue.EndsWith("&"))
                        {
                            strPValue = strPValue.Substring(0, strPValue.Length - 1).TrimEnd();
                        }
                        if (strPValue.EndsWith(" and", StringComparison.Ordinal))
                        {
                            strPValue = strPValue.Substring(0, strPValue.Length - 4).TrimEnd();
                        }
                        if (strPValue.Length > 0)
                        {
                            elmtNode.SetAttribute(TAG_IMDB_CREDIT, strPValue);
                        }
                        if (elmtNode.ChildNodes.Count > 0 || elmtNode.Attributes.Count > 0)
                        {
                            rootNode.AppendChild(elmtNode);
                        }
                    }
                }
                catch
                {
                }
                // Cast
                try
                {
                    // The cast heading is found by its id "cast" (ignoring case) instead of its
                    // text, and its table must have a class containing "cast_list".
                    tmpNode = tmpNodeP = null;
                    rootNode = null;
                    foreach (HtmlNode h4 in tblRootNode.Elements("h4"))
                    {
                        // h4 elements without a matching id are passed over; the first match stops
                        // the loop.
                        if (string.Compare(h4.Id, "cast", true) == 0)
                        {
                            tmpNodeP = h4;
                            break;
                        }
                    }
                    if (tmpNodeP != null)
                    {
                        if (tmpNodeP.NextSibling.NodeType == HtmlNodeType.Text)
                        {
                            tmpNodeP = tmpNodeP.NextSibling;
                        }
                        if (tmpNodeP.NextSibling != null && tmpNodeP.NextSibling.Name == "table" && tmpNodeP.NextSibling.Attributes.Contains("class") && tmpNodeP.NextSibling.Attributes["class"].Value.Contains("cast_list"))
                        {
                            tmpNode = tmpNodeP.NextSibling;
                        }
                        if (tmpNode.Element("tbody") != null)
                        {
                            tmpNode = tmpNode.Element("tbody");
                        }
                    }
                    if (tmpNode.Element("tr") != null)
                    {
                        list = xml.DocumentElement.SelectNodes(TAG_IMDB_CAST);
                        if (list.Count >= 1)
                        {
                            rootNode = list[0];
                            rootNode.RemoveAll(); // replace with new
                        }
                        else
                        {
                            rootNode = xml.DocumentElement.AppendChild(xml.CreateElement(TAG_IMDB_CAST)); // new
                        }
                    }
                    foreach (HtmlNode tr in tmpNode.Elements("tr"))
                    {
                        // Only "odd" and "even" rows give actors; the actor cell is optional here,
                        // unlike on the main page.
                        if (tr.Attributes.Contains("class") && (tr.Attributes["class"].Value == "odd" || tr.Attributes["class"].Value == "even"))
                        {
                            elmtNode = xml.CreateElement(TAG_IMDB_ACTOR);
                            tmpNodeP = tr.Elements("td").FirstOrDefault(x => x.Attributes.Contains("itemprop") && x.Attributes["itemprop"].Value == "actor");
                            if (tmpNodeP != null)
                            {
                                elmtNode.AppendChild(xml.CreateTextNode(TrimAnyWhere(tmpNodeP.InnerText)));
                            }
                            tmpNodeP = tr.Elements("td").FirstOrDefault(x => x.Attributes.Contains("class") && x.Attributes["class"].Value == "character");
                            strPValue = "";
                            if (tmpNodeP != null)
                            {
                                strPValue = TrimAnyWhere(tmpNodeP.InnerText);
                            }
                            if (strPValue.EndsWith("&"))
                            {
                                strPValue = strPValue.Substring(0, strPValue.Length - 1).TrimEnd();
                            }
                            if (strPValue.EndsWith(" and", StringComparison.Ordinal))
                            {
                                strPValue = strPValue.Substring(0, strPValue.Length - 4).TrimEnd();
                            }
                            if (strPValue.Length > 0)
                            {
                                elmtNode.SetAttribute(TAG_IMDB_CHARACTER, strPValue);
                            }
                            if (elmtNode.ChildNodes.Count > 0 || elmtNode.Attributes.Count > 0)
                            {
                                rootNode.AppendChild(elmtNode);
                            }
                        }
                    }
                }
                catch
                {
                }
                // Produced By
                try
                {
                    // Same steps as the directors block for the "Produced by" heading, filling
                    // Producers with Producer elements.
                    tmpNode = tmpNodeP = null;
                    rootNode = null;
                    foreach (HtmlNode h4 in tblRootNode.Elements("h4"))
                    {
                        strPValue = TrimAnyWhere(h4.InnerText);
                        if (strPValue.StartsWith("Produced by", StringComparison.OrdinalIgnoreCase))
                        {
                            tmpNodeP = h4;
                            break;
                        }
                    }
                    if (tmpNodeP != null)
                    {
                        if (tmpNodeP.NextSibling.NodeType == HtmlNodeType.Text)
                        {
                            tmpNodeP = tmpNodeP.NextSibling;
                        }
                        if (tmpNodeP.NextSibling != null && tmpNodeP.NextSibling.Name == "table" && tmpNodeP.NextSibling.Attributes.Contains("class") && tmpNodeP.NextSibling.Attributes["class"].Value.Contains("simpleTable"))
                        {
                            tmpNode = tmpNodeP.NextSibling;
                        }
                        if (tmpNode.Element("tbody") != null)
                        {
                            tmpNode = tmpNode.Element("tbody");
                        }
                    }
                    if (tmpNode.Element("tr") != null)
                    {
                        list = xml.DocumentElement.SelectNodes(TAG_IMDB_PRODUCERS);
                        if (list.Count >= 1)
                        {
                            rootNode = list[0];
                            rootNode.RemoveAll(); // replace with new
                        }
                        else
                        {
                            rootNode = xml.DocumentElement.AppendChild(xml.CreateElement(TAG_IMDB_PRODUCERS)); // new
                        }
                    }
                    foreach (HtmlNode tr in tmpNode.Elements("tr"))
                    {
                        elmtNode = xml.CreateElement(TAG_IMDB_PRODUCER);
                        tmpNodeP = (tr.Elements("td")).FirstOrDefault(x => x.Attributes.Contains("class") && x.Attributes["class"].Value == "name");
                        if (tmpNodeP != null)
                        {
                            elmtNode.AppendChild(xml.CreateTextNode(TrimAnyWhere(tmpNodeP.InnerText)));
                        }
                        tmpNodeP = (tr.Elements("td")).FirstOrDefault(x => x.Attributes.Contains("class") && x.Attributes["class"].Value == "credit");
                        strPValue = "";
                        if (tmpNodeP != null)
                        {
                            strPValue = TrimAnyWhere(tmpNodeP.InnerText);
                        }
                        if (strPValue.EndsWith("&"))
                        {
                            strPValue = strPValue.Substring(0, strPValue.Length - 1).TrimEnd();
                        }
                        if (strPValue.EndsWith(" and", StringComparison.Ordinal))
                        {
                            strPValue = strPValue.Substring(0, strPValue.Length - 4).TrimEnd();
                        }
                        if (strPValue.Length > 0)
                        {
                            elmtNode.SetAttribute(TAG_IMDB_CREDIT, strPValue);
                        }
                        if (elmtNode.ChildNodes.Count > 0 || elmtNode.Attributes.Count > 0)
                        {
                            rootNode.AppendChild(elmtNode);
                        }
                    }
                }
                catch
                {
                }
                // Music By
                try
                {
                    // Same steps for the "Music by" heading; the entries go into Music as Name
                    // elements with a Credit attribute.
                    tmpNode = tmpNodeP = null;
                    rootNode = null;
                    foreach (HtmlNode h4 in tblRootNode.Elements("h4"))
                    {
                        strPValue = TrimAnyWhere(h4.InnerText);
                        if (strPValue.StartsWith("Music by", StringComparison.OrdinalIgnoreCase))
                        {
                            tmpNodeP = h4;
                            break;
                        }
                    }
                    if (tmpNodeP != null)
                    {
                        if (tmpNodeP.NextSibling.NodeType == HtmlNodeType.Text)
                        {
                            tmpNodeP = tmpNodeP.NextSibling;
                        }
                        if (tmpNodeP.NextSibling != null && tmpNodeP.NextSibling.Name == "table" && tmpNodeP.NextSibling.Attributes.Contains("class") && tmpNodeP.NextSibling.Attributes["class"].Value.Contains("simpleTable"))
                        {
                            tmpNode = tmpNodeP.NextSibling;
                        }
                        if (tmpNode.Element("tbody") != null)
                        {
                            tmpNode = tmpNode.Element("tbody");
                        }
                    }
                    if (tmpNode.Element("tr") != null)
                    {
                        list = xml.DocumentElement.SelectNodes(TAG_IMDB_MUSIC);
                        if (list.Count >= 1)
                        {
                            rootNode = list[0];
                            rootNode.RemoveAll(); // replace with new
                        }
                        else
                        {
                            rootNode = xml.DocumentElement.AppendChild(xml.CreateElement(TAG_IMDB_MUSIC)); // new
                        }
                    }
                    foreach (HtmlNode tr in tmpNode.Elements("tr"))
                    {
                        // Composer entries use the Name tag, so readers must look for Music/Name
                        // rather than a dedicated element.
                        elmtNode = xml.CreateElement(TAG_IMDB_NAME);
                        tmpNodeP = (tr.Elements("td")).FirstOrDefault(x => x.Attributes.Contains("class") && x.Attributes["class"].Value == "name");
                        if (tmpNodeP != null)
                        {
                            elmtNode.AppendChild(xml.CreateTextNode(TrimAnyWhere(tmpNodeP.InnerText)));
                        }
                        tmpNodeP = (tr.Elements("td")).FirstOrDefault(x => x.Attributes.Contains("class") && x.Attributes["class"].Value == "credit");
                        strPValue = "";
                        if (tmpNodeP != null)
                        {
                            strPValue = TrimAnyWhere(tmpNodeP.InnerText);
                        }
                        if (strPValue.EndsWith("&"))
                        {
                            strPValue = strPValue.Substring(0, strPValue.Length - 1).TrimEnd();
                        }
                        if (strPValue.EndsWith(" and", StringComparison.Ordinal))
                        {
                            strPValue = strPValue.Substring(0, strPValue.Length - 4).TrimEnd();
                        }
                        if (strPValue.Length > 0)
                        {
                            elmtNode.SetAttribute(TAG_IMDB_CREDIT, strPValue);
                        }
                        if (elmtNode.ChildNodes.Count > 0 || elmtNode.Attributes.Count > 0)
                        {
                            rootNode.AppendChild(elmtNode);
                        }
                    }
                }
                catch
                {
                }
            }

            // Extract information from the HTML code
            if (doc != null && statusGetInfo == IMDBDownloaderStatus.GetMovieReleaseInfo)
            {
                // Release information page parser: the release date table replaces ReleaseDates
                // and the alternative title table replaces AKA, each only when it has rows.
                HtmlNode tmpNode = null;
                HtmlNode tmpNodeP = null;
                HtmlNode tblRootNode = null;
                XmlNode rootNode;
                String strName;
                Int32 iYear, iMonth, iDay;
                try
                {
                    // Walks html, body, div#main and div#releaseinfo_content, then looks for
                    // tables directly under it by id.
                    tblRootNode = doc.DocumentNode.ChildNodes["html"].ChildNodes["body"];
                    tblRootNode = tblRootNode.Descendants("div").FirstOrDefault(x => x.Id == "main");
                    tblRootNode = tblRootNode.Descendants("div").FirstOrDefault(x => x.Id == "releaseinfo_content");
                }
                catch
                {
                }
                // Movie release dates
                try
                {
                    rootNode = null;
                    // A missing table makes the next line throw, so the existing release dates
                    // stay.
                    tmpNode = tblRootNode.Elements("table").FirstOrDefault(x => x.Id == "release_dates");
                    if (tmpNode.Element("tbody") != null)
                    {
                        tmpNode = tmpNode.Element("tbody");
                    }
                    // The list is cleared only when the table has at least one row.
                    if (tmpNode.Element("tr") != null)
                    {
                        list = xml.DocumentElement.SelectNodes(TAG_IMDB_RELEASE_DATES);
                        if (list.Count >= 1)
                        {
                            rootNode = list[0];
                            rootNode.RemoveAll(); // replace with new
                        }
                        else
                        {
                            rootNode = xml.DocumentElement.AppendChild(xml.CreateElement(TAG_IMDB_RELEASE_DATES)); // new
                        }
                    }
                    foreach (HtmlNode tr in tmpNode.Elements("tr"))
                    {
                        // Only "odd" and "even" rows are used; each gives one ReleaseDate element.
                        if (tr.Attributes.Contains("class") && (tr.Attributes["class"].Value == "odd" || tr.Attributes["class"].Value == "even"))
                        {
                            // The first cell is the Country attribute; a row without cells throws
                            // and stops the loop.
                            tmpNodeP = tr.Elements("td").ElementAtOrDefault(0);
                            elmtNode = xml.CreateElement(TAG_IMDB_RELEASE_DATE);
                            elmtNode.SetAttribute(TAG_IMDB_COUNTRY, TrimAnyWhere(tmpNodeP.InnerText));
                            tmpNodeP = (tr.Elements("td")).FirstOrDefault(x => x.Attributes.Contains("class") && x.Attributes["class"].Value == "release_date");
                            // The date text is reduced to a uniform form, for example "15 December
                            // 1995" splits into day 15, month name "December" read as 12, and year
                            // 1995, giving "15 December 1995".
                            strName = TrimAnyWhere(tmpNodeP.InnerText);
                            // A partial date such as "1995" keeps only the year, and an invalid
                            // day is dropped while month and year stay.
                            DateStringToDate(strName, out iYear, out iMonth, out iDay);
                            strName = GetUniformDateString(iYear, iMonth, iDay);
                            elmtNode.AppendChild(xml.CreateTextNode(strName));
                            // An optional third cell becomes a Description attribute.
                            tmpNodeP = tr.Elements("td").ElementAtOrDefault(2);
                            if (tmpNodeP != null)
                            {
                                elmtNode.SetAttribute(TAG_IMDB_DESCRIPTION, TrimAnyWhere(tmpNodeP.InnerText));
                            }
                            rootNode.AppendChild(elmtNode);
                        }
                    }
                }
                catch
                {
                }
                // Movie aka
                try
                {
                    // Alternative titles come from the table with id "akas" and replace what the
                    // main page found.
                    rootNode = null;
                    tmpNode = tblRootNode.Elements("table").FirstOrDefault(x => x.Id == "akas");
                    if (tmpNode.Element("tbody") != null)
                    {
                        tmpNode = tmpNode.Element("tbody");
                    }
                    if (tmpNode.Element("tr") != null)
                    {
                        list = xml.DocumentElement.SelectNodes(TAG_IMDB_AKA);
                        if (list.Count >= 1)
                        {
                            rootNode = list[0];
                            rootNode.RemoveAll(); // replace with new
                        }
                        else
                        {
                            rootNode = xml.DocumentElement.AppendChild(xml.CreateElement(TAG_IMDB_AKA)); // new
                        }
                    }
                    foreach (HtmlNode tr in tmpNode.Elements("tr"))
                    {
                        if (tr.Attributes.Contains("class") && (tr.Attributes["class"].Value == "odd" || tr.Attributes["class"].Value == "even"))
                        {
                            // The first cell becomes a Description attribute and the second cell's
                            // text the title; a row without a second cell throws and stops the
                            // loop.
                            elmtNode = xml.CreateElement(TAG_IMDB_TITLE);
                            tmpNodeP = tr.Elements("td").ElementAtOrDefault(0);
                            if (tmpNodeP != null)
                            {
                                elmtNode.SetAttribute(TAG_IMDB_DESCRIPTION, TrimAnyWhere(tmpNodeP.InnerText));
                            }
                            tmpNodeP = tr.Elements("td").ElementAtOrDefault(1);
                            elmtNode.AppendChild(xml.CreateTextNode(TrimAnyWhere(tmpNodeP.InnerText)));
                            rootNode.AppendChild(elmtNode);
                        }
                    }
                }
                catch
                {
                }
            }

            // Extract information from the HTML code
            if (doc != null && statusGetInfo == IMDBDownloaderStatus.GetMovieCompanyCredits)
            {
                // Company credits page parser: the list after the "Production Companies" heading
                // replaces the Companies list from the main page.
                HtmlNode tmpNode = null;
                HtmlNode tmpNodeP = null;
                HtmlNode tblRootNode = null;
                XmlNode rootNode;
                try
                {
                    // Walks html, body, div#main and div#company_credits_content, then scans its
                    // direct h4 children.
                    tblRootNode = doc.DocumentNode.ChildNodes["html"].ChildNodes["body"];
                    tblRootNode = tblRootNode.Descendants("div").FirstOrDefault(x => x.Id == "main");
                    tblRootNode = tblRootNode.Descendants("div").FirstOrDefault(x => x.Id == "company_credits_content");
                }
                catch
                {
                }
                // Production Companies
                try
                {
                    tmpNode = tmpNodeP = null;
                    rootNode = null;
                    foreach (HtmlNode h4 in tblRootNode.Elements("h4"))
                    {
                        strPValue = TrimAnyWhere(h4.InnerText);
                        if (strPValue.StartsWith("Production Companies", StringComparison.OrdinalIgnoreCase))
                        {
                            tmpNodeP = h4;
                            break;
                        }
                    }
                    if (tmpNodeP != null)
                    {
                        if (tmpNodeP.NextSibling.NodeType == HtmlNodeType.Text)
                        {
                            tmpNodeP = tmpNodeP.NextSibling;
                        }
                        // Here the element after the heading must be a ul whose class contains
                        // "simpleList", not a table.
                        if (tmpNodeP.NextSibling != null && tmpNodeP.NextSibling.Name == "ul" && tmpNodeP.NextSibling.Attributes.Contains("class") && tmpNodeP.NextSibling.Attributes["class"].Value.Contains("simpleList"))
                        {
                            tmpNode = tmpNodeP.NextSibling;
                        }
                    }
                    // The existing list is cleared only when the new list has at least one item.
                    if (tmpNode.Element("li") != null)
                    {
                        list = xml.DocumentElement.SelectNodes(TAG_IMDB_COMPANIES);
                        if (list.Count >= 1)
                        {
                            rootNode = list[0];
                            rootNode.RemoveAll(); // replace with new
                        }
                        else
                        {
                            rootNode = xml.DocumentElement.AppendChild(xml.CreateElement(TAG_IMDB_COMPANIES)); // new
                        }
                    }
                    // Each li gives one Company element; the text comes from its first link, or
                    // from the whole item when it has no link.
                    foreach (HtmlNode li in tmpNode.Elements("li"))
                    {
                        elmtNode = xml.CreateElement(TAG_IMDB_COMPANY);
                        tmpNodeP = li.Element("a");
                        elmtNode.AppendChild(xml.CreateTextNode(TrimAnyWhere((tmpNodeP == null ? li : tmpNodeP).InnerText)));
                        strPValue = "";
                        // Text right after the link becomes the Description, with a trailing "&"
                        // or " and" removed as in the credits tables.
                        if (tmpNodeP != null && tmpNodeP.NextSibling.NodeType == HtmlNodeType.Text)
                        {
                            strPValue = TrimAnyWhere(tmpNodeP.NextSibling.InnerText);
                        }
                        if (strPValue.EndsWith("&"))
                        {
                            strPValue = strPValue.Substring(0, strPValue.Length - 1).TrimEnd();
                        }
                        if (strPValue.EndsWith(" and", StringComparison.Ordinal))
                        {
                            strPValue = strPValue.Substring(0, strPValue.Length - 4).TrimEnd();
                        }
                        if (strPValue.Length > 0)
                        {
                            elmtNode.SetAttribute(TAG_IMDB_DESCRIPTION, strPValue);
                        }
                        rootNode.AppendChild(elmtNode);
                    }
                }
                catch
                {
                }
            }

            // Extract information from the HTML code
            if (doc != null && statusGetInfo == IMDBDownloaderStatus.GetMovieKeywords)
            {
                // Keywords page parser: each keyword cell gives a PlotKeyword element with a
                // Favorite flag of "Yes" or "No".
                HtmlNode tmpNode = null;
                HtmlNode tmpNodeP = null;
                HtmlNode tblRootNode = null;
                XmlNode rootNode;
                Int32 iY;
                try
                {
                    // Walks html, body, div#main and div#keywords_content; the table is the first
                    // direct child whose class contains "dataTable".
                    tblRootNode = doc.DocumentNode.ChildNodes["html"].ChildNodes["body"];
                    tblRootNode = tblRootNode.Descendants("div").FirstOrDefault(x => x.Id == "main");
                    tblRootNode = tblRootNode.Descendants("div").FirstOrDefault(x => x.Id == "keywords_content");
                }
                catch
                {
                }
                // Movie keywords
                try
                {
                    rootNode = null;
                    tmpNode = (tblRootNode.Elements("table")).FirstOrDefault(x => x.Attributes.Contains("class") && x.Attributes["class"].Value.Contains("dataTable"));
                    if (tmpNode.Element("tbody") != null)
                    {
                        tmpNode = tmpNode.Element("tbody");
                    }
                    // The keyword list is cleared and refilled only when the table has a row.
                    if (tmpNode.Element("tr") != null)
                    {
                        list = xml.DocumentElement.SelectNodes(TAG_IMDB_PLOT_KEYWORDS);
                        if (list.Count >= 1)
                        {
                            rootNode = list[0];
                            rootNode.RemoveAll(); // replace with new
                        }
                        else
                        {
                            rootNode = xml.DocumentElement.AppendChild(xml.CreateElement(TAG_IMDB_PLOT_KEYWORDS)); // new
                        }
                    }
                    // Cells are found at any depth in the table and only need a class containing
                    // "soda".
                    foreach (HtmlNode v in tmpNode.Descendants("td").Where(x => x.Attributes.Contains("class") && x.Attributes["class"].Value.Contains("soda")))
                    {
                        elmtNode = xml.CreateElement(TAG_IMDB_PLOT_KEYWORD);
                        // The keyword text comes from a direct child div with class exactly
                        // "sodatext".
                        tmpNodeP = (v.Elements("div")).FirstOrDefault(x => x.Attributes.Contains("class") && x.Attributes["class"].Value == "sodatext");
                        if (tmpNodeP != null)
                        {
                            elmtNode.AppendChild(xml.CreateTextNode(TrimAnyWhere(tmpNodeP.InnerText)));
                        }
                        strPValue = "";
                        tmpNodeP = (v.Descendants("div")).FirstOrDefault(x => x.Attributes.Contains("class") && x.Attributes["class"].Value == "interesting-count-text");
                        if (tmpNodeP != null)
                        {
                            strPValue = TrimAnyWhere(tmpNodeP.InnerText);
                        }
                        // The count text is cut at " of ", for example "5 of 7" gives "5" and then
                        // 5; when " of " is missing iY stays -1 and the flag becomes "No".
                        iY = strPValue.IndexOf(" of ");
                        if (iY > 0)
                        {
                            strPValue = strPValue.Substring(0, iY);
                            // A failed parse sets iY to 0, which also gives "No".
                            Int32.TryParse(strPValue, out iY);
                        }
                        // Only a positive count marks the keyword as a favourite, so "0 of 3"
                        // gives "No".
                        strPValue = (iY > 0 ? TAG_IMDB_YES : TAG_IMDB_NO); // Yes or No
                        elmtNode.SetAttribute(TAG_IMDB_FAVORITE, strPValue);
                        // Only a keyword that got its text node (its sodatext div was found) is
                        // added; the Favorite attribute does not count as a child node.
                        if (elmtNode.ChildNodes.Count == 1)
                        {
                            rootNode.AppendChild(elmtNode);
                        }
                    }
                }
                catch
                {
                }
            }

            // Extract information from the HTML code
            if (doc != null && statusGetInfo == IMDBDownloaderStatus.GetMovieParentalGuide)
            {
                // Parental guide page parser: reads the MPAA line and, if it starts with "Rated ",
                // writes the rating into the ContentRating element.
                HtmlNode tmpNode = null;
                HtmlNode tblRootNode = null;
                XmlNode ratingNode;
                Int32 i;
                try
                {
                    // Walks html, body, div#pagecontent and div#tn15main, then div#tn15content
                    // below it.
                    tblRootNode = doc.DocumentNode.ChildNodes["html"].ChildNodes["body"];
                    tblRootNode = tblRootNode.Descendants("div").FirstOrDefault(x => x.Id == "pagecontent");
                    tblRootNode = tblRootNode.Descendants("div").FirstOrDefault(x => x.Id == "tn15main");
                }
                catch
                {
                }
                // MPAA rating
                try
                {
                    tmpNode = tblRootNode.Elements("div").FirstOrDefault(x => x.Id == "tn15content");
                    // tblRootNode is reused here to hold the matching info block, and stays null
                    // if none is found.
                    tblRootNode = null;
                    // Each direct child div whose class contains "info" is checked, and the first
                    // whose text starts with "MPAA" is used.
                    foreach (HtmlNode n in tmpNode.Elements("div").Where(x => x.Attributes.Contains("class") && x.Attributes["class"].Value.Contains("info")))
                    {
                        strPValue = n.InnerText.TrimStart();
                        if (strPValue.StartsWith("MPAA", StringComparison.OrdinalIgnoreCase))
                        {
                            tblRootNode = n;
                            break;
                        }
                    }
                    strPValue = "";
                    // The text comes from that block's child div whose class contains
                    // "info-content".
                    if (tblRootNode != null)
                    {
                        tblRootNode = tblRootNode.Elements("div").FirstOrDefault(x => x.Attributes.Contains("class") && x.Attributes["class"].Value.Contains("info-content"));
                        strPValue = TrimAnyWhere(tblRootNode.InnerText);
                    }
                    // Text without the "Rated " prefix is dropped, so nothing is written and the
                    // main page's rating stays.
                    if (strPValue.StartsWith("Rated ", StringComparison.OrdinalIgnoreCase))
                    {
                        strPValue = strPValue.Substring(6);
                    }
                    else
                    {
                        strPValue = "";
                    }
                    // The reason is cut off, for example "PG-13 for violence" becomes "PG-13".
                    i = strPValue.IndexOf(" for ", StringComparison.OrdinalIgnoreCase);
                    if (i > 0)
                    {
                        strPValue = strPValue.Substring(0, i);
                    }
                    // An existing ContentRating element has its text replaced; if the main page
                    // had none, one is created.
                    if (strPValue.Length > 0)
                    {
                        ratingNode = xml.DocumentElement.SelectSingleNode(TAG_IMDB_CONTENT_RATING);
                        if (ratingNode == null)
                        {
                            ratingNode = xml.DocumentElement.AppendChild(xml.CreateElement(TAG_IMDB_CONTENT_RATING));
                        }
                        ratingNode.InnerText = strPValue;
                    }
                }
                catch
                {
                }
            }

            // Logic of deciding to continue to download or finish the process
            strPValue = "";
            // Picks the next page in a fixed order: awards, full credits, company credits, release
            // information, keywords, parental guide; each link is cleared when taken, so the chain
            // ends once all are used, and a cancel stops it at once.
            if (!e.Cancelled)
            {
                if (urlMovieAwards != "")
                {
                    strPValue = urlMovieAwards;
                    urlMovieAwards = "";
                    // Switching the status here makes the next completion run the parser for that
                    // page.
                    statusGetInfo = IMDBDownloaderStatus.GetMovieAwards;
                }
                else if (urlMovieFullCredits != "")
                {
                    strPValue = urlMovieFullCredits;
                    urlMovieFullCredits = "";
                    statusGetInfo = IMDBDownloaderStatus.GetMovieFullCredits;
                }
                else if (urlMovieCompanyCredits != "")
                {
                    strPValue = urlMovieCompanyCredits;
                    urlMovieCompanyCredits = "";
                    statusGetInfo = IMDBDownloaderStatus.GetMovieCompanyCredits;
                }
                else if (urlMovieReleaseInfo != "")
                {
                    strPValue = urlMovieReleaseInfo;
                    urlMovieReleaseInfo = "";
                    statusGetInfo = IMDBDownloaderStatus.GetMovieReleaseInfo;
                }
                else if (urlMovieKeywords != "")
                {
                    strPValue = urlMovieKeywords;
                    urlMovieKeywords = "";
                    statusGetInfo = IMDBDownloaderStatus.GetMovieKeywords;
                }
                else if (urlMovieParentalGuide != "")
                {
                    strPValue = urlMovieParentalGuide;
                    urlMovieParentalGuide = "";
                    statusGetInfo = IMDBDownloaderStatus.GetMovieParentalGuide;
                }
            }
            // Adds this page's parsing time to the total for the crawl.
            tsProcessDuration = tsProcessDuration.Add(DateTime.Now.Subtract(dtProcessStart));
            // An empty link means nothing else will be fetched, so the crawl ends here.
            if (strPValue == "")
            {
                // The four statistics are appended as the last children of the root; they are
                // skipped when there is no document, for example when the first page failed.
                if (xml != null && xml.DocumentElement != null)
                {
                    elmtNode = xml.CreateElement(TAG_INFOSYS_TOTAL_PAGES);
                    elmtNode.AppendChild(xml.CreateTextNode(totalDownloadedPages.ToString(CultureInfo.InvariantCulture)));
                    xml.DocumentElement.AppendChild(elmtNode);
                    elmtNode = xml.CreateElement(TAG_INFOSYS_TOTAL_DOWNLOAD);
                    elmtNode.AppendChild(xml.CreateTextNode(totalDownloadedBytes.ToString(CultureInfo.InvariantCulture)));
                    xml.DocumentElement.AppendChild(elmtNode);
                    elmtNode = xml.CreateElement(TAG_INFOSYS_DOWNLOAD_DURATION);
                    // Seconds are written with one to four decimals, so 12 seconds gives "12.0"
                    // and 3.25 seconds gives "3.25".
                    elmtNode.AppendChild(xml.CreateTextNode(tsDownloadDuration.TotalSeconds.ToString("####0.0###", CultureInfo.InvariantCulture)));
                    xml.DocumentElement.AppendChild(elmtNode);
                    elmtNode = xml.CreateElement(TAG_INFOSYS_PROCESS_DURATION);
                    elmtNode.AppendChild(xml.CreateTextNode(tsProcessDuration.TotalSeconds.ToString("####0.0###", CultureInfo.InvariantCulture)));
                    xml.DocumentElement.AppendChild(elmtNode);
                }
                // Idle is set before the callback so that the callback can start a new crawl.
                statusGetInfo = IMDBDownloaderStatus.Idle;
                // The callback gets the document built from every page, the starting address, and
                // the error and cancel flags of the last page handled.
                token.CompleteCallback(xml, token.MovieURL, exceptionRaised, e.Cancelled);
                // Only the field is cleared; the callback still holds the document object it was
                // given.
                xml = null;
            }
            else
            {
                // The download clock restarts so that only network time for the next page is
                // added.
                dtDownloadStart = DateTime.Now;
                // The same token is passed again, so the next completion sees the same callback
                // and starting address.
                wclGetInfo.DownloadDataAsync(new Uri(strPValue), token);
            }
        }
        #endregion

        #region Movie Info Helpers

        /// <summary>
        /// Reads an ISO-style period into minutes: "PT2H22M" loses the "P" and "T", leaving
        /// "2H22M"; the hours part gives 2 × 60 = 120, the rest "22M" gives 22, for 142 in total; a
        /// value not starting with "P" gives 0.
        /// </summary>
        private int DateTimeAttributeToDuration(string attributeValue)
        {
            int result;
            int i;
            // Initialize  result to invalid value
            int duration = 0;
            // Trim the value
            attributeValue = attributeValue.TrimStart();
            // The general expected value is: P134M
            // In which P means Period
            // T means Time sperator
            // M means Minute. Can also be H which means hour
            // Only values starting with P are parsed
            if (attributeValue.StartsWith("P", StringComparison.OrdinalIgnoreCase))
            {
                // The letter checks ignore case, so "pt95m" is read the same as "PT95M".
                attributeValue = attributeValue.Substring(1);
                // Remove the leading T if exists
                if (attributeValue.StartsWith("T", StringComparison.OrdinalIgnoreCase) || attributeValue.StartsWith(" ", StringComparison.OrdinalIgnoreCase))
                {
                    attributeValue = attributeValue.Substring(1);
                }
                // Find the Hour if exists
                i = attributeValue.IndexOf("H", StringComparison.OrdinalIgnoreCase);
                // An "H" at index 0 has no digits before it and is ignored; otherwise the digits
                // before it are read as hours.
                if (i > 0)
                {
                    // A failed parse sets result to 0, so that part adds nothing.
                    int.TryParse(attributeValue.Substring(0, i), out result);
                    duration = duration + result * 60;
                    attributeValue = attributeValue.Substring(i + 1);
                }
                // Find the Minute
                i = attributeValue.IndexOf("M", StringComparison.OrdinalIgnoreCase);
                // The minutes are read only from what is left after the hours, for example "22M"
                // gives 22.
                if (i > 0)
                {
                    int.TryParse(attributeValue.Substring(0, i), out result);
                    duration += result;
                }
            }
            // Return the result
            return duration;
        }

        /// <summary>
        /// Reads text such as "142 min" into 142 by parsing everything before the first "min"; the
        /// whole prefix must be a number, so text that also has hours gives 0.
        /// </summary>
        private int DurationStringToDuration(string durationString)
        {
            int result;
            int i;
            // Decoding and collapsing whitespace first means "142&nbsp;min" is read like "142
            // min".
            durationString = TrimAnyWhere(durationString);
            // Initialize  result to invalid value
            int duration = 0;
            // Find the Minute
            i = durationString.IndexOf("min", StringComparison.OrdinalIgnoreCase);
            // "min" at index 0 means there is no number in front, and the result stays 0.
            if (i > 0)
            {
                // A failed parse sets result to 0, so the method returns 0.
                int.TryParse(durationString.Substring(0, i).TrimEnd(), out result);
                duration = result;
            }
            // Return the result
            return duration;
        }

        /// <summary>
        /// Splits date text into year, month and day: one part is a year, two parts are month then
        /// year, three parts are day, month, year; a year found in the wrong place is swapped in,
        /// month names are read from their first three letters, and values outside the allowed
        /// ranges are set to 0.
        /// </summary>
        private void DateStringToDate(string dateString, out int yearValue, out int monthValue, out int dayValue)
        {
            int year = 0;
            int month = 0;
            int day = 0;
            string strYear = "";
            string strMonth = "";
            string strDay = "";
            string strTmp;
            // Hyphens, spaces, slashes, backslashes, commas and dots all split the text, and empty
            // pieces are dropped, so "15 Dec, 1995" gives three parts.
            char[] dateSperators = { '-', ' ', '/', '\\', ',', '.' };
            dateString = TrimAnyWhere(dateString);
            // More than three parts match no case, and all values stay 0.
            String[] splittedDate = dateString.Split(dateSperators, StringSplitOptions.RemoveEmptyEntries);
            // A single part is treated as the year, for example "1995".
            if (splittedDate.Length == 1)
            {
                strYear = splittedDate[0];
            }
            else if (splittedDate.Length == 2)
            {
                strYear = splittedDate[1];
                strMonth = splittedDate[0];
            }
            else if (splittedDate.Length == 3)
            {
                strYear = splittedDate[2];
                strMonth = splittedDate[1];
                strDay = splittedDate[0];
            }
            // Parse string values to integer variables.
            int.TryParse(strYear, out year);
            // Parse failures leave 0, so a month name such as "December" gives 0 here and is read
            // by name further down.
            int.TryParse(strMonth, out month);
            int.TryParse(strDay, out day);

            // Expected values are:
            // Month Day Year
            // Day Month Year
            // Day Year Month
            // Year Month Day
            // Year Day Month
            // Day.Month.Year
            if (splittedDate.Length == 2)
            {
                // For two parts like "1995-12", month holds 1995 and year 12, so they swap to year
                // 1995, month 12.
                if (month > 1000 && year < 1000)
                {
                    int x = month;
                    month = year;
                    year = x;
                    strTmp = strMonth;
                    strMonth = strYear;
                    strYear = strTmp;
                }
            }
            else if (splittedDate.Length == 3)
            {
                // For three parts like "1995-12-15", day holds 1995 and year 15, so they swap to
                // year 1995, day 15.
                if (day > 1000 && year < 1000)
                {
                    int x = day;
                    day = year;
                    year = x;
                    strTmp = strDay;
                    strDay = strYear;
                    strYear = strTmp;
                }
            }
            // A month that starts with a letter is read by its first three letters ignoring case,
            // so "Dec" and "December" both give 12; a name that matches none keeps 0.
            if (strMonth.Length > 0 && char.IsLetter(strMonth[0]))
            {
                if (strMonth.StartsWith("jan", StringComparison.OrdinalIgnoreCase))
                {
                    month = 1;
                }
                else if (strMonth.StartsWith("feb", StringComparison.OrdinalIgnoreCase))
                {
                    month = 2;
                }
                else if (strMonth.StartsWith("mar", StringComparison.OrdinalIgnoreCase))
                {
                    month = 3;
                }
                else if (strMonth.StartsWith("apr", StringComparison.OrdinalIgnoreCase))
                {
                    month = 4;
                }
                else if (strMonth.StartsWith("may", StringComparison.OrdinalIgnoreCase))
                {
                    month = 5;
                }
                else if (strMonth.StartsWith("jun", StringComparison.OrdinalIgnoreCase))
                {
                    month = 6;
                }
                else if (strMonth.StartsWith("jul", StringComparison.OrdinalIgnoreCase))
                {
                    month = 7;
                }
                else if (strMonth.StartsWith("aug", StringComparison.OrdinalIgnoreCase))
                {
                    month = 8;
                }
                else if (strMonth.StartsWith("sep", StringComparison.OrdinalIgnoreCase))
                {
                    month = 9;
                }
                else if (strMonth.StartsWith("oct", StringComparison.OrdinalIgnoreCase))
                {
                    month = 10;
                }
                else if (strMonth.StartsWith("nov", StringComparison.OrdinalIgnoreCase))
                {
                    month = 11;
                }
                else if (strMonth.StartsWith("dec", StringComparison.OrdinalIgnoreCase))
                {
                    month = 12;
                }
            }
            // Check the year
            if (year < 1800 || year > 3000)
            {
                // A year outside 1800 to 3000 clears all three values.
                year = month = day = 0;
            }
            else if (month < 1 || month > 12)
            {
                // A month outside 1 to 12 clears month and day but keeps the year, for example
                // "1995-13" gives 1995 only.
                month = day = 0;
            }
            else
            {
                // The day must fit the month, so 31 February 2001 keeps February 2001 and sets the
                // day to 0.
                int daysInMonth = DateTime.DaysInMonth(year, month);
                if (day < 1 || day > daysInMonth)
                {
                    day = 0;
                }
            }
            // Return the results
            yearValue = year;
            monthValue = month;
            dayValue = day;
        }

        /// <summary>
        /// Returns the first piece of the text that is a whole number from 1800 to 3000, or -1 when
        /// there is none; for example "12 March 1999" skips "12" and "March" and returns 1999.
        /// </summary>
        private int ExtractYear(string dateString)
        {
            // Only hyphens, slashes, backslashes and spaces split the text, so "(1999)" stays one
            // piece and does not parse.
            string[] split = dateString.Split(new char[] { '-', '/', '\\', ' ' });
            int year;
            int result = -1;
            bool parsed;
            foreach (string v in split)
            {
                // Pieces that parse but lie outside the range, such as a day number, are skipped.
                parsed = int.TryParse(v, out year);
                if (parsed && year >= 1800 && year <= 3000)
                {
                    result = year;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// True when the address starts with the http or https title prefix, ignoring case; another
        /// host or path gives false, and a null address throws.
        /// </summary>
        public bool IsIMDBTitleURL(string url)
        {
            return (url.StartsWith(IMDB_TITLE_URL, StringComparison.OrdinalIgnoreCase)
                || url.StartsWith(IMDB_TITLE_URL_S, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Writes a positive number of minutes with a singular or plural word, for example 1 gives
        /// "1 minute" and 95 gives "95 minutes"; zero and negative values give an empty string.
        /// </summary>
        public static string GetUniformDurationString(int duratinInMinutes)
        {
            string value = "";
            if (duratinInMinutes == 1)
            {
                value = duratinInMinutes.ToString(CultureInfo.InvariantCulture) + " minute";
            }
            else if (duratinInMinutes > 1)
            {
                value = duratinInMinutes.ToString(CultureInfo.InvariantCulture) + " minutes";
            }
            return value;
        }

        /// <summary>
        /// Checks the values with the same range rules as DateStringToDate and writes whatever
        /// survives as "day Month year", leaving out zero parts.
        /// </summary>
        public static string GetUniformDateString(int year, int month, int day)
        {
            string value = "";
            // Check the year
            if (year < 1800 || year > 3000)
            {
                // A year outside 1800 to 3000 clears everything, so the result is an empty string.
                day = month = year = 0;
            }
            else if (month < 1 || month > 12)
            {
                month = day = 0;
            }
            else
            {
                // A day that does not fit the month is dropped, so (2001, 2, 31) gives "February
                // 2001".
                int daysInMonth = DateTime.DaysInMonth(year, month);
                if (day < 1 || day > daysInMonth)
                {
                    day = 0;
                }
            }
            // Generate the string
            if (day > 0)
            {
                value += day.ToString(CultureInfo.InvariantCulture) + " ";
            }
            if (month > 0)
            {
                // Each part adds a trailing space, and the final Trim removes the last one, so
                // (1995, 12, 15) gives "15 December 1995".
                switch (month)
                {
                    case 1:
                        value += "January ";
                        break;
                    case 2:
                        value += "February ";
                        break;
                    case 3:
                        value += "March ";
                        break;
                    case 4:
                        value += "April ";
                        break;
                    case 5:
                        value += "May ";
                        break;
                    case 6:
                        value += "June ";
                        break;
                    case 7:
                        value += "July ";
                        break;
                    case 8:
                        value += "August ";
                        break;
                    case 9:
                        value += "September ";
                        break;
                    case 10:
                        value += "October ";
                        break;
                    case 11:
                        value += "November ";
                        break;
                    case 12:
                        value += "December ";
                        break;
                }
            }
            // A year alone, such as (1995, 0, 0), gives "1995".
            if (year > 0)
            {
                value += year.ToString(CultureInfo.InvariantCulture) + " ";
            }
            // Return the reults
            return value.Trim();
        }

        /// <summary>
        /// Resolves a link against a base address: an absolute link is returned through ToURL, a
        /// relative link with an absolute base is joined to the base's protocol, domain and path,
        /// and any other case, including an invalid link or base, gives an empty string.
        /// </summary>
        public string MakeAbsoluteIMDBURL(string url, string baseURL, bool keepQuery, bool keepFragment)
        {
            IMDBURL tmpURL = new IMDBURL(url);
            IMDBURL tmpBaseURL = new IMDBURL(baseURL);
            string value, sPath, bPath;
            int i;
            // Both addresses must be valid; otherwise neither branch runs and the result is empty.
            bool b = tmpURL.IsValid && tmpBaseURL.IsValid;
            value = "";
            // An absolute link ignores the base and keeps its query or fragment only when asked.
            if (b && !tmpURL.IsRelative)
            {
                value = tmpURL.ToURL(keepQuery, keepFragment);
            }
            // A relative base cannot give an absolute result, so that case also returns an empty
            // string.
            if (b && tmpURL.IsRelative && !tmpBaseURL.IsRelative)
            {
                sPath = tmpURL.Path;
                bPath = tmpBaseURL.Path;
                // A path starting with "/" replaces the whole base path.
                if (sPath.StartsWith("/"))
                {
                    bPath = "";
                    sPath = sPath.Substring(1);
                }
                else
                {
                    // Otherwise the base path gets one leading slash and loses one trailing slash,
                    // so a base path of "/title/tt1/" becomes "/title/tt1" and the whole of it is
                    // kept as the directory.
                    if (!bPath.StartsWith("/"))
                    {
                        bPath = "/" + bPath;
                    }
                    if (bPath.EndsWith("/"))
                    {
                        bPath = bPath.Substring(0, bPath.Length - 1);
                    }
                }
                // Leading "./" pieces are removed, so "./awards" becomes "awards".
                while (sPath.StartsWith("./"))
                {
                    sPath = sPath.Substring(2);
                }
                // Each leading "../" removes the last segment of the base path, so "../x" against
                // "/title/tt1" gives "/title" and then ".../title/x".
                while (sPath.StartsWith("../"))
                {
                    sPath = sPath.Substring(3);
                    i = bPath.LastIndexOf('/');
                    if (i >= 0)
                    {
                        bPath = bPath.Substring(0, i);
                    }
                }
                // Joins protocol and domain as IMDBURL gives them, then adds the base path with
                // exactly one slash between in each branch.
                value = tmpBaseURL.Protocol + tmpBaseURL.Domain;
                if (value.EndsWith("/") && bPath.StartsWith("/"))
                {
                    value += bPath.Substring(1);
                }
                else if (!value.EndsWith("/") && !bPath.StartsWith("/"))
                {
                    value = value + "/" + bPath;
                }
                else
                {
                    value += bPath;
                }
                // The link path is added with the same slash rule, so "awards" after "/title/tt1"
                // gives "/title/tt1/awards".
                if (value.EndsWith("/") && sPath.StartsWith("/"))
                {
                    value += sPath.Substring(1);
                }
                else if (!value.EndsWith("/") && !sPath.StartsWith("/"))
                {
                    value = value + "/" + sPath;
                }
                else
                {
                    value += sPath;
                }
                // Query and fragment come only from the link, never from the base.
                if (keepQuery)
                {
                    value += tmpURL.Query;
                }
                if (keepFragment)
                {
                    value += tmpURL.Fragment;
                }
            }
            return value;
        }

        /// <summary>
        /// Decodes HTML entities and then collapses every run of whitespace to one space, dropping
        /// it at the start and end; for example "  Hello&amp;nbsp;\n  World " gives "Hello World",
        /// because the decoded non-breaking space counts as whitespace.
        /// </summary>
        private string TrimAnyWhere(string str)
        {
            // Decoding comes first so that encoded spaces are collapsed like ordinary ones.
            str = WebUtility.HtmlDecode(str);
            StringBuilder sb = new StringBuilder(str);
            int i = 0;
            // Starting as true makes leading whitespace be removed instead of turned into a space.
            bool isWhite = true;
            while (i < sb.Length)
            {
                // The index moves on only after a kept character, so removing one does not skip
                // the next one.
                if (char.IsWhiteSpace(sb[i]))
                {
                    // Whitespace after other whitespace, or at the start, is removed.
                    if (isWhite)
                    {
                        sb.Remove(i, 1);
                    }
                    else
                    {
                        // The first whitespace after text becomes a plain space, so a tab or
                        // newline between words turns into " ".
                        sb.Remove(i, 1);
                        sb.Insert(i, ' ');
                        i++;
                        isWhite = true;
                    }
                }
                else
                {
                    if (isWhite)
                    {
                        isWhite = false;
                    }
                    i++;
                }
            }
            // At most one space can be left at the end, and it is removed here.
            if (sb.Length > 0 && sb[sb.Length - 1] == ' ')
            {
                sb.Remove(sb.Length - 1, 1);
            }
            return sb.ToString();
        }
        #endregion
    }
}
