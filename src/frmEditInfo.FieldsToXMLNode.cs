/*
 * Turns the values in the edit form's controls into one XML element for the info document. The
 * pair nodeName and parentNodeName picks which element to build. Single-value nodes take their
 * text from field1, and some also take attributes from field2 to field5 or from the content-rating
 * radio buttons. Collection nodes such as Genres or Cast get one child per row of lsvInfo, each
 * built by infoListItemToXMLNode. Every element is created through App.infoXML, so it belongs to
 * that document but is not yet placed in it, and the caller has to insert it. Blank inputs are
 * left out rather than written as empty text or attributes.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;
using HtmlAgilityPack;

namespace MovieInfoDownloader
{
    public partial class frmEditInfo : Form
    {
        /// <summary>
        /// Each block tests a different nodeName/parentNodeName pair, so at most one block assigns
        /// outputInfo. When no pair matches, the method returns null, including for a known name
        /// under an unexpected parent such as Genre under Media. The else-if links only join a
        /// collection with its item branch; because the conditions already exclude each other, they
        /// do not change the result.
        /// </summary>
        private XmlNode infoFieldsToXMLNode()
        {
            // Creates and returns a portion of the info XML that starts at the NodeName node.
            XmlElement outputInfo = null;
            // Every collection branch reuses limit and k. In each one, limit holds
            // lsvInfo.Items.Count, read once just before that branch's loop.
            int limit, k;

            // Most leaf branches follow this shape: create the element, then add field1's trimmed
            // text only if it has a non-whitespace character. A blank field still returns the
            // element, so a whitespace-only URL gives an empty <URL/> rather than null.
            if (nodeName == "URL" && parentNodeName == "Media")
            {
                // URL of the Media
                outputInfo = App.infoXML.CreateElement(nodeName);
                // The whitespace test runs before Trim, so input of only spaces adds no text node
                // at all, not an empty one. Other input loses its leading and trailing spaces.
                if (!String.IsNullOrWhiteSpace(field1.Text))
                {
                    outputInfo.AppendChild(App.infoXML.CreateTextNode(field1.Text.Trim()));
                }
            }
            if (nodeName == "ID" && parentNodeName == "Media")
            {
                // ID of the Media
                outputInfo = App.infoXML.CreateElement(nodeName);
                if (!String.IsNullOrWhiteSpace(field1.Text))
                {
                    outputInfo.AppendChild(App.infoXML.CreateTextNode(field1.Text.Trim()));
                }
            }
            // MediaType swaps the usual layout: field2 becomes the element text and field1 goes
            // into an ID attribute. With field1 holding an id and field2 "movie", the result is
            // <MediaType ID="...">movie</MediaType>, and a blank field1 leaves out the ID
            // attribute.
            if (nodeName == "MediaType" && parentNodeName == "Media")
            {
                // Type of the media - movie, tv, music, game
                outputInfo = App.infoXML.CreateElement(nodeName);
                if (!String.IsNullOrWhiteSpace(field2.Text))
                {
                    outputInfo.AppendChild(App.infoXML.CreateTextNode(field2.Text.Trim()));
                }
                // SetAttribute is called only for non-blank input, so the attribute is either
                // present with trimmed text or absent. It is never present with an empty value.
                if (!String.IsNullOrWhiteSpace(field1.Text))
                {
                    outputInfo.SetAttribute("ID", field1.Text.Trim());
                }
            }
            // Collection branch: it appends whatever infoListItemToXMLNode returns for each
            // lsvInfo row, in row order. With no rows, the result is a childless <Posters/>
            // element rather than null.
            if (nodeName == "Posters" && parentNodeName == "Media")
            {
                // Media posters
                outputInfo = App.infoXML.CreateElement(nodeName);
                // The count is read once, so k runs from 0 to Count − 1. With three rows,
                // infoListItemToXMLNode is called with 0, 1 and 2.
                limit = lsvInfo.Items.Count;
                for (k = 0; k < limit; k++)
                {
                    outputInfo.AppendChild(infoListItemToXMLNode(k));
                }
            }
            else if (nodeName == "URL" && parentNodeName == "Posters")
            {
                // Poster url
                outputInfo = App.infoXML.CreateElement(nodeName);
                // A poster URL builds a URL element just like the Media-level URL branch. Only
                // parentNodeName being Posters rather than Media tells the two apart.
                if (!String.IsNullOrWhiteSpace(field1.Text))
                {
                    outputInfo.AppendChild(App.infoXML.CreateTextNode(field1.Text.Trim()));
                }
            }
            if (nodeName == "Title" && parentNodeName == "Media")
            {
                // Title of the Media
                outputInfo = App.infoXML.CreateElement(nodeName);
                // Title is handled like URL and ID; for example, field1 "  Casablanca " becomes
                // <Title>Casablanca</Title>.
                if (!String.IsNullOrWhiteSpace(field1.Text))
                {
                    outputInfo.AppendChild(App.infoXML.CreateTextNode(field1.Text.Trim()));
                }
            }
            if (nodeName == "Year" && parentNodeName == "Media")
            {
                // Release year of the Media
                outputInfo = App.infoXML.CreateElement(nodeName);
                if (!String.IsNullOrWhiteSpace(field1.Text))
                {
                    outputInfo.AppendChild(App.infoXML.CreateTextNode(field1.Text.Trim()));
                }
            }
            // FullTitle is stored exactly as typed, apart from trimming. Nothing here builds it
            // from Title and Year.
            if (nodeName == "FullTitle" && parentNodeName == "Media")
            {
                // Full title of the Media, for example a title followed by its year
                outputInfo = App.infoXML.CreateElement(nodeName);
                if (!String.IsNullOrWhiteSpace(field1.Text))
                {
                    outputInfo.AppendChild(App.infoXML.CreateTextNode(field1.Text.Trim()));
                }
            }
            if (nodeName == "ContentRating" && parentNodeName == "Media")
            {
                // MPAA Rating
                outputInfo = App.infoXML.CreateElement(nodeName);
                // The radio buttons are checked in this fixed order, and the first checked one
                // decides the text. txtOtherContentRating is read only when none of the seven
                // buttons is checked, so text typed there is ignored while a button such as
                // rbtnMPAAR is selected.
                if (rbtnMPAAG.Checked)
                {
                    outputInfo.AppendChild(App.infoXML.CreateTextNode("G"));
                }
                else if (rbtnMPAAPG.Checked)
                {
                    outputInfo.AppendChild(App.infoXML.CreateTextNode("PG"));
                }
                else if (rbtnMPAAPG13.Checked)
                {
                    outputInfo.AppendChild(App.infoXML.CreateTextNode("PG-13"));
                }
                else if (rbtnMPAAR.Checked)
                {
                    outputInfo.AppendChild(App.infoXML.CreateTextNode("R"));
                }
                else if (rbtnMPAANC17.Checked)
                {
                    outputInfo.AppendChild(App.infoXML.CreateTextNode("NC-17"));
                }
                else if (rbtnMPAAUR.Checked)
                {
                    outputInfo.AppendChild(App.infoXML.CreateTextNode("UR"));
                }
                else if (rbtnMPAANR.Checked)
                {
                    outputInfo.AppendChild(App.infoXML.CreateTextNode("NR"));
                }
                else if (!String.IsNullOrWhiteSpace(txtOtherContentRating.Text))
                {
                    // The other-rating text is trimmed like the fields, so "  TV-MA " is stored as
                    // "TV-MA".
                    outputInfo.AppendChild(App.infoXML.CreateTextNode(txtOtherContentRating.Text.Trim()));
                }
                // Otherwise the node stays empty, which covers the "none" case
            }
            // Rating is copied as text, with no numeric parsing or range check, so any non-blank
            // input such as "8.5/10" is kept word for word.
            if (nodeName == "Rating" && parentNodeName == "Media")
            {
                // Aggregation of ratings on the Media, for example on IMDb
                outputInfo = App.infoXML.CreateElement(nodeName);
                if (!String.IsNullOrWhiteSpace(field1.Text))
                {
                    outputInfo.AppendChild(App.infoXML.CreateTextNode(field1.Text.Trim()));
                }
            }
            // Durations, like every other collection here, depends on lsvInfo holding the rows for
            // this node. The rows themselves are not read in this method.
            if (nodeName == "Durations" && parentNodeName == "Media")
            {
                // Durations
                outputInfo = App.infoXML.CreateElement(nodeName);
                limit = lsvInfo.Items.Count;
                for (k = 0; k < limit; k++)
                {
                    outputInfo.AppendChild(infoListItemToXMLNode(k));
                }
            }
            else if (nodeName == "Duration" && parentNodeName == "Durations")
            {
                // Duration of the Media
                outputInfo = App.infoXML.CreateElement(nodeName);
                // A duration takes its text from field1 and an optional Description from field2.
                // For example, field1 "102 min" and field2 "Director's cut" give <Duration
                // Description="Director's cut">102 min</Duration>.
                if (!String.IsNullOrWhiteSpace(field1.Text))
                {
                    outputInfo.AppendChild(App.infoXML.CreateTextNode(field1.Text.Trim()));
                }
                if (!String.IsNullOrWhiteSpace(field2.Text))
                {
                    outputInfo.SetAttribute("Description", field2.Text.Trim());
                }
            }
            // Genres has no attributes of its own; its contents come entirely from the lsvInfo
            // rows.
            if (nodeName == "Genres" && parentNodeName == "Media")
            {
                // Genre(s)
                outputInfo = App.infoXML.CreateElement(nodeName);
                limit = lsvInfo.Items.Count;
                for (k = 0; k < limit; k++)
                {
                    outputInfo.AppendChild(infoListItemToXMLNode(k));
                }
            }
            else if (nodeName == "Genre" && parentNodeName == "Genres")
            {
                // Genre of the Media
                outputInfo = App.infoXML.CreateElement(nodeName);
                // A genre is text only; field2 to field5 are not read in this branch.
                if (!String.IsNullOrWhiteSpace(field1.Text))
                {
                    outputInfo.AppendChild(App.infoXML.CreateTextNode(field1.Text.Trim()));
                }
            }
            // ReleaseDates gathers the list rows in the same way as the other collections.
            if (nodeName == "ReleaseDates" && parentNodeName == "Media")
            {
                // Release Dates for the Release Date node
                outputInfo = App.infoXML.CreateElement(nodeName);
                limit = lsvInfo.Items.Count;
                for (k = 0; k < limit; k++)
                {
                    outputInfo.AppendChild(infoListItemToXMLNode(k));
                }
            }
            else if (nodeName == "ReleaseDate" && parentNodeName == "ReleaseDates")
            {
                // Release Date of the Media
                outputInfo = App.infoXML.CreateElement(nodeName);
                // A release date uses three independent fields: field1 is the text, field2 the
                // Country attribute and field3 the Description attribute. Attributes are added in
                // call order, so when both are present Country comes before Description. Either
                // one can be missing without affecting the other.
                if (!String.IsNullOrWhiteSpace(field1.Text))
                {
                    outputInfo.AppendChild(App.infoXML.CreateTextNode(field1.Text.Trim()));
                }
                if (!String.IsNullOrWhiteSpace(field2.Text))
                {
                    outputInfo.SetAttribute("Country", field2.Text.Trim());
                }
                if (!String.IsNullOrWhiteSpace(field3.Text))
                {
                    outputInfo.SetAttribute("Description", field3.Text.Trim());
                }
            }
            // Countries and the collections after it repeat the Posters loop unchanged; only the
            // element name differs.
            if (nodeName == "Countries" && parentNodeName == "Media")
            {
                // Countries
                outputInfo = App.infoXML.CreateElement(nodeName);
                limit = lsvInfo.Items.Count;
                for (k = 0; k < limit; k++)
                {
                    outputInfo.AppendChild(infoListItemToXMLNode(k));
                }
            }
            else if (nodeName == "Country" && parentNodeName == "Countries")
            {
                // Country of the Media
                outputInfo = App.infoXML.CreateElement(nodeName);
                // A country is text only, like Genre and Language.
                if (!String.IsNullOrWhiteSpace(field1.Text))
                {
                    outputInfo.AppendChild(App.infoXML.CreateTextNode(field1.Text.Trim()));
                }
            }
            if (nodeName == "Languages" && parentNodeName == "Media")
            {
                // Languages
                outputInfo = App.infoXML.CreateElement(nodeName);
                limit = lsvInfo.Items.Count;
                for (k = 0; k < limit; k++)
                {
                    outputInfo.AppendChild(infoListItemToXMLNode(k));
                }
            }
            else if (nodeName == "Language" && parentNodeName == "Languages")
            {
                // Language of the Media
                outputInfo = App.infoXML.CreateElement(nodeName);
                if (!String.IsNullOrWhiteSpace(field1.Text))
                {
                    outputInfo.AppendChild(App.infoXML.CreateTextNode(field1.Text.Trim()));
                }
            }
            // Colors follows the same per-row loop as the other collections.
            if (nodeName == "Colors" && parentNodeName == "Media")
            {
                // Colors
                outputInfo = App.infoXML.CreateElement(nodeName);
                limit = lsvInfo.Items.Count;
                for (k = 0; k < limit; k++)
                {
                    outputInfo.AppendChild(infoListItemToXMLNode(k));
                }
            }
            else if (nodeName == "Color" && parentNodeName == "Colors")
            {
                // Color of the Media
                outputInfo = App.infoXML.CreateElement(nodeName);
                if (!String.IsNullOrWhiteSpace(field1.Text))
                {
                    outputInfo.AppendChild(App.infoXML.CreateTextNode(field1.Text.Trim()));
                }
            }
            // Awards is a collection like the others: one child per lsvInfo row.
            if (nodeName == "Awards" && parentNodeName == "Media")
            {
                outputInfo = App.infoXML.CreateElement(nodeName);
                limit = lsvInfo.Items.Count;
                for (k = 0; k < limit; k++)
                {
                    outputInfo.AppendChild(infoListItemToXMLNode(k));
                }
            }
            else if (nodeName == "Award" && parentNodeName == "Awards")
            {
                // Award, for example an Oscar, Golden Globe, or Emmy
                outputInfo = App.infoXML.CreateElement(nodeName);
                // An award can have up to four attributes, each added only when its field is
                // non-blank. Tracing field1 "Best Picture", field2 "Won", field3 "Oscar", with
                // field4 and field5 blank, gives <Award Outcome="Won" Name="Oscar">Best
                // Picture</Award>.
                if (!String.IsNullOrWhiteSpace(field1.Text))
                {
                    outputInfo.AppendChild(App.infoXML.CreateTextNode(field1.Text.Trim()));
                }
                if (!String.IsNullOrWhiteSpace(field2.Text))
                {
                    outputInfo.SetAttribute("Outcome", field2.Text.Trim());
                }
                if (!String.IsNullOrWhiteSpace(field3.Text))
                {
                    outputInfo.SetAttribute("Name", field3.Text.Trim());
                }
                if (!String.IsNullOrWhiteSpace(field4.Text))
                {
                    // Year is kept as typed text, with no numeric check, just like the Media-level
                    // Year element.
                    outputInfo.SetAttribute("Year", field4.Text.Trim());
                }
                if (!String.IsNullOrWhiteSpace(field5.Text))
                {
                    outputInfo.SetAttribute("Event", field5.Text.Trim());
                }
            }
            if (nodeName == "Companies" && parentNodeName == "Media")
            {
                // Companies involved and credit listing, for example 
                // RKO, 20th Century Fox, etc involved in Casablanca
                outputInfo = App.infoXML.CreateElement(nodeName);
                limit = lsvInfo.Items.Count;
                for (k = 0; k < limit; k++)
                {
                    outputInfo.AppendChild(infoListItemToXMLNode(k));
                }
            }
            else if (nodeName == "Company" && parentNodeName == "Companies")
            {
                // A company involved, for example
                // RKO, 20th Century Fox, etc involved in Casablanca
                outputInfo = App.infoXML.CreateElement(nodeName);
                // A company name comes from field1; field2 holds an optional free-text
                // Description, for example the company's part in the production.
                if (!String.IsNullOrWhiteSpace(field1.Text))
                {
                    outputInfo.AppendChild(App.infoXML.CreateTextNode(field1.Text.Trim()));
                }
                if (!String.IsNullOrWhiteSpace(field2.Text))
                {
                    outputInfo.SetAttribute("Description", field2.Text.Trim());
                }
            }
            // AKA holds alternative titles; its children are whatever infoListItemToXMLNode builds
            // from each row.
            if (nodeName == "AKA" && parentNodeName == "Media")
            {
                // Aliases
                outputInfo = App.infoXML.CreateElement(nodeName);
                limit = lsvInfo.Items.Count;
                for (k = 0; k < limit; k++)
                {
                    outputInfo.AppendChild(infoListItemToXMLNode(k));
                }
            }
            else if (nodeName == "Title" && parentNodeName == "AKA")
            {
                // AKA title of the movie
                outputInfo = App.infoXML.CreateElement(nodeName);
                // This builds a Title element like the Media-level one but adds an optional
                // Description attribute. The parent AKA is the only thing that separates this case
                // from the main title.
                if (!String.IsNullOrWhiteSpace(field1.Text))
                {
                    outputInfo.AppendChild(App.infoXML.CreateTextNode(field1.Text.Trim()));
                }
                if (!String.IsNullOrWhiteSpace(field2.Text))
                {
                    outputInfo.SetAttribute("Description", field2.Text.Trim());
                }
            }
            // Directors, Writers and Producers share one layout: a collection whose items carry a
            // name plus an optional Credit.
            if (nodeName == "Directors" && parentNodeName == "Media")
            {
                // Directors node
                outputInfo = App.infoXML.CreateElement(nodeName);
                limit = lsvInfo.Items.Count;
                for (k = 0; k < limit; k++)
                {
                    outputInfo.AppendChild(infoListItemToXMLNode(k));
                }
            }
            else if (nodeName == "Director" && parentNodeName == "Directors")
            {
                // Director
                outputInfo = App.infoXML.CreateElement(nodeName);
                // The director's name is the text, and field2 becomes the Credit attribute, which
                // is left out when blank.
                if (!String.IsNullOrWhiteSpace(field1.Text))
                {
                    outputInfo.AppendChild(App.infoXML.CreateTextNode(field1.Text.Trim()));
                }
                if (!String.IsNullOrWhiteSpace(field2.Text))
                {
                    outputInfo.SetAttribute("Credit", field2.Text.Trim());
                }
            }
            if (nodeName == "Writers" && parentNodeName == "Media")
            {
                // Writers node
                outputInfo = App.infoXML.CreateElement(nodeName);
                limit = lsvInfo.Items.Count;
                for (k = 0; k < limit; k++)
                {
                    outputInfo.AppendChild(infoListItemToXMLNode(k));
                }
            }
            else if (nodeName == "Writer" && parentNodeName == "Writers")
            {
                // Writer
                outputInfo = App.infoXML.CreateElement(nodeName);
                // A writer follows the Director pattern exactly, including the Credit attribute
                // from field2.
                if (!String.IsNullOrWhiteSpace(field1.Text))
                {
                    outputInfo.AppendChild(App.infoXML.CreateTextNode(field1.Text.Trim()));
                }
                if (!String.IsNullOrWhiteSpace(field2.Text))
                {
                    outputInfo.SetAttribute("Credit", field2.Text.Trim());
                }
            }
            // Cast gathers one child per lsvInfo row, like the other collections.
            if (nodeName == "Cast" && parentNodeName == "Media")
            {
                // Cast
                outputInfo = App.infoXML.CreateElement(nodeName);
                limit = lsvInfo.Items.Count;
                for (k = 0; k < limit; k++)
                {
                    outputInfo.AppendChild(infoListItemToXMLNode(k));
                }
            }
            else if (nodeName == "Actor" && parentNodeName == "Cast")
            {
                // Actor
                outputInfo = App.infoXML.CreateElement(nodeName);
                // An actor's name is the text, and field2 goes into the Character attribute
                // instead of Credit.
                if (!String.IsNullOrWhiteSpace(field1.Text))
                {
                    outputInfo.AppendChild(App.infoXML.CreateTextNode(field1.Text.Trim()));
                }
                if (!String.IsNullOrWhiteSpace(field2.Text))
                {
                    outputInfo.SetAttribute("Character", field2.Text.Trim());
                }
            }
            if (nodeName == "Producers" && parentNodeName == "Media")
            {
                // Producers
                outputInfo = App.infoXML.CreateElement(nodeName);
                limit = lsvInfo.Items.Count;
                for (k = 0; k < limit; k++)
                {
                    outputInfo.AppendChild(infoListItemToXMLNode(k));
                }
            }
            else if (nodeName == "Producer" && parentNodeName == "Producers")
            {
                // Producer
                outputInfo = App.infoXML.CreateElement(nodeName);
                // A producer follows the Director pattern exactly, including the Credit attribute
                // from field2.
                if (!String.IsNullOrWhiteSpace(field1.Text))
                {
                    outputInfo.AppendChild(App.infoXML.CreateTextNode(field1.Text.Trim()));
                }
                if (!String.IsNullOrWhiteSpace(field2.Text))
                {
                    outputInfo.SetAttribute("Credit", field2.Text.Trim());
                }
            }
            // Music is a collection whose items are matched below as Name elements under Music.
            if (nodeName == "Music" && parentNodeName == "Media")
            {// Music
                outputInfo = App.infoXML.CreateElement(nodeName);
                limit = lsvInfo.Items.Count;
                for (k = 0; k < limit; k++)
                {
                    outputInfo.AppendChild(infoListItemToXMLNode(k));
                }
            }
            else if (nodeName == "Name" && parentNodeName == "Music")
            {// Music name
                // A music entry is text only; the Name element name is matched only when its
                // parent is Music.
                outputInfo = App.infoXML.CreateElement(nodeName);
                if (!String.IsNullOrWhiteSpace(field1.Text))
                {
                    outputInfo.AppendChild(App.infoXML.CreateTextNode(field1.Text.Trim()));
                }
            }
            // PlotKeywords collects one child per lsvInfo row.
            if (nodeName == "PlotKeywords" && parentNodeName == "Media")
            {
                // Plot keywords
                outputInfo = App.infoXML.CreateElement(nodeName);
                limit = lsvInfo.Items.Count;
                for (k = 0; k < limit; k++)
                {
                    outputInfo.AppendChild(infoListItemToXMLNode(k));
                }
            }
            else if (nodeName == "PlotKeyword" && parentNodeName == "PlotKeywords")
            {
                // Plot keyword
                outputInfo = App.infoXML.CreateElement(nodeName);
                if (!String.IsNullOrWhiteSpace(field1.Text))
                {
                    outputInfo.AppendChild(App.infoXML.CreateTextNode(field1.Text.Trim()));
                }
                // Favorite is stored as whatever trimmed text field2 holds; it is not converted to
                // or checked as a boolean.
                if (!String.IsNullOrWhiteSpace(field2.Text))
                {
                    outputInfo.SetAttribute("Favorite", field2.Text.Trim());
                }
            }

            // The result is null when no branch matched. Otherwise it is an element not yet
            // attached to App.infoXML, which the caller must insert in place of, or alongside, the
            // existing node.
            return outputInfo;
        }
    }
}
