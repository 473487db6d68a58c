/*
 * Rebuilds the node editor panel of the frmEditInfo form so it matches the XML node being edited,
 * chosen by the pair of nodeName and parentNodeName. First every editor control is hidden and
 * reset, and the info list is emptied. Then exactly one branch, if any, fills and shows one of
 * three groups. A node with a single value uses up to five combo fields, a node holding several
 * child entries is shown as a ListView with one row per child, and a content rating uses radio
 * buttons. The node's text and attributes are read from nodesToEdit[nodeIndex]. App,
 * FillFieldItems, SetupDescriptionBox, ShowFieldDescription, ShowFieldStatus and
 * xmlNodeToInfoListItem do the shared work. A closing step either sets up the list buttons or
 * reports an unrecognized category.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using HtmlAgilityPack;
#endregion

namespace MovieInfoDownloader {
  public partial class frmEditInfo : Form {
    /// <summary>
    /// Each call resets the panel and rebuilds it from scratch, so it can be called again whenever
    /// the selected node changes. Each nodeName/parentNodeName pair tested below appears in only
    /// one branch. For example, "Title" under "Media" and "Title" under "AKA" are separate
    /// branches. The string comparisons are case-sensitive, so at most one branch runs and a pair
    /// with any other casing falls through to the unknown-category message.
    /// </summary>
    private void SetupEditInterface() {
      // xmlText is reused as scratch space for each value read from the node; count and index
      // drive the child loops of the list branches.
      string xmlText; int count, index;

      // Records which group a branch showed; it stays null when no branch matches, and the two
      // checks at the end depend on that.
      GroupBox grpDisplay = null;

      //---- Hide all Controls
      grpMultiItems.Visible = grpFields.Visible = grpContentRating.Visible = lblBigMessage.Visible = pnlDesc.Visible = false;
      // Hiding every status icon, label and field first means a branch only has to turn on the
      // rows it uses; rows left over from an earlier node with more fields stay hidden.
      picFieldStatus1.Visible = picFieldStatus2.Visible = picFieldStatus3.Visible = picFieldStatus4.Visible = picFieldStatus5.Visible = false;
      lblField1Title.Visible = lblField2Title.Visible = lblField3Title.Visible = lblField4Title.Visible = lblField5Title.Visible = false;
      // All five fields are hidden so a one-field node does not still show fields two to five from
      // a five-field Award.
      field1.Visible = field2.Visible = field3.Visible = field4.Visible = field5.Visible = false;

      //---- Make all ComboBoxes editable & Clear items
      field1.Items.Clear(); field2.Items.Clear(); field3.Items.Clear(); field4.Items.Clear(); field5.Items.Clear();
      // Items were just cleared and the style is reset to Simple. Branches that call
      // FillFieldItems therefore start from an empty list, and the others leave the field as a
      // plain text entry.
      field1.DropDownStyle = field2.DropDownStyle = field3.DropDownStyle = field4.DropDownStyle = field5.DropDownStyle = ComboBoxStyle.Simple;

      // Auto-complete is turned off on all five fields as part of the same reset, so no field
      // keeps the auto-complete settings it had for the previous node.
      field1.AutoCompleteMode = field2.AutoCompleteMode = field3.AutoCompleteMode = field4.AutoCompleteMode = field5.AutoCompleteMode = AutoCompleteMode.None;
      field1.AutoCompleteSource = field2.AutoCompleteSource = field3.AutoCompleteSource = field4.AutoCompleteSource = field5.AutoCompleteSource = AutoCompleteSource.None;
      // Clearing the text matters for fields a branch fills from an attribute; a missing attribute
      // then leaves an empty field instead of the previous node's value.
      field1.Text = field2.Text = field3.Text = field4.Text = field5.Text = "";

      // The free-text rating box is cleared because only the content-rating branch refills it, and
      // only for a rating that matches none of the radio buttons.
      txtOtherContentRating.Text = "";

      // One tenth of the usable list width; each list branch gives its columns multiples of it
      // that add up to ten.
      double columnWidth;
      // A throwaway VScrollBar is created only to read its width, and the using block disposes it
      // at once. Columns are sized as if a vertical scroll bar were showing, so they still fit
      // once many rows are added.
      using (VScrollBar vscrollbar = new VScrollBar()) {
        // Clear removes both the rows and the columns, so each list branch starts with an empty
        // column set. Without it, columns would pile up on every call and row positions would no
        // longer match child positions. Example: a client width of 500 and a scroll bar width of
        // 17 give (500 - 17 - 1) / 10 = 48.2 per unit.
        this.lsvInfo.Clear(); columnWidth = (this.lsvInfo.ClientSize.Width - vscrollbar.Width - 1d) / 10d;
      }

      // Single-value node: its trimmed inner text goes into field1, and only the first row of the
      // field group is shown.
      if (nodeName == "URL" && parentNodeName == "Media") {
        lblField1Title.Text = grpFields.Text = App.GetReadableNodeName(nodeName);
        // Trim removes leading and trailing whitespace from the stored text before it is shown.
        xmlText = nodesToEdit[nodeIndex].InnerText.Trim();
        field1.Text = xmlText;
        // The description box is set up for the group before ShowFieldDescription is called for
        // the first field, in every single-value branch.
        SetupDescriptionBox(grpFields);
        ShowFieldDescription(field1); ShowFieldStatus(field1, 0);
        pnlDesc.Visible = true; lblField1Title.Visible = picFieldStatus1.Visible = field1.Visible = true;
        grpFields.Visible = true; grpDisplay = grpFields;
      }
      // Same single-field layout as the URL branch, applied to the ID node.
      if (nodeName == "ID" && parentNodeName == "Media") {
        lblField1Title.Text = grpFields.Text = App.GetReadableNodeName(nodeName);
        xmlText = nodesToEdit[nodeIndex].InnerText.Trim();
        field1.Text = xmlText;
        SetupDescriptionBox(grpFields);
        ShowFieldDescription(field1); ShowFieldStatus(field1, 0);
        pnlDesc.Visible = true; lblField1Title.Visible = picFieldStatus1.Visible = field1.Visible = true;
        grpFields.Visible = true; grpDisplay = grpFields;
      }
      // Two-row layout: row two holds the node's inner text, and row one holds its ID attribute.
      // Row one's label joins the readable names, for example "Media Type" + " " + "ID" if
      // GetReadableNodeName returns those words.
      if (nodeName == "MediaType" && parentNodeName == "Media") {
        lblField2Title.Text = grpFields.Text = App.GetReadableNodeName(nodeName);
        // This relies on lblField2Title.Text having been set on the line before.
        lblField1Title.Text = lblField2Title.Text + " " + App.GetReadableNodeName("ID");
        xmlText = "";
        // A missing ID attribute is checked first, so xmlText stays empty instead of the code
        // reading Value from a null attribute.
        if (nodesToEdit[nodeIndex].Attributes["ID"] != null) {
          xmlText = nodesToEdit[nodeIndex].Attributes["ID"].Value.Trim();
        }
        // field1 is filled through FillFieldItems rather than assigned, unlike field2 below.
        FillFieldItems(field1, xmlText);
        // xmlText is overwritten here; the ID value has already been handed to FillFieldItems.
        xmlText = nodesToEdit[nodeIndex].InnerText.Trim();
        field2.Text = xmlText;
        SetupDescriptionBox(grpFields);
        ShowFieldDescription(field1); ShowFieldStatus(field1, 0); ShowFieldStatus(field2, 0);
        pnlDesc.Visible = true; lblField1Title.Visible = picFieldStatus1.Visible = field1.Visible = true;
        lblField2Title.Visible = picFieldStatus2.Visible = field2.Visible = true;
        grpFields.Visible = true; grpDisplay = grpFields;
      }
      // List branch: each child of the Posters node becomes one row in lsvInfo, shown in
      // grpMultiItems. The else-if pairs it with the branch for editing a single URL child.
      if (nodeName == "Posters" && parentNodeName == "Media") {
        grpMultiItems.Text = App.GetReadableNodeName(nodeName);
        // BeginUpdate holds off redrawing while the column and rows are added; the EndUpdate after
        // the loop redraws once.
        lsvInfo.BeginUpdate();
        // A single column takes all ten units, for example (int)(48.2 * 10) = 482 pixels.
        lsvInfo.Columns.Add(App.GetReadableNodeName("URL"), (int)(columnWidth * 10));
        //---- Fill ListView with Info Nodes
        count = nodesToEdit[nodeIndex].ChildNodes.Count;
        // If the node has no children, count is 0 and the list is shown with its column but no
        // rows.
        for (index = 0; index < count; index++) {
          // The node name of the list, not of the child, is passed in, so the conversion is chosen
          // per list type.
          ListViewItem item = xmlNodeToInfoListItem(nodesToEdit[nodeIndex].ChildNodes[index], nodeName);
          // When a child cannot be turned into a row, a new empty "URL" node under this list is
          // converted instead. One row is still added for every child, so index keeps pointing at
          // the row that matches the child at the same position.
          if (item == null) { item = xmlNodeToInfoListItem(App.CreateInfoXMLNode("URL", nodeName), nodeName); }
          lsvInfo.Items.Add(item);
          // lsvInfo was cleared above, so the row just added sits at position index and its status
          // is shown for that row.
          ShowFieldStatus(lsvInfo, index);
        }
        lsvInfo.EndUpdate();
        grpMultiItems.Visible = true; grpDisplay = grpMultiItems;
      } else if (nodeName == "URL" && parentNodeName == "Posters") {
        // Editing a single URL inside Posters uses the same one-field layout as the Media-level
        // URL.
        lblField1Title.Text = grpFields.Text = App.GetReadableNodeName(nodeName);
        xmlText = nodesToEdit[nodeIndex].InnerText.Trim();
        field1.Text = xmlText;
        SetupDescriptionBox(grpFields);
        ShowFieldDescription(field1); ShowFieldStatus(field1, 0);
        pnlDesc.Visible = true; lblField1Title.Visible = picFieldStatus1.Visible = field1.Visible = true;
        grpFields.Visible = true; grpDisplay = grpFields;
      }
      // Single-field layout for the Title directly under Media; a Title under AKA is handled by
      // its own branch further down.
      if (nodeName == "Title" && parentNodeName == "Media") {
        lblField1Title.Text = grpFields.Text = App.GetReadableNodeName(nodeName);
        xmlText = nodesToEdit[nodeIndex].InnerText.Trim();
        field1.Text = xmlText;
        SetupDescriptionBox(grpFields);
        ShowFieldDescription(field1); ShowFieldStatus(field1, 0);
        pnlDesc.Visible = true; lblField1Title.Visible = picFieldStatus1.Visible = field1.Visible = true;
        grpFields.Visible = true; grpDisplay = grpFields;
      }
      // Single-field layout for Year; the text is shown as read, with no number parsing here.
      if (nodeName == "Year" && parentNodeName == "Media") {
        lblField1Title.Text = grpFields.Text = App.GetReadableNodeName(nodeName);
        xmlText = nodesToEdit[nodeIndex].InnerText.Trim();
        field1.Text = xmlText;
        SetupDescriptionBox(grpFields);
        ShowFieldDescription(field1); ShowFieldStatus(field1, 0);
        pnlDesc.Visible = true; lblField1Title.Visible = picFieldStatus1.Visible = field1.Visible = true;
        grpFields.Visible = true; grpDisplay = grpFields;
      }
      // Single-field layout for FullTitle.
      if (nodeName == "FullTitle" && parentNodeName == "Media") {
        lblField1Title.Text = grpFields.Text = App.GetReadableNodeName(nodeName);
        xmlText = nodesToEdit[nodeIndex].InnerText.Trim();
        field1.Text = xmlText;
        SetupDescriptionBox(grpFields);
        ShowFieldDescription(field1); ShowFieldStatus(field1, 0);
        pnlDesc.Visible = true; lblField1Title.Visible = picFieldStatus1.Visible = field1.Visible = true;
        grpFields.Visible = true; grpDisplay = grpFields;
      }
      // Content rating uses the radio-button group instead of the field rows, so field1 to field5
      // stay hidden.
      if (nodeName == "ContentRating" && parentNodeName == "Media") {
        grpContentRating.Text = App.GetReadableNodeName("ContentRating");
        // For this branch the description box is set up for grpContentRating before the stored
        // value is matched.
        SetupDescriptionBox(grpContentRating);
        xmlText = nodesToEdit[nodeIndex].InnerText.Trim();
        // Each test uses string.Compare with ignoreCase true, and 0 means equal. Some ratings
        // accept two spellings: "pg13" and "PG-13" both select the PG-13 button, and "Not Rated"
        // selects NR. Any other text, such as an empty string or "TV-MA", selects the Other
        // button. That text is then copied into the free-text box and selected in full so typing
        // replaces it.
        if (string.Compare(xmlText, "G", true) == 0) { rbtnMPAAG.Checked = true; }
        else if (string.Compare(xmlText, "PG", true) == 0) { rbtnMPAAPG.Checked = true; }
        else if (string.Compare(xmlText, "PG-13", true) == 0 || string.Compare(xmlText, "PG13", true) == 0) { rbtnMPAAPG13.Checked = true; }
        else if (string.Compare(xmlText, "R", true) == 0) { rbtnMPAAR.Checked = true; }
        else if (string.Compare(xmlText, "NC-17", true) == 0 || string.Compare(xmlText, "NC17", true) == 0) { rbtnMPAANC17.Checked = true; }
        else if (string.Compare(xmlText, "NR", true) == 0 || string.Compare(xmlText, "Not Rated", true) == 0) { rbtnMPAANR.Checked = true; }
        else if (string.Compare(xmlText, "UR", true) == 0 || string.Compare(xmlText, "Unrated", true) == 0) { rbtnMPAAUR.Checked = true; }
        else { rbtnOtherContentRatings.Checked = true; txtOtherContentRating.Text = xmlText; txtOtherContentRating.SelectAll(); }
        // The description is shown for the whole rating group rather than for one field.
        ShowFieldDescription(grpContentRating);
        // Status is shown against the free-text box when the value did not match a known rating;
        // otherwise the G button stands for the whole radio group.
        if (rbtnOtherContentRatings.Checked) { ShowFieldStatus(txtOtherContentRating, 0); } else { ShowFieldStatus(rbtnMPAAG, 0); }
        pnlDesc.Visible = true; grpContentRating.Visible = true; grpDisplay = grpContentRating;
      }
      // Single-field layout for Rating; the value is shown as text with no range check here.
      if (nodeName == "Rating" && parentNodeName == "Media") {
        lblField1Title.Text = grpFields.Text = App.GetReadableNodeName(nodeName);
        xmlText = nodesToEdit[nodeIndex].InnerText.Trim();
        field1.Text = xmlText;
        SetupDescriptionBox(grpFields);
        ShowFieldDescription(field1); ShowFieldStatus(field1, 0);
        pnlDesc.Visible = true; lblField1Title.Visible = picFieldStatus1.Visible = field1.Visible = true;
        grpFields.Visible = true; grpDisplay = grpFields;
      }
      // List of durations with two columns, taking 3 and 7 units of width.
      if (nodeName == "Durations" && parentNodeName == "Media") {
        grpMultiItems.Text = App.GetReadableNodeName("Durations");
        lsvInfo.BeginUpdate();
        // For example, with 48.2 per unit: (int)(48.2 * 3) = 144 and (int)(48.2 * 7) = 337, a
        // total of 481 within the 482 available.
        lsvInfo.Columns.Add(App.GetReadableNodeName("Duration"), (int)(columnWidth * 3));
        lsvInfo.Columns.Add(App.GetReadableNodeName("Description"), (int)(columnWidth * 7));
        //---- Fill ListView with Info Nodes
        count = nodesToEdit[nodeIndex].ChildNodes.Count;
        // Same fill loop as for Posters; an unconvertible child is replaced by an empty "Duration"
        // node so rows stay aligned with children.
        for (index = 0; index < count; index++) {
          ListViewItem item = xmlNodeToInfoListItem(nodesToEdit[nodeIndex].ChildNodes[index], nodeName);
          if (item == null) { item = xmlNodeToInfoListItem(App.CreateInfoXMLNode("Duration", nodeName), nodeName); }
          lsvInfo.Items.Add(item);
          ShowFieldStatus(lsvInfo, index);
        }
        lsvInfo.EndUpdate();
        grpMultiItems.Visible = true; grpDisplay = grpMultiItems;
      } else if (nodeName == "Duration" && parentNodeName == "Durations") {
        // One duration: its inner text goes in field1, and its Description attribute goes in
        // field2.
        lblField1Title.Text = grpFields.Text = App.GetReadableNodeName(nodeName);
        lblField2Title.Text = App.GetReadableNodeName("Description");
        xmlText = nodesToEdit[nodeIndex].InnerText.Trim();
        field1.Text = xmlText;
        // xmlText is cleared before the attribute lookup so a missing Description leaves field2
        // empty and does not repeat the duration text.
        xmlText = "";
        // This null check before reading Value is repeated for every optional attribute below.
        if (nodesToEdit[nodeIndex].Attributes["Description"] != null) {
          xmlText = nodesToEdit[nodeIndex].Attributes["Description"].Value.Trim();
        }
        field2.Text = xmlText;
        SetupDescriptionBox(grpFields);
        ShowFieldDescription(field1); ShowFieldStatus(field1, 0); ShowFieldStatus(field2, 0);
        pnlDesc.Visible = true; lblField1Title.Visible = picFieldStatus1.Visible = field1.Visible = true;
        lblField2Title.Visible = picFieldStatus2.Visible = field2.Visible = true;
        grpFields.Visible = true; grpDisplay = grpFields;
      }
      // Genre list with one full-width column; an unconvertible child becomes an empty "Genre"
      // row.
      if (nodeName == "Genres" && parentNodeName == "Media") {
        grpMultiItems.Text = App.GetReadableNodeName("Genres");
        lsvInfo.BeginUpdate();
        lsvInfo.Columns.Add(App.GetReadableNodeName("Genre"), (int)(columnWidth * 10));
        //---- Fill ListView with Info Nodes
        count = nodesToEdit[nodeIndex].ChildNodes.Count;
        for (index = 0; index < count; index++) {
          ListViewItem item = xmlNodeToInfoListItem(nodesToEdit[nodeIndex].ChildNodes[index], nodeName);
          if (item == null) { item = xmlNodeToInfoListItem(App.CreateInfoXMLNode("Genre", nodeName), nodeName); }
          lsvInfo.Items.Add(item);
          ShowFieldStatus(lsvInfo, index);
        }
        lsvInfo.EndUpdate();
        grpMultiItems.Visible = true; grpDisplay = grpMultiItems;
      } else if (nodeName == "Genre" && parentNodeName == "Genres") {
        // One genre: the stored value goes through FillFieldItems rather than straight into Text.
        lblField1Title.Text = grpFields.Text = App.GetReadableNodeName(nodeName);
        xmlText = nodesToEdit[nodeIndex].InnerText.Trim();
        FillFieldItems(field1, xmlText);
        SetupDescriptionBox(grpFields);
        ShowFieldDescription(field1); ShowFieldStatus(field1, 0);
        pnlDesc.Visible = true; lblField1Title.Visible = picFieldStatus1.Visible = field1.Visible = true;
        grpFields.Visible = true; grpDisplay = grpFields;
      }
      // Release date list with three columns of 2.5, 3 and 4.5 units, which add up to ten.
      if (nodeName == "ReleaseDates" && parentNodeName == "Media") {
        grpMultiItems.Text = App.GetReadableNodeName("ReleaseDates");
        lsvInfo.BeginUpdate();
        // Fractional multipliers are cast to int, which drops the fraction. For example, 48.2 *
        // 2.5 = 120.5 gives 120 pixels.
        lsvInfo.Columns.Add(App.GetReadableNodeName("ReleaseDate"), (int)(columnWidth * 2.5));
        lsvInfo.Columns.Add(App.GetReadableNodeName("Country"), (int)(columnWidth * 3));
        lsvInfo.Columns.Add(App.GetReadableNodeName("Description"), (int)(columnWidth * 4.5));
        //---- Fill ListView with Info Nodes
        count = nodesToEdit[nodeIndex].ChildNodes.Count;
        for (index = 0; index < count; index++) {
          ListViewItem item = xmlNodeToInfoListItem(nodesToEdit[nodeIndex].ChildNodes[index], nodeName);
          if (item == null) { item = xmlNodeToInfoListItem(App.CreateInfoXMLNode("ReleaseDate", nodeName), nodeName); }
          lsvInfo.Items.Add(item);
          ShowFieldStatus(lsvInfo, index);
        }
        lsvInfo.EndUpdate();
        grpMultiItems.Visible = true; grpDisplay = grpMultiItems;
      } else if (nodeName == "ReleaseDate" && parentNodeName == "ReleaseDates") {
        // Three rows: the date as text, the Country attribute through FillFieldItems, and the
        // Description attribute as plain text.
        lblField1Title.Text = grpFields.Text = App.GetReadableNodeName(nodeName);
        lblField2Title.Text = App.GetReadableNodeName("Country");
        lblField3Title.Text = App.GetReadableNodeName("Description");
        xmlText = nodesToEdit[nodeIndex].InnerText.Trim();
        field1.Text = xmlText;
        xmlText = "";
        if (nodesToEdit[nodeIndex].Attributes["Country"] != null) {
          xmlText = nodesToEdit[nodeIndex].Attributes["Country"].Value.Trim();
        }
        // xmlText holds the Country attribute here and is reset before Description is read.
        FillFieldItems(field2, xmlText);
        xmlText = "";
        if (nodesToEdit[nodeIndex].Attributes["Description"] != null) {
          xmlText = nodesToEdit[nodeIndex].Attributes["Description"].Value.Trim();
        }
        // Description is assigned straight to Text, so field3 gets no list items.
        field3.Text = xmlText;
        SetupDescriptionBox(grpFields);
        ShowFieldDescription(field1); ShowFieldStatus(field1, 0); ShowFieldStatus(field2, 0); ShowFieldStatus(field3, 0);
        pnlDesc.Visible = true; lblField1Title.Visible = picFieldStatus1.Visible = field1.Visible = true;
        lblField2Title.Visible = picFieldStatus2.Visible = field2.Visible = true;
        lblField3Title.Visible = picFieldStatus3.Visible = field3.Visible = true;
        grpFields.Visible = true; grpDisplay = grpFields;
      }
      // Country list with one full-width column; an unconvertible child becomes an empty "Country"
      // row.
      if (nodeName == "Countries" && parentNodeName == "Media") {
        grpMultiItems.Text = App.GetReadableNodeName("Countries");
        lsvInfo.BeginUpdate();
        lsvInfo.Columns.Add(App.GetReadableNodeName("Country"), (int)(columnWidth * 10));
        //---- Fill ListView with Info Nodes
        count = nodesToEdit[nodeIndex].ChildNodes.Count;
        for (index = 0; index < count; index++) {
          ListViewItem item = xmlNodeToInfoListItem(nodesToEdit[nodeIndex].ChildNodes[index], nodeName);
          if (item == null) { item = xmlNodeToInfoListItem(App.CreateInfoXMLNode("Country", nodeName), nodeName); }
          lsvInfo.Items.Add(item);
          ShowFieldStatus(lsvInfo, index);
        }
        lsvInfo.EndUpdate();
        grpMultiItems.Visible = true; grpDisplay = grpMultiItems;
      } else if (nodeName == "Country" && parentNodeName == "Countries") {
        // One country: one field filled through FillFieldItems.
        lblField1Title.Text = grpFields.Text = App.GetReadableNodeName(nodeName);
        xmlText = nodesToEdit[nodeIndex].InnerText.Trim();
        FillFieldItems(field1, xmlText);
        SetupDescriptionBox(grpFields);
        ShowFieldDescription(field1); ShowFieldStatus(field1, 0);
        pnlDesc.Visible = true; lblField1Title.Visible = picFieldStatus1.Visible = field1.Visible = true;
        grpFields.Visible = true; grpDisplay = grpFields;
      }
      // Language list, built the same way as the country list, with "Language" as the fallback
      // child name.
      if (nodeName == "Languages" && parentNodeName == "Media") {
        grpMultiItems.Text = App.GetReadableNodeName("Languages");
        lsvInfo.BeginUpdate();
        lsvInfo.Columns.Add(App.GetReadableNodeName("Language"), (int)(columnWidth * 10));
        //---- Fill ListView with Info Nodes
        count = nodesToEdit[nodeIndex].ChildNodes.Count;
        for (index = 0; index < count; index++) {
          ListViewItem item = xmlNodeToInfoListItem(nodesToEdit[nodeIndex].ChildNodes[index], nodeName);
          if (item == null) { item = xmlNodeToInfoListItem(App.CreateInfoXMLNode("Language", nodeName), nodeName); }
          lsvInfo.Items.Add(item);
          ShowFieldStatus(lsvInfo, index);
        }
        lsvInfo.EndUpdate();
        grpMultiItems.Visible = true; grpDisplay = grpMultiItems;
      } else if (nodeName == "Language" && parentNodeName == "Languages") {
        lblField1Title.Text = grpFields.Text = App.GetReadableNodeName(nodeName);
        xmlText = nodesToEdit[nodeIndex].InnerText.Trim();
        FillFieldItems(field1, xmlText);
        SetupDescriptionBox(grpFields);
        ShowFieldDescription(field1); ShowFieldStatus(field1, 0);
        pnlDesc.Visible = true; lblField1Title.Visible = picFieldStatus1.Visible = field1.Visible = true;
        grpFields.Visible = true; grpDisplay = grpFields;
      }
      // Color list, built the same way, with "Color" as the fallback child name.
      if (nodeName == "Colors" && parentNodeName == "Media") {
        grpMultiItems.Text = App.GetReadableNodeName("Colors");
        lsvInfo.BeginUpdate();
        lsvInfo.Columns.Add(App.GetReadableNodeName("Color"), (int)(columnWidth * 10));
        //---- Fill ListView with Info Nodes
        count = nodesToEdit[nodeIndex].ChildNodes.Count;
        for (index = 0; index < count; index++) {
          ListViewItem item = xmlNodeToInfoListItem(nodesToEdit[nodeIndex].ChildNodes[index], nodeName);
          if (item == null) { item = xmlNodeToInfoListItem(App.CreateInfoXMLNode("Color", nodeName), nodeName); }
          lsvInfo.Items.Add(item);
          ShowFieldStatus(lsvInfo, index);
        }
        lsvInfo.EndUpdate();
        grpMultiItems.Visible = true; grpDisplay = grpMultiItems;
      } else if (nodeName == "Color" && parentNodeName == "Colors") {
        lblField1Title.Text = grpFields.Text = App.GetReadableNodeName(nodeName);
        xmlText = nodesToEdit[nodeIndex].InnerText.Trim();
        FillFieldItems(field1, xmlText);
        SetupDescriptionBox(grpFields);
        ShowFieldDescription(field1); ShowFieldStatus(field1, 0);
        pnlDesc.Visible = true; lblField1Title.Visible = picFieldStatus1.Visible = field1.Visible = true;
        grpFields.Visible = true; grpDisplay = grpFields;
      }
      // Award list with five columns of 3.5, 1.3, 2.0, 0.7 and 2.5 units, which add up to ten.
      if (nodeName == "Awards" && parentNodeName == "Media") {
        grpMultiItems.Text = App.GetReadableNodeName("Awards");
        lsvInfo.BeginUpdate();
        // For example, at 48.2 per unit the widths become 168, 62, 96, 33 and 120 pixels, a total
        // of 479; truncation keeps the sum at or below the 482 available.
        lsvInfo.Columns.Add(App.GetReadableNodeName("Award"), (int)(columnWidth * 3.5));
        lsvInfo.Columns.Add(App.GetReadableNodeName("Outcome"), (int)(columnWidth * 1.3));
        lsvInfo.Columns.Add(App.GetReadableNodeName("Name"), (int)(columnWidth * 2.0));
        lsvInfo.Columns.Add(App.GetReadableNodeName("Year"), (int)(columnWidth * 0.7));
        lsvInfo.Columns.Add(App.GetReadableNodeName("Event"), (int)(columnWidth * 2.5));
        //---- Fill ListView with Info Nodes
        count = nodesToEdit[nodeIndex].ChildNodes.Count;
        for (index = 0; index < count; index++) {
          ListViewItem item = xmlNodeToInfoListItem(nodesToEdit[nodeIndex].ChildNodes[index], nodeName);
          if (item == null) { item = xmlNodeToInfoListItem(App.CreateInfoXMLNode("Award", nodeName), nodeName); }
          lsvInfo.Items.Add(item);
          ShowFieldStatus(lsvInfo, index);
        }
        lsvInfo.EndUpdate();
        grpMultiItems.Visible = true; grpDisplay = grpMultiItems;
      } else if (nodeName == "Award" && parentNodeName == "Awards") {
        // Award is the only five-row layout. The inner text goes in field1, and the Outcome, Name,
        // Year and Event attributes go in fields two to five.
        lblField1Title.Text = grpFields.Text = App.GetReadableNodeName(nodeName);
        lblField2Title.Text = App.GetReadableNodeName("Outcome");
        lblField3Title.Text = App.GetReadableNodeName("Name");
        lblField4Title.Text = App.GetReadableNodeName("Year");
        lblField5Title.Text = App.GetReadableNodeName("Event");
        xmlText = nodesToEdit[nodeIndex].InnerText.Trim();
        field1.Text = xmlText;
        // The clear-then-check pattern repeats for each of the four attributes, so each missing
        // one leaves only its own field empty.
        xmlText = "";
        if (nodesToEdit[nodeIndex].Attributes["Outcome"] != null) {
          xmlText = nodesToEdit[nodeIndex].Attributes["Outcome"].Value.Trim();
        }
        // Outcome goes through FillFieldItems, while Name and Year below are assigned straight to
        // Text.
        FillFieldItems(field2, xmlText);
        xmlText = "";
        if (nodesToEdit[nodeIndex].Attributes["Name"] != null) {
          xmlText = nodesToEdit[nodeIndex].Attributes["Name"].Value.Trim();
        }
        field3.Text = xmlText;
        xmlText = "";
        if (nodesToEdit[nodeIndex].Attributes["Year"] != null) {
          xmlText = nodesToEdit[nodeIndex].Attributes["Year"].Value.Trim();
        }
        field4.Text = xmlText;
        xmlText = "";
        if (nodesToEdit[nodeIndex].Attributes["Event"] != null) {
          xmlText = nodesToEdit[nodeIndex].Attributes["Event"].Value.Trim();
        }
        // Event is the second attribute of this node passed through FillFieldItems.
        FillFieldItems(field5, xmlText);
        SetupDescriptionBox(grpFields);
        // ShowFieldStatus is called for all five rows, each with index 0, while the description is
        // shown only for field1.
        ShowFieldDescription(field1); ShowFieldStatus(field1, 0); ShowFieldStatus(field2, 0); ShowFieldStatus(field3, 0); ShowFieldStatus(field4, 0); ShowFieldStatus(field5, 0);
        pnlDesc.Visible = true; lblField1Title.Visible = picFieldStatus1.Visible = field1.Visible = true;
        lblField2Title.Visible = picFieldStatus2.Visible = field2.Visible = true;
        lblField3Title.Visible = picFieldStatus3.Visible = field3.Visible = true;
        lblField4Title.Visible = picFieldStatus4.Visible = field4.Visible = true;
        lblField5Title.Visible = picFieldStatus5.Visible = field5.Visible = true;
        grpFields.Visible = true; grpDisplay = grpFields;
      }
      // Company list with columns of 4 and 6 units; an unconvertible child becomes an empty
      // "Company" row.
      if (nodeName == "Companies" && parentNodeName == "Media") {
        grpMultiItems.Text = App.GetReadableNodeName("Companies");
        lsvInfo.BeginUpdate();
        lsvInfo.Columns.Add(App.GetReadableNodeName("Company"), (int)(columnWidth * 4));
        lsvInfo.Columns.Add(App.GetReadableNodeName("Description"), (int)(columnWidth * 6));
        //---- Fill ListView with Info Nodes
        count = nodesToEdit[nodeIndex].ChildNodes.Count;
        for (index = 0; index < count; index++) {
          ListViewItem item = xmlNodeToInfoListItem(nodesToEdit[nodeIndex].ChildNodes[index], nodeName);
          if (item == null) { item = xmlNodeToInfoListItem(App.CreateInfoXMLNode("Company", nodeName), nodeName); }
          lsvInfo.Items.Add(item);
          ShowFieldStatus(lsvInfo, index);
        }
        lsvInfo.EndUpdate();
        grpMultiItems.Visible = true; grpDisplay = grpMultiItems;
      } else if (nodeName == "Company" && parentNodeName == "Companies") {
        lblField1Title.Text = grpFields.Text = App.GetReadableNodeName(nodeName);
        lblField2Title.Text = App.GetReadableNodeName("Description");
        xmlText = nodesToEdit[nodeIndex].InnerText.Trim();
        // The company name goes through FillFieldItems, while its Description attribute goes into
        // field2 as plain text.
        FillFieldItems(field1, xmlText);
        xmlText = "";
        if (nodesToEdit[nodeIndex].Attributes["Description"] != null) {
          xmlText = nodesToEdit[nodeIndex].Attributes["Description"].Value.Trim();
        }
        field2.Text = xmlText;
        SetupDescriptionBox(grpFields);
        ShowFieldDescription(field1); ShowFieldStatus(field1, 0); ShowFieldStatus(field2, 0);
        pnlDesc.Visible = true; lblField1Title.Visible = picFieldStatus1.Visible = field1.Visible = true;
        lblField2Title.Visible = picFieldStatus2.Visible = field2.Visible = true;
        grpFields.Visible = true; grpDisplay = grpFields;
      }
      // AKA list with title and description columns of 5 units each; its fallback child is an
      // empty "Title" node.
      if (nodeName == "AKA" && parentNodeName == "Media") {
        grpMultiItems.Text = App.GetReadableNodeName("AKA");
        lsvInfo.BeginUpdate();
        lsvInfo.Columns.Add(App.GetReadableNodeName("Title"), (int)(columnWidth * 5));
        lsvInfo.Columns.Add(App.GetReadableNodeName("Description"), (int)(columnWidth * 5));
        //---- Fill ListView with Info Nodes
        count = nodesToEdit[nodeIndex].ChildNodes.Count;
        for (index = 0; index < count; index++) {
          ListViewItem item = xmlNodeToInfoListItem(nodesToEdit[nodeIndex].ChildNodes[index], nodeName);
          if (item == null) { item = xmlNodeToInfoListItem(App.CreateInfoXMLNode("Title", nodeName), nodeName); }
          lsvInfo.Items.Add(item);
          ShowFieldStatus(lsvInfo, index);
        }
        lsvInfo.EndUpdate();
        grpMultiItems.Visible = true; grpDisplay = grpMultiItems;
      } else if (nodeName == "Title" && parentNodeName == "AKA") {
        // Unlike the other single-value branches, the row label and the group title differ. The
        // row is labelled with the node's name, Title, and the group with its parent's name, AKA.
        lblField1Title.Text = App.GetReadableNodeName(nodeName);
        grpFields.Text = App.GetReadableNodeName(parentNodeName);
        lblField2Title.Text = App.GetReadableNodeName("Description");
        xmlText = nodesToEdit[nodeIndex].InnerText.Trim();
        field1.Text = xmlText;
        xmlText = "";
        if (nodesToEdit[nodeIndex].Attributes["Description"] != null) {
          xmlText = nodesToEdit[nodeIndex].Attributes["Description"].Value.Trim();
        }
        field2.Text = xmlText;
        SetupDescriptionBox(grpFields);
        ShowFieldDescription(field1); ShowFieldStatus(field1, 0); ShowFieldStatus(field2, 0);
        pnlDesc.Visible = true; lblField1Title.Visible = picFieldStatus1.Visible = field1.Visible = true;
        lblField2Title.Visible = picFieldStatus2.Visible = field2.Visible = true;
        grpFields.Visible = true; grpDisplay = grpFields;
      }
      // Director list with name and credit columns of 5 units each; an unconvertible child becomes
      // an empty "Director" row.
      if (nodeName == "Directors" && parentNodeName == "Media") {
        grpMultiItems.Text = App.GetReadableNodeName("Directors");
        lsvInfo.BeginUpdate();
        lsvInfo.Columns.Add(App.GetReadableNodeName("Director"), (int)(columnWidth * 5));
        lsvInfo.Columns.Add(App.GetReadableNodeName("Credit"), (int)(columnWidth * 5));
        //---- Fill ListView with Info Nodes
        count = nodesToEdit[nodeIndex].ChildNodes.Count;
        for (index = 0; index < count; index++) {
          ListViewItem item = xmlNodeToInfoListItem(nodesToEdit[nodeIndex].ChildNodes[index], nodeName);
          if (item == null) { item = xmlNodeToInfoListItem(App.CreateInfoXMLNode("Director", nodeName), nodeName); }
          lsvInfo.Items.Add(item);
          ShowFieldStatus(lsvInfo, index);
        }
        lsvInfo.EndUpdate();
        grpMultiItems.Visible = true; grpDisplay = grpMultiItems;
      } else if (nodeName == "Director" && parentNodeName == "Directors") {
        // One director: the name in field1 and the Credit attribute in field2, both as plain text.
        lblField1Title.Text = grpFields.Text = App.GetReadableNodeName(nodeName);
        lblField2Title.Text = App.GetReadableNodeName("Credit");
        xmlText = nodesToEdit[nodeIndex].InnerText.Trim();
        field1.Text = xmlText;
        xmlText = "";
        if (nodesToEdit[nodeIndex].Attributes["Credit"] != null) {
          xmlText = nodesToEdit[nodeIndex].Attributes["Credit"].Value.Trim();
        }
        field2.Text = xmlText;
        SetupDescriptionBox(grpFields);
        ShowFieldDescription(field1); ShowFieldStatus(field1, 0); ShowFieldStatus(field2, 0);
        pnlDesc.Visible = true; lblField1Title.Visible = picFieldStatus1.Visible = field1.Visible = true;
        lblField2Title.Visible = picFieldStatus2.Visible = field2.Visible = true;
        grpFields.Visible = true; grpDisplay = grpFields;
      }
      // Writer list, built the same way as the director list, with "Writer" as the fallback child
      // name.
      if (nodeName == "Writers" && parentNodeName == "Media") {
        grpMultiItems.Text = App.GetReadableNodeName("Writers");
        lsvInfo.BeginUpdate();
        lsvInfo.Columns.Add(App.GetReadableNodeName("Writer"), (int)(columnWidth * 5));
        lsvInfo.Columns.Add(App.GetReadableNodeName("Credit"), (int)(columnWidth * 5));
        //---- Fill ListView with Info Nodes
        count = nodesToEdit[nodeIndex].ChildNodes.Count;
        for (index = 0; index < count; index++) {
          ListViewItem item = xmlNodeToInfoListItem(nodesToEdit[nodeIndex].ChildNodes[index], nodeName);
          if (item == null) { item = xmlNodeToInfoListItem(App.CreateInfoXMLNode("Writer", nodeName), nodeName); }
          lsvInfo.Items.Add(item);
          ShowFieldStatus(lsvInfo, index);
        }
        lsvInfo.EndUpdate();
        grpMultiItems.Visible = true; grpDisplay = grpMultiItems;
      } else if (nodeName == "Writer" && parentNodeName == "Writers") {
        // One writer: the name in field1 and the Credit attribute in field2.
        lblField1Title.Text = grpFields.Text = App.GetReadableNodeName(nodeName);
        lblField2Title.Text = App.GetReadableNodeName("Credit");
        xmlText = nodesToEdit[nodeIndex].InnerText.Trim();
        field1.Text = xmlText;
        xmlText = "";
        if (nodesToEdit[nodeIndex].Attributes["Credit"] != null) {
          xmlText = nodesToEdit[nodeIndex].Attributes["Credit"].Value.Trim();
        }
        field2.Text = xmlText;
        SetupDescriptionBox(grpFields);
        ShowFieldDescription(field1); ShowFieldStatus(field1, 0); ShowFieldStatus(field2, 0);
        pnlDesc.Visible = true; lblField1Title.Visible = picFieldStatus1.Visible = field1.Visible = true;
        lblField2Title.Visible = picFieldStatus2.Visible = field2.Visible = true;
        grpFields.Visible = true; grpDisplay = grpFields;
      }
      // Cast list with actor and character columns of 5 units each.
      if (nodeName == "Cast" && parentNodeName == "Media") {
        grpMultiItems.Text = App.GetReadableNodeName("Cast");
        lsvInfo.BeginUpdate();
        lsvInfo.Columns.Add(App.GetReadableNodeName("Actor"), (int)(columnWidth * 5));
        lsvInfo.Columns.Add(App.GetReadableNodeName("Character"), (int)(columnWidth * 5));
        //---- Fill ListView with Info Nodes
        count = nodesToEdit[nodeIndex].ChildNodes.Count;
        for (index = 0; index < count; index++) {
          ListViewItem item = xmlNodeToInfoListItem(nodesToEdit[nodeIndex].ChildNodes[index], nodeName);
          // Here the fallback child name "Actor" differs from the list name "Cast".
          if (item == null) { item = xmlNodeToInfoListItem(App.CreateInfoXMLNode("Actor", nodeName), nodeName); }
          lsvInfo.Items.Add(item);
          ShowFieldStatus(lsvInfo, index);
        }
        lsvInfo.EndUpdate();
        grpMultiItems.Visible = true; grpDisplay = grpMultiItems;
      } else if (nodeName == "Actor" && parentNodeName == "Cast") {
        // One actor: the name in field1 and the Character attribute in field2.
        lblField1Title.Text = grpFields.Text = App.GetReadableNodeName(nodeName);
        lblField2Title.Text = App.GetReadableNodeName("Character");
        xmlText = nodesToEdit[nodeIndex].InnerText.Trim();
        field1.Text = xmlText;
        xmlText = "";
        if (nodesToEdit[nodeIndex].Attributes["Character"] != null) {
          xmlText = nodesToEdit[nodeIndex].Attributes["Character"].Value.Trim();
        }
        field2.Text = xmlText;
        SetupDescriptionBox(grpFields);
        ShowFieldDescription(field1); ShowFieldStatus(field1, 0); ShowFieldStatus(field2, 0);
        pnlDesc.Visible = true; lblField1Title.Visible = picFieldStatus1.Visible = field1.Visible = true;
        lblField2Title.Visible = picFieldStatus2.Visible = field2.Visible = true;
        grpFields.Visible = true; grpDisplay = grpFields;
      }
      // Producer list, built the same way as the director and writer lists, with "Producer" as the
      // fallback child name.
      if (nodeName == "Producers" && parentNodeName == "Media") {
        grpMultiItems.Text = App.GetReadableNodeName("Producers");
        lsvInfo.BeginUpdate();
        lsvInfo.Columns.Add(App.GetReadableNodeName("Producer"), (int)(columnWidth * 5));
        lsvInfo.Columns.Add(App.GetReadableNodeName("Credit"), (int)(columnWidth * 5));
        //---- Fill ListView with Info Nodes
        count = nodesToEdit[nodeIndex].ChildNodes.Count;
        for (index = 0; index < count; index++) {
          ListViewItem item = xmlNodeToInfoListItem(nodesToEdit[nodeIndex].ChildNodes[index], nodeName);
          if (item == null) { item = xmlNodeToInfoListItem(App.CreateInfoXMLNode("Producer", nodeName), nodeName); }
          lsvInfo.Items.Add(item);
          ShowFieldStatus(lsvInfo, index);
        }
        lsvInfo.EndUpdate();
        grpMultiItems.Visible = true; grpDisplay = grpMultiItems;
      } else if (nodeName == "Producer" && parentNodeName == "Producers") {
        // One producer: the name in field1 and the Credit attribute in field2.
        lblField1Title.Text = grpFields.Text = App.GetReadableNodeName(nodeName);
        lblField2Title.Text = App.GetReadableNodeName("Credit");
        xmlText = nodesToEdit[nodeIndex].InnerText.Trim();
        field1.Text = xmlText;
        xmlText = "";
        if (nodesToEdit[nodeIndex].Attributes["Credit"] != null) {
          xmlText = nodesToEdit[nodeIndex].Attributes["Credit"].Value.Trim();
        }
        field2.Text = xmlText;
        SetupDescriptionBox(grpFields);
        ShowFieldDescription(field1); ShowFieldStatus(field1, 0); ShowFieldStatus(field2, 0);
        pnlDesc.Visible = true; lblField1Title.Visible = picFieldStatus1.Visible = field1.Visible = true;
        lblField2Title.Visible = picFieldStatus2.Visible = field2.Visible = true;
        grpFields.Visible = true; grpDisplay = grpFields;
      }
      // Music list with a single "Name" column; its children are named "Name", so that is also the
      // fallback child.
      if (nodeName == "Music" && parentNodeName == "Media") {
        grpMultiItems.Text = App.GetReadableNodeName("Music");
        lsvInfo.BeginUpdate();
        lsvInfo.Columns.Add(App.GetReadableNodeName("Name"), (int)(columnWidth * 10));
        //---- Fill ListView with Info Nodes
        count = nodesToEdit[nodeIndex].ChildNodes.Count;
        for (index = 0; index < count; index++) {
          ListViewItem item = xmlNodeToInfoListItem(nodesToEdit[nodeIndex].ChildNodes[index], nodeName);
          if (item == null) { item = xmlNodeToInfoListItem(App.CreateInfoXMLNode("Name", nodeName), nodeName); }
          lsvInfo.Items.Add(item);
          ShowFieldStatus(lsvInfo, index);
        }
        lsvInfo.EndUpdate();
        grpMultiItems.Visible = true; grpDisplay = grpMultiItems;
      } else if (nodeName == "Name" && parentNodeName == "Music") {
        // One music entry: a single plain-text field.
        lblField1Title.Text = grpFields.Text = App.GetReadableNodeName(nodeName);
        xmlText = nodesToEdit[nodeIndex].InnerText.Trim();
        field1.Text = xmlText;
        SetupDescriptionBox(grpFields);
        ShowFieldDescription(field1); ShowFieldStatus(field1, 0);
        pnlDesc.Visible = true; lblField1Title.Visible = picFieldStatus1.Visible = field1.Visible = true;
        grpFields.Visible = true; grpDisplay = grpFields;
      }
      // Plot keyword list with a keyword column of 8 units and a Favorite column of 2 units.
      if (nodeName == "PlotKeywords" && parentNodeName == "Media") {
        grpMultiItems.Text = App.GetReadableNodeName("PlotKeywords");
        lsvInfo.BeginUpdate();
        lsvInfo.Columns.Add(App.GetReadableNodeName("PlotKeyword"), (int)(columnWidth * 8));
        lsvInfo.Columns.Add(App.GetReadableNodeName("Favorite"), (int)(columnWidth * 2));
        //---- Fill ListView with Info Nodes
        count = nodesToEdit[nodeIndex].ChildNodes.Count;
        for (index = 0; index < count; index++) {
          ListViewItem item = xmlNodeToInfoListItem(nodesToEdit[nodeIndex].ChildNodes[index], nodeName);
          if (item == null) { item = xmlNodeToInfoListItem(App.CreateInfoXMLNode("PlotKeyword", nodeName), nodeName); }
          lsvInfo.Items.Add(item);
          ShowFieldStatus(lsvInfo, index);
        }
        lsvInfo.EndUpdate();
        grpMultiItems.Visible = true; grpDisplay = grpMultiItems;
      } else if (nodeName == "PlotKeyword" && parentNodeName == "PlotKeywords") {
        // One keyword: the keyword as plain text in field1, with its Favorite attribute below it.
        lblField1Title.Text = grpFields.Text = App.GetReadableNodeName(nodeName);
        lblField2Title.Text = App.GetReadableNodeName("Favorite");
        xmlText = nodesToEdit[nodeIndex].InnerText.Trim();
        field1.Text = xmlText;
        xmlText = "";
        if (nodesToEdit[nodeIndex].Attributes["Favorite"] != null) {
          xmlText = nodesToEdit[nodeIndex].Attributes["Favorite"].Value.Trim();
        }
        // Favorite goes through FillFieldItems, so field2 can be given a list of items where
        // field1 is free text.
        FillFieldItems(field2, xmlText);
        SetupDescriptionBox(grpFields);
        ShowFieldDescription(field1); ShowFieldStatus(field1, 0); ShowFieldStatus(field2, 0);
        pnlDesc.Visible = true; lblField1Title.Visible = picFieldStatus1.Visible = field1.Visible = true;
        lblField2Title.Visible = picFieldStatus2.Visible = field2.Visible = true;
        grpFields.Visible = true; grpDisplay = grpFields;
      }
      //---- Configure Info List Buttons
      if (grpDisplay == grpMultiItems) {
        // The list was just rebuilt with no row selected, so the buttons that act on a chosen row
        // start disabled.
        btnInfoEdit.Enabled = btnInfoDelete.Enabled = btnInfoMoveUp.Enabled = btnInfoMoveDown.Enabled = false;
        // SetButtonTheme runs for each of the four buttons after their Enabled state has been
        // changed.
        SetButtonTheme(btnInfoEdit); SetButtonTheme(btnInfoDelete); SetButtonTheme(btnInfoMoveUp); SetButtonTheme(btnInfoMoveDown);
      }
      //---- Show message for unknown category
      if (grpDisplay == null) {
        // No branch matched this nodeName/parentNodeName pair, so no group is visible and the
        // panel shows this message instead.
        lblBigMessage.Text = "Category is not recognized!";
        // The label is centered over the hidden grpFields area. For example, a group at Left 10
        // with Width 400 and a label 200 wide gives x = 10 + (400 - 200) / 2 = 110; integer
        // division drops any half pixel.
        lblBigMessage.Location = new Point(grpFields.Left + (grpFields.Width - lblBigMessage.Width) / 2, grpFields.Top + (grpFields.Height - lblBigMessage.Height) / 2);
        lblBigMessage.Visible = true;
      }
    }
  }
}
