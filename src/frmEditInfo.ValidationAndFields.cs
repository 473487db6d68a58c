/*
 * Validates and normalises the XML nodes this form edits, sizes the window for single-item
 * editing, puts the keyboard focus on the right control, and fills combo boxes with suggested
 * values. Every method here branches on the pair of an element name and the shared parentNodeName,
 * so one pair such as Title under Media is handled differently from Title under AKA.
 * ValidateAndRefineNodes walks the shared nodesToEdit list and rewrites valid nodes in place. It
 * returns the positions of invalid ones. GetWindowSizeInSingleEditMode and FillFieldItems instead
 * read the form's nodeName, and FocusOnFirstField reads error colours already painted with
 * COLOR_ERROR on the status boxes and list sub-items.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using BradaVik.IMDB;
using MovieInfoDownloader.Properties;

namespace MovieInfoDownloader
{
    public partial class frmEditInfo : Form
    {
        /// <summary>
        /// Checks each entry of nodesToEdit against parentNodeName and returns the list positions
        /// of entries that fail, in ascending order. An empty nodesToEdit gives an empty list. When
        /// refineNodes is true, every valid node is also cleaned in place: text and attributes are
        /// trimmed or passed through an App parser chosen by the node's name. Invalid nodes are
        /// never changed, even with refineNodes set, so their faulty text stays for the user to
        /// correct. With refineNodes false the method only validates and leaves the XML untouched.
        /// </summary>
        private List<int> ValidateAndRefineNodes(bool refineNodes)
        {
            int i, c1, c2;
            bool isNodeValid, refineNode;
            string name, value;
            List<int> nodesWithIssue;
            XmlNode node;

            // Holds indexes into nodesToEdit, not the nodes themselves, so callers can map each
            // issue back to a row or field by position.
            nodesWithIssue = new List<int>();
            // The count is read once before the loop, so the list must not grow or shrink while
            // this method runs.
            c1 = nodesToEdit.Count;
            for (i = 0; i < c1; i++)
            {
                node = nodesToEdit[i];
                // Every node is judged against the same form-wide parentNodeName, so the list is
                // expected to hold siblings under one parent.
                isNodeValid = App.IsInfoXMLNodeValid(node, this.parentNodeName);
                if (!isNodeValid)
                {
                    // A failing node is recorded but the loop still continues, so one call reports
                    // every invalid entry rather than stopping at the first.
                    nodesWithIssue.Add(i);
                }
                // Refinement needs both switches: a valid node and a caller that asked for it.
                // Every branch below tests this flag first.
                refineNode = isNodeValid && refineNodes;

                // The branches below compare the node's own name with the form's parent name, so a
                // name only triggers a rule under the parent it is paired with. A Title under AKA,
                // for example, skips the Media Title rule.
                name = node.Name;
                if (refineNode && name == "URL" && this.parentNodeName == "Media")
                {
                    // The URL is reduced by the IMDB URL parser and then lower-cased, so
                    // differently cased copies of one address end up with identical text.
                    value = App.ParseIMDBURLString(node.InnerText).ToLowerInvariant();
                    node.InnerText = value;
                }
                if (refineNode && name == "ID" && this.parentNodeName == "Media")
                {
                    // The ID gets the same parse-then-lower-case treatment as the URL, so stored
                    // IDs are always lower case.
                    value = App.ParseIMDBIDString(node.InnerText).ToLowerInvariant();
                    node.InnerText = value;
                }
                if (refineNode && name == "MediaType" && this.parentNodeName == "Media")
                {
                    // The ID attribute is optional on MediaType. It is only normalised when
                    // present and is never added.
                    if (node.Attributes["ID"] != null)
                    {
                        value = node.Attributes["ID"].Value;
                        // The attribute text is parsed to an IMDBMediaType value and written back
                        // as that member's enum name. Any accepted spelling is stored in one
                        // canonical form.
                        value = Enum.GetName(typeof(IMDBMediaType), App.ParseMediaTypeIDString(value));
                        node.Attributes["ID"].Value = value;
                    }
                    value = App.FullTrim(node.InnerText);
                    // The display text is only replaced when the trimmed result still has content.
                    // Text made only of whitespace is left as it was rather than blanked.
                    if (!String.IsNullOrWhiteSpace(value))
                    {
                        node.InnerText = value;
                    }
                }
                // A collection node under Media refines every child with the same per-item rule
                // that the matching else-branch applies to a single item. Editing the whole list
                // or one entry gives the same stored result.
                if (refineNode && name == "Posters" && this.parentNodeName == "Media")
                {
                    // Only the children's text is rewritten, so the child count read here stays
                    // valid for the loop.
                    c2 = node.ChildNodes.Count;
                    for (int j = 0; j < c2; j++)
                    {
                        value = App.FullTrim(node.ChildNodes[j].InnerText);
                        node.ChildNodes[j].InnerText = value;
                    }
                }
                else if (refineNode && name == "URL" && this.parentNodeName == "Posters")
                {
                    value = App.FullTrim(node.InnerText);
                    node.InnerText = value;
                }

                // Title directly under Media is only trimmed. A Title under AKA is handled further
                // down, where its Description attribute is trimmed as well.
                if (refineNode && name == "Title" && this.parentNodeName == "Media")
                {
                    value = App.FullTrim(node.InnerText);
                    node.InnerText = value;
                }
                if (refineNode && name == "Year" && this.parentNodeName == "Media")
                {
                    // The year text is replaced by whatever ParseYearString returns, so the stored
                    // year always has the parser's format.
                    value = App.ParseYearString(node.InnerText);
                    node.InnerText = value;
                }
                if (refineNode && name == "FullTitle" && this.parentNodeName == "Media")
                {
                    value = App.FullTrim(node.InnerText);
                    node.InnerText = value;
                }
                if (refineNode && name == "ContentRating" && this.parentNodeName == "Media")
                {
                    // The text is first tried as an MPAA rating. An empty result means the parser
                    // did not recognise it, and the code then keeps the original trimmed text. A
                    // non-MPAA rating is preserved rather than erased.
                    value = App.ParseMPAARatingString(node.InnerText);
                    if (value.Length == 0)
                    {
                        value = App.FullTrim(node.InnerText);
                    }
                    node.InnerText = value;
                }
                if (refineNode && name == "Rating" && this.parentNodeName == "Media")
                {
                    // Rating text is stored in the form produced by ParseRatingString.
                    value = App.ParseRatingString(node.InnerText);
                    node.InnerText = value;
                }

                // Each Duration child has an optional Description attribute, which is only
                // trimmed. Its text is reparsed as a duration.
                if (refineNode && name == "Durations" && this.parentNodeName == "Media")
                {
                    c2 = node.ChildNodes.Count;
                    for (int j = 0; j < c2; j++)
                    {
                        // Attributes are trimmed only when present. A missing Description is not
                        // created.
                        if (node.ChildNodes[j].Attributes["Description"] != null)
                        {
                            value = App.FullTrim(node.ChildNodes[j].Attributes["Description"].Value);
                            node.ChildNodes[j].Attributes["Description"].Value = value;
                        }
                        // The duration text goes through ParseDurationString, so each length is
                        // stored in that parser's format.
                        value = App.ParseDurationString(node.ChildNodes[j].InnerText);
                        node.ChildNodes[j].InnerText = value;
                    }
                }
                else if (refineNode && name == "Duration" && this.parentNodeName == "Durations")
                {
                    // A single Duration edited on its own follows the same two steps as the
                    // children of Durations above.
                    if (node.Attributes["Description"] != null)
                    {
                        value = App.FullTrim(node.Attributes["Description"].Value);
                        node.Attributes["Description"].Value = value;
                    }
                    value = App.ParseDurationString(node.InnerText);
                    node.InnerText = value;
                }

                // Genre entries carry no attributes here, so each child's text is only trimmed.
                if (refineNode && name == "Genres" && this.parentNodeName == "Media")
                {
                    c2 = node.ChildNodes.Count;
                    for (int j = 0; j < c2; j++)
                    {
                        value = App.FullTrim(node.ChildNodes[j].InnerText);
                        node.ChildNodes[j].InnerText = value;
                    }
                }
                else if (refineNode && name == "Genre" && this.parentNodeName == "Genres")
                {
                    value = App.FullTrim(node.InnerText);
                    node.InnerText = value;
                }

                // For each release date, the optional Country and Description attributes are
                // trimmed and the element text is reparsed by ParseDateString.
                if (refineNode && name == "ReleaseDates" && this.parentNodeName == "Media")
                {
                    c2 = node.ChildNodes.Count;
                    for (int j = 0; j < c2; j++)
                    {
                        if (node.ChildNodes[j].Attributes["Country"] != null)
                        {
                            value = App.FullTrim(node.ChildNodes[j].Attributes["Country"].Value);
                            node.ChildNodes[j].Attributes["Country"].Value = value;
                        }
                        if (node.ChildNodes[j].Attributes["Description"] != null)
                        {
                            value = App.FullTrim(node.ChildNodes[j].Attributes["Description"].Value);
                            node.ChildNodes[j].Attributes["Description"].Value = value;
                        }
                        // After this step the date text has the format of ParseDateString,
                        // whatever the user typed.
                        value = App.ParseDateString(node.ChildNodes[j].InnerText);
                        node.ChildNodes[j].InnerText = value;
                    }
                }
                else if (refineNode && name == "ReleaseDate" && this.parentNodeName == "ReleaseDates")
                {
                    // A lone ReleaseDate gets exactly the same attribute and date handling as each
                    // child of ReleaseDates.
                    if (node.Attributes["Country"] != null)
                    {
                        value = App.FullTrim(node.Attributes["Country"].Value);
                        node.Attributes["Country"].Value = value;
                    }
                    if (node.Attributes["Description"] != null)
                    {
                        value = App.FullTrim(node.Attributes["Description"].Value);
                        node.Attributes["Description"].Value = value;
                    }
                    value = App.ParseDateString(node.InnerText);
                    node.InnerText = value;
                }

                // Countries, Languages and Colors below all follow the plain pattern: children of
                // the list, or the single item, are trimmed with no attributes touched.
                if (refineNode && name == "Countries" && this.parentNodeName == "Media")
                {
                    c2 = node.ChildNodes.Count;
                    for (int j = 0; j < c2; j++)
                    {
                        value = App.FullTrim(node.ChildNodes[j].InnerText);
                        node.ChildNodes[j].InnerText = value;
                    }
                }
                else if (refineNode && name == "Country" && this.parentNodeName == "Countries")
                {
                    value = App.FullTrim(node.InnerText);
                    node.InnerText = value;
                }

                if (refineNode && name == "Languages" && this.parentNodeName == "Media")
                {
                    c2 = node.ChildNodes.Count;
                    for (int j = 0; j < c2; j++)
                    {
                        value = App.FullTrim(node.ChildNodes[j].InnerText);
                        node.ChildNodes[j].InnerText = value;
                    }
                }
                else if (refineNode && name == "Language" && this.parentNodeName == "Languages")
                {
                    value = App.FullTrim(node.InnerText);
                    node.InnerText = value;
                }

                if (refineNode && name == "Colors" && this.parentNodeName == "Media")
                {
                    c2 = node.ChildNodes.Count;
                    for (int j = 0; j < c2; j++)
                    {
                        value = App.FullTrim(node.ChildNodes[j].InnerText);
                        node.ChildNodes[j].InnerText = value;
                    }
                }
                else if (refineNode && name == "Color" && this.parentNodeName == "Colors")
                {
                    value = App.FullTrim(node.InnerText);
                    node.InnerText = value;
                }

                // Awards carry four optional attributes. Outcome, Name and Event are trimmed, and
                // Year is reparsed like the Media Year. The award's own text is trimmed.
                if (refineNode && name == "Awards" && this.parentNodeName == "Media")
                {
                    c2 = node.ChildNodes.Count;
                    for (int j = 0; j < c2; j++)
                    {
                        if (node.ChildNodes[j].Attributes["Outcome"] != null)
                        {
                            value = App.FullTrim(node.ChildNodes[j].Attributes["Outcome"].Value);
                            node.ChildNodes[j].Attributes["Outcome"].Value = value;
                        }
                        if (node.ChildNodes[j].Attributes["Name"] != null)
                        {
                            value = App.FullTrim(node.ChildNodes[j].Attributes["Name"].Value);
                            node.ChildNodes[j].Attributes["Name"].Value = value;
                        }
                        if (node.ChildNodes[j].Attributes["Year"] != null)
                        {
                            // The Year attribute goes through the same year parser as the Media
                            // Year element, so both share one format.
                            value = App.ParseYearString(node.ChildNodes[j].Attributes["Year"].Value);
                            node.ChildNodes[j].Attributes["Year"].Value = value;
                        }
                        if (node.ChildNodes[j].Attributes["Event"] != null)
                        {
                            value = App.FullTrim(node.ChildNodes[j].Attributes["Event"].Value);
                            node.ChildNodes[j].Attributes["Event"].Value = value;
                        }
                        value = App.FullTrim(node.ChildNodes[j].InnerText);
                        node.ChildNodes[j].InnerText = value;
                    }
                }
                else if (refineNode && name == "Award" && this.parentNodeName == "Awards")
                {
                    // A lone Award applies the same four attribute rules and text trim as each
                    // child of Awards.
                    if (node.Attributes["Outcome"] != null)
                    {
                        value = App.FullTrim(node.Attributes["Outcome"].Value);
                        node.Attributes["Outcome"].Value = value;
                    }
                    if (node.Attributes["Name"] != null)
                    {
                        value = App.FullTrim(node.Attributes["Name"].Value);
                        node.Attributes["Name"].Value = value;
                    }
                    if (node.Attributes["Year"] != null)
                    {
                        value = App.ParseYearString(node.Attributes["Year"].Value);
                        node.Attributes["Year"].Value = value;
                    }
                    if (node.Attributes["Event"] != null)
                    {
                        value = App.FullTrim(node.Attributes["Event"].Value);
                        node.Attributes["Event"].Value = value;
                    }
                    value = App.FullTrim(node.InnerText);
                    node.InnerText = value;
                }

                // Each company's optional Description attribute and its text are trimmed.
                if (refineNode && name == "Companies" && this.parentNodeName == "Media")
                {
                    c2 = node.ChildNodes.Count;
                    for (int j = 0; j < c2; j++)
                    {
                        if (node.ChildNodes[j].Attributes["Description"] != null)
                        {
                            value = App.FullTrim(node.ChildNodes[j].Attributes["Description"].Value);
                            node.ChildNodes[j].Attributes["Description"].Value = value;
                        }
                        value = App.FullTrim(node.ChildNodes[j].InnerText);
                        node.ChildNodes[j].InnerText = value;
                    }
                }
                else if (refineNode && name == "Company" && this.parentNodeName == "Companies")
                {
                    if (node.Attributes["Description"] != null)
                    {
                        value = App.FullTrim(node.Attributes["Description"].Value);
                        node.Attributes["Description"].Value = value;
                    }
                    value = App.FullTrim(node.InnerText);
                    node.InnerText = value;
                }

                // Alternative titles under AKA keep an optional Description attribute. Both it and
                // the title text are trimmed.
                if (refineNode && name == "AKA" && this.parentNodeName == "Media")
                {
                    c2 = node.ChildNodes.Count;
                    for (int j = 0; j < c2; j++)
                    {
                        if (node.ChildNodes[j].Attributes["Description"] != null)
                        {
                            value = App.FullTrim(node.ChildNodes[j].Attributes["Description"].Value);
                            node.ChildNodes[j].Attributes["Description"].Value = value;
                        }
                        value = App.FullTrim(node.ChildNodes[j].InnerText);
                        node.ChildNodes[j].InnerText = value;
                    }
                }
                else if (refineNode && name == "Title" && this.parentNodeName == "AKA")
                {
                    // This is the AKA form of Title. It differs from the Media Title rule by also
                    // trimming the Description attribute.
                    if (node.Attributes["Description"] != null)
                    {
                        value = App.FullTrim(node.Attributes["Description"].Value);
                        node.Attributes["Description"].Value = value;
                    }
                    value = App.FullTrim(node.InnerText);
                    node.InnerText = value;
                }

                // Directors, Writers and Producers share one rule: the optional Credit attribute
                // and the person's name text are trimmed.
                if (refineNode && name == "Directors" && this.parentNodeName == "Media")
                {
                    c2 = node.ChildNodes.Count;
                    for (int j = 0; j < c2; j++)
                    {
                        if (node.ChildNodes[j].Attributes["Credit"] != null)
                        {
                            value = App.FullTrim(node.ChildNodes[j].Attributes["Credit"].Value);
                            node.ChildNodes[j].Attributes["Credit"].Value = value;
                        }
                        value = App.FullTrim(node.ChildNodes[j].InnerText);
                        node.ChildNodes[j].InnerText = value;
                    }
                }
                else if (refineNode && name == "Director" && this.parentNodeName == "Directors")
                {
                    if (node.Attributes["Credit"] != null)
                    {
                        value = App.FullTrim(node.Attributes["Credit"].Value);
                        node.Attributes["Credit"].Value = value;
                    }
                    value = App.FullTrim(node.InnerText);
                    node.InnerText = value;
                }

                if (refineNode && name == "Writers" && this.parentNodeName == "Media")
                {
                    c2 = node.ChildNodes.Count;
                    for (int j = 0; j < c2; j++)
                    {
                        if (node.ChildNodes[j].Attributes["Credit"] != null)
                        {
                            value = App.FullTrim(node.ChildNodes[j].Attributes["Credit"].Value);
                            node.ChildNodes[j].Attributes["Credit"].Value = value;
                        }
                        value = App.FullTrim(node.ChildNodes[j].InnerText);
                        node.ChildNodes[j].InnerText = value;
                    }
                }
                else if (refineNode && name == "Writer" && this.parentNodeName == "Writers")
                {
                    if (node.Attributes["Credit"] != null)
                    {
                        value = App.FullTrim(node.Attributes["Credit"].Value);
                        node.Attributes["Credit"].Value = value;
                    }
                    value = App.FullTrim(node.InnerText);
                    node.InnerText = value;
                }

                // Cast members hold the role in a Character attribute rather than Credit. Both the
                // attribute and the actor text are trimmed.
                if (refineNode && name == "Cast" && this.parentNodeName == "Media")
                {
                    c2 = node.ChildNodes.Count;
                    for (int j = 0; j < c2; j++)
                    {
                        if (node.ChildNodes[j].Attributes["Character"] != null)
                        {
                            value = App.FullTrim(node.ChildNodes[j].Attributes["Character"].Value);
                            node.ChildNodes[j].Attributes["Character"].Value = value;
                        }
                        value = App.FullTrim(node.ChildNodes[j].InnerText);
                        node.ChildNodes[j].InnerText = value;
                    }
                }
                else if (refineNode && name == "Actor" && this.parentNodeName == "Cast")
                {
                    if (node.Attributes["Character"] != null)
                    {
                        value = App.FullTrim(node.Attributes["Character"].Value);
                        node.Attributes["Character"].Value = value;
                    }
                    value = App.FullTrim(node.InnerText);
                    node.InnerText = value;
                }

                if (refineNode && name == "Producers" && this.parentNodeName == "Media")
                {
                    c2 = node.ChildNodes.Count;
                    for (int j = 0; j < c2; j++)
                    {
                        if (node.ChildNodes[j].Attributes["Credit"] != null)
                        {
                            value = App.FullTrim(node.ChildNodes[j].Attributes["Credit"].Value);
                            node.ChildNodes[j].Attributes["Credit"].Value = value;
                        }
                        value = App.FullTrim(node.ChildNodes[j].InnerText);
                        node.ChildNodes[j].InnerText = value;
                    }
                }
                else if (refineNode && name == "Producer" && this.parentNodeName == "Producers")
                {
                    if (node.Attributes["Credit"] != null)
                    {
                        value = App.FullTrim(node.Attributes["Credit"].Value);
                        node.Attributes["Credit"].Value = value;
                    }
                    value = App.FullTrim(node.InnerText);
                    node.InnerText = value;
                }

                // Composer entries under Music are elements named Name. The list branch and the
                // single Name branch both trim only the text.
                if (refineNode && name == "Music" && this.parentNodeName == "Media")
                {
                    c2 = node.ChildNodes.Count;
                    for (int j = 0; j < c2; j++)
                    {
                        value = App.FullTrim(node.ChildNodes[j].InnerText);
                        node.ChildNodes[j].InnerText = value;
                    }
                }
                else if (refineNode && name == "Name" && this.parentNodeName == "Music")
                {
                    value = App.FullTrim(node.InnerText);
                    node.InnerText = value;
                }

                // Plot keywords keep a Favorite flag. It is trimmed and then forced to exactly
                // "Yes" or "No" before the keyword text is trimmed.
                if (refineNode && name == "PlotKeywords" && this.parentNodeName == "Media")
                {
                    c2 = node.ChildNodes.Count;
                    for (int j = 0; j < c2; j++)
                    {
                        if (node.ChildNodes[j].Attributes["Favorite"] != null)
                        {
                            value = App.FullTrim(node.ChildNodes[j].Attributes["Favorite"].Value);
                            // The comparison ignores case, so "yes" becomes "Yes". Any other
                            // value, such as "true" or an empty string, becomes "No".
                            value = String.Compare(value, "Yes", true) != 0 ? "No" : "Yes";
                            node.ChildNodes[j].Attributes["Favorite"].Value = value;
                        }
                        value = App.FullTrim(node.ChildNodes[j].InnerText);
                        node.ChildNodes[j].InnerText = value;
                    }
                }
                else if (refineNode && name == "PlotKeyword" && this.parentNodeName == "PlotKeywords")
                {
                    if (node.Attributes["Favorite"] != null)
                    {
                        value = App.FullTrim(node.Attributes["Favorite"].Value);
                        // The single PlotKeyword branch applies the same Yes/No normalisation to
                        // its Favorite attribute.
                        value = String.Compare(value, "Yes", true) != 0 ? "No" : "Yes";
                        node.Attributes["Favorite"].Value = value;
                    }
                    value = App.FullTrim(node.InnerText);
                    node.InnerText = value;
                }

                // All changes above were made on this same XmlNode object, so this stores back the
                // reference the list already held at position i.
                nodesToEdit[i] = node;
            }

            // An empty result means every node passed validation.
            return nodesWithIssue;
        }

        /// <summary>
        /// Picks the dialog size for editing one element from the pair nodeName and parentNodeName.
        /// The same name gets a different size under a different parent: URL under Media is 880 by
        /// 304, while URL under Posters is 720 by 304. Each if tests a distinct pair, so at most
        /// one branch assigns. An unlisted pair returns a Size of 0 by 0.
        /// </summary>
        private Size GetWindowSizeInSingleEditMode()
        {
            // Zero stays as the result for any pair not in the table, so callers receive an empty
            // Size for an unknown element.
            int width = 0, height = 0;

            // Widths in the table are 360, 540, 720 or 880, and heights run from 304 to 592 in
            // steps of 72.
            if (this.nodeName == "URL" && this.parentNodeName == "Media")
            {
                width = 880;
                height = 304;
            }

            if (this.nodeName == "ID" && this.parentNodeName == "Media")
            {
                width = 720;
                height = 304;
            }

            if (this.nodeName == "MediaType" && this.parentNodeName == "Media")
            {
                width = 540;
                height = 376;
            }

            // A whole Posters list gets the wide 880 by 520 window. A single poster URL gets 720
            // by 304.
            if (this.nodeName == "Posters" && this.parentNodeName == "Media")
            {
                width = 880;
                height = 520;
            }
            else if (this.nodeName == "URL" && this.parentNodeName == "Posters")
            {
                width = 720;
                height = 304;
            }

            // Title under Media is 540 by 304. Title under AKA, further down, is taller at 540 by
            // 376.
            if (this.nodeName == "Title" && this.parentNodeName == "Media")
            {
                width = 540;
                height = 304;
            }

            if (this.nodeName == "Year" && this.parentNodeName == "Media")
            {
                width = 540;
                height = 448;
            }

            if (this.nodeName == "FullTitle" && this.parentNodeName == "Media")
            {
                width = 880;
                height = 304;
            }

            if (this.nodeName == "ContentRating" && this.parentNodeName == "Media")
            {
                // ContentRating gets one of the tallest windows in the table, 720 by 592.
                width = 720;
                height = 592;
            }

            if (this.nodeName == "Rating" && this.parentNodeName == "Media")
            {
                width = 720;
                height = 304;
            }

            if (this.nodeName == "Durations" && this.parentNodeName == "Media")
            {
                width = 880;
                height = 448;
            }
            else if (this.nodeName == "Duration" && this.parentNodeName == "Durations")
            {
                width = 540;
                height = 376;
            }

            if (this.nodeName == "Genres" && this.parentNodeName == "Media")
            {
                width = 540;
                height = 376;
            }
            else if (this.nodeName == "Genre" && this.parentNodeName == "Genres")
            {
                width = 360;
                height = 304;
            }

            if (this.nodeName == "ReleaseDates" && this.parentNodeName == "Media")
            {
                width = 880;
                height = 592;
            }
            else if (this.nodeName == "ReleaseDate" && this.parentNodeName == "ReleaseDates")
            {
                width = 720;
                height = 520;
            }

            if (this.nodeName == "Countries" && this.parentNodeName == "Media")
            {
                width = 540;
                height = 376;
            }
            else if (this.nodeName == "Country" && this.parentNodeName == "Countries")
            {
                width = 360;
                height = 304;
            }

            if (this.nodeName == "Languages" && this.parentNodeName == "Media")
            {
                width = 540;
                height = 376;
            }
            else if (this.nodeName == "Language" && this.parentNodeName == "Languages")
            {
                width = 540;
                height = 304;
            }

            if (this.nodeName == "Colors" && this.parentNodeName == "Media")
            {
                width = 540;
                height = 376;
            }
            else if (this.nodeName == "Color" && this.parentNodeName == "Colors")
            {
                width = 360;
                height = 304;
            }

            if (this.nodeName == "Awards" && this.parentNodeName == "Media")
            {
                width = 880;
                height = 592;
            }
            else if (this.nodeName == "Award" && this.parentNodeName == "Awards")
            {
                width = 540;
                height = 592;
            }

            if (this.nodeName == "Companies" && this.parentNodeName == "Media")
            {
                width = 880;
                height = 520;
            }
            else if (this.nodeName == "Company" && this.parentNodeName == "Companies")
            {
                width = 540;
                height = 376;
            }

            if (this.nodeName == "AKA" && this.parentNodeName == "Media")
            {
                width = 880;
                height = 592;
            }
            else if (this.nodeName == "Title" && this.parentNodeName == "AKA")
            {
                width = 540;
                height = 376;
            }

            if (this.nodeName == "Directors" && this.parentNodeName == "Media")
            {
                width = 720;
                height = 448;
            }
            else if (this.nodeName == "Director" && this.parentNodeName == "Directors")
            {
                width = 360;
                height = 376;
            }

            if (this.nodeName == "Writers" && this.parentNodeName == "Media")
            {
                width = 720;
                height = 520;
            }
            else if (this.nodeName == "Writer" && this.parentNodeName == "Writers")
            {
                width = 360;
                height = 376;
            }

            if (this.nodeName == "Cast" && this.parentNodeName == "Media")
            {
                width = 720;
                height = 592;
            }
            else if (this.nodeName == "Actor" && this.parentNodeName == "Cast")
            {
                width = 540;
                height = 376;
            }

            if (this.nodeName == "Producers" && this.parentNodeName == "Media")
            {
                width = 720;
                height = 448;
            }
            else if (this.nodeName == "Producer" && this.parentNodeName == "Producers")
            {
                width = 360;
                height = 376;
            }

            if (this.nodeName == "Music" && this.parentNodeName == "Media")
            {
                width = 540;
                height = 448;
            }
            else if (this.nodeName == "Name" && this.parentNodeName == "Music")
            {
                width = 720;
                height = 304;
            }

            if (this.nodeName == "PlotKeywords" && this.parentNodeName == "Media")
            {
                width = 540;
                height = 592;
            }
            else if (this.nodeName == "PlotKeyword" && this.parentNodeName == "PlotKeywords")
            {
                width = 540;
                height = 376;
            }

            // The two numbers set by the last matching branch, or zeros, become the window size.
            return new Size(width, height);
        }

        /// <summary>
        /// Moves the keyboard focus into whichever editing panel is visible. The panels are checked
        /// in the order fields, content rating, then multi-item list, and the first visible one
        /// wins. If none is visible, nothing is focused. The selectFieldWithError flag only matters
        /// for the fields panel: there it steers focus to the first field whose status box shows
        /// COLOR_ERROR.
        /// </summary>
        private void FocusOnFirstField(bool selectFieldWithError)
        {
            if (this.grpFields.Visible)
            {
                // Without the flag, or with no marked field, focus always lands on field1.
                if (selectFieldWithError)
                {
                    // Fields are tested in order 1 to 5. If field2 and field4 are both marked,
                    // field2 wins.
                    if (this.picFieldStatus1.BackColor == COLOR_ERROR)
                    {
                        // SelectAll runs before Focus so the faulty text is highlighted and typing
                        // replaces it.
                        this.field1.SelectAll();
                        this.field1.Focus();
                    }
                    else if (this.picFieldStatus2.BackColor == COLOR_ERROR)
                    {
                        this.field2.SelectAll();
                        this.field2.Focus();
                    }
                    else if (this.picFieldStatus3.BackColor == COLOR_ERROR)
                    {
                        this.field3.SelectAll();
                        this.field3.Focus();
                    }
                    else if (this.picFieldStatus4.BackColor == COLOR_ERROR)
                    {
                        this.field4.SelectAll();
                        this.field4.Focus();
                    }
                    else if (this.picFieldStatus5.BackColor == COLOR_ERROR)
                    {
                        this.field5.SelectAll();
                        this.field5.Focus();
                    }
                    else
                    {
                        // No status box is marked with the error colour, so the first field is
                        // used as if no error were requested.
                        this.field1.SelectAll();
                        this.field1.Focus();
                    }
                }
                else
                {
                    this.field1.SelectAll();
                    this.field1.Focus();
                }
            }
            else if (this.grpContentRating.Visible)
            {
                // Focus goes to whichever MPAA radio button is checked, so arrow keys continue
                // from the current choice. If none is checked, focus is not moved.
                if (this.rbtnMPAAG.Checked)
                {
                    this.rbtnMPAAG.Focus();
                }
                else if (this.rbtnMPAAPG.Checked)
                {
                    this.rbtnMPAAPG.Focus();
                }
                else if (this.rbtnMPAAPG13.Checked)
                {
                    this.rbtnMPAAPG13.Focus();
                }
                else if (this.rbtnMPAAR.Checked)
                {
                    this.rbtnMPAAR.Focus();
                }
                else if (this.rbtnMPAANC17.Checked)
                {
                    this.rbtnMPAANC17.Focus();
                }
                else if (this.rbtnMPAAUR.Checked)
                {
                    this.rbtnMPAAUR.Focus();
                }
                else if (this.rbtnMPAANR.Checked)
                {
                    this.rbtnMPAANR.Focus();
                }
                else if (this.rbtnOtherContentRatings.Checked)
                {
                    // The free-text choice focuses its text box rather than the radio button, with
                    // the text selected for overwriting.
                    this.txtOtherContentRating.SelectAll();
                    this.txtOtherContentRating.Focus();
                }
            }
            else if (this.grpMultiItems.Visible)
            {
                // The scan below searches for the first list row that has any sub-item painted
                // COLOR_ERROR, in row order and then column order.
                bool errorNotFound;
                int i, j;
                int itemCount; 
                int subItemCount;

                errorNotFound = true;
                i = 0;
                itemCount = this.lsvInfo.Items.Count;
                // Both loops stop as soon as a marked sub-item is found, so only the first error
                // row is used.
                while (errorNotFound && i < itemCount)
                {
                    j = 0;
                    subItemCount = this.lsvInfo.Items[i].SubItems.Count;
                    while (errorNotFound && j < subItemCount)
                    {
                        if (this.lsvInfo.Items[i].SubItems[j].BackColor == COLOR_ERROR)
                        {
                            errorNotFound = false;
                        }
                        j++;
                    }

                    if (!errorNotFound)
                    {
                        // The error row is scrolled into view. After this the outer loop ends,
                        // because errorNotFound is now false.
                        this.lsvInfo.EnsureVisible(i);
                    }
                    i++;
                }

                // With no error row, the list is scrolled back to its top. An empty list is
                // skipped because EnsureVisible needs a valid index.
                if (errorNotFound && this.lsvInfo.Items.Count > 0)
                {
                    this.lsvInfo.EnsureVisible(0);
                }

                // The list receives focus whether or not an error was found.
                this.lsvInfo.Focus();
            }
        }

        /// <summary>
        /// Rebuilds the items of one combo box for the element pair being edited and then shows
        /// initialValue in it. Lists come either from fixed values or from resource text with one
        /// entry per line. Items are always cleared first, so a pair with no matching branch ends
        /// up with an empty list and its previous style settings. A null initialValue leaves the
        /// box with no selection.
        /// </summary>
        private void FillFieldItems(ComboBox fieldToFill, string initialValue)
        {
            // BeginUpdate and EndUpdate wrap the whole refill so the combo box does not repaint
            // once per added item.
            fieldToFill.BeginUpdate();
            fieldToFill.Items.Clear();

            if (nodeName == "MediaType" && this.parentNodeName == "Media")
            {
                // Every IMDBMediaType member name is offered, in enum value order. These are the
                // same names that ValidateAndRefineNodes writes back into the ID attribute.
                foreach (IMDBMediaType mediaType in Enum.GetValues(typeof(IMDBMediaType)))
                    fieldToFill.Items.Add(Enum.GetName(typeof(IMDBMediaType), mediaType));
                // DropDownList stops free typing, so only a listed media type can be chosen.
                fieldToFill.DropDownStyle = ComboBoxStyle.DropDownList;
            }

            if (nodeName == "Genre" && this.parentNodeName == "Genres")
            {
                // Splitting on both CR and LF with empty entries removed turns CRLF line endings
                // and blank lines into no items at all. Each remaining line becomes one entry.
                String[] sepStrings = MovieInfoDownloader.Properties.Resources.genres_movie.Split(new char[] {
                                                                                                    '\n', '\r' 
                                                                                            }, StringSplitOptions.RemoveEmptyEntries);
                fieldToFill.Items.AddRange(sepStrings);
                // A line of 120 CHAR_HORIZONTAL_BAR characters is inserted between movie and video
                // game genres. It is an ordinary list item, so it can be selected like any genre.
                fieldToFill.Items.Add(new String(App.CHAR_HORIZONTAL_BAR, 120));
                sepStrings = MovieInfoDownloader.Properties.Resources.genres_videogame.Split(new char[] {
                                                                                                    '\n', '\r' 
                                                                                            }, StringSplitOptions.RemoveEmptyEntries);
                fieldToFill.Items.AddRange(sepStrings);
                // DropDown with Suggest autocomplete from the list items lets the user type any
                // genre while still offering matches from the list. The other resource-backed
                // branches repeat this setup.
                fieldToFill.DropDownStyle = ComboBoxStyle.DropDown;
                fieldToFill.AutoCompleteMode = AutoCompleteMode.Suggest;
                fieldToFill.AutoCompleteSource = AutoCompleteSource.ListItems;
            }

            // For a ReleaseDate, every field passed in gets the country list, since this branch
            // does not check which field is being filled. The Award branch below does check.
            if (nodeName == "ReleaseDate" && this.parentNodeName == "ReleaseDates")
            {
                String[] sepStrings = MovieInfoDownloader.Properties.Resources.countries.Split(new char[] { 
                                                                                                    '\n', '\r' 
                                                                                                },
                                                                                            StringSplitOptions.RemoveEmptyEntries);
                fieldToFill.Items.AddRange(sepStrings);
                fieldToFill.DropDownStyle = ComboBoxStyle.DropDown;
                fieldToFill.AutoCompleteMode = AutoCompleteMode.Suggest;
                fieldToFill.AutoCompleteSource = AutoCompleteSource.ListItems;
            }

            // Country entries use the same countries resource as release dates, so both offer
            // identical suggestions.
            if (nodeName == "Country" && this.parentNodeName == "Countries")
            {
                String[] sepStrings = MovieInfoDownloader.Properties.Resources.countries.Split(new char[] { 
                                                                                                    '\n', '\r' 
                                                                                                },
                                                                                          StringSplitOptions.RemoveEmptyEntries);
                fieldToFill.Items.AddRange(sepStrings);
                fieldToFill.DropDownStyle = ComboBoxStyle.DropDown;
                fieldToFill.AutoCompleteMode = AutoCompleteMode.Suggest;
                fieldToFill.AutoCompleteSource = AutoCompleteSource.ListItems;
            }

            if (nodeName == "Language" && this.parentNodeName == "Languages")
            {
                String[] sepStrings = MovieInfoDownloader.Properties.Resources.languages.Split(new char[] { 
                                                                                                    '\n', '\r' 
                                                                                                },
                                                                                           StringSplitOptions.RemoveEmptyEntries);
                fieldToFill.Items.AddRange(sepStrings);
                fieldToFill.DropDownStyle = ComboBoxStyle.DropDown;
                fieldToFill.AutoCompleteMode = AutoCompleteMode.Suggest;
                fieldToFill.AutoCompleteSource = AutoCompleteSource.ListItems;
            }

            if (nodeName == "Color" && this.parentNodeName == "Colors")
            {
                String[] sepStrings = MovieInfoDownloader.Properties.Resources.colors.Split(new char[] { 
                                                                                                    '\n', '\r' 
                                                                                                },
                                                                                          StringSplitOptions.RemoveEmptyEntries);
                fieldToFill.Items.AddRange(sepStrings);
                fieldToFill.DropDownStyle = ComboBoxStyle.DropDown;
                fieldToFill.AutoCompleteMode = AutoCompleteMode.Suggest;
                fieldToFill.AutoCompleteSource = AutoCompleteSource.ListItems;
            }

            if (nodeName == "Award" && this.parentNodeName == "Awards")
            {
                // Only field2 and field5 receive suggestions for an Award. Any other field passed
                // in is left with an empty list.
                if (fieldToFill == this.field2)
                {
                    // The two outcome suggestions are fixed in code rather than loaded from a
                    // resource.
                    fieldToFill.Items.Add("Nominated");
                    fieldToFill.Items.Add("Won");
                    fieldToFill.DropDownStyle = ComboBoxStyle.DropDown;
                    fieldToFill.AutoCompleteMode = AutoCompleteMode.Suggest;
                    fieldToFill.AutoCompleteSource = AutoCompleteSource.ListItems;
                }
                else if (fieldToFill == this.field5)
                {
                    // Award names for field5 come from the awards resource, split by line like the
                    // other lists.
                    String[] sepStrings = MovieInfoDownloader.Properties.Resources.awards.Split(new char[] { 
                                                                                                    '\n', '\r' 
                                                                                                },
                                                                                          StringSplitOptions.RemoveEmptyEntries);
                    fieldToFill.Items.AddRange(sepStrings);
                    fieldToFill.DropDownStyle = ComboBoxStyle.DropDown;
                    fieldToFill.AutoCompleteMode = AutoCompleteMode.Suggest;
                    fieldToFill.AutoCompleteSource = AutoCompleteSource.ListItems;
                }
            }

            if (nodeName == "Company" && this.parentNodeName == "Companies")
            {
                // Company names come from the companies resource, with free typing allowed.
                String[] sepStrings = MovieInfoDownloader.Properties.Resources.companies.Split(new char[] { 
                                                                                                    '\n', '\r' 
                                                                                                },
                                                                                         StringSplitOptions.RemoveEmptyEntries);
                fieldToFill.Items.AddRange(sepStrings);
                fieldToFill.DropDownStyle = ComboBoxStyle.DropDown;
                fieldToFill.AutoCompleteMode = AutoCompleteMode.Suggest;
                fieldToFill.AutoCompleteSource = AutoCompleteSource.ListItems;
            }

            if (nodeName == "PlotKeyword" && this.parentNodeName == "PlotKeywords")
            {
                // These two entries are exactly the values to which ValidateAndRefineNodes
                // normalises the Favorite flag. A refined value therefore always matches an item.
                fieldToFill.Items.Add("No");
                fieldToFill.Items.Add("Yes");
                // DropDownList restricts the choice to these two entries.
                fieldToFill.DropDownStyle = ComboBoxStyle.DropDownList;
            }

            // Showing the starting value is optional. With null, the freshly cleared box has
            // nothing selected.
            if (initialValue != null)
            {
                bool itemNotFound = true;
                int itemCount = fieldToFill.Items.Count, ci = 0;
                while (itemNotFound && ci < itemCount)
                {
                    // Matching ignores case and stops at the first hit. For a PlotKeyword, an
                    // initial "yes" finds "Yes" at index 1.
                    if (String.Compare(fieldToFill.Items[ci].ToString(), initialValue, true) == 0)
                    {
                        itemNotFound = false;
                    }
                    else
                    {
                        ci++;
                    }
                }

                if (!itemNotFound)
                {
                    // Selecting by index shows the list's own spelling, so "yes" is displayed as
                    // "Yes".
                    fieldToFill.SelectedIndex = ci;
                }
                else
                {
                    // A value not in the list is put in as plain text, so typed entries such as an
                    // unlisted country still appear in editable boxes.
                    fieldToFill.Text = initialValue;
                }
            }

            // Ends the update begun at the top, letting the control redraw once with the new items
            // and selection.
            fieldToFill.EndUpdate();
        }
    }
}
