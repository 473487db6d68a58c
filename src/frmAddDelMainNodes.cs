/*
 * Lets the user choose which top-level categories under App.infoXML's document element to keep,
 * add or remove, and hands those choices to the caller through AddedNodesNames and
 * DeletedNodesIndices. FillCategoriesList creates one checkable item per existing child node,
 * tests its name against a fixed list of names, then adds an item for each listed name not yet
 * present, and orders all items by App.GetWeightOfNode. Four tri-state group checkboxes show and
 * drive the check state of four sets: existing valid items, new items, existing unrecognized
 * items, and the whole list. SetStateOfCheckers recomputes the checkboxes, and Checkers_Click
 * applies a checkbox click to its group. Every handler shares the lockerCheck flag, so check
 * changes made by code don't re-enter them; the flag starts set and the Load handler clears it.
 * btnOK_Click collects the results, asks for confirmation depending on what will be deleted, and
 * closes with DialogResult.OK when the outcome is Yes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace MovieInfoDownloader
{
    /// <summary>
    /// The caller should read AddedNodesNames and DeletedNodesIndices only after the dialog returns
    /// OK; Cancel and the close box leave them as they were, which is null if OK was never clicked.
    /// </summary>
    public class frmAddDelMainNodes : Form
    {
        private const char CHAR_BLACK_CIRCLE = '●';
        /// <summary>
        /// Bullet shown in front of the first three legend lines in SetupUI.
        /// </summary>
        private const char CHAR_BLACK_SQUARE = '▪';

        /// <summary>
        /// Text colors for existing items: blue for names found in the fixed list and red for names
        /// not in it. New items keep the list's default color.
        /// </summary>
        private readonly System.Drawing.Color COLOR_BLUE = System.Drawing.Color.FromArgb(50, 150, 255);
        private readonly System.Drawing.Color COLOR_RED = System.Drawing.Color.FromArgb(200, 0, 0);

        private List<string> addedNodesNames;
        /// <summary>
        /// Names of new categories the user checked, in list order. It is rebuilt on every OK
        /// click, even when the user then answers No.
        /// </summary>
        public List<string> AddedNodesNames
        {
            get { return addedNodesNames; }
        }

        private List<int> deletedNodesIndices;
        /// <summary>
        /// Positions, within App.infoXML.DocumentElement.ChildNodes, of existing categories left
        /// unchecked, sorted ascending.
        /// </summary>
        public List<int> DeletedNodesIndices
        {
            get { return deletedNodesIndices; }
        }

        /// <summary>
        /// True while code is changing check states or has not yet finished loading. Handlers skip
        /// their work while it is set, and SetStateOfCheckers runs only while it is set.
        /// </summary>
        private bool lockerCheck = true;

        /// <summary>
        /// Stored in each list item's Tag. Index is the node's position among the document
        /// element's child nodes, or -1 for a category that does not exist yet. NodeName is the raw
        /// element name, and Valid records whether that name matched the fixed list. Together these
        /// split the items into three groups: Index &gt;= 0 and Valid, Index == -1, and Index &gt;=
        /// 0 and not Valid.
        /// </summary>
        private struct CategoryTag
        {
            private int index;
            private string nodeName;
            private bool valid;

            public CategoryTag(int index, string nodeName, bool valid)
            {
                this.index = index;
                this.nodeName = nodeName;
                this.valid = valid;
            }

            public int Index
            {
                get { return index; }
            }

            public string NodeName
            {
                get { return nodeName; }
            }

            public bool Valid
            {
                get { return valid; }
            }
        }

        /// <summary>
        /// Order matters here: SetupUI sizes the list view before FillCategoriesList reads its
        /// client width for the column. lockerCheck is still true at this point, so no handler does
        /// any work until Load.
        /// </summary>
        public frmAddDelMainNodes()
        {
            InitializeComponent();
            this.Text = "Add/Delete Categories";

            this.Icon = MovieInfoDownloader.Properties.Resources.icon;
            SetupUI();
            FillCategoriesList();
        }

        /// <summary>
        /// Builds a five-line legend under the checker panel and stacks everything inside
        /// grpCategories from the bottom up, using lsvCategories.Left as the margin unit. The list
        /// view gets whatever height is left at the top.
        /// </summary>
        private void SetupUI()
        {
            // Fixed outer size. Every position below is derived from the group box's client size
            // after this change, which relies on grpCategories being anchored on all four sides.
            this.Size = new System.Drawing.Size(328, 688);

            grpCategories.SuspendLayout();

            System.Windows.Forms.Label lblDesc1 = new Label();
            System.Windows.Forms.Label lblDesc2 = new Label();
            System.Windows.Forms.Label lblDesc3 = new Label();
            System.Windows.Forms.Label lblDesc4 = new Label();
            System.Windows.Forms.Label lblDesc5 = new Label();
            System.Windows.Forms.Label lblDescIcon1 = new Label();
            System.Windows.Forms.Label lblDescIcon2 = new Label();
            System.Windows.Forms.Label lblDescIcon3 = new Label();
            System.Windows.Forms.Label lblDescIcon4 = new Label();
            System.Windows.Forms.Label lblDescIcon5 = new Label();

            grpCategories.Controls.Add(lblDesc1);
            grpCategories.Controls.Add(lblDesc2);
            grpCategories.Controls.Add(lblDesc3);
            grpCategories.Controls.Add(lblDesc4);
            grpCategories.Controls.Add(lblDesc5);
            grpCategories.Controls.Add(lblDescIcon1);
            grpCategories.Controls.Add(lblDescIcon2);
            grpCategories.Controls.Add(lblDescIcon3);
            grpCategories.Controls.Add(lblDescIcon4);
            grpCategories.Controls.Add(lblDescIcon5);

            lblDescIcon1.AutoSize = lblDescIcon2.AutoSize = lblDescIcon3.AutoSize = lblDescIcon4.AutoSize = lblDescIcon5.AutoSize = true;

            lblDesc1.AutoSize = lblDesc2.AutoSize = lblDesc3.AutoSize = lblDesc4.AutoSize = lblDesc5.AutoSize = true;
            // Each description is as wide as the group minus both margins and a 12-pixel marker
            // column. With AutoSize on and equal minimum and maximum widths, the label keeps that
            // width and only its height can vary.
            lblDesc1.MinimumSize = lblDesc2.MinimumSize = lblDesc3.MinimumSize =
                lblDesc1.MaximumSize = lblDesc2.MaximumSize = lblDesc3.MaximumSize =
                new Size(grpCategories.ClientSize.Width - lsvCategories.Left * 2 - 12, 0);

            // The fourth and fifth legend labels are sub-points indented a further 32 pixels, so
            // their width shrinks by the same amount.
            lblDesc4.MinimumSize = lblDesc5.MinimumSize = lblDesc4.MaximumSize = lblDesc5.MaximumSize =
                new Size(grpCategories.ClientSize.Width - lsvCategories.Left * 2 - 12 - 32, 0);

            lblDescIcon1.Text = lblDescIcon2.Text = lblDescIcon3.Text = CHAR_BLACK_SQUARE.ToString();
            lblDescIcon4.Text = lblDescIcon5.Text = "-";
            lblDesc1.Text = "To add a category, check it.";
            lblDesc2.Text = "To delete a category, uncheck it.";
            lblDesc3.Text = "Categories that currently exist are shown by bold and italic font.";
            lblDesc4.Text = "Valid categories are blue.";
            lblDesc5.Text = "Unrecognized categories are red.";

            // Positions are computed from the bottom up. lblDesc5 sits two margins above the
            // group's bottom edge, and each label above it is placed 2 pixels over the previous
            // one, except that lblDesc2 sits a full margin above lblDesc3. Every step reads a
            // label's Height, so texts and size bounds must already be assigned.
            lblDesc5.Location = new Point(lsvCategories.Left + 32 + 12, grpCategories.ClientSize.Height - lsvCategories.Left * 2 - lblDesc5.Height);
            lblDesc4.Location = new Point(lsvCategories.Left + 32 + 12, lblDesc5.Top - 2 - lblDesc4.Height);

            lblDesc3.Location = new Point(lsvCategories.Left + 12, lblDesc4.Top - 2 - lblDesc3.Height);
            lblDesc2.Location = new Point(lsvCategories.Left + 12, lblDesc3.Top - lsvCategories.Left - lblDesc2.Height);
            lblDesc1.Location = new Point(lsvCategories.Left + 12, lblDesc2.Top - 2 - lblDesc1.Height);

            // Each marker label shares the top of its description. The markers for lblDesc4 and
            // lblDesc5 are shifted right by 32 pixels to match their indent.
            lblDescIcon5.Location = new Point(lsvCategories.Left + 32, lblDesc5.Top);
            lblDescIcon4.Location = new Point(lsvCategories.Left + 32, lblDesc4.Top);
            lblDescIcon3.Location = new Point(lsvCategories.Left, lblDesc3.Top);
            lblDescIcon2.Location = new Point(lsvCategories.Left, lblDesc2.Top);
            lblDescIcon1.Location = new Point(lsvCategories.Left, lblDesc1.Top);

            // pnlCheckers sits 1 pixel inside its darker container, which is made 2 pixels taller,
            // so a thin ControlDark strip shows above and below it. Because pnlCheckers is
            // anchored left and right, it follows the container's width change.
            pnlCheckers.Size = new Size(pnlCheckersCon.Width, pnlCheckers.Height);
            pnlCheckers.Location = new Point(0, 1);

            pnlCheckersCon.Size = new Size(grpCategories.ClientSize.Width - lsvCategories.Left * 2, pnlCheckers.Height + 2);
            // The checker container sits two margins above lblDesc1.
            pnlCheckersCon.Location = new Point(lsvCategories.Left, lblDesc1.Top - lsvCategories.Left * 2 - pnlCheckersCon.Height);

            // The list view stretches from its fixed top down to two margins above the checker
            // container.
            lsvCategories.Height = pnlCheckersCon.Top - lsvCategories.Left * 2 - lsvCategories.Top;

            grpCategories.ResumeLayout();
        }

        private void FillCategoriesList()
        {
            // Existing items use bold italic and new items use the regular style.
            System.Drawing.Font boldItalicFont = new Font(lsvCategories.Font, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
            System.Drawing.Font regularFont = new Font(lsvCategories.Font, System.Drawing.FontStyle.Regular);

            lsvCategories.Clear();

            // A temporary VScrollBar supplies the default scrollbar width, so the single column
            // still fits in the client area when a vertical scrollbar takes up room. The using
            // block disposes it right away.
            using (System.Windows.Forms.VScrollBar vScrollBar = new VScrollBar())
                lsvCategories.Columns.Add("Category", (lsvCategories.ClientSize.Width - vScrollBar.Width - 1));
            // Names accepted as valid categories. Each name found among the existing nodes is
            // removed, so whatever remains afterwards is the set of categories that can still be
            // added.
            List<string> validNodes = new List<string> {
                "URL", "ID", "MediaType", "Posters", "Title", "Year", "FullTitle", "ContentRating", "Rating", "Durations", "Genres", "ReleaseDates",
                "Countries", "Languages", "Colors", "Awards", "Companies", "AKA", "Directors", "Writers", "Cast", "Producers", "Music", "PlotKeywords"
            };
            string nodeName;
            List<System.Windows.Forms.ListViewItem> tempList = new List<ListViewItem>();
            int indexOfValidNode;
            ListViewItem lv;

            // First pass: one bold italic item per existing child node, in document order, tagged
            // with its child position i.
            int yetAddedNodesCount = App.infoXML.DocumentElement.ChildNodes.Count;
            for (int i = 0; i < yetAddedNodesCount; ++i)
            {
                nodeName = App.infoXML.DocumentElement.ChildNodes[i].Name;
                // A later child with an already matched name is not found again, because the first
                // match removed it from validNodes. Such duplicates are therefore marked invalid
                // and shown red; for example, two Title children give one blue item and one red
                // item.
                indexOfValidNode = validNodes.FindIndex(x => x == nodeName);

                lv = new ListViewItem(App.GetReadableNodeName(nodeName));
                lv.Font = boldItalicFont;

                if (indexOfValidNode >= 0)
                {
                    lv.Tag = new CategoryTag(i, nodeName, true);
                    lv.ForeColor = COLOR_BLUE;
                    validNodes.RemoveAt(indexOfValidNode);
                }
                else
                {
                    lv.Tag = new CategoryTag(i, nodeName, false);
                    lv.ForeColor = COLOR_RED;
                }

                tempList.Add(lv);
            }

            // Second pass: every remaining valid name becomes a new item with Index -1, the
            // regular font and the default color.
            yetAddedNodesCount = validNodes.Count;
            for (int i = 0; i < yetAddedNodesCount; ++i)
            {
                lv = new ListViewItem(App.GetReadableNodeName(validNodes[i]));
                lv.Tag = new CategoryTag(-1, validNodes[i], true);
                lv.Font = regularFont;
                tempList.Add(lv);
            }


            // Weights are read once into a parallel list, so the sort below compares ints and
            // swaps both lists in step.
            List<int> weightsList = new List<int>();
            yetAddedNodesCount = tempList.Count;
            for (int i = 0; i < yetAddedNodesCount; ++i)
            {
                weightsList.Add(App.GetWeightOfNode(((CategoryTag)tempList[i].Tag).NodeName, "Media"));
            }

            int minValueIndex;
            // Selection sort by ascending weight: each pass finds the smallest weight from i
            // onward and swaps it into place. With weights 3,1,2, the first pass swaps positions 0
            // and 1 (giving 1,3,2) and the second swaps positions 1 and 2 (giving 1,2,3). The
            // outer loop stops one short because the last item is then already in place. Ties pick
            // the earliest remaining item, but swaps can still reorder equal weights.
            yetAddedNodesCount = tempList.Count - 1;
            int remainedNodesCount = tempList.Count;
            for (int i = 0; i < yetAddedNodesCount; ++i)
            {
                minValueIndex = i;
                for (int j = i + 1; j < remainedNodesCount; ++j)
                {
                    if (weightsList[j] < weightsList[minValueIndex])
                        minValueIndex = j;
                }
                if (i < minValueIndex)
                {
                    int minWeight = weightsList[minValueIndex];
                    weightsList[minValueIndex] = weightsList[i];
                    weightsList[i] = minWeight;

                    lv = tempList[minValueIndex];
                    tempList[minValueIndex] = tempList[i];
                    tempList[i] = lv;
                }
            }

            // All items are added in one call after sorting. They start unchecked, and lockerCheck
            // is still true when this runs from the constructor.
            lsvCategories.Items.AddRange(tempList.ToArray());
        }

        /// <summary>
        /// Brings one group checkbox in line with its group. An empty group gets a disabled,
        /// cleared checkbox; otherwise the checkbox becomes Checked, Unchecked or Indeterminate for
        /// a fully checked, fully unchecked or mixed group. Each property is written only when it
        /// differs from its current value.
        /// </summary>
        private void SetupCheckBox(System.Windows.Forms.CheckBox checkBoxOfType, bool hasNotAnyInType, bool allInTypeAreChecked, bool allInTypeAreUnchecked)
        {
            if (hasNotAnyInType)
            {
                // disable checker.
                if (checkBoxOfType.Enabled)
                {
                    checkBoxOfType.Enabled = false;
                    checkBoxOfType.CheckState = System.Windows.Forms.CheckState.Unchecked;
                }
            }
            else
            {
                // enable checker.
                if (!checkBoxOfType.Enabled) checkBoxOfType.Enabled = true;

                // find state of checker
                if (allInTypeAreChecked && !allInTypeAreUnchecked && checkBoxOfType.CheckState != System.Windows.Forms.CheckState.Checked) // selected state.
                {
                    checkBoxOfType.CheckState = System.Windows.Forms.CheckState.Checked;
                }
                else if (!allInTypeAreChecked && allInTypeAreUnchecked && checkBoxOfType.CheckState != System.Windows.Forms.CheckState.Unchecked) // unselected state.
                {
                    checkBoxOfType.CheckState = System.Windows.Forms.CheckState.Unchecked;
                }
                else if (allInTypeAreChecked == allInTypeAreUnchecked && checkBoxOfType.CheckState != System.Windows.Forms.CheckState.Indeterminate) // unknown state.
                {
                    checkBoxOfType.CheckState = System.Windows.Forms.CheckState.Indeterminate;
                }
            }
        }

        /// <summary>
        /// Every caller must take the lock first, because this does nothing otherwise. It scans all
        /// items once and passes each group's summary to SetupCheckBox.
        /// </summary>
        private void SetStateOfCheckers()
        {
            if (this.lockerCheck)
            {
                // :: true  denotes that there is not any item in the group that is unchecked.
                bool allChecked, allValidChecked, allNewChecked, allInvalidChecked;
                allChecked = allValidChecked = allNewChecked = allInvalidChecked = true;

                // :: true  denotes that there is not any item in the group that is checked.
                bool allUnchecked, allValidUnchecked, allNewUnchecked, allInvalidUnchecked;
                allUnchecked = allValidUnchecked = allNewUnchecked = allInvalidUnchecked = true;

                // :: true  denotes that there is not any valid/new/invalid item to handle.
                // :: false  denotes that there is at least one such item to handle.
                bool hasNoValid, hasNoNew, hasNoInvalid;
                hasNoValid = hasNoNew = hasNoInvalid = true;

                // about hasNoAll:
                // :: true  denotes there is not any item to check/uncheck in list.
                // :: false  denotes that there is at least one item to check/uncheck in list.
                bool hasNoAll;
                // The whole-list checkbox is disabled only when the list is empty.
                hasNoAll = lsvCategories.Items.Count == 0;

                CategoryTag ct;

                bool isSelected, isUnselected;
                int imax = lsvCategories.Items.Count;
                for (int i = 0; i < imax; ++i)
                {
                    isSelected = lsvCategories.Items[i].Checked;
                    isUnselected = !isSelected;
                    ct = (CategoryTag)lsvCategories.Items[i].Tag;

                    // for all.
                    if (isUnselected && allChecked) allChecked = false;
                    if (isSelected && allUnchecked) allUnchecked = false;

                    // for valid only.
                    if (ct.Index >= 0 && ct.Valid)
                    {
                        if (hasNoValid) hasNoValid = false;
                        if (isUnselected && allValidChecked) allValidChecked = false;
                        if (isSelected && allValidUnchecked) allValidUnchecked = false;
                    }

                    // for new nodes only.
                    if (ct.Index == -1)
                    {
                        if (hasNoNew) hasNoNew = false;
                        if (isUnselected && allNewChecked) allNewChecked = false;
                        if (isSelected && allNewUnchecked) allNewUnchecked = false;
                    }

                    // for invalid only.
                    if (ct.Index >= 0 && !ct.Valid)
                    {
                        if (hasNoInvalid) hasNoInvalid = false;
                        if (isUnselected && allInvalidChecked) allInvalidChecked = false;
                        if (isSelected && allInvalidUnchecked) allInvalidUnchecked = false;
                    }
                }
                SetupCheckBox(chkCheckValid, hasNoValid, allValidChecked, allValidUnchecked);
                SetupCheckBox(chkCheckNew, hasNoNew, allNewChecked, allNewUnchecked);
                SetupCheckBox(chkCheckInvalid, hasNoInvalid, allInvalidChecked, allInvalidUnchecked); // an invalid node is not new here.
                SetupCheckBox(chkCheckAll, hasNoAll, allChecked, allUnchecked);
            }
        }

        /// <summary>
        /// Sets the starting selection: every existing valid item is checked, while new items and
        /// unrecognized existing items stay unchecked. If nothing is changed, pressing OK adds
        /// nothing and lists every unrecognized existing node for deletion.
        /// </summary>
        private void InitialCheck()
        {
            // Runs only after the Load handler has cleared the lock. It holds the lock while
            // setting Checked, so ItemChecked does not recompute once per item.
            if (!this.lockerCheck)
            {
                this.lockerCheck = true;

                List<int> updatedIndices = new List<int>();

                int imax = lsvCategories.Items.Count;
                // BeginUpdate and EndUpdate batch the repaint for the whole loop.
                lsvCategories.BeginUpdate();
                for (int i = 0; i < imax; ++i)
                {
                    if (((CategoryTag)lsvCategories.Items[i].Tag).Index >= 0 && ((CategoryTag)lsvCategories.Items[i].Tag).Valid)
                    {
                        lsvCategories.Items[i].Checked = true;
                        updatedIndices.Add(i);
                    }
                }
                if (updatedIndices.Count > 0)
                {
                    // Scrolling to the last touched item and then to the first leaves the first
                    // one in view.
                    lsvCategories.EnsureVisible(updatedIndices[updatedIndices.Count - 1]);
                    lsvCategories.EnsureVisible(updatedIndices[0]);
                }
                lsvCategories.EndUpdate();

                // Called while the lock is still held, which SetStateOfCheckers requires.
                SetStateOfCheckers();
                this.lockerCheck = false;
            }
        }

        /// <summary>
        /// Clears the lock set when the field was initialized, so InitialCheck can run. From here
        /// on, user actions are handled.
        /// </summary>
        private void frmAddMainNodes_Load(object sender, EventArgs e)
        {
            this.lockerCheck = false;
            InitialCheck();
        }

        /// <summary>
        /// Handles a single item toggled by the user. Bulk changes made by code hold the lock, so
        /// this handler skips them and the code that made them recomputes once afterwards.
        /// </summary>
        private void lsvCategories_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (!this.lockerCheck)
            {
                this.lockerCheck = true;
                SetStateOfCheckers();
                this.lockerCheck = false;
            }
        }

        /// <summary>
        /// The checkboxes have AutoCheck off, so a click does not change them directly. This
        /// handler sets the items of the clicked box's group, and SetStateOfCheckers then derives
        /// the box's new state from those items. Only the branch whose checkbox equals sender does
        /// anything.
        /// </summary>
        private void Checkers_Click(object sender, EventArgs e)
        {
            if (!this.lockerCheck)
            {
                this.lockerCheck = true;

                int imax;
                List<int> updatedIndices;
                bool willCheck;
                CategoryTag ct;

                if (sender == chkCheckValid)
                {
                    updatedIndices = new List<int>();
                    imax = lsvCategories.Items.Count;
                    // Unchecked or Indeterminate means check every item in the group, and Checked
                    // means uncheck them all. For example, with two of three existing valid items
                    // checked the box is Indeterminate, so a click checks all three.
                    willCheck = chkCheckValid.CheckState == CheckState.Checked ? false : true;

                    lsvCategories.BeginUpdate();
                    for (int i = 0; i < imax; ++i)
                    {
                        ct = (CategoryTag)lsvCategories.Items[i].Tag;
                        if (ct.Index >= 0 && ct.Valid)
                        {
                            lsvCategories.Items[i].Checked = willCheck;
                            updatedIndices.Add(i);
                        }
                    }
                    if (updatedIndices.Count > 0)
                    {
                        lsvCategories.EnsureVisible(updatedIndices[updatedIndices.Count - 1]);
                        lsvCategories.EnsureVisible(updatedIndices[0]);
                    }
                    lsvCategories.EndUpdate();

                    SetStateOfCheckers();
                }

                if (sender == chkCheckNew)
                {
                    updatedIndices = new List<int>();
                    imax = lsvCategories.Items.Count;
                    willCheck = chkCheckNew.CheckState == CheckState.Checked ? false : true;

                    lsvCategories.BeginUpdate();
                    for (int i = 0; i < imax; ++i)
                    {
                        ct = (CategoryTag)lsvCategories.Items[i].Tag;
                        if (ct.Index == -1)
                        {
                            lsvCategories.Items[i].Checked = willCheck;
                            updatedIndices.Add(i);
                        }
                    }
                    if (updatedIndices.Count > 0)
                    {
                        lsvCategories.EnsureVisible(updatedIndices[updatedIndices.Count - 1]);
                        lsvCategories.EnsureVisible(updatedIndices[0]);
                    }
                    lsvCategories.EndUpdate();

                    SetStateOfCheckers();
                }

                if (sender == chkCheckInvalid)
                {
                    updatedIndices = new List<int>();
                    imax = lsvCategories.Items.Count;
                    // Here the test is reversed: Checked or Indeterminate unchecks every
                    // unrecognized existing item, and only Unchecked checks them.
                    willCheck = chkCheckInvalid.CheckState != CheckState.Unchecked ? false : true;

                    lsvCategories.BeginUpdate();
                    for (int i = 0; i < imax; ++i)
                    {
                        ct = (CategoryTag)lsvCategories.Items[i].Tag;
                        if (ct.Index >= 0 && !ct.Valid)
                        {
                            lsvCategories.Items[i].Checked = willCheck;
                            updatedIndices.Add(i);
                        }
                    }
                    if (updatedIndices.Count > 0)
                    {
                        lsvCategories.EnsureVisible(updatedIndices[updatedIndices.Count - 1]);
                        lsvCategories.EnsureVisible(updatedIndices[0]);
                    }
                    lsvCategories.EndUpdate();

                    SetStateOfCheckers();
                }

                if (sender == chkCheckAll)
                {
                    updatedIndices = new List<int>();
                    imax = lsvCategories.Items.Count;
                    // Same rule applied to every item in the list, whatever its group.
                    willCheck = chkCheckAll.CheckState == CheckState.Checked ? false : true;

                    lsvCategories.BeginUpdate();
                    for (int i = 0; i < imax; ++i)
                    {
                        lsvCategories.Items[i].Checked = willCheck;
                        updatedIndices.Add(i);
                    }
                    if (updatedIndices.Count > 0)
                    {
                        lsvCategories.EnsureVisible(updatedIndices[updatedIndices.Count - 1]);
                        lsvCategories.EnsureVisible(updatedIndices[0]);
                    }
                    lsvCategories.EndUpdate();

                    SetStateOfCheckers();
                }

                this.lockerCheck = false;
            } // if not locker_check.
        }

        /// <summary>
        /// Builds both result lists from the final check states, then decides whether to ask for
        /// confirmation before closing with DialogResult.OK.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            int imax = lsvCategories.Items.Count;

            deletedNodesIndices = new List<int>();
            for (int i = 0; i < imax; ++i)
            {
                CategoryTag ct = (CategoryTag)lsvCategories.Items[i].Tag;
                // An existing item left unchecked marks its node for deletion, whether it is valid
                // or not. New items never count here.
                if (ct.Index >= 0 && !lsvCategories.Items[i].Checked)
                {
                    deletedNodesIndices.Add(ct.Index);
                }
            }
            // Sorted ascending because the indices were gathered in weight order, not document
            // order.
            deletedNodesIndices.Sort();

            addedNodesNames = new List<string>();
            imax = lsvCategories.Items.Count;
            for (int i = 0; i < imax; ++i)
            {
                CategoryTag ct = (CategoryTag)lsvCategories.Items[i].Tag;
                // Only checked new items are added; existing items are never added again.
                if (ct.Index == -1 && lsvCategories.Items[i].Checked)
                {
                    addedNodesNames.Add(ct.NodeName);
                }
            }

            // allValidChecked means no existing valid item is unchecked, and allInvalidUnchecked
            // means no existing unrecognized item is checked. Both ignore new items.
            bool allValidChecked = true, allInvalidUnchecked = true;
            bool isChecked;
            bool isExisted;
            imax = lsvCategories.Items.Count;
            for (int i = 0; i < imax; ++i)
            {
                isChecked = lsvCategories.Items[i].Checked;
                CategoryTag ct = (CategoryTag)lsvCategories.Items[i].Tag;
                isExisted = ct.Index >= 0;
                if (isExisted)
                {
                    if (allValidChecked && !isChecked && ct.Valid)
                        allValidChecked = false;
                    if (allInvalidUnchecked && isChecked && !ct.Valid)
                        allInvalidUnchecked = false;
                }
            }
            // Yes by default, so the form closes without a prompt when nothing is deleted and no
            // unrecognized item is kept.
            DialogResult dr = System.Windows.Forms.DialogResult.Yes;

            // If nothing is deleted, every existing item is checked, so any unrecognized existing
            // item triggers the warning, with No as the default button.
            if (deletedNodesIndices.Count == 0)
            {
                if (!allInvalidUnchecked)
                {
                    dr = MessageBox.Show(this, "It is recommended to delete unrecognized categories. If you want to return and delete them choose No, or if you want to continue as it is now, choose Yes.",
                        "Continue Without Removing Invalid Categories",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                }
            }
            else
            {
                // Deletions with allValidChecked mean only unrecognized items are being deleted,
                // so a plain question defaulting to Yes is shown. Otherwise some valid category is
                // being deleted, which gives a warning defaulting to No, plus an extra tip when
                // some unrecognized item is still kept.
                if (allValidChecked)
                {
                    dr = MessageBox.Show(this, "Are you sure you want to delete selected categories permanently?",
                        "Delete Selected Categories", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                }
                else if (!allInvalidUnchecked)
                {
                    dr = MessageBox.Show(this, "Are you sure you want to delete selected categories permanently? " + Environment.NewLine + Environment.NewLine + "Tip: Not all unrecognized categories are selected to delete.",
                        "Delete Selected Categories", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                }
                else if (allInvalidUnchecked)
                {
                    dr = MessageBox.Show(this, "Are you sure you want to delete selected categories permanently?",
                        "Delete Selected Categories", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                }
            }
            // Answering No leaves the form open with its checks intact, though the result lists
            // already hold this attempt's values.
            if (dr == System.Windows.Forms.DialogResult.Yes)
            {
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
        }

        #region Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grpCategories = new System.Windows.Forms.GroupBox();
            this.pnlCheckersCon = new System.Windows.Forms.Panel();
            this.pnlCheckers = new System.Windows.Forms.Panel();
            this.chkCheckValid = new System.Windows.Forms.CheckBox();
            this.chkCheckAll = new System.Windows.Forms.CheckBox();
            this.chkCheckNew = new System.Windows.Forms.CheckBox();
            this.chkCheckInvalid = new System.Windows.Forms.CheckBox();
            this.lsvCategories = new System.Windows.Forms.ListView();
            this.grpCategories.SuspendLayout();
            this.pnlCheckersCon.SuspendLayout();
            this.pnlCheckers.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(279, 271);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(55, 30);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(340, 271);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(77, 30);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // grpCategories
            // 
            this.grpCategories.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grpCategories.Controls.Add(this.pnlCheckersCon);
            this.grpCategories.Controls.Add(this.lsvCategories);
            this.grpCategories.Location = new System.Drawing.Point(12, 12);
            this.grpCategories.Name = "grpCategories";
            this.grpCategories.Size = new System.Drawing.Size(405, 247);
            this.grpCategories.TabIndex = 0;
            this.grpCategories.TabStop = false;
            this.grpCategories.Text = "Select categories to add or remove";
            // 
            // pnlCheckersCon
            // 
            this.pnlCheckersCon.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlCheckersCon.BackColor = System.Drawing.SystemColors.ControlDark;
            this.pnlCheckersCon.Controls.Add(this.pnlCheckers);
            this.pnlCheckersCon.Location = new System.Drawing.Point(6, 110);
            this.pnlCheckersCon.Name = "pnlCheckersCon";
            this.pnlCheckersCon.Size = new System.Drawing.Size(393, 131);
            this.pnlCheckersCon.TabIndex = 5;
            // 
            // pnlCheckers
            // 
            this.pnlCheckers.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlCheckers.BackColor = System.Drawing.SystemColors.Control;
            this.pnlCheckers.Controls.Add(this.chkCheckValid);
            this.pnlCheckers.Controls.Add(this.chkCheckAll);
            this.pnlCheckers.Controls.Add(this.chkCheckNew);
            this.pnlCheckers.Controls.Add(this.chkCheckInvalid);
            this.pnlCheckers.Location = new System.Drawing.Point(10, 3);
            this.pnlCheckers.Name = "pnlCheckers";
            this.pnlCheckers.Size = new System.Drawing.Size(380, 120);
            this.pnlCheckers.TabIndex = 6;
            // 
            // chkCheckValid
            // 
            this.chkCheckValid.AutoCheck = false;
            this.chkCheckValid.AutoSize = true;
            this.chkCheckValid.Location = new System.Drawing.Point(3, 10);
            this.chkCheckValid.Name = "chkCheckValid";
            this.chkCheckValid.Size = new System.Drawing.Size(248, 21);
            this.chkCheckValid.TabIndex = 1;
            this.chkCheckValid.Text = "Check all existing and valid categories";
            this.chkCheckValid.UseVisualStyleBackColor = true;
            this.chkCheckValid.Click += new System.EventHandler(this.Checkers_Click);
            // 
            // chkCheckAll
            // 
            this.chkCheckAll.AutoCheck = false;
            this.chkCheckAll.AutoSize = true;
            this.chkCheckAll.Location = new System.Drawing.Point(3, 91);
            this.chkCheckAll.Name = "chkCheckAll";
            this.chkCheckAll.Size = new System.Drawing.Size(78, 21);
            this.chkCheckAll.TabIndex = 4;
            this.chkCheckAll.Text = "Check all";
            this.chkCheckAll.UseVisualStyleBackColor = true;
            this.chkCheckAll.Click += new System.EventHandler(this.Checkers_Click);
            // 
            // chkCheckNew
            // 
            this.chkCheckNew.AutoCheck = false;
            this.chkCheckNew.AutoSize = true;
            this.chkCheckNew.Location = new System.Drawing.Point(3, 37);
            this.chkCheckNew.Name = "chkCheckNew";
            this.chkCheckNew.Size = new System.Drawing.Size(245, 21);
            this.chkCheckNew.TabIndex = 2;
            this.chkCheckNew.Text = "Check all new (un-existing) categories";
            this.chkCheckNew.UseVisualStyleBackColor = true;
            this.chkCheckNew.Click += new System.EventHandler(this.Checkers_Click);
            // 
            // chkCheckInvalid
            // 
            this.chkCheckInvalid.AutoCheck = false;
            this.chkCheckInvalid.AutoSize = true;
            this.chkCheckInvalid.Location = new System.Drawing.Point(3, 64);
            this.chkCheckInvalid.Name = "chkCheckInvalid";
            this.chkCheckInvalid.Size = new System.Drawing.Size(258, 21);
            this.chkCheckInvalid.TabIndex = 3;
            this.chkCheckInvalid.Text = "Check all existing and invalid categories";
            this.chkCheckInvalid.UseVisualStyleBackColor = true;
            this.chkCheckInvalid.Click += new System.EventHandler(this.Checkers_Click);
            // 
            // lsvCategories
            // 
            this.lsvCategories.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lsvCategories.CheckBoxes = true;
            this.lsvCategories.FullRowSelect = true;
            this.lsvCategories.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lsvCategories.HideSelection = false;
            this.lsvCategories.Location = new System.Drawing.Point(6, 24);
            this.lsvCategories.MultiSelect = false;
            this.lsvCategories.Name = "lsvCategories";
            this.lsvCategories.ShowItemToolTips = true;
            this.lsvCategories.Size = new System.Drawing.Size(393, 80);
            this.lsvCategories.TabIndex = 0;
            this.lsvCategories.UseCompatibleStateImageBehavior = false;
            this.lsvCategories.View = System.Windows.Forms.View.Details;
            this.lsvCategories.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lsvCategories_ItemChecked);
            // 
            // frmAddMainNodes
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(429, 313);
            this.Controls.Add(this.grpCategories);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAddMainNodes";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "###";
            this.Load += new System.EventHandler(this.frmAddMainNodes_Load);
            this.grpCategories.ResumeLayout(false);
            this.pnlCheckersCon.ResumeLayout(false);
            this.pnlCheckers.ResumeLayout(false);
            this.pnlCheckers.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnOK;
        /// <summary>
        /// Set as CancelButton with DialogResult Cancel, so it closes the form without touching the
        /// result lists.
        /// </summary>
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.GroupBox grpCategories;
        /// <summary>
        /// Checkable details list with a single column and no header; each item's Tag holds a
        /// CategoryTag.
        /// </summary>
        private System.Windows.Forms.ListView lsvCategories;
        /// <summary>
        /// All four group checkboxes have AutoCheck off, so only SetupCheckBox changes their state.
        /// Their clicks go to Checkers_Click.
        /// </summary>
        private System.Windows.Forms.CheckBox chkCheckValid;
        private System.Windows.Forms.CheckBox chkCheckAll;
        private System.Windows.Forms.CheckBox chkCheckInvalid;
        private System.Windows.Forms.CheckBox chkCheckNew;
        /// <summary>
        /// Dark-backed container whose 1-pixel margin around pnlCheckers draws its top and bottom
        /// border.
        /// </summary>
        private System.Windows.Forms.Panel pnlCheckersCon;
        private System.Windows.Forms.Panel pnlCheckers;

    }
}
