/*
 * Event handlers for the info list and edit fields of one edit form, which shows the child items
 * of one node (named by nodeName) as rows in lsvInfo. Selection buttons change which rows are
 * selected while batchSelectingInfoItems is raised, then call lsvInfo_SelectedIndexChanged once so
 * the rest of the form reacts to the final selection. Add and Edit open a nested modal frmEditInfo
 * and copy its first edited node back into the list; Delete and the move buttons change the rows
 * in place. Every handler that changes data clears changesAreSaved, and the field handlers do
 * nothing while loadingInitial or loadingNode is set, so loading values never counts as a user
 * edit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;


namespace MovieInfoDownloader
{
    public partial class frmEditInfo : Form
    {
        #region Events

        /// <summary>
        /// Handles the four selection buttons: sender decides the action, and nothing changes in an
        /// empty list.
        /// </summary>
        private void MultiItemSelectButtons_Click(object sender, EventArgs e)
        {
            int itemCount = 0, i;

            itemCount = lsvInfo.Items.Count;

            // Raised for the whole batch so that each change to Selected does not run the full
            // selection-changed logic row by row.
            batchSelectingInfoItems = true;

            if ((itemCount > 0) && (sender == btnInfoSelectAll))
            {
                lsvInfo.BeginUpdate();

                for (i = 0; i < itemCount; i++)
                {
                    lsvInfo.Items[i].Selected = true;
                }

                lsvInfo.EndUpdate();
            }

            if ((itemCount > 0) && (sender == btnInfoSelectNone))
            {
                lsvInfo.BeginUpdate();

                for (i = 0; i < itemCount; i++)
                {
                    lsvInfo.Items[i].Selected = false;
                }

                lsvInfo.EndUpdate();
            }

            if ((itemCount > 0) && (sender == btnInfoSelectInverse))
            {
                lsvInfo.BeginUpdate();

                for (i = 0; i < itemCount; i++)
                {
                    lsvInfo.Items[i].Selected = !lsvInfo.Items[i].Selected;
                }

                lsvInfo.EndUpdate();
            }

            // "Favorites" is a preset that depends on nodeName. Only one branch runs, because
            // blnDone is set by the first one that matches. Rows that fail the test are
            // deselected, so the result does not depend on the earlier selection.
            if ((itemCount > 0) && (sender == btnInfoSelectFavorites))
            {
                bool blnDone = false;
                string strItemToCompare;

                lsvInfo.BeginUpdate();

                // Release dates: only rows whose second column, trimmed, equals "USA" in any case
                // are selected.
                if (!blnDone && (nodeName == "ReleaseDates"))
                {
                    blnDone = true;
                    for (i = 0; i < itemCount; i++)
                    {
                        strItemToCompare = lsvInfo.Items[i].SubItems[1].Text.Trim();

                        if (string.Compare(strItemToCompare, "USA", true) == 0)
                        {
                            lsvInfo.Items[i].Selected = true;
                        }
                        else
                        {
                            lsvInfo.Items[i].Selected = false;
                        }
                    }
                }

                // Alternate titles: the second column must be one of four names, either alone or
                // followed by a space and more text. For example "usa (working title)" is selected
                // but "USSR" is not. A row with an empty second column is also selected.
                if (!blnDone && (nodeName == "AKA"))
                {
                    blnDone = true;
                    for (i = 0; i < itemCount; i++)
                    {
                        strItemToCompare = lsvInfo.Items[i].SubItems[1].Text.Trim();

                        if ((string.Compare(strItemToCompare, "USA", true) == 0) ||
                            strItemToCompare.StartsWith("USA ", StringComparison.OrdinalIgnoreCase))
                        {
                            lsvInfo.Items[i].Selected = true;
                        }
                        else if ((string.Compare(strItemToCompare, "UK", true) == 0) ||
                            strItemToCompare.StartsWith("UK ", StringComparison.OrdinalIgnoreCase))
                        {
                            lsvInfo.Items[i].Selected = true;
                        }
                        else if ((string.Compare(strItemToCompare, "Australia", true) == 0) ||
                            strItemToCompare.StartsWith("Australia ", StringComparison.OrdinalIgnoreCase))
                        {
                            lsvInfo.Items[i].Selected = true;
                        }
                        else if ((string.Compare(strItemToCompare, "International", true) == 0) ||
                            strItemToCompare.StartsWith("International ", StringComparison.OrdinalIgnoreCase))
                        {
                            lsvInfo.Items[i].Selected = true;
                        }
                        else if (strItemToCompare == "")
                        {
                            lsvInfo.Items[i].Selected = true;
                        }
                        else
                        {
                            lsvInfo.Items[i].Selected = false;
                        }
                    }
                }

                // Cast: the first 50 rows in list order are selected and the rest are deselected.
                // A list with 30 rows has all 30 selected.
                if (!blnDone && (nodeName == "Cast"))
                {
                    blnDone = true;
                    for (i = 0; i < itemCount; i++)
                    {
                        if (i < 50)
                        {
                            lsvInfo.Items[i].Selected = true;
                        }
                        else
                        {
                            lsvInfo.Items[i].Selected = false;
                        }
                    }
                }

                // Plot keywords: a row is selected when its second column reads "Yes", ignoring
                // case.
                if (!blnDone && (nodeName == "PlotKeywords"))
                {
                    blnDone = true;
                    for (i = 0; i < itemCount; i++)
                    {
                        strItemToCompare = lsvInfo.Items[i].SubItems[1].Text.Trim();

                        if (string.Compare(strItemToCompare, "Yes", true) == 0)
                        {
                            lsvInfo.Items[i].Selected = true;
                        }
                        else
                        {
                            lsvInfo.Items[i].Selected = false;
                        }
                    }
                }

                // Any other node has no preset, so every row is selected, the same as Select All.
                if (!blnDone)
                {
                    blnDone = true;
                    for (i = 0; i < itemCount; i++)
                    {
                        lsvInfo.Items[i].Selected = true;
                    }
                }

                lsvInfo.EndUpdate();
            }

            // Focus goes back to the list, so the selection is visible and the keyboard acts on
            // the list rather than on the button.
            lsvInfo.Focus();

            batchSelectingInfoItems = false;

            // Called by hand after the flag is cleared, so the selection-dependent logic runs
            // exactly once, for the final selection.
            lsvInfo_SelectedIndexChanged(sender, e);
        }

        /// <summary>
        /// Handles Add, Edit, Delete, Move Up and Move Down; sender picks the branch. Add and Edit
        /// open a nested frmEditInfo, and the list is only changed when that dialog returns OK.
        /// </summary>
        private void MultiItemButtons_Click(object sender, EventArgs e)
        {
            DialogResult dlgResult = DialogResult.None;

            int[] selectedIndices = null;
            int selectedCount = 0, selectedGapTotal = 0;

            List<XmlNode> childEditedNodes = new List<XmlNode>();


            if (sender == btnInfoAdd)
            {
                // The new row will be appended, so its index is the current count. For example, 4
                // rows gives index 4.
                int insertionIndex = lsvInfo.Items.Count;

                XmlNode xnodeNew = App.CreateInfoXMLNode(App.GetChildNodeNameOfXMLNode(nodeName), nodeName);

                int[] indices = { insertionIndex };

                childEditedNodes.Add(xnodeNew);

                // The child form gets a list holding one node and a matching one-element index
                // array. After OK, its EditedNodes[0] holds the result.
                frmEditInfo frmChild = new frmEditInfo(childEditedNodes, indices, nodeName, "Add New: " + App.GetReadableNodeName(nodeName) + " > " + App.GetReadableNodeName(xnodeNew.Name), false);

                dlgResult = frmChild.ShowDialog(this);

                if (dlgResult == DialogResult.OK)
                {
                    // Reached only after OK, so cancelling the child dialog leaves the saved state
                    // unchanged.
                    if (this.changesAreSaved)
                    {
                        this.changesAreSaved = false;
                    }

                    lsvInfo.Items.Add(xmlNodeToInfoListItem(frmChild.EditedNodes[0], nodeName));

                    ShowFieldStatus(lsvInfo, insertionIndex);

                    lsvInfo.Items[insertionIndex].Selected = true;
                    lsvInfo.Items[insertionIndex].Focused = true;

                    lsvInfo.EnsureVisible(insertionIndex);
                }

                // The child form is disposed whatever the dialog result was. Its EditedNodes are
                // read before this point.
                frmChild.Dispose();

                lsvInfo.Focus();
            }

            if (sender == btnInfoEdit)
            {
                // Edit only works with exactly one selected row. With none selected, or with
                // several, the button does nothing.
                if (lsvInfo.SelectedItems.Count == 1)
                {
                    int selectedIndex = lsvInfo.SelectedIndices[0];

                    XmlNode xnodeSelected = infoListItemToXMLNode(selectedIndex);

                    int[] indices = { selectedIndex };

                    childEditedNodes.Add(xnodeSelected);

                    frmEditInfo frmChild = new frmEditInfo(childEditedNodes, indices, nodeName, "Edit: " + App.GetReadableNodeName(nodeName) + " > " + App.GetReadableNodeName(xnodeSelected.Name), false);

                    dlgResult = frmChild.ShowDialog(this);

                    if (dlgResult == DialogResult.OK)
                    {
                        if (this.changesAreSaved)
                        {
                            this.changesAreSaved = false;
                        }

                        // The row at the same index is replaced, so the list keeps its order.
                        lsvInfo.Items[selectedIndex] = xmlNodeToInfoListItem(frmChild.EditedNodes[0], nodeName);

                        ShowFieldStatus(lsvInfo, selectedIndex);

                        lsvInfo.Items[selectedIndex].Selected = true;
                        lsvInfo.Items[selectedIndex].Focused = true;

                        lsvInfo.EnsureVisible(selectedIndex);
                    }

                    frmChild.Dispose();

                    lsvInfo.Focus();
                }
            }

            if (sender == btnInfoDelete)
            {
                if (lsvInfo.SelectedItems.Count >= 1)
                {
                    // The second button, No, is the default, so pressing Enter does not delete.
                    dlgResult = MessageBox.Show(this, "Are you sure you want to delete selected items?", "Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);

                    selectedCount = 0;
                    selectedIndices = null;

                    if (dlgResult == DialogResult.Yes)
                    {
                        // The indices are copied before any removal, because removing rows changes
                        // the live SelectedIndices collection.
                        selectedCount = lsvInfo.SelectedItems.Count;
                        selectedIndices = new int[selectedCount];
                        lsvInfo.SelectedIndices.CopyTo(selectedIndices, 0);
                    }

                    if (selectedCount > 0)
                    {
                        if (this.changesAreSaved)
                        {
                            this.changesAreSaved = false;
                        }

                        lsvInfo.BeginUpdate();

                        batchSelectingInfoItems = true;

                        // Rows are removed from the highest index down, so the indices still
                        // waiting in the array keep pointing at the same rows. This assumes the
                        // array is in ascending order.
                        for (int i = selectedCount - 1; i >= 0; i--)
                        {
                            lsvInfo.Items.RemoveAt(selectedIndices[i]);
                        }

                        batchSelectingInfoItems = false;

                        lsvInfo.EndUpdate();

                        lsvInfo_SelectedIndexChanged(sender, e);
                    }

                    lsvInfo.Focus();
                }
            }

            // Move Up moves the selected rows as one block and keeps their order.
            if (sender == btnInfoMoveUp)
            {
                if (lsvInfo.SelectedItems.Count >= 1)
                {
                    selectedCount = lsvInfo.SelectedItems.Count;
                    selectedIndices = new int[selectedCount];
                    lsvInfo.SelectedIndices.CopyTo(selectedIndices, 0);

                    // The gap total counts the unselected rows between the first and last selected
                    // row. For example, [2,3,5] gives 0 + 1 = 1, and a single row gives 0.
                    selectedGapTotal = 0;
                    for (int i = 1; i < selectedCount; i++)
                    {
                        selectedGapTotal = selectedGapTotal + (selectedIndices[i] - selectedIndices[i - 1] - 1);
                    }

                    // A solid block that already starts at row 0 cannot move up, so the count is
                    // cleared and nothing changes.
                    if ((selectedIndices[0] == 0) && (selectedGapTotal == 0))
                    {
                        selectedCount = 0;
                        selectedIndices = null;
                    }

                    int insertionIndex = -1;

                    if (selectedCount > 0)
                    {
                        // A solid block moves up one row. A selection with gaps is instead closed
                        // up into a solid block that starts at the first selected index. For
                        // example, in A B C D E with B and D selected, the result is A B D C E.
                        if (selectedGapTotal == 0)
                        {
                            insertionIndex = selectedIndices[0] - 1;
                        }
                        else
                        {
                            insertionIndex = selectedIndices[0];
                        }
                    }

                    if (selectedCount > 0)
                    {
                        if (this.changesAreSaved)
                        {
                            this.changesAreSaved = false;
                        }

                        lsvInfo.BeginUpdate();

                        batchSelectingInfoItems = true;

                        List<ListViewItem> selectedListViewItems = new List<ListViewItem>();

                        // The loop walks the indices from the end, so each removal leaves the
                        // lower indices valid. The rows are stored from last to first.
                        for (int i = selectedCount - 1; i >= 0; i--)
                        {
                            selectedListViewItems.Add(lsvInfo.Items[selectedIndices[i]]);
                            lsvInfo.Items.RemoveAt(selectedIndices[i]);
                        }

                        // Reading the stored list backwards inserts the rows in their original
                        // top-to-bottom order at consecutive positions. For example, with C and D
                        // selected in A B C D E F, the result is A C D B E F.
                        for (int i = selectedCount - 1; i >= 0; i--)
                        {
                            lsvInfo.Items.Insert(insertionIndex, selectedListViewItems[i]); insertionIndex++;
                        }

                        lsvInfo.EndUpdate();

                        batchSelectingInfoItems = false;

                        lsvInfo_SelectedIndexChanged(sender, e);
                    }

                    lsvInfo.Focus();
                }
            }


            // Move Down works like Move Up, but the block moves toward the end of the list.
            if (sender == btnInfoMoveDown)
            {
                if (lsvInfo.SelectedItems.Count >= 1)
                {
                    selectedCount = lsvInfo.SelectedItems.Count;
                    selectedIndices = new int[selectedCount];
                    lsvInfo.SelectedIndices.CopyTo(selectedIndices, 0);

                    selectedGapTotal = 0;
                    for (int i = 1; i < selectedCount; i++)
                    {
                        selectedGapTotal = selectedGapTotal + (selectedIndices[i] - selectedIndices[i - 1] - 1);
                    }

                    // A solid block that already ends at the last row cannot move down.
                    if ((selectedIndices[selectedCount - 1] == lsvInfo.Items.Count - 1) && (selectedGapTotal == 0))
                    {
                        selectedCount = 0;
                        selectedIndices = null;
                    }

                    int insertionIndex = -1;

                    if (selectedCount > 0)
                    {
                        if (selectedGapTotal == 0)
                        {
                            // All selected rows have been removed before any insert, so first+1 in
                            // the shorter list puts the block one row lower. For example, with B
                            // and C selected in A B C D E, the result is A D B C E.
                            insertionIndex = selectedIndices[0] + 1;
                        }
                        else
                        {
                            // When the selection has gaps, the block is closed up so that it ends
                            // where the last selected row was. For example, with rows [1,3]
                            // selected in A B C D E, the gap is 1 and inserting starts at 2, which
                            // gives A C B D E.
                            insertionIndex = selectedIndices[0] + selectedGapTotal;
                        }
                    }

                    if (selectedCount > 0)
                    {
                        if (this.changesAreSaved)
                        {
                            this.changesAreSaved = false;
                        }

                        lsvInfo.BeginUpdate();

                        batchSelectingInfoItems = true;

                        List<ListViewItem> selectedListViewItems = new List<ListViewItem>();

                        for (int i = selectedCount - 1; i >= 0; i--)
                        {
                            selectedListViewItems.Add(lsvInfo.Items[selectedIndices[i]]);
                            lsvInfo.Items.RemoveAt(selectedIndices[i]);
                        }

                        for (int i = selectedCount - 1; i >= 0; i--)
                        {
                            lsvInfo.Items.Insert(insertionIndex, selectedListViewItems[i]); insertionIndex++;
                        }

                        lsvInfo.EndUpdate();

                        batchSelectingInfoItems = false;

                        lsvInfo_SelectedIndexChanged(sender, e);
                    }

                    lsvInfo.Focus();
                }
            }
        }

        /// <summary>
        /// The help text for a field is shown when the field gets focus, except while values are
        /// being loaded.
        /// </summary>
        private void Fields_Enter(object sender, EventArgs e)
        {
            if (!this.loadingInitial && !this.loadingNode)
            {
                ShowFieldDescription(sender);
            }
        }

        /// <summary>
        /// Any text edit made by the user marks the form as unsaved and updates that field's status
        /// display.
        /// </summary>
        private void Fields_TextChanged(object sender, EventArgs e)
        {
            if (!this.loadingInitial && !this.loadingNode)
            {
                if (this.changesAreSaved)
                {
                    this.changesAreSaved = false;
                }

                // For a media year, every hyphen the user types is replaced with App.CHAR_EN_DASH.
                // For example, "2001-2005" becomes "2001" + en dash + "2005".
                if ((this.nodeName == "Year") && (this.parentNodeName == "Media") && (sender == field1))
                {
                    string oldValue = field1.Text;
                    int selStart = field1.SelectionStart;
                    int selLength = field1.SelectionLength;
                    string newValue = oldValue.Replace('-', App.CHAR_EN_DASH);
                    // Setting Text raises TextChanged again. The second pass finds no hyphens and
                    // does not set Text, so the recursion ends after one extra call.
                    if (newValue != oldValue)
                    {
                        field1.Text = newValue;
                    }
                    // Setting Text resets the caret, so the saved selection is put back. One
                    // character is swapped for one character, so the saved positions are still in
                    // range.
                    field1.Select(selStart, selLength);
                }

                // Typing a custom content rating selects the "other" radio button, so the typed
                // text is the rating that applies.
                if ((this.nodeName == "ContentRating") && (this.parentNodeName == "Media") && (sender == txtOtherContentRating))
                {
                    if (!rbtnOtherContentRatings.Checked)
                    {
                        rbtnOtherContentRatings.Checked = true;
                    }
                }

                ShowFieldStatus(sender, 0);
            }
        }

        /// <summary>
        /// Handles list-type fields. The form is marked unsaved, and two node types have extra
        /// behaviour.
        /// </summary>
        private void Fields_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!this.loadingInitial && !this.loadingNode)
            {
                if (this.changesAreSaved)
                {
                    this.changesAreSaved = false;
                }

                if ((sender == field1) && (this.nodeName == "MediaType") && (this.parentNodeName == "Media"))
                {
                    bool blnGotMediaType = false;
                    BradaVik.IMDB.IMDBMediaType mediaType;

                    // The selected text is parsed as an IMDBMediaType name. A null selection or an
                    // unknown name makes TryParse fail, and Movie is used instead.
                    blnGotMediaType = Enum.TryParse<BradaVik.IMDB.IMDBMediaType>((string)field1.SelectedItem, out mediaType);

                    if (!blnGotMediaType)
                    {
                        mediaType = BradaVik.IMDB.IMDBMediaType.Movie;
                    }

                    // field2 always shows the readable form of the media type chosen in field1.
                    field2.Text = App.GetReadableMediaType(mediaType);
                }

                // In the genre list, entries that contain App.CHAR_HORIZONTAL_BAR cannot be
                // chosen. Selecting one moves the selection to the next entry instead.
                if ((sender == field1) && (this.nodeName == "Genre") && (this.parentNodeName == "Genres"))
                {
                    // The last entry is left out because there is no next entry. Setting
                    // SelectedIndex raises this event again, so several marked entries in a row
                    // are skipped one after another.
                    if ((field1.SelectedIndex >= 0) && (field1.SelectedIndex < (field1.Items.Count - 1)) && (field1.SelectedItem.ToString().IndexOf(App.CHAR_HORIZONTAL_BAR) >= 0))
                    {
                        field1.SelectedIndex = field1.SelectedIndex + 1;
                    }
                }
            }
        }

        /// <summary>
        /// Checking a content rating option counts as an edit and updates the field status, like
        /// typing text does.
        /// </summary>
        private void ContentRatingFields_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.loadingInitial && !this.loadingNode)
            {
                if (this.changesAreSaved)
                {
                    this.changesAreSaved = false;
                }

                ShowFieldStatus(sender, 0);
            }
        }

        #endregion

        /// <summary>
        /// Disposes the designer components container, if there is one, before the base form
        /// releases its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
