/*
 * Holds the shared XML document that describes one title under a "Media" root, plus the static
 * helpers that check, normalize, reorder, display and save it. The Parse…String methods turn raw
 * text into one canonical form, or into an empty string when the input is rejected, and
 * IsInfoXMLNodeValid and GetInfoXMLNodesWithIssues apply them to the root's children.
 * XMLNodeToTreeNode and TreeNodeToXMLNode convert between the document and a WinForms tree, with
 * an InfoTreeNodeTag on each tree node recording its kind and index path, while CreateInfoXMLNode
 * supplies empty templates for new nodes. GetWeightOfNode ranks each known child for SortInfoXML
 * and CheckInfoXML, and SaveInformationToDisk writes XML, JSON or plain text after checking the
 * path. Most methods that touch infoXML expect it to be set and to have a root element.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Globalization;
using IMDB = BradaVik.IMDB;

namespace MovieInfoDownloader
{
    /// <summary>
    /// Every member is static and the only mutable state is infoXML, so callers share one document
    /// and no instance is ever needed.
    /// </summary>
    public class App
    {
        public const String TITLE = "Movie Information Downloader";

        /// <summary>
        /// Canonical spellings returned by ParseMPAARatingString; an input that matches one of
        /// these, ignoring case, is replaced by the exact spelling here.
        /// </summary>
        public const String MPAA_RATING_G = "G";
        public const String MPAA_RATING_PG = "PG";
        public const String MPAA_RATING_PG13 = "PG-13";
        public const String MPAA_RATING_R = "R";
        public const String MPAA_RATING_NC17 = "NC-17";
        public const String MPAA_RATING_NR = "NR";
        public const String MPAA_RATING_UR = "UR";

        /// <summary>
        /// Of these descriptions, ParseMPAARatingString accepts only the "Unrated" and "Not Rated"
        /// texts as ratings; the other five are not matched there.
        /// </summary>
        public const String MPAA_RATING_G_DESC = "General Audiences";
        public const String MPAA_RATING_PG_DESC = "Parental Guidance Suggested";
        public const String MPAA_RATING_PG13_DESC = "Parents Strongly Cautioned";
        public const String MPAA_RATING_R_DESC = "Restricted";
        public const String MPAA_RATING_NC17_DESC = "Adults Only";
        public const String MPAA_RATING_NR_DESC = "Not Rated";
        public const String MPAA_RATING_UR_DESC = "Unrated";

        /// <summary>
        /// The only separator ParseYearString accepts in a year range, so "2010–2015" parses but
        /// "2010-2015" with an ASCII hyphen fails the integer parse and is rejected.
        /// </summary>
        public const Char CHAR_EN_DASH = '–';
        /// <summary>
        /// GetReadableNodeName repeats this character three times as the label for nodes whose name
        /// begins with "#" or is blank.
        /// </summary>
        public const Char CHAR_HORIZONTAL_BAR = '―';

        /// <summary>
        /// These three names match the formats SaveInformationToDisk compares against, ignoring
        /// case; any other string makes it return an unsupported-format message.
        /// </summary>
        public static readonly String[] SAVE_FORMATS = { "XML", "JSON", "TXT" };
        /// <summary>
        /// Encoding.UTF8 writes a byte order mark, so the JSON and TXT files produced here start
        /// with one.
        /// </summary>
        public static readonly Encoding ENCODING = Encoding.UTF8;

        /// <summary>
        /// The single document every editing, checking, sorting and saving method works on; its
        /// root is expected to be named "Media", and nearly all methods dereference it and its
        /// DocumentElement without a null check.
        /// </summary>
        public static XmlDocument infoXML;

        /// <summary>
        /// Accepts a single year in 1800–3000 or a range "start–end" joined by an en dash, and
        /// returns it rebuilt with invariant digits, or "" for null or rejected input. Examples:
        /// "1999" gives "1999", "1799" gives "", "2010 – 2015" gives "2010–2015", "2016–" stays
        /// "2016–", and "2015–2010" gives "" because the end must be later than the start.
        /// </summary>
        public static String ParseYearString(String year)
        {
            if (year != null)
            {
                Boolean isValid;
                Int32 iyear;
                Int32 yearIDX;

                // No en dash means the whole string must be one integer year; Int32.TryParse with
                // default styles tolerates surrounding spaces, so " 1999 " passes.
                yearIDX = year.IndexOf(CHAR_EN_DASH);
                if (yearIDX == -1)
                {
                    isValid = Int32.TryParse(year, out iyear);
                    if (isValid)
                    {
                        // The bounds are inclusive, so 1800 and 3000 both pass while 1799 and 3001
                        // are rejected.
                        isValid = (iyear >= 1800) && (iyear <= 3000);
                    }
                    if (isValid)
                    {
                        year = iyear.ToString(CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        year = "";
                    }
                }
                else
                {
                    String syear;
                    String eyear;
                    Int32 isyear;
                    Int32 ieyear;

                    // Both halves are trimmed before parsing; a half that fails TryParse leaves
                    // its value at 0, and the checks below use that 0 to spot an open-ended range.
                    syear = year.Substring(0, yearIDX).Trim();
                    eyear = year.Substring(yearIDX + 1).Trim();
                    Int32.TryParse(syear, out isyear);
                    Int32.TryParse(eyear, out ieyear);

                    isValid = false;
                    // An end value of 0 is only accepted when the text after the dash is empty,
                    // which separates an open range such as "2016–" from one whose end parsed to 0
                    // or failed to parse.
                    if ((isyear >= 1800) && (isyear <= 3000) && (ieyear == 0))
                    {
                        isValid = (eyear.Length == 0); // "2016–" counts as valid, "2016–0" doesn't
                    }
                    // A closed range needs both ends in range and a strictly later end, so
                    // "2010–2010" is rejected along with reversed ranges.
                    if ((isyear >= 1800) && (isyear <= 3000) && (ieyear >= 1800) && (ieyear <= 3000) && (ieyear > isyear))
                    {
                        isValid = true;
                    }

                    // The output is rebuilt from the parsed integers, so leading zeros and spaces
                    // around the dash vanish: "2010 – 02015" becomes "2010–2015".
                    if (isValid && (ieyear > 0))
                    {
                        year = isyear.ToString(CultureInfo.InvariantCulture) + CHAR_EN_DASH + ieyear.ToString(CultureInfo.InvariantCulture);
                    }
                    else if (isValid && (ieyear == 0))
                    {
                        year = isyear.ToString(CultureInfo.InvariantCulture) + CHAR_EN_DASH;
                    }
                    else
                    {
                        year = "";
                    }
                }
            }
            else
            {
                year = "";
            }

            return year;
        }

        /// <summary>
        /// Normalizes a numeric score to one decimal place with a dot, e.g. "7" becomes "7.0" and
        /// "10" becomes "10.0"; null, text that is not a number, and values outside 0–10 give "".
        /// </summary>
        public static String ParseRatingString(String rating)
        {
            if (rating != null)
            {
                Boolean isValid;
                Double numRating;

                // Invariant culture makes the dot the decimal separator whatever the machine's
                // settings; AllowThousands means "1,234" parses as 1234, which the range check
                // then rejects.
                isValid = Double.TryParse(rating, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out numRating);
                if (isValid)
                {
                    isValid = (numRating >= 0.0) && (numRating <= 10);
                }
                if (isValid)
                {
                    // "F1" rounds to exactly one decimal, so any accepted value comes back in the
                    // same "d.d" or "10.0" shape.
                    rating = numRating.ToString(@"F1", CultureInfo.InvariantCulture);
                }
                else
                {
                    rating = "";
                }
            }
            else
            {
                rating = "";
            }

            return rating;
        }

        /// <summary>
        /// Compares the trimmed input with each MPAA code and then with the "Unrated" and "Not
        /// Rated" descriptions, ignoring case, stopping at the first match and returning the
        /// canonical spelling. For example " pg-13 " gives "PG-13" and "not rated" gives "Not
        /// Rated", while any other rating system's label gives "".
        /// </summary>
        public static String ParseMPAARatingString(String contentRating)
        {
            Boolean isValid = false;

            if (contentRating != null)
            {
                // Trimming happens before the comparisons so surrounding whitespace never causes a
                // miss; the returned value is always a constant, never the caller's spelling.
                contentRating = contentRating.Trim();

                if (!isValid)
                {
                    isValid = (String.Compare(contentRating, MPAA_RATING_G, true) == 0);
                    if (isValid)
                    {
                        contentRating = MPAA_RATING_G;
                    }
                }
                if (!isValid)
                {
                    isValid = (String.Compare(contentRating, MPAA_RATING_PG, true) == 0);
                    if (isValid)
                    {
                        contentRating = MPAA_RATING_PG;
                    }
                }
                if (!isValid)
                {
                    isValid = (String.Compare(contentRating, MPAA_RATING_PG13, true) == 0);
                    if (isValid)
                    {
                        contentRating = MPAA_RATING_PG13;
                    }
                }
                if (!isValid)
                {
                    isValid = (String.Compare(contentRating, MPAA_RATING_R, true) == 0);
                    if (isValid)
                    {
                        contentRating = MPAA_RATING_R;
                    }
                }
                if (!isValid)
                {
                    isValid = (String.Compare(contentRating, MPAA_RATING_NC17, true) == 0);
                    if (isValid)
                    {
                        contentRating = MPAA_RATING_NC17;
                    }
                }
                if (!isValid)
                {
                    isValid = (String.Compare(contentRating, MPAA_RATING_UR, true) == 0);
                    if (isValid)
                    {
                        contentRating = MPAA_RATING_UR;
                    }
                }
                if (!isValid)
                {
                    isValid = (String.Compare(contentRating, MPAA_RATING_NR, true) == 0);
                    if (isValid)
                    {
                        contentRating = MPAA_RATING_NR;
                    }
                }
                // After the seven codes, only the two description texts are tried; "Restricted" or
                // "General Audiences" fall through and end up as "".
                if (!isValid)
                {
                    isValid = (String.Compare(contentRating, MPAA_RATING_UR_DESC, true) == 0);
                    if (isValid)
                    {
                        contentRating = MPAA_RATING_UR_DESC;
                    }
                }
                if (!isValid)
                {
                    isValid = (String.Compare(contentRating, MPAA_RATING_NR_DESC, true) == 0);
                    if (isValid)
                    {
                        contentRating = MPAA_RATING_NR_DESC;
                    }
                }
            }

            // Each branch above sets isValid only on a match, so reaching here with false covers
            // both a null input and an input no branch recognized.
            if (!isValid)
            {
                contentRating = "";
            }

            return contentRating;
        }

        public static String ParseIMDBURLString(String imdbURL)
        {
            Boolean isValid = false;

            String imdbID = "";

            if (imdbURL != null)
            {
                imdbURL = imdbURL.Trim();

                if (imdbURL.StartsWith("http://www.imdb.com/title/", StringComparison.OrdinalIgnoreCase))
                {
                    isValid = true;
                    imdbID = imdbURL.Substring("http://www.imdb.com/title/".Length);
                }
                else if (imdbURL.StartsWith("https://www.imdb.com/title/", StringComparison.OrdinalIgnoreCase))
                {
                    isValid = true;
                    imdbID = imdbURL.Substring("https://www.imdb.com/title/".Length);
                }

                if (isValid)
                {
                    // The trailing slash is required and then dropped before the ID check, so
                    // ".../title/tt0000123/" passes while ".../title/tt0000123" gives "".
                    isValid = imdbID.EndsWith("/");
                    if (isValid)
                    {
                        imdbID = imdbID.Substring(0, imdbID.Length - 1);
                    }
                }

                if (isValid)
                {
                    // Only the length of the parsed ID is tested; its trimmed value is discarded
                    // and the caller's URL text is what comes back.
                    isValid = (ParseIMDBIDString(imdbID).Length > 0);
                }
            }

            if (!isValid)
            {
                imdbURL = "";
            }

            return imdbURL;
        }

        /// <summary>
        /// Accepts "tt" (any case) followed by a positive integer with no spaces inside, returning
        /// the trimmed input unchanged, e.g. "TT0000123" stays "TT0000123"; "tt0", "tt12a", "tt 12"
        /// and a number too large for Int32 all give "".
        /// </summary>
        public static String ParseIMDBIDString(String imdbID)
        {
            Boolean isValid;
            Int32 numID = -1;

            if (imdbID != null)
            {
                imdbID = imdbID.Trim();

                isValid = imdbID.StartsWith("tt", StringComparison.OrdinalIgnoreCase);
                if (isValid)
                {
                    // The space test runs after Trim, so it only rejects spaces inside the value,
                    // which Int32.TryParse would otherwise accept between "tt" and the digits.
                    isValid = (imdbID.IndexOf(' ') == -1);
                }

                if (isValid)
                {
                    // Leading zeros are kept in the returned text because only the parsed number,
                    // not a reformatted string, is used for the check.
                    isValid = Int32.TryParse(imdbID.Substring("tt".Length), out numID);
                }

                if (isValid)
                {
                    isValid = (numID > 0);
                }

                if (!isValid)
                {
                    imdbID = "";
                }
            }
            else
            {
                imdbID = "";
            }

            return imdbID;
        }

        /// <summary>
        /// Reads a running time written as "1 minute", "&lt;n&gt; minutes", "&lt;n&gt; min" or a
        /// bare "&lt;n&gt;" (suffixes ignore case) and hands the positive minute count to
        /// IMDBInfoProvider.GetUniformDurationString; anything else, zero or null gives "".
        /// </summary>
        public static String ParseDurationString(String duration)
        {
            Boolean isValid = false;
            Int32 nduration = 0;

            if (duration != null)
            {
                duration = duration.Trim();

                // "1 minute" is handled on its own because the plural branch needs the " minutes"
                // suffix; "1 minutes" still works through that branch.
                if (String.Compare(duration, "1 minute", true) == 0)
                {
                    nduration = 1;
                    isValid = true;
                }
                else if (duration.EndsWith(" minutes", StringComparison.OrdinalIgnoreCase))
                {
                    // 8 is the length of " minutes", so "120 minutes" leaves "120"; a failed parse
                    // leaves 0 and the positive test rejects it.
                    Int32.TryParse(duration.Substring(0, duration.Length - 8).TrimEnd(), out nduration);
                    isValid = (nduration > 0);
                }
                else if (duration.EndsWith(" min", StringComparison.OrdinalIgnoreCase))
                {
                    // 4 is the length of " min", so "95 min" leaves "95"; this test comes after
                    // the " minutes" one because " minutes" does not end with " min".
                    Int32.TryParse(duration.Substring(0, duration.Length - 4).TrimEnd(), out nduration);
                    isValid = (nduration > 0);
                }
                else
                {
                    // With no recognized suffix the whole trimmed text must be an integer, so "95"
                    // passes while "1h 35m" gives "".
                    Int32.TryParse(duration, out nduration);
                    isValid = (nduration > 0);
                }
            }

            // The nduration > 0 test repeats what each branch already set in isValid, so only a
            // positive count reaches the formatter.
            if (isValid && (nduration > 0))
            {
                duration = IMDB.IMDBInfoProvider.GetUniformDurationString(nduration);
            }
            else
            {
                duration = "";
            }

            return duration;
        }

        /// <summary>
        /// Parses a year, month-year or day-month-year date, numeric or with English month names,
        /// and passes the parts to IMDBInfoProvider.GetUniformDateString; a missing day or month is
        /// passed as 0. Example: "21 May 2016" splits into "21", "May", "2016" and yields year
        /// 2016, month 5, day 21. Null, more than three tokens, or out-of-range parts give "".
        /// </summary>
        public static String ParseDateString(String date)
        {
            Boolean isValid = false;

            Int32 ipart = 0;
            Int32 mpart = 0;
            Int32 dpart = 0;
            String ms, s1, s2, s3;

            if (date == null)
            {
                date = "";
            }
            date = date.Trim();

            // Dash, space, slash, backslash, comma and dot all separate tokens, and splitting
            // keeps empty tokens, so the count of tokens decides which positions mean year, month
            // and day.
            String[] tokens = date.Split(new Char[] { '-', ' ', '/', '\\', ',', '.' });
            // Positions are read from the end: the last token is taken as the year, the one before
            // it as the month and the first of three as the day, matching "day month year" order.
            if (tokens.Length == 1)
            {
                s1 = tokens[0];
                s2 = ""; // month
                s3 = ""; // day
            }
            else if (tokens.Length == 2)
            {
                s1 = tokens[1];
                s2 = tokens[0]; // month
                s3 = ""; // day
            }
            else if (tokens.Length == 3)
            {
                s1 = tokens[2];
                s2 = tokens[1]; // month
                s3 = tokens[0]; // day
            }
            else
            {
                s1 = "";
                s2 = "";
                s3 = "";
            }
            // Failed parses leave 0, which the range checks below reject; a month name also leaves
            // 0 here and is resolved further down.
            Int32.TryParse(s1, out ipart);
            Int32.TryParse(s2, out mpart);
            Int32.TryParse(s3, out dpart);

            // Year-first input is recognized by a value over 1000 in the first position and under
            // 1000 in the last, and the two are swapped. "2016-05" starts as month 2016, year 5
            // and becomes year 2016, month 5; "2016-05-21" becomes year 2016, month 5, day 21.
            if (tokens.Length == 2)
            {
                if ((mpart > 1000) && (ipart < 1000))
                {
                    Int32 ypart = mpart;
                    mpart = ipart;
                    ipart = ypart;
                    ms = s2;
                    s2 = s1;
                    s1 = ms;
                }
            }
            else if (tokens.Length == 3)
            {
                if ((dpart > 1000) && (ipart < 1000))
                {
                    Int32 ypart = dpart;
                    dpart = ipart;
                    ipart = ypart;
                    ms = s3;
                    s3 = s1;
                    s1 = ms;
                }
            }

            // Month names are looked up only when the month token starts with a letter, so numeric
            // months keep their parsed value; an unknown word leaves the month at 0 and fails
            // validation.
            if ((s2.Length > 0) && Char.IsLetter(s2[0]))
            {
                if (s2.EndsWith("."))
                {
                    s2 = s2.Substring(0, s2.Length - 1);
                }
                // Each month accepts its three-letter abbreviation or full English name, ignoring
                // case; September also accepts "Sept" and May has only one form.
                if (String.Compare(s2, "Jan", true) == 0 || String.Compare(s2, "January", true) == 0)
                {
                    mpart = 1;
                }
                else if (String.Compare(s2, "Feb", true) == 0 || String.Compare(s2, "February", true) == 0)
                {
                    mpart = 2;
                }
                else if (String.Compare(s2, "Mar", true) == 0 || String.Compare(s2, "March", true) == 0)
                {
                    mpart = 3;
                }
                else if (String.Compare(s2, "Apr", true) == 0 || String.Compare(s2, "April", true) == 0)
                {
                    mpart = 4;
                }
                else if (String.Compare(s2, "May", true) == 0)
                {
                    mpart = 5;
                }
                else if (String.Compare(s2, "Jun", true) == 0 || String.Compare(s2, "June", true) == 0)
                {
                    mpart = 6;
                }
                else if (String.Compare(s2, "Jul", true) == 0 || String.Compare(s2, "July", true) == 0)
                {
                    mpart = 7;
                }
                else if (String.Compare(s2, "Aug", true) == 0 || String.Compare(s2, "August", true) == 0)
                {
                    mpart = 8;
                }
                else if (String.Compare(s2, "Sep", true) == 0 || String.Compare(s2, "Sept", true) == 0 || String.Compare(s2, "September", true) == 0)
                {
                    mpart = 9;
                }
                else if (String.Compare(s2, "Oct", true) == 0 || String.Compare(s2, "October", true) == 0)
                {
                    mpart = 10;
                }
                else if (String.Compare(s2, "Nov", true) == 0 || String.Compare(s2, "November", true) == 0)
                {
                    mpart = 11;
                }
                else if (String.Compare(s2, "Dec", true) == 0 || String.Compare(s2, "December", true) == 0)
                {
                    mpart = 12;
                }
            }

            // The year must lie in 1800–3000 for every form; the month is checked only when one
            // was supplied, and the day only in the three-token form.
            if (tokens.Length == 1)
            {
                isValid = (ipart >= 1800) && (ipart <= 3000);
            }
            else if (tokens.Length == 2)
            {
                isValid = (ipart >= 1800) && (ipart <= 3000) && (mpart >= 1) && (mpart <= 12);
            }
            else if (tokens.Length == 3)
            {
                isValid = (ipart >= 1800) && (ipart <= 3000) && (mpart >= 1) && (mpart <= 12);
                if (isValid)
                {
                    // DaysInMonth makes the day check respect month length and leap years, so
                    // "29-02-2016" passes while "29-02-2015" and "31 Apr 2016" are rejected.
                    Int32 d = DateTime.DaysInMonth(ipart, mpart);
                    isValid = (dpart >= 1) && (dpart <= d);
                }
            }

            if (isValid)
            {
                date = IMDB.IMDBInfoProvider.GetUniformDateString(ipart, mpart, dpart);
            }
            else
            {
                date = "";
            }

            return date;
        }

        /// <summary>
        /// Maps a name to an IMDBMediaType through Enum.TryParse with case ignored, after trimming,
        /// so "tvseries" gives TVSeries; null or an unparsable string gives None, which callers
        /// treat as invalid.
        /// </summary>
        public static IMDB.IMDBMediaType ParseMediaTypeIDString(String mediaTypeID)
        {
            Boolean isValid = false;
            IMDB.IMDBMediaType nMediaTypeID = IMDB.IMDBMediaType.None;

            if (mediaTypeID != null)
            {
                isValid = Enum.TryParse(mediaTypeID.Trim(), true, out nMediaTypeID);
            }

            if (!isValid)
            {
                nMediaTypeID = IMDB.IMDBMediaType.None;
            }

            return nMediaTypeID;
        }

        /// <summary>
        /// Reports whether the path has both a directory part and a file name, and creates the
        /// directory when it does not exist. It returns false for a bare file name such as
        /// "info.xml", since its directory part is empty, but throws an Exception with a readable
        /// message for malformed paths or a directory that cannot be created; SaveInformationToDisk
        /// turns those messages into its result.
        /// </summary>
        private static Boolean IsFilePathValid(String filePath)
        {
            String directoryPath = "";
            String fileName = "";

            Char[] invalidFileNameChars = Path.GetInvalidFileNameChars();
            Char[] invalidPathChars = Path.GetInvalidPathChars();

            try
            {
                // Path.GetDirectoryName throws on some malformed paths; the catch replaces that
                // with a message naming the whole path.
                directoryPath = Path.GetDirectoryName(filePath);
            }
            catch
            {
                directoryPath = "";
                throw new Exception("File path \"" + filePath + "\" is invalid.");
            }

            if ((directoryPath.Length > 0) && (directoryPath.IndexOfAny(invalidPathChars) >= 0))
            {
                directoryPath = "";
                throw new Exception("File path \"" + filePath + "\" is invalid.");
            }

            try
            {
                // Creating the directory happens while checking, so a successful call leaves the
                // folder on disk even if the later file name check or the write itself fails.
                if ((directoryPath.Length > 0) && (!Directory.Exists(directoryPath)))
                {
                    // This command will throw an exception if the directoryPath contains illegal characters
                    Directory.CreateDirectory(directoryPath);
                }
            }
            catch
            {
                // This exception basically will be thrown when the directoryPath contains invalid characters
                throw new Exception("Unable to create directory \"" + directoryPath + "\".");
            }

            try
            {
                if (directoryPath.Length > 0)
                {
                    // The file name is only extracted when a directory part exists; otherwise it
                    // stays "" and the method returns false.
                    fileName = Path.GetFileName(filePath);
                }
            }
            catch
            {
                fileName = "";
                throw new Exception("File path \"" + filePath + "\" is invalid.");
            }

            if ((directoryPath.Length > 0) && (fileName.Length > 0) && (fileName.IndexOfAny(invalidFileNameChars) >= 0))
            {
                fileName = "";
                throw new Exception("File path \"" + filePath + "\" is invalid.");
            }

            // Both parts must be non-empty: a path ending in a separator has a directory but no
            // file name and also gives false.
            return ((directoryPath.Length > 0) && (fileName.Length > 0));
        }

        /// <summary>
        /// Converts one element to JSON text by recursion, building an object skeleton and
        /// inserting members at a moving offset i that always points just before the closing line.
        /// With returnOnlyValue false the result is a "Name": value member; with true it is a bare
        /// value for use inside an array. Child elements that share a name, ignoring case, become
        /// one array placed where the first of them appears.
        /// </summary>
        private static String XMLNodeToJSON(XmlNode xmlNode, Boolean returnOnlyValue)
        {
            StringBuilder retVal;
            Int32 i = 0;
            Int32 numChildNodes = xmlNode.ChildNodes.Count;
            Int32 numAttrNodes = xmlNode.Attributes.Count;
            List<Int32> childMap;
            List<Int32> sameNameMap;
            Int32 numRemainingSubNodes;
            Int32 j;
            Int32 numSubNodes;
            String text = "";
            String part;
            String[] lines;
            Int32 numLines;
            Int32 numLinesMinus1;

            // childMap holds the ChildNodes indexes of element children, while text children are
            // joined into one string through FullTrim; other node types, such as comments, are
            // left out of the output.
            childMap = new List<Int32>();
            for (j = 0; j < numChildNodes; j++)
            {
                if (xmlNode.ChildNodes[j].NodeType == XmlNodeType.Text)
                {
                    text += FullTrim(xmlNode.ChildNodes[j].InnerText) + " ";
                }
                else if (xmlNode.ChildNodes[j].NodeType == XmlNodeType.Element)
                {
                    childMap.Add(j);
                }
            }
            numSubNodes = childMap.Count;

            // Backslashes are escaped before quotes so the backslash added for a quote is not
            // doubled again.
            text = text.Replace("\\", "\\\\").Replace("\"", "\\\"").TrimEnd();

            // A node with no child elements and no attributes becomes a plain string, e.g.
            // <Genre>Drama</Genre> gives "Genre": "Drama", or the indented "Drama" inside an
            // array.
            if ((numSubNodes == 0) && (numAttrNodes == 0))
            {
                if (returnOnlyValue)
                {
                    part = ("  \"" + text + "\"");
                }
                else
                {
                    part = ("\"" + xmlNode.Name.Replace("\"", "\\\"") + "\": \"" + text + "\"");
                }
                retVal = new StringBuilder(part);
                i = part.Length;
            }
            else
            {
                // Otherwise a skeleton of an opening line, an empty line and a closing brace is
                // built; i is set just after the opening line so every inserted member lands
                // before the closing brace, in order.
                if (returnOnlyValue)
                {
                    part = ("  {" + Environment.NewLine);
                    retVal = new StringBuilder(part + Environment.NewLine + "  }");
                }
                else
                {
                    part = ("\"" + xmlNode.Name.Replace("\"", "\\\"") + "\": {" + Environment.NewLine);
                    retVal = new StringBuilder(part + Environment.NewLine + "}");
                }
                i = part.Length;
                // Text mixed with child elements or attributes is kept as a member named after the
                // element itself, e.g. <Duration Description="x">120 min</Duration> gives a
                // "Duration" member inside the "Duration" object.
                if (text.Length > 0)
                {
                    part = ("\"" + xmlNode.Name.Replace("\"", "\\\"") + "\": \"" + text + "\"," + Environment.NewLine);
                    retVal.Insert(i, part);
                    i += part.Length;
                }
            }
            // Every attribute becomes a string member with its value escaped and passed through
            // FullTrim, followed by a comma and a new line.
            for (j = 0; j < numAttrNodes; j++)
            {
                part = ("\"" + xmlNode.Attributes[j].Name.Replace("\"", "\\\"") + "\": \"" + FullTrim(xmlNode.Attributes[j].Value.Replace("\\", "\\\\").Replace("\"", "\\\"")) + "\"," + Environment.NewLine);
                retVal.Insert(i, part);
                i += part.Length;
            }
            // When attributes are the last members written, the comma after the final one is cut
            // by stepping i back over ",NewLine" and removing it.
            if ((numAttrNodes > 0) && (numSubNodes == 0))
            {
                i -= ("," + Environment.NewLine).Length;
                retVal.Remove(i, ("," + Environment.NewLine).Length);
            }

            // Each pass takes the first remaining child and collects every later child with the
            // same name, so groups are emitted in order of their first occurrence.
            while (childMap.Count > 0)
            {
                part = xmlNode.ChildNodes[childMap[0]].Name;
                sameNameMap = new List<Int32>();
                sameNameMap.Add(childMap[0]);
                numRemainingSubNodes = childMap.Count;
                for (j = 1; j < numRemainingSubNodes; j++)
                {
                    if (String.Compare(part, xmlNode.ChildNodes[childMap[j]].Name, StringComparison.InvariantCultureIgnoreCase) == 0)
                    {
                        sameNameMap.Add(childMap[j]);
                    }
                }
                // Two or more same-named children become an array whose items are rendered with
                // returnOnlyValue true; each item is removed from childMap so it is not emitted
                // again. For <Genres> holding two <Genre> elements, the result is "Genres": {
                // "Genre": [ "Drama", "Crime" ] }.
                if (sameNameMap.Count > 1)
                {
                    part = ("\"" + xmlNode.ChildNodes[sameNameMap[0]].Name.Replace("\"", "\\\"") + "\": [" + Environment.NewLine);
                    retVal.Insert(i, part);
                    i += part.Length;
                    while (sameNameMap.Count > 0)
                    {
                        part = (XMLNodeToJSON(xmlNode.ChildNodes[sameNameMap[0]], true) + "," + Environment.NewLine);
                        retVal.Insert(i, part);
                        i += part.Length;
                        childMap.Remove(sameNameMap[0]);
                        sameNameMap.RemoveAt(0);
                    }
                    // The comma after the last array item is replaced by a line with "]," so the
                    // array itself is followed by a comma like any other member.
                    i -= ("," + Environment.NewLine).Length;
                    retVal.Remove(i, ("," + Environment.NewLine).Length);
                    part = ("" + Environment.NewLine + "]," + Environment.NewLine);
                    retVal.Insert(i, part);
                    i += part.Length;
                }
                else
                {
                    // A child with a unique name is written as a normal member; it is always
                    // childMap[0], so RemoveAt(0) drops the right entry.
                    part = (XMLNodeToJSON(xmlNode.ChildNodes[sameNameMap[0]], false) + "," + Environment.NewLine);
                    retVal.Insert(i, part);
                    i += part.Length;
                    sameNameMap.RemoveAt(0);
                    childMap.RemoveAt(0);
                }
            }
            // After child members the last trailing comma is removed; the attribute-only case was
            // handled earlier, so each object ends without a dangling comma.
            if (numSubNodes > 0)
            {
                i -= ("," + Environment.NewLine).Length;
                retVal.Remove(i, ("," + Environment.NewLine).Length);
            }

            // Re-indents the finished text: every line except the first and last gets two spaces,
            // or four for array items, and since each recursion level does this again, deeper
            // members end up indented further.
            lines = retVal.ToString().Split(new String[] { Environment.NewLine }, StringSplitOptions.None);
            retVal = new StringBuilder("");
            numLines = lines.Length;
            numLinesMinus1 = numLines - 1;
            for (j = 0; j < numLines; j++)
            {
                if ((j > 0) && (j < numLinesMinus1))
                {
                    if (returnOnlyValue)
                    {
                        retVal.Append("    " + lines[j]);
                    }
                    else
                    {
                        retVal.Append("  " + lines[j]);
                    }
                }
                else
                {
                    retVal.Append(lines[j]);
                }

                if (j < numLinesMinus1)
                {
                    retVal.Append(Environment.NewLine);
                }
            }

            return retVal.ToString();
        }

        /// <summary>
        /// Formats one node as a "[Name]" header, then "Name: text" when it has text children, then
        /// one "Name: value" line per attribute whose trimmed value is not empty. Child elements
        /// are not visited here; SaveInfoAsTXT walks the levels itself. The block ends with a new
        /// line.
        /// </summary>
        private static String XMLNodeToText(XmlNode xmlNode)
        {
            Int32 i, n;
            String text;
            String line;
            StringBuilder retVal = new StringBuilder("");

            text = "";
            n = xmlNode.ChildNodes.Count;
            for (i = 0; i < n; i++)
            {
                if (xmlNode.ChildNodes[i].NodeType == XmlNodeType.Text)
                {
                    // Text children are joined with single spaces after FullTrim, so text broken
                    // across lines or split around child elements becomes one line.
                    text += FullTrim(xmlNode.ChildNodes[i].InnerText) + " ";
                }
            }
            text = text.TrimEnd();

            retVal.Append("[" + xmlNode.Name + "]" + Environment.NewLine);
            if (text.Length > 0)
            {
                retVal.Append(xmlNode.Name + ": " + text + Environment.NewLine);
            }
            n = xmlNode.Attributes.Count;
            for (i = 0; i < n; i++)
            {
                line = FullTrim(xmlNode.Attributes[i].Value);
                if (line.Length > 0)
                {
                    retVal.Append(xmlNode.Attributes[i].Name + ": " + line + Environment.NewLine);
                }
            }

            return retVal.ToString();
        }

        /// <summary>
        /// Writes infoXML through XmlDocument.Save, keeping element order, attributes and the
        /// document's own formatting settings.
        /// </summary>
        private static void SaveInfoAsXML(String filePath)
        {
            infoXML.Save(filePath);
        }

        /// <summary>
        /// The root member produced by XMLNodeToJSON is wrapped in braces, with the opening and
        /// closing braces sharing the first and last lines of that member.
        /// </summary>
        private static void SaveInfoAsJSON(String filePath)
        {
            File.WriteAllText(filePath, "{" + XMLNodeToJSON(infoXML.DocumentElement, false) + "}", ENCODING);
        }

        /// <summary>
        /// Writes the root block, then for each element child a separator line of ";" and 120
        /// dashes, that child's block and one block per grandchild element; levels deeper than
        /// grandchildren are not written. Any failure closes the writer and is rethrown as one
        /// Exception naming the file.
        /// </summary>
        private static void SaveInfoAsTXT(String filePath)
        {
            Int32 i, n, k, m;
            List<Int32> childMap;
            List<Int32> grandChildMap;
            StreamWriter sw = null;

            try
            {
                sw = new StreamWriter(filePath, false, ENCODING);

                n = infoXML.DocumentElement.ChildNodes.Count;
                childMap = new List<Int32>();
                for (i = 0; i < n; i++)
                {
                    if (infoXML.DocumentElement.ChildNodes[i].NodeType == XmlNodeType.Element)
                    {
                        childMap.Add(i);
                    }
                }

                // XMLNodeToText already ends its block with a new line and WriteLine adds another,
                // so a blank line follows every block.
                sw.WriteLine(";" + new String('-', 120));
                sw.WriteLine(XMLNodeToText(infoXML.DocumentElement));

                n = childMap.Count;
                for (i = 0; i < n; i++)
                {
                    // Grandchild element indexes are collected first so text and other non-element
                    // children are skipped when the blocks are written.
                    m = infoXML.DocumentElement.ChildNodes[childMap[i]].ChildNodes.Count;
                    grandChildMap = new List<Int32>();
                    for (k = 0; k < m; k++)
                    {
                        if (infoXML.DocumentElement.ChildNodes[childMap[i]].ChildNodes[k].NodeType == XmlNodeType.Element)
                        {
                            grandChildMap.Add(k);
                        }
                    }

                    sw.WriteLine(";" + new String('-', 120));
                    sw.WriteLine(XMLNodeToText(infoXML.DocumentElement.ChildNodes[childMap[i]]));

                    m = grandChildMap.Count;
                    for (k = 0; k < m; k++)
                    {
                        sw.WriteLine(XMLNodeToText(infoXML.DocumentElement.ChildNodes[childMap[i]].ChildNodes[grandChildMap[k]]));
                    }
                }
            }
            catch
            {
                if (sw != null)
                {
                    sw.Close();
                    sw.Dispose();
                }

                throw new Exception("Could not write to text file \"" + filePath + "\".");
            }

            // The writer is only closed here on success; the catch above closes it before
            // throwing, so each path closes it once.
            if (sw != null)
            {
                sw.Close();
                sw.Dispose();
            }
        }

        /// <summary>
        /// Returns "" on success or a human-readable error message: an invalid path, an unsupported
        /// format, or the message of any exception thrown while checking the path or writing.
        /// Arguments are trimmed first, and a null argument fails inside the try so its message is
        /// returned too.
        /// </summary>
        public static String SaveInformationToDisk(String filePath, String fileFormat)
        {
            String error = "";

            try
            {
                fileFormat = fileFormat.Trim();
                filePath = filePath.Trim();

                // The path check runs before the format check, so an unsupported format with a bad
                // path reports the path problem; the check may also create the target directory.
                if (IsFilePathValid(filePath))
                {
                    if (String.Compare(fileFormat, "XML", StringComparison.InvariantCultureIgnoreCase) == 0)
                    {
                        SaveInfoAsXML(filePath);
                    }
                    else if (String.Compare(fileFormat, "JSON", StringComparison.InvariantCultureIgnoreCase) == 0)
                    {
                        SaveInfoAsJSON(filePath);
                    }
                    else if (String.Compare(fileFormat, "TXT", StringComparison.InvariantCultureIgnoreCase) == 0)
                    {
                        SaveInfoAsTXT(filePath);
                    }
                    else
                    {
                        error = "File format \"" + fileFormat + "\" is not supported.";
                    }
                }
                else
                {
                    error = "File path \"" + filePath + "\" is invalid.";
                }
            }
            catch (Exception ex)
            {
                error = ex.Message;
            }

            return error;
        }

        /// <summary>
        /// Names the item element expected inside each list container of Media, e.g. "Genres" gives
        /// "Genre" and "AKA" gives "Title"; these pairs match the templates in CreateInfoXMLNode.
        /// Any other name, including item names themselves, gives null.
        /// </summary>
        public static String GetChildNodeNameOfXMLNode(String parentNodeName)
        {
            String childNodeName = null;

            if (parentNodeName == "Posters")
            {
                childNodeName = "URL";
            }
            if (parentNodeName == "Durations")
            {
                childNodeName = "Duration";
            }
            if (parentNodeName == "Genres")
            {
                childNodeName = "Genre";
            }
            if (parentNodeName == "ReleaseDates")
            {
                childNodeName = "ReleaseDate";
            }
            if (parentNodeName == "Countries")
            {
                childNodeName = "Country";
            }
            if (parentNodeName == "Languages")
            {
                childNodeName = "Language";
            }
            if (parentNodeName == "Colors")
            {
                childNodeName = "Color";
            }
            if (parentNodeName == "Awards")
            {
                childNodeName = "Award";
            }
            if (parentNodeName == "Companies")
            {
                childNodeName = "Company";
            }
            if (parentNodeName == "AKA")
            {
                childNodeName = "Title";
            }
            if (parentNodeName == "Directors")
            {
                childNodeName = "Director";
            }
            if (parentNodeName == "Writers")
            {
                childNodeName = "Writer";
            }
            if (parentNodeName == "Cast")
            {
                childNodeName = "Actor";
            }
            if (parentNodeName == "Producers")
            {
                childNodeName = "Producer";
            }
            if (parentNodeName == "Music")
            {
                childNodeName = "Name";
            }
            if (parentNodeName == "PlotKeywords")
            {
                childNodeName = "PlotKeyword";
            }

            return childNodeName;
        }

        /// <summary>
        /// Builds a WinForms subtree for an XML node by recursion: an element becomes a bold node
        /// labelled with its readable name, holding its element children and non-blank text
        /// children in document order, then its non-blank attributes as italic nodes.
        /// indexPathOfXML is the list of ChildNodes indexes from the root to this node. Null input
        /// or any other node type gives null.
        /// </summary>
        public static TreeNode XMLNodeToTreeNode(XmlNode inXMLNode, Int32[] indexPathOfXML, Font baseFont, Color baseColor)
        {
            TreeNode outTreeNode = null;
            TreeNode inTreeNode;
            Int32 i;
            Int32 n;
            Int32[] newIndexPathOfXML;

            if ((inXMLNode != null) && (inXMLNode.NodeType == XmlNodeType.Element))
            {
                outTreeNode = new TreeNode(GetReadableNodeName(inXMLNode.Name));
                outTreeNode.ForeColor = baseColor;
                outTreeNode.NodeFont = new Font(baseFont, FontStyle.Bold);
                // Each tag stores the kind, XML name, value and index path; TreeNodeToXMLNode
                // relies on the kind and name to rebuild the element.
                outTreeNode.Tag = new InfoTreeNodeTag(InfoTreeNodeType.Element, inXMLNode.Name, null, indexPathOfXML);

                // Child paths are one step longer; the last slot is rewritten for each child with
                // its index in ChildNodes, counting skipped whitespace text nodes too, so the
                // indexes match the XML even when tree nodes are omitted.
                newIndexPathOfXML = new Int32[indexPathOfXML.Length + 1];
                Array.Copy(indexPathOfXML, newIndexPathOfXML, indexPathOfXML.Length);
                n = inXMLNode.ChildNodes.Count;
                for (i = 0; i < n; i++)
                {
                    inTreeNode = null;
                    newIndexPathOfXML[indexPathOfXML.Length] = i;

                    if (inXMLNode.ChildNodes[i].NodeType == XmlNodeType.Element)
                    {
                        inTreeNode = XMLNodeToTreeNode(inXMLNode.ChildNodes[i], newIndexPathOfXML, baseFont, baseColor);
                    }
                    else if ((inXMLNode.ChildNodes[i].NodeType == XmlNodeType.Text) && (!String.IsNullOrWhiteSpace(inXMLNode.ChildNodes[i].InnerText)))
                    {
                        // Text children are shown with their raw InnerText, so any leading or
                        // trailing whitespace in the XML remains in the label.
                        inTreeNode = new TreeNode(inXMLNode.ChildNodes[i].InnerText);
                        inTreeNode.ForeColor = baseColor;
                        inTreeNode.NodeFont = new Font(baseFont, FontStyle.Regular);
                        inTreeNode.Tag = new InfoTreeNodeTag(InfoTreeNodeType.Text, null, inXMLNode.ChildNodes[i].InnerText, newIndexPathOfXML);
                    }

                    if (inTreeNode != null)
                    {
                        outTreeNode.Nodes.Add(inTreeNode);
                    }
                }
            }

            // Reached when the method is handed a text node directly; it returns a single
            // regular-font node whose tag path is the caller's path unchanged.
            if ((inXMLNode != null) && (inXMLNode.NodeType == XmlNodeType.Text) && (!String.IsNullOrWhiteSpace(inXMLNode.InnerText)))
            {
                outTreeNode = new TreeNode(inXMLNode.InnerText);
                outTreeNode.ForeColor = baseColor;
                outTreeNode.NodeFont = new Font(baseFont, FontStyle.Regular);
                outTreeNode.Tag = new InfoTreeNodeTag(InfoTreeNodeType.Text, null, inXMLNode.InnerText, indexPathOfXML);
            }

            // For attributes the last path slot holds the attribute's index in Attributes, not in
            // ChildNodes; the tag's Attribute kind is what tells the two apart.
            if ((inXMLNode != null) && (inXMLNode.NodeType == XmlNodeType.Element) && (inXMLNode.Attributes.Count > 0))
            {
                newIndexPathOfXML = new Int32[indexPathOfXML.Length + 1];
                Array.Copy(indexPathOfXML, newIndexPathOfXML, indexPathOfXML.Length);
                n = inXMLNode.Attributes.Count;
                for (i = 0; i < n; i++)
                {
                    if (!String.IsNullOrWhiteSpace(inXMLNode.Attributes[i].Value))
                    {
                        newIndexPathOfXML[indexPathOfXML.Length] = i;
                        inTreeNode = new TreeNode(GetReadableNodeName(inXMLNode.Attributes[i].Name) + ": " + inXMLNode.Attributes[i].Value);
                        // 400 per mille moves each channel 40% of the way toward white, so
                        // attribute nodes look lighter than the element they belong to.
                        inTreeNode.ForeColor = ChangeColorLuminosity(baseColor, 400);
                        inTreeNode.NodeFont = new Font(baseFont, FontStyle.Italic);
                        inTreeNode.Tag = new InfoTreeNodeTag(InfoTreeNodeType.Attribute, inXMLNode.Attributes[i].Name, inXMLNode.Attributes[i].Value, newIndexPathOfXML);
                        outTreeNode.Nodes.Add(inTreeNode);
                    }
                }
            }

            return outTreeNode;
        }

        /// <summary>
        /// Rebuilds an XmlElement from a tree node created by XMLNodeToTreeNode, reading each
        /// child's tag: Element children recurse, Attribute children become attributes and Text
        /// children become the element's text. The new elements belong to infoXML but are not
        /// attached; a null input or a non-element tag gives null.
        /// </summary>
        public static XmlElement TreeNodeToXMLNode(TreeNode inTreeNode)
        {
            XmlElement outXMLNode = null;
            // A null tree node gets a default tag only so the null test below can run; the result
            // is still null.
            InfoTreeNodeTag tag = (inTreeNode != null) ? ((InfoTreeNodeTag)(inTreeNode.Tag)) : (new InfoTreeNodeTag());
            InfoTreeNodeTag childTag;
            Int32 i;
            Int32 n;

            if ((inTreeNode != null) && (tag.NodeType == InfoTreeNodeType.Element))
            {
                outXMLNode = infoXML.CreateElement(tag.Name);
                n = inTreeNode.Nodes.Count;
                for (i = 0; i < n; i++)
                {
                    childTag = (InfoTreeNodeTag)(inTreeNode.Nodes[i].Tag);

                    if (childTag.NodeType == InfoTreeNodeType.Element)
                    {
                        outXMLNode.AppendChild(TreeNodeToXMLNode(inTreeNode.Nodes[i]));
                    }
                    else if (childTag.NodeType == InfoTreeNodeType.Attribute)
                    {
                        // SetAttribute overwrites any earlier attribute with the same name, so
                        // duplicate attribute nodes in the tree keep only the last value.
                        outXMLNode.SetAttribute(childTag.Name, childTag.Value);
                    }
                    else if (childTag.NodeType == InfoTreeNodeType.Text)
                    {
                        // Setting InnerText replaces whatever content the element already has at
                        // that point.
                        outXMLNode.InnerText = childTag.Value;
                    }
                }
            }

            return outXMLNode;
        }

        /// <summary>
        /// Returns a fresh template element for the given name and parent, owned by infoXML but not
        /// inserted anywhere, or null when the pair is unknown. Item templates carry empty text
        /// plus the attributes IsInfoXMLNodeValid later reads, such as Country and Description on
        /// ReleaseDate or Outcome, Name, Year and Event on Award.
        /// </summary>
        public static XmlNode CreateInfoXMLNode(String nodeName, String parentNodeName)
        {
            XmlElement childNode = null;

            if ((nodeName == "URL") && (parentNodeName == "Media"))
            {
                childNode = infoXML.CreateElement("URL");
                // The URL and ID templates start with a prefix for the user to complete; as
                // created they fail ParseIMDBURLString and ParseIMDBIDString, since the number
                // and, for the URL, the trailing slash are missing.
                childNode.AppendChild(infoXML.CreateTextNode("http://www.imdb.com/title/tt"));
            }
            if ((nodeName == "ID") && (parentNodeName == "Media"))
            {
                childNode = infoXML.CreateElement("ID");
                childNode.AppendChild(infoXML.CreateTextNode("tt"));
            }
            if ((nodeName == "MediaType") && (parentNodeName == "Media"))
            {
                childNode = infoXML.CreateElement("MediaType");
                childNode.AppendChild(infoXML.CreateTextNode(""));
                // A new MediaType defaults to Movie through its ID attribute, which is what
                // ParseMediaTypeIDString and the Durations rule in GetInfoXMLNodesWithIssues read;
                // the element text stays empty.
                childNode.SetAttribute("ID", Enum.GetName(typeof(IMDB.IMDBMediaType), IMDB.IMDBMediaType.Movie));
            }
            // Each container shares an if/else-if with its item so the same name can mean
            // different things under different parents, e.g. "URL" under Media versus under
            // Posters, and "Title" under Media versus under AKA.
            if ((nodeName == "Posters") && (parentNodeName == "Media"))
            {
                childNode = infoXML.CreateElement("Posters");
            }
            else if ((nodeName == "URL") && (parentNodeName == "Posters"))
            {
                childNode = infoXML.CreateElement("URL");
                childNode.AppendChild(infoXML.CreateTextNode(""));
            }
            if ((nodeName == "Title") && (parentNodeName == "Media"))
            {
                childNode = infoXML.CreateElement("Title");
                childNode.AppendChild(infoXML.CreateTextNode(""));
            }
            if ((nodeName == "Year") && (parentNodeName == "Media"))
            {
                childNode = infoXML.CreateElement("Year");
                childNode.AppendChild(infoXML.CreateTextNode(""));
            }
            if ((nodeName == "FullTitle") && (parentNodeName == "Media"))
            {
                childNode = infoXML.CreateElement("FullTitle");
                childNode.AppendChild(infoXML.CreateTextNode(""));
            }
            if ((nodeName == "ContentRating") && (parentNodeName == "Media"))
            {
                childNode = infoXML.CreateElement("ContentRating");
                childNode.AppendChild(infoXML.CreateTextNode(""));
            }
            if ((nodeName == "Rating") && (parentNodeName == "Media"))
            {
                childNode = infoXML.CreateElement("Rating");
                childNode.AppendChild(infoXML.CreateTextNode(""));
            }
            if ((nodeName == "Durations") && (parentNodeName == "Media"))
            {
                childNode = infoXML.CreateElement("Durations");
            }
            else if ((nodeName == "Duration") && (parentNodeName == "Durations"))
            {
                childNode = infoXML.CreateElement("Duration");
                childNode.AppendChild(infoXML.CreateTextNode(""));
                childNode.SetAttribute("Description", "");
            }
            if ((nodeName == "Genres") && (parentNodeName == "Media"))
            {
                childNode = infoXML.CreateElement("Genres");
            }
            else if ((nodeName == "Genre") && (parentNodeName == "Genres"))
            {
                childNode = infoXML.CreateElement("Genre");
                childNode.AppendChild(infoXML.CreateTextNode(""));
            }
            if ((nodeName == "ReleaseDates") && (parentNodeName == "Media"))
            {
                childNode = infoXML.CreateElement("ReleaseDates");
            }
            else if ((nodeName == "ReleaseDate") && (parentNodeName == "ReleaseDates"))
            {
                childNode = infoXML.CreateElement("ReleaseDate");
                childNode.AppendChild(infoXML.CreateTextNode(""));
                childNode.SetAttribute("Country", "");
                childNode.SetAttribute("Description", "");
            }
            if ((nodeName == "Countries") && (parentNodeName == "Media"))
            {
                childNode = infoXML.CreateElement("Countries");
            }
            else if ((nodeName == "Country") && (parentNodeName == "Countries"))
            {
                childNode = infoXML.CreateElement("Country");
                childNode.AppendChild(infoXML.CreateTextNode(""));
            }
            if ((nodeName == "Languages") && (parentNodeName == "Media"))
            {
                childNode = infoXML.CreateElement("Languages");
            }
            else if ((nodeName == "Language") && (parentNodeName == "Languages"))
            {
                childNode = infoXML.CreateElement("Language");
                childNode.AppendChild(infoXML.CreateTextNode(""));
            }
            if ((nodeName == "Colors") && (parentNodeName == "Media"))
            {
                childNode = infoXML.CreateElement("Colors");
            }
            else if ((nodeName == "Color") && (parentNodeName == "Colors"))
            {
                childNode = infoXML.CreateElement("Color");
                childNode.AppendChild(infoXML.CreateTextNode(""));
            }
            if ((nodeName == "Awards") && (parentNodeName == "Media"))
            {
                childNode = infoXML.CreateElement("Awards");
            }
            else if ((nodeName == "Award") && (parentNodeName == "Awards"))
            {
                childNode = infoXML.CreateElement("Award");
                childNode.AppendChild(infoXML.CreateTextNode(""));
                childNode.SetAttribute("Outcome", "");
                childNode.SetAttribute("Name", "");
                childNode.SetAttribute("Year", "");
                childNode.SetAttribute("Event", "");
            }
            if ((nodeName == "Companies") && (parentNodeName == "Media"))
            {
                childNode = infoXML.CreateElement("Companies");
            }
            else if ((nodeName == "Company") && (parentNodeName == "Companies"))
            {
                childNode = infoXML.CreateElement("Company");
                childNode.AppendChild(infoXML.CreateTextNode(""));
                childNode.SetAttribute("Description", "");
            }
            if ((nodeName == "AKA") && (parentNodeName == "Media"))
            {
                childNode = infoXML.CreateElement("AKA");
            }
            else if ((nodeName == "Title") && (parentNodeName == "AKA"))
            {
                childNode = infoXML.CreateElement("Title");
                childNode.AppendChild(infoXML.CreateTextNode(""));
                childNode.SetAttribute("Description", "");
            }
            if ((nodeName == "Directors") && (parentNodeName == "Media"))
            {
                childNode = infoXML.CreateElement("Directors");
            }
            else if ((nodeName == "Director") && (parentNodeName == "Directors"))
            {
                childNode = infoXML.CreateElement("Director");
                childNode.AppendChild(infoXML.CreateTextNode(""));
                childNode.SetAttribute("Credit", "");
            }
            if ((nodeName == "Writers") && (parentNodeName == "Media"))
            {
                childNode = infoXML.CreateElement("Writers");
            }
            else if ((nodeName == "Writer") && (parentNodeName == "Writers"))
            {
                childNode = infoXML.CreateElement("Writer");
                childNode.AppendChild(infoXML.CreateTextNode(""));
                childNode.SetAttribute("Credit", "");
            }
            if ((nodeName == "Cast") && (parentNodeName == "Media"))
            {
                childNode = infoXML.CreateElement("Cast");
            }
            else if ((nodeName == "Actor") && (parentNodeName == "Cast"))
            {
                childNode = infoXML.CreateElement("Actor");
                childNode.AppendChild(infoXML.CreateTextNode(""));
                childNode.SetAttribute("Character", "");
            }
            if ((nodeName == "Producers") && (parentNodeName == "Media"))
            {
                childNode = infoXML.CreateElement("Producers");
            }
            else if ((nodeName == "Producer") && (parentNodeName == "Producers"))
            {
                childNode = infoXML.CreateElement("Producer");
                childNode.AppendChild(infoXML.CreateTextNode(""));
                childNode.SetAttribute("Credit", "");
            }
            if ((nodeName == "Music") && (parentNodeName == "Media"))
            {
                childNode = infoXML.CreateElement("Music");
            }
            else if ((nodeName == "Name") && (parentNodeName == "Music"))
            {
                childNode = infoXML.CreateElement("Name");
                childNode.AppendChild(infoXML.CreateTextNode(""));
            }
            if ((nodeName == "PlotKeywords") && (parentNodeName == "Media"))
            {
                childNode = infoXML.CreateElement("PlotKeywords");
            }
            else if ((nodeName == "PlotKeyword") && (parentNodeName == "PlotKeywords"))
            {
                childNode = infoXML.CreateElement("PlotKeyword");
                childNode.AppendChild(infoXML.CreateTextNode(""));
                // New plot keywords are marked Favorite="Yes" by default.
                childNode.SetAttribute("Favorite", "Yes");
            }

            return childNode;
        }

        /// <summary>
        /// Summarizes the root's children: whether the root is named "Media", how many children
        /// have a known weight (under 1000) and how many do not, and how many known children repeat
        /// one already seen. Any non-element child, such as a whitespace text node, has a name
        /// starting with "#", weighs over 1000 and so counts as invalid.
        /// </summary>
        public static CheckInfoXMLDetail CheckInfoXML()
        {
            List<Int32> nodeWeights = new List<Int32>();
            Int32 n;
            CheckInfoXMLDetail checkInfoXMLDetail = new CheckInfoXMLDetail();

            checkInfoXMLDetail.IsRootNodeValid = (infoXML.DocumentElement.Name == "Media");
            Int32 duplicates = 0;
            Int32 ok = 0;
            Int32 bad = 0;
            n = infoXML.DocumentElement.ChildNodes.Count;
            for (Int32 i = 0; i < n; i++)
            {
                nodeWeights.Add(GetWeightOfNode(infoXML.DocumentElement.ChildNodes[i].Name, "Media"));
                // Each root child has a distinct known weight, so equal weights below 1000 can
                // only come from the same child name appearing twice.
                if (nodeWeights[i] < 1000)
                {
                    ok++;
                }
                else
                {
                    bad++;
                }
            }
            checkInfoXMLDetail.CountOfValidNodes = ok;
            checkInfoXMLDetail.CountOfInvalidNodes = bad;

            // After sorting, equal weights sit side by side, so each repeat adds one: three Title
            // children give a duplicate count of 2. Unknown names are skipped here even if they
            // repeat.
            nodeWeights.Sort();
            n = nodeWeights.Count;
            Int32 previousWeight = Int32.MinValue;
            for (Int32 i = 0; i < n; i++)
            {
                if (nodeWeights[i] == previousWeight)
                {
                    if (previousWeight < 1000)
                    {
                        duplicates++;
                    }
                }
                previousWeight = nodeWeights[i];
            }
            checkInfoXMLDetail.CountOfDuplicateValidNodes = duplicates;

            return checkInfoXMLDetail;
        }

        /// <summary>
        /// Checks one node against its expected content, chosen by its name and the parent name
        /// passed in; unknown pairs and a null node give false. Leaf values go through the matching
        /// Parse…String method or a non-blank test, and each container is valid only when every
        /// child passes the same check with the container as parent, stopping at the first failure.
        /// Genres, ReleaseDates and Colors also need at least one child; other containers accept
        /// being empty.
        /// </summary>
        public static Boolean IsInfoXMLNodeValid(XmlNode xmlNodeToCheck, String parentNodeName)
        {
            Boolean isValid = false;
            String nodeName = null;
            Int32 n;
            Int32 i;

            if (xmlNodeToCheck != null)
            {
                nodeName = xmlNodeToCheck.Name;
            }

            if ((nodeName == "URL") && (parentNodeName == "Media")) // IMDB URL
            {
                // Only the root's direct URL child is checked as a title URL; a URL inside Posters
                // has its own branch that just needs non-blank text.
                isValid = ParseIMDBURLString(xmlNodeToCheck.InnerText).Length > 0;
            }
            if ((nodeName == "ID") && (parentNodeName == "Media")) // IMDB ID
            {
                isValid = ParseIMDBIDString(xmlNodeToCheck.InnerText).Length > 0;
            }
            if ((nodeName == "MediaType") && (parentNodeName == "Media"))
            {
                // MediaType is judged only by its ID attribute, which must name a member of
                // IMDBMediaType other than None; the element text is ignored.
                isValid = (xmlNodeToCheck.Attributes["ID"] != null);
                if (isValid)
                {
                    isValid = (ParseMediaTypeIDString(xmlNodeToCheck.Attributes["ID"].Value) != IMDB.IMDBMediaType.None);
                }
            }
            if ((nodeName == "Posters") && (parentNodeName == "Media"))
            {
                n = xmlNodeToCheck.ChildNodes.Count;
                isValid = true;
                for (i = 0; ((isValid) && (i < n)); i++)
                {
                    // Child nodes include every node type, so a comment or other non-element child
                    // inside a container has no matching branch and makes the container invalid.
                    isValid = IsInfoXMLNodeValid(xmlNodeToCheck.ChildNodes[i], nodeName);
                }
            }
            else if ((nodeName == "URL") && (parentNodeName == "Posters"))
            {
                isValid = !String.IsNullOrWhiteSpace(xmlNodeToCheck.InnerText);
            }
            if ((nodeName == "Title") && (parentNodeName == "Media"))
            {
                isValid = !String.IsNullOrWhiteSpace(xmlNodeToCheck.InnerText);
            }
            if ((nodeName == "Year") && (parentNodeName == "Media"))
            {
                isValid = ParseYearString(xmlNodeToCheck.InnerText).Length > 0;
            }
            if ((nodeName == "FullTitle") && (parentNodeName == "Media"))
            {
                isValid = !String.IsNullOrWhiteSpace(xmlNodeToCheck.InnerText);
            }
            if ((nodeName == "ContentRating") && (parentNodeName == "Media"))
            {
                isValid = true; //NOTE -> because the ContentRating is not easy to parse (e.g. MX18, E10, VG, 7, UA, A, ...), we accept everything here
            }
            if ((nodeName == "Rating") && (parentNodeName == "Media"))
            {
                isValid = ParseRatingString(xmlNodeToCheck.InnerText).Length > 0;
            }
            if ((nodeName == "Durations") && (parentNodeName == "Media"))
            {
                n = xmlNodeToCheck.ChildNodes.Count;
                isValid = true;
                for (i = 0; ((isValid) && (i < n)); i++)
                {
                    isValid = IsInfoXMLNodeValid(xmlNodeToCheck.ChildNodes[i], nodeName);
                }
            }
            else if ((nodeName == "Duration") && (parentNodeName == "Durations"))
            {
                isValid = ParseDurationString(xmlNodeToCheck.InnerText).Length > 0;
            }
            if ((nodeName == "Genres") && (parentNodeName == "Media"))
            {
                n = xmlNodeToCheck.ChildNodes.Count;
                isValid = (n >= 1);
                for (i = 0; ((isValid) && (i < n)); i++)
                {
                    isValid = IsInfoXMLNodeValid(xmlNodeToCheck.ChildNodes[i], nodeName);
                }
            }
            else if ((nodeName == "Genre") && (parentNodeName == "Genres"))
            {
                isValid = !String.IsNullOrWhiteSpace(xmlNodeToCheck.InnerText);
            }
            if ((nodeName == "ReleaseDates") && (parentNodeName == "Media"))
            {
                n = xmlNodeToCheck.ChildNodes.Count;
                isValid = (n >= 1);
                for (i = 0; ((isValid) && (i < n)); i++)
                {
                    isValid = IsInfoXMLNodeValid(xmlNodeToCheck.ChildNodes[i], nodeName);
                }
            }
            else if ((nodeName == "ReleaseDate") && (parentNodeName == "ReleaseDates"))
            {
                // A release date needs a parsable date and a non-blank Country attribute; the
                // Description attribute from the template is not checked.
                isValid = ParseDateString(xmlNodeToCheck.InnerText).Length > 0;
                if (isValid)
                {
                    isValid = xmlNodeToCheck.Attributes["Country"] != null;
                    if (isValid)
                    {
                        isValid = !String.IsNullOrWhiteSpace(xmlNodeToCheck.Attributes["Country"].Value);
                    }
                }
            }
            if ((nodeName == "Countries") && (parentNodeName == "Media"))
            {
                n = xmlNodeToCheck.ChildNodes.Count;
                isValid = true;
                for (i = 0; ((isValid) && (i < n)); i++)
                {
                    isValid = IsInfoXMLNodeValid(xmlNodeToCheck.ChildNodes[i], nodeName);
                }
            }
            else if ((nodeName == "Country") && (parentNodeName == "Countries"))
            {
                isValid = !String.IsNullOrWhiteSpace(xmlNodeToCheck.InnerText);
            }
            if ((nodeName == "Languages") && (parentNodeName == "Media"))
            {
                n = xmlNodeToCheck.ChildNodes.Count;
                isValid = true;
                for (i = 0; ((isValid) && (i < n)); i++)
                {
                    isValid = IsInfoXMLNodeValid(xmlNodeToCheck.ChildNodes[i], nodeName);
                }
            }
            else if ((nodeName == "Language") && (parentNodeName == "Languages"))
            {
                isValid = !String.IsNullOrWhiteSpace(xmlNodeToCheck.InnerText);
            }
            if ((nodeName == "Colors") && (parentNodeName == "Media"))
            {
                n = xmlNodeToCheck.ChildNodes.Count;
                isValid = (n >= 1);
                for (i = 0; ((isValid) && (i < n)); i++)
                {
                    isValid = IsInfoXMLNodeValid(xmlNodeToCheck.ChildNodes[i], nodeName);
                }
            }
            else if ((nodeName == "Color") && (parentNodeName == "Colors"))
            {
                isValid = !String.IsNullOrWhiteSpace(xmlNodeToCheck.InnerText);
            }
            if ((nodeName == "Awards") && (parentNodeName == "Media"))
            {
                n = xmlNodeToCheck.ChildNodes.Count;
                isValid = true;
                for (i = 0; ((isValid) && (i < n)); i++)
                {
                    isValid = IsInfoXMLNodeValid(xmlNodeToCheck.ChildNodes[i], nodeName);
                }
            }
            else if ((nodeName == "Award") && (parentNodeName == "Awards"))
            {
                isValid = !String.IsNullOrWhiteSpace(xmlNodeToCheck.InnerText);
                if (isValid)
                {
                    isValid = xmlNodeToCheck.Attributes["Outcome"] != null;
                    if (isValid)
                    {
                        isValid = !String.IsNullOrWhiteSpace(xmlNodeToCheck.Attributes["Outcome"].Value);
                    }
                }
                if (isValid)
                {
                    isValid = xmlNodeToCheck.Attributes["Name"] != null;
                    if (isValid)
                    {
                        isValid = !String.IsNullOrWhiteSpace(xmlNodeToCheck.Attributes["Name"].Value);
                    }
                }
                if (isValid)
                {
                    isValid = xmlNodeToCheck.Attributes["Year"] != null;
                    if (isValid)
                    {
                        // The award year must parse like a title year and must not be a range; the
                        // en dash test rejects "2015–2016" and "2016–", which ParseYearString
                        // would accept.
                        isValid = ParseYearString(xmlNodeToCheck.Attributes["Year"].Value).Length > 0;
                    }
                    if (isValid)
                    {
                        isValid = (xmlNodeToCheck.Attributes["Year"].Value.IndexOf(CHAR_EN_DASH) == -1);
                    }
                }
                if (isValid)
                {
                    isValid = xmlNodeToCheck.Attributes["Event"] != null;
                    if (isValid)
                    {
                        isValid = !String.IsNullOrWhiteSpace(xmlNodeToCheck.Attributes["Event"].Value);
                    }
                }
            }
            if ((nodeName == "Companies") && (parentNodeName == "Media"))
            {
                n = xmlNodeToCheck.ChildNodes.Count;
                isValid = true;
                for (i = 0; ((isValid) && (i < n)); i++)
                {
                    isValid = IsInfoXMLNodeValid(xmlNodeToCheck.ChildNodes[i], nodeName);
                }
            }
            else if ((nodeName == "Company") && (parentNodeName == "Companies"))
            {
                isValid = !String.IsNullOrWhiteSpace(xmlNodeToCheck.InnerText);
            }
            if ((nodeName == "AKA") && (parentNodeName == "Media"))
            {
                n = xmlNodeToCheck.ChildNodes.Count;
                isValid = true;
                for (i = 0; ((isValid) && (i < n)); i++)
                {
                    isValid = IsInfoXMLNodeValid(xmlNodeToCheck.ChildNodes[i], nodeName);
                }
            }
            else if ((nodeName == "Title") && (parentNodeName == "AKA"))
            {
                isValid = !String.IsNullOrWhiteSpace(xmlNodeToCheck.InnerText);
            }
            if ((nodeName == "Directors") && (parentNodeName == "Media"))
            {
                n = xmlNodeToCheck.ChildNodes.Count;
                isValid = true;
                for (i = 0; ((isValid) && (i < n)); i++)
                {
                    isValid = IsInfoXMLNodeValid(xmlNodeToCheck.ChildNodes[i], nodeName);
                }
            }
            else if ((nodeName == "Director") && (parentNodeName == "Directors"))
            {
                isValid = !String.IsNullOrWhiteSpace(xmlNodeToCheck.InnerText);
            }
            if ((nodeName == "Writers") && (parentNodeName == "Media"))
            {
                n = xmlNodeToCheck.ChildNodes.Count;
                isValid = true;
                for (i = 0; ((isValid) && (i < n)); i++)
                {
                    isValid = IsInfoXMLNodeValid(xmlNodeToCheck.ChildNodes[i], nodeName);
                }
            }
            else if ((nodeName == "Writer") && (parentNodeName == "Writers"))
            {
                isValid = !String.IsNullOrWhiteSpace(xmlNodeToCheck.InnerText);
            }
            if ((nodeName == "Cast") && (parentNodeName == "Media"))
            {
                n = xmlNodeToCheck.ChildNodes.Count;
                isValid = true;
                for (i = 0; ((isValid) && (i < n)); i++)
                {
                    isValid = IsInfoXMLNodeValid(xmlNodeToCheck.ChildNodes[i], nodeName);
                }
            }
            else if ((nodeName == "Actor") && (parentNodeName == "Cast"))
            {
                isValid = !String.IsNullOrWhiteSpace(xmlNodeToCheck.InnerText);
            }
            if ((nodeName == "Producers") && (parentNodeName == "Media"))
            {
                n = xmlNodeToCheck.ChildNodes.Count;
                isValid = true;
                for (i = 0; ((isValid) && (i < n)); i++)
                {
                    isValid = IsInfoXMLNodeValid(xmlNodeToCheck.ChildNodes[i], nodeName);
                }
            }
            else if ((nodeName == "Producer") && (parentNodeName == "Producers"))
            {
                isValid = !String.IsNullOrWhiteSpace(xmlNodeToCheck.InnerText);
            }
            if ((nodeName == "Music") && (parentNodeName == "Media"))
            {
                n = xmlNodeToCheck.ChildNodes.Count;
                isValid = true;
                for (i = 0; ((isValid) && (i < n)); i++)
                {
                    isValid = IsInfoXMLNodeValid(xmlNodeToCheck.ChildNodes[i], nodeName);
                }
            }
            else if ((nodeName == "Name") && (parentNodeName == "Music"))
            {
                isValid = !String.IsNullOrWhiteSpace(xmlNodeToCheck.InnerText);
            }
            if ((nodeName == "PlotKeywords") && (parentNodeName == "Media"))
            {
                n = xmlNodeToCheck.ChildNodes.Count;
                isValid = true;
                for (i = 0; ((isValid) && (i < n)); i++)
                {
                    isValid = IsInfoXMLNodeValid(xmlNodeToCheck.ChildNodes[i], nodeName);
                }
            }
            else if ((nodeName == "PlotKeyword") && (parentNodeName == "PlotKeywords"))
            {
                isValid = !String.IsNullOrWhiteSpace(xmlNodeToCheck.InnerText);
            }

            // Every branch writes isValid only when its pair matches, so the value stays false
            // unless some branch recognized the node.
            return isValid;
        }

        /// <summary>
        /// Lists the ChildNodes indexes of root children that need attention, applying
        /// IsInfoXMLNodeValid first and then stricter rules that involve other children: FullTitle
        /// must be "Title … (Year)", ContentRating must be an MPAA rating, Durations may be empty
        /// only for some media types, and PlotKeywords needs 6 to 399 entries. A null infoXML gives
        /// an empty list.
        /// </summary>
        public static List<Int32> GetInfoXMLNodesWithIssues()
        {
            List<Int32> l = new List<Int32>();
            Boolean isValid;
            Int32 i;
            // With no document the count is -1, so the loop does not run and the empty list is
            // returned.
            Int32 n = (infoXML != null) ? infoXML.DocumentElement.ChildNodes.Count : -1;
            for (i = 0; i < n; i++)
            {
                isValid = IsInfoXMLNodeValid(infoXML.DocumentElement.ChildNodes[i], "Media");

                if (isValid)
                {
                    // FullTitle must begin with the Title text ignoring case and end with the
                    // normalized year in parentheses. For Title "Heat", Year "1995" and FullTitle
                    // "Heat (1995)", removing "Heat" and trimming leaves "(1995)", which matches.
                    if (infoXML.DocumentElement.ChildNodes[i].Name == "FullTitle")
                    {
                        String fullTitle = infoXML.DocumentElement.ChildNodes[i].InnerText.Trim();
                        // A missing Title makes title null and the check fail; the
                        // null-conditional keeps that case from throwing.
                        String title = infoXML.DocumentElement.SelectSingleNode("Title")?.InnerText.Trim();
                        isValid = ((fullTitle != null) && (title != null));
                        if (isValid)
                        {
                            isValid = fullTitle.StartsWith(title, StringComparison.InvariantCultureIgnoreCase);
                        }
                        if (isValid)
                        {
                            fullTitle = fullTitle.Substring(title.Length).Trim();
                            // The title variable is reused to hold the normalized Year; a missing
                            // or invalid Year makes it "" and fails the check.
                            title = ParseYearString(infoXML.DocumentElement.SelectSingleNode("Year")?.InnerText);
                            isValid = (title.Length > 0);
                        }
                        if (isValid)
                        {
                            title = "(" + title + ")";
                            isValid = fullTitle.EndsWith(title, StringComparison.InvariantCultureIgnoreCase);
                        }
                    }
                }

                if (isValid)
                {
                    if (infoXML.DocumentElement.ChildNodes[i].Name == "ContentRating")
                    {
                        // IsInfoXMLNodeValid accepts any content rating, but this list flags ones
                        // that are not MPAA ratings, so such nodes are listed as issues while
                        // still counting as valid there.
                        String contentRating = ParseMPAARatingString(infoXML.DocumentElement.ChildNodes[i].InnerText);
                        isValid = (contentRating.Length > 0);
                    }
                }

                if (isValid)
                {
                    if (infoXML.DocumentElement.ChildNodes[i].Name == "Durations")
                    {
                        // A missing MediaType node or ID attribute gives None through the
                        // null-conditionals, and Durations is then flagged regardless of content.
                        IMDB.IMDBMediaType mediaType = ParseMediaTypeIDString(infoXML.DocumentElement.SelectSingleNode("MediaType")?.Attributes["ID"]?.Value);
                        if (mediaType == IMDB.IMDBMediaType.None)
                        {
                            isValid = false;
                        }
                        else if ((mediaType != IMDB.IMDBMediaType.VideoGame) && (mediaType != IMDB.IMDBMediaType.TVSeries) && (mediaType != IMDB.IMDBMediaType.TVMiniSeries))
                        {
                            // Video games, TV series and mini-series may have an empty Durations;
                            // every other media type needs at least one Duration.
                            isValid = infoXML.DocumentElement.ChildNodes[i].ChildNodes.Count > 0;
                        }
                    }
                }

                if (isValid)
                {
                    if (infoXML.DocumentElement.ChildNodes[i].Name == "PlotKeywords")
                    {
                        // The bounds are exclusive, so 5 keywords or 400 keywords are both
                        // flagged; only 6 through 399 pass.
                        isValid = ((infoXML.DocumentElement.ChildNodes[i].ChildNodes.Count > 5) && (infoXML.DocumentElement.ChildNodes[i].ChildNodes.Count < 400));
                    }
                }

                if (!isValid)
                {
                    l.Add(i);
                }
            }

            return l;
        }

        /// <summary>
        /// Gives each known node a fixed rank under its parent, e.g. URL 0, ID 10 and so on up to
        /// PlotKeywords 230 under Media; known items inside containers weigh 0. Any other node
        /// weighs 1000 plus the sum of the character codes of its lower-cased name, e.g. "#text"
        /// gives 1000+35+116+101+120+116 = 1488, so unknown nodes always rank after known ones.
        /// </summary>
        public static Int32 GetWeightOfNode(String nodeName, String parentNodeName)
        {
            // Int32.MinValue marks "no match yet"; all known weights are 0 or more, so the
            // negative test below picks out exactly the unmatched names.
            Int32 weightOfNode = Int32.MinValue;

            if ((nodeName == "Media") && (parentNodeName == null))
            {
                weightOfNode = 0;
            }
            if ((nodeName == "URL") && (parentNodeName == "Media"))
            {
                weightOfNode = 0;
            }
            if ((nodeName == "ID") && (parentNodeName == "Media"))
            {
                weightOfNode = 10;
            }
            if ((nodeName == "MediaType") && (parentNodeName == "Media"))
            {
                weightOfNode = 20;
            }
            if ((nodeName == "Posters") && (parentNodeName == "Media"))
            {
                weightOfNode = 30;
            }
            else if ((nodeName == "URL") && (parentNodeName == "Posters"))
            {
                weightOfNode = 0;
            }
            if ((nodeName == "Title") && (parentNodeName == "Media"))
            {
                weightOfNode = 40;
            }
            if ((nodeName == "Year") && (parentNodeName == "Media"))
            {
                weightOfNode = 50;
            }
            if ((nodeName == "FullTitle") && (parentNodeName == "Media"))
            {
                weightOfNode = 60;
            }
            if ((nodeName == "ContentRating") && (parentNodeName == "Media"))
            {
                weightOfNode = 70;
            }
            if ((nodeName == "Rating") && (parentNodeName == "Media"))
            {
                weightOfNode = 80;
            }
            if ((nodeName == "Durations") && (parentNodeName == "Media"))
            {
                weightOfNode = 90;
            }
            else if ((nodeName == "Duration") && (parentNodeName == "Durations"))
            {
                weightOfNode = 0;
            }
            if ((nodeName == "Genres") && (parentNodeName == "Media"))
            {
                weightOfNode = 100;
            }
            else if ((nodeName == "Genre") && (parentNodeName == "Genres"))
            {
                weightOfNode = 0;
            }
            if ((nodeName == "ReleaseDates") && (parentNodeName == "Media"))
            {
                weightOfNode = 110;
            }
            else if ((nodeName == "ReleaseDate") && (parentNodeName == "ReleaseDates"))
            {
                weightOfNode = 0;
            }
            if ((nodeName == "Countries") && (parentNodeName == "Media"))
            {
                weightOfNode = 120;
            }
            else if ((nodeName == "Country") && (parentNodeName == "Countries"))
            {
                weightOfNode = 0;
            }
            if ((nodeName == "Languages") && (parentNodeName == "Media"))
            {
                weightOfNode = 130;
            }
            else if ((nodeName == "Language") && (parentNodeName == "Languages"))
            {
                weightOfNode = 0;
            }
            if ((nodeName == "Colors") && (parentNodeName == "Media"))
            {
                weightOfNode = 140;
            }
            else if ((nodeName == "Color") && (parentNodeName == "Colors"))
            {
                weightOfNode = 0;
            }
            if ((nodeName == "Awards") && (parentNodeName == "Media"))
            {
                weightOfNode = 150;
            }
            else if ((nodeName == "Award") && (parentNodeName == "Awards"))
            {
                weightOfNode = 0;
            }
            if ((nodeName == "Companies") && (parentNodeName == "Media"))
            {
                weightOfNode = 160;
            }
            else if ((nodeName == "Company") && (parentNodeName == "Companies"))
            {
                weightOfNode = 0;
            }
            if ((nodeName == "AKA") && (parentNodeName == "Media"))
            {
                weightOfNode = 170;
            }
            else if ((nodeName == "Title") && (parentNodeName == "AKA"))
            {
                weightOfNode = 0;
            }
            if ((nodeName == "Directors") && (parentNodeName == "Media"))
            {
                weightOfNode = 180;
            }
            else if ((nodeName == "Director") && (parentNodeName == "Directors"))
            {
                weightOfNode = 0;
            }
            if ((nodeName == "Writers") && (parentNodeName == "Media"))
            {
                weightOfNode = 190;
            }
            else if ((nodeName == "Writer") && (parentNodeName == "Writers"))
            {
                weightOfNode = 0;
            }
            if ((nodeName == "Cast") && (parentNodeName == "Media"))
            {
                weightOfNode = 200;
            }
            else if ((nodeName == "Actor") && (parentNodeName == "Cast"))
            {
                weightOfNode = 0;
            }
            if ((nodeName == "Producers") && (parentNodeName == "Media"))
            {
                weightOfNode = 210;
            }
            else if ((nodeName == "Producer") && (parentNodeName == "Producers"))
            {
                weightOfNode = 0;
            }
            if ((nodeName == "Music") && (parentNodeName == "Media"))
            {
                weightOfNode = 220;
            }
            else if ((nodeName == "Name") && (parentNodeName == "Music"))
            {
                weightOfNode = 0;
            }
            if ((nodeName == "PlotKeywords") && (parentNodeName == "Media"))
            {
                weightOfNode = 230;
            }
            else if ((nodeName == "PlotKeyword") && (parentNodeName == "PlotKeywords"))
            {
                weightOfNode = 0;
            }
            // Two unknown names with the same letters in any order, such as "ab" and "ba", get the
            // same weight because only the character sum is used.
            if (weightOfNode < 0)
            {
                nodeName = nodeName.ToLowerInvariant();
                Int32 n = nodeName.Length;
                weightOfNode = 1000;
                for (Int32 i = 0; i < n; i++)
                {
                    weightOfNode += (Int32)(nodeName[i]);
                }
            }

            return weightOfNode;
        }

        /// <summary>
        /// Reorders the root's children by GetWeightOfNode using a selection sort, moving the XML
        /// nodes along with their weights so both arrays stay in step. Nodes with unknown names end
        /// up after all known ones, ordered by their character-sum weights.
        /// </summary>
        public static void SortInfoXML()
        {
            Int32 i;
            Int32 count = infoXML.DocumentElement.ChildNodes.Count;
            Int32 index;
            Int32 n;
            Int32 t;
            XmlNode tempNode;
            XmlNode restored;
            XmlNode removed;
            Int32[] weights = new Int32[count];

            for (i = 0; i < count; i++)
            {
                // Weights are computed once from the starting order; from here on weights[k] must
                // always describe the child at position k, which the swap below keeps true.
                weights[i] = GetWeightOfNode(infoXML.DocumentElement.ChildNodes[i].Name, "Media");
            }

            // The temporary element sits after the last real child, so ChildNodes[index] in the
            // second InsertBefore below always refers to an existing node; it is removed again at
            // the end.
            tempNode = infoXML.DocumentElement.AppendChild(infoXML.CreateElement("Temp"));

            count = weights.Length - 1;
            n = weights.Length;
            for (i = 0; i < count; i++)
            {
                index = i;
                for (Int32 j = (i + 1); j < n; j++)
                {
                    // A strict less-than keeps the first of several equal minimum weights, so i
                    // and index differ only when a lighter node lies further on.
                    if (weights[j] < weights[index])
                    {
                        index = j;
                    }
                }
                if (i < index)
                {
                    t = weights[i];
                    weights[i] = weights[index];
                    weights[index] = t;
                    // The swap removes the later node first so index i still points at the earlier
                    // node, then removes that one. Inserting the later node before position i
                    // restores it there, and after that ChildNodes[index] is the node that
                    // originally followed position index, so inserting the earlier node before it
                    // lands it exactly at index.
                    removed = infoXML.DocumentElement.RemoveChild(infoXML.DocumentElement.ChildNodes[index]);
                    restored = infoXML.DocumentElement.RemoveChild(infoXML.DocumentElement.ChildNodes[i]);
                    infoXML.DocumentElement.InsertBefore(removed, infoXML.DocumentElement.ChildNodes[i]);
                    infoXML.DocumentElement.InsertBefore(restored, infoXML.DocumentElement.ChildNodes[index]);
                }
            }

            // Dropping the temporary element leaves only the original children, now in weight
            // order.
            infoXML.DocumentElement.RemoveChild(tempNode);
        }

        /// <summary>
        /// Turns an element or attribute name into a display label: names starting with "#" (text,
        /// comment) or blank names become three horizontal bars, known names get spaced labels such
        /// as "Release Dates", and anything else is returned trimmed.
        /// </summary>
        public static String GetReadableNodeName(String nodeName)
        {
            String readableNodeName;

            // The "#" test comes first and is evaluated directly on nodeName, so the method
            // expects a non-null name.
            if (nodeName.StartsWith("#") || String.IsNullOrWhiteSpace(nodeName))
            {
                readableNodeName = new String(CHAR_HORIZONTAL_BAR, 3);
            }
            else
            {
                switch (nodeName)
                {
                    case "URL":
                        readableNodeName = "URL";
                        break;
                    case "ID":
                        readableNodeName = "ID";
                        break;
                    case "Name":
                        readableNodeName = "Name";
                        break;
                    case "Description":
                        readableNodeName = "Description";
                        break;

                    case "Actor":
                        readableNodeName = "Actor";
                        break;
                    case "Credit":
                        readableNodeName = "Credit";
                        break;
                    case "Character":
                        readableNodeName = "Character";
                        break;

                    case "Event":
                        readableNodeName = "Event";
                        break;
                    case "Outcome":
                        readableNodeName = "Outcome";
                        break;

                    case "Favorite":
                        readableNodeName = "Favorite";
                        break;
                    case "Yes":
                        readableNodeName = "Yes";
                        break;
                    case "No":
                        readableNodeName = "No";
                        break;

                    case "Media":
                        readableNodeName = "Media";
                        break;
                    case "MediaType":
                        readableNodeName = "Media Type";
                        break;
                    case "Posters":
                        readableNodeName = "Posters";
                        break;
                    case "Title":
                        readableNodeName = "Title";
                        break;
                    case "FullTitle":
                        readableNodeName = "Full Title";
                        break;
                    case "Year":
                        readableNodeName = "Year";
                        break;
                    case "ContentRating":
                        readableNodeName = "Content Rating";
                        break;
                    case "Durations":
                        readableNodeName = "Durations";
                        break;
                    case "Duration":
                        readableNodeName = "Duration";
                        break;
                    case "Genres":
                        readableNodeName = "Genres";
                        break;
                    case "Genre":
                        readableNodeName = "Genre";
                        break;
                    case "ReleaseDates":
                        readableNodeName = "Release Dates";
                        break;
                    case "ReleaseDate":
                        readableNodeName = "Release Date";
                        break;
                    case "Rating":
                        readableNodeName = "Rating";
                        break;
                    case "Directors":
                        readableNodeName = "Directors";
                        break;
                    case "Director":
                        readableNodeName = "Director";
                        break;
                    case "Producers":
                        readableNodeName = "Producers";
                        break;
                    case "Producer":
                        readableNodeName = "Producer";
                        break;
                    case "Writers":
                        readableNodeName = "Writers";
                        break;
                    case "Writer":
                        readableNodeName = "Writer";
                        break;
                    case "Cast":
                        readableNodeName = "Cast";
                        break;
                    case "Music":
                        readableNodeName = "Music";
                        break;
                    case "PlotKeywords":
                        readableNodeName = "Plot Keywords";
                        break;
                    case "PlotKeyword":
                        readableNodeName = "Plot Keyword";
                        break;
                    case "Countries":
                        readableNodeName = "Countries";
                        break;
                    case "Country":
                        readableNodeName = "Country";
                        break;
                    case "Languages":
                        readableNodeName = "Languages";
                        break;
                    case "Language":
                        readableNodeName = "Language";
                        break;
                    case "AKA":
                        readableNodeName = "Also Known As (AKA)";
                        break;
                    case "Companies":
                        readableNodeName = "Companies";
                        break;
                    case "Company":
                        readableNodeName = "Company";
                        break;
                    case "Colors":
                        readableNodeName = "Colors";
                        break;
                    case "Color":
                        readableNodeName = "Color";
                        break;
                    case "Awards":
                        readableNodeName = "Awards";
                        break;
                    case "Award":
                        readableNodeName = "Award";
                        break;

                    case "InfoTotalDownloadedPages":
                        readableNodeName = "Number of Downloaded Pages";
                        break;
                    case "InfoTotalDownloadedBytes":
                        readableNodeName = "Total Size of Downloaded Pages";
                        break;
                    case "InfoDownloadDuration":
                        readableNodeName = "Duration of Downloading Information";
                        break;
                    case "InfoProcessDuration":
                        readableNodeName = "Duration of Processing Information";
                        break;

                    // Unknown names pass through with only Trim applied, so new XML names show up
                    // as written until a case is added here.
                    default:
                        readableNodeName = nodeName.Trim();
                        break;
                }
            }

            return readableNodeName;
        }

        /// <summary>
        /// Display text for a media type; None and any value not listed give "", so callers can
        /// treat an empty label as no type.
        /// </summary>
        public static String GetReadableMediaType(IMDB.IMDBMediaType mediaType)
        {
            String mediaTypeName;

            switch (mediaType)
            {
                case IMDB.IMDBMediaType.Movie:
                    mediaTypeName = "Movie";
                    break;
                case IMDB.IMDBMediaType.TVMovie:
                    mediaTypeName = "TV Movie";
                    break;
                case IMDB.IMDBMediaType.TVSeries:
                    mediaTypeName = "TV Series";
                    break;
                case IMDB.IMDBMediaType.TVMiniSeries:
                    mediaTypeName = "TV Mini-Series";
                    break;
                case IMDB.IMDBMediaType.TVEpisode:
                    mediaTypeName = "TV Episode";
                    break;
                case IMDB.IMDBMediaType.VideoGame:
                    mediaTypeName = "Video Game";
                    break;
                default:
                    mediaTypeName = "";
                    break;
            }

            return mediaTypeName;
        }

        public static String GetVersionString(Boolean readable)
        {
            String[] parts = Application.ProductVersion.Split(new Char[] { '.' });
            Int32[] nparts;
            Int32 i;

            Int32 n = parts.Length;
            nparts = new Int32[n];
            for (i = 0; i < n; i++)
            {
                // Int32.Parse throws on a non-numeric part rather than skipping it, so the product
                // version must be purely numeric.
                nparts[i] = Int32.Parse(parts[i]);
            }

            String version = nparts[0].ToString(CultureInfo.InvariantCulture) + "." + nparts[1].ToString(CultureInfo.InvariantCulture);
            if (readable)
            {
                if (nparts[2] > 0)
                {
                    version = version + " Build " + nparts[2].ToString(CultureInfo.InvariantCulture);
                }
            }
            else
            {
                version = version + "." + nparts[2].ToString(CultureInfo.InvariantCulture);
            }

            return version;
        }

        /// <summary>
        /// Collapses each run of whitespace into one space and removes leading and trailing
        /// whitespace; tabs and line breaks count as whitespace, so "  a \t b  " gives "a b". A
        /// null input gives "" because the StringBuilder starts empty.
        /// </summary>
        public static String FullTrim(String stringToTrim)
        {
            StringBuilder str = new StringBuilder(stringToTrim);
            Int32 i = 0;
            // removeSpace is true at the start and right after a kept space, so leading whitespace
            // and every character after the first in a run are deleted.
            Boolean removeSpace = true;

            while (i < str.Length)
            {
                if (Char.IsWhiteSpace(str[i]))
                {
                    if (removeSpace)
                    {
                        str.Remove(i, 1);
                    }
                    else
                    {
                        // The first whitespace character after a word is replaced by a plain space
                        // and kept; the flag then removes the rest of the run.
                        str.Remove(i, 1).Insert(i, ' ');
                        i++;
                        removeSpace = true;
                    }
                }
                else
                {
                    if (removeSpace)
                    {
                        removeSpace = false;
                    }
                    i++;
                }
            }

            // A run at the end leaves one kept space, which this final step removes.
            if ((str.Length > 0) && (str[str.Length - 1] == ' '))
            {
                str.Remove(str.Length - 1, 1);
            }

            return str.ToString();
        }

        /// <summary>
        /// Lightens or darkens a color by a per-mille rate clamped to -1000…1000, dropping any
        /// alpha. A positive rate moves each channel toward 255 by that share of the remaining
        /// distance, e.g. R=100 at 400 gives 100+155*400/1000 = 162; a negative rate moves it
        /// toward 0, e.g. R=100 at -250 gives 100-25 = 75. Channels stay within 0–255.
        /// </summary>
        public static Color ChangeColorLuminosity(Color baseColor, Int32 perMilleRate)
        {
            if (perMilleRate < -1000)
            {
                perMilleRate = -1000;
            }
            else if (perMilleRate > 1000)
            {
                perMilleRate = 1000;
            }

            Int32 retR = baseColor.R;
            Int32 retG = baseColor.G;
            Int32 retB = baseColor.B;

            if (perMilleRate > 0)
            {
                // Integer division truncates, so small rates on channels near 255 may leave them
                // unchanged.
                retR += (255 - retR) * perMilleRate / 1000;
                retG += (255 - retG) * perMilleRate / 1000;
                retB += (255 - retB) * perMilleRate / 1000;
            }
            else if (perMilleRate < 0)
            {
                retR += retR * perMilleRate / 1000;
                retG += retG * perMilleRate / 1000;
                retB += retB * perMilleRate / 1000;
            }

            // FromArgb with three components always produces an opaque color, whatever the base
            // color's alpha was.
            return Color.FromArgb(retR, retG, retB);
        }

        /// <summary>
        /// Returns a fresh array of suggested base file names on each call; the last three entries
        /// are node names in angle brackets rather than plain text.
        /// </summary>
        public static String[] GetDefaultFileNames()
        {
            List<String> defaultFileNames = new List<String>();

            defaultFileNames.Add("Movie");
            defaultFileNames.Add("MovieInfo");
            defaultFileNames.Add("IMDB");
            defaultFileNames.Add("IMDBInfo");
            defaultFileNames.Add("Info");
            defaultFileNames.Add("<ID>");
            defaultFileNames.Add("<Title>");
            defaultFileNames.Add("<FullTitle>");

            return defaultFileNames.ToArray();
        }
    }
}
