/*
 * Declares the callback signatures that report finished searches, movie-info fetches and image
 * fetches, and the enumerations for media kind, proxy choice and downloader status.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using System.Xml.XPath;
using HtmlAgilityPack;
using System.Windows.Forms;

namespace BradaVik.IMDB
{
    #region Delegates

    /// <summary>
    /// Each callback returns its result with the query or URL it answered and two flags, so a
    /// handler can tell an error apart from a cancellation.
    /// </summary>
    public delegate void CallbackIMDBSearchComplete(List<IMDBSearchResult> results, string searchQuery, bool error, bool cancel);
    public delegate void CallbackGetIMDBInfoComplete(XmlDocument movieInfo, string imdbURL, bool error, bool cancel);
    public delegate void CallbackGetIMDBImageComplete(Image image, string imageURL, bool error, bool cancel);

    #endregion

    #region Enumerations

    public enum IMDBMediaType
    {
        /// <summary>
        /// None is the first member and so the default value of an unset IMDBMediaType field.
        /// </summary>
        None,
        Movie,
        TVMovie,
        TVSeries,
        TVMiniSeries,
        TVEpisode,
        VideoGame
    }

    public enum IMDBDownloaderProxy
    {
        NoProxy,
        IEProxy,
        Custom
    }

    public enum IMDBDownloaderStatus
    {
        Idle,
        Search,
        GetMovieInfo,
        GetThumbImage,
        // Parts of MovieInfo
        GetMovieMainInfo,
        GetMovieAwards,
        GetMovieFullCredits,
        GetMovieKeywords,
        GetMovieCompanyCredits,
        GetMovieReleaseInfo,
        GetMovieParentalGuide
    }

    #endregion
}
