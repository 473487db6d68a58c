/*
 * Main window that searches IMDB, lists the matches, downloads details for the chosen match and
 * lets the user view, edit, copy and save them. A search starts in btnSearch_Click through
 * imdb.IMDBSearch, and the result comes back to SearchComplete, which fills the list. Fetching
 * details starts in btnGetInfo_Click through imdb.GetIMDBInfo, and InfoComplete copies the result
 * into App.infoXML. LoadInfoXML then checks it, offers repair dialogs and builds the tree from it.
 * The fields statusSearch/statusInfo, the cancelForNew flags and searchQuery/movieURL are shared
 * between the button handlers and the callbacks. Together they cancel a running request and
 * restart it with the newest input, while the timers animate progress strips until the status
 * returns to Idle.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using BradaVik.IMDB;

namespace MovieInfoDownloader
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Context menu of the information tree. trvInfo_NodeMouseClick rebuilds its items on every
        /// right-click on a node, so they always match the clicked node.
        /// </summary>
        private ContextMenu mnuInfoRClick;

        /// <summary>
        /// Tag strings that identify the chosen context-menu item; mnuInfoRClick_Clicked compares
        /// the sender's Tag against them. Expand, Collapse, Delete and Copy also serve directly as
        /// the item captions.
        /// </summary>
        private const string TAG_MENU_ADD_DELETE_MAIN_NODES = "AddDeleteMainNodes";
        private const string TAG_MENU_EDIT = "Edit";
        private const string TAG_MENU_DELETE = "Delete";
        private const string TAG_MENU_COPY = "Copy";
        private const string TAG_MENU_COPY_FILE_NAME = "CopyAsFileName";
        private const string TAG_MENU_COPY_NAME = "CopyName";
        private const string TAG_MENU_COPY_NAME_FILE_NAME = "CopyNameAsFileName";
        private const string TAG_MENU_COPY_VALUE = "CopyValue";
        private const string TAG_MENU_COPY_VALUE_FILE_NAME = "CopyValueAsFileName";
        private const string TAG_MENU_EXPAND = "Expand";
        private const string TAG_MENU_COLLAPSE = "Collapse";
        private const string TAG_MENU_EXPAND_CHILDREN = "ExpandChildren";
        private const string TAG_MENU_COLLAPSE_CHILDREN = "CollapseChildren";

        /// <summary>
        /// Text and Tag of the second cell in each result row; lsvSearchResults_MouseClick checks
        /// the Tag to decide whether a click should open the movie's URL.
        /// </summary>
        private const string TAG_CTRL_BROWSE = "IMDB";

        /// <summary>
        /// Tree node under the last mouse click, or null when the click did not land on a node;
        /// mnuInfoRClick_Clicked acts only on this node.
        /// </summary>
        private TreeNode clickedTreeNode = null;

        private IMDBInfoProvider imdb;
        /// <summary>
        /// Time of the last click on an IMDB browse cell, used so the double-click that contains
        /// such a click does not also start downloading information.
        /// </summary>
        private DateTime dtIMDBBrowseClicked = DateTime.Now;

        /// <summary>
        /// Idle means no request is running; the Search/Retrieve buttons start a request when Idle
        /// and otherwise cancel the running one so it can be restarted.
        /// </summary>
        private IMDBDownloaderStatus statusSearch = IMDBDownloaderStatus.Idle;
        private IMDBDownloaderStatus statusInfo = IMDBDownloaderStatus.Idle;

        private System.Windows.Forms.Timer tmrAnimSearch;
        private System.Windows.Forms.Timer tmrAnimInfo;
        /// <summary>
        /// Latest query and URL the user asked for. The completion callbacks read these fields, not
        /// their own parameters, when they restart after a cancel, so the newest input wins.
        /// </summary>
        private string searchQuery = "";
        private string movieURL = "";
        // If search or get information is cancelled, allows to start a new thread for new search
        private bool cancelForNewSearch = false;
        /// <summary>
        /// Same role as cancelForNewSearch for the information download: true means a cancel was
        /// issued to restart with movieURL, false means the user just stopped it.
        /// </summary>
        private bool cancelForNewInfo = false;

        /// <summary>
        /// Drag-panel background while saving is available, and while a drag is in progress.
        /// </summary>
        private readonly Color COLOR_DRAG_BOX = Color.FromArgb(50, 150, 255);
        private readonly Color COLOR_DRAG_START = Color.FromArgb(230, 140, 0);

        /// <summary>
        /// Folder of the last confirmed Save As dialog; stays null until the first one, and is then
        /// used as the dialog's starting folder.
        /// </summary>
        private string lastSaveDirectory = null;

        public frmMain()
        {
            // Must run first because every control used below is created here.
            InitializeComponent();

            this.Icon = Properties.Resources.icon;
            this.Text = "Movie Information Downloader";
            this.MinimumSize = new Size(1024, 640);
            this.StartPosition = FormStartPosition.CenterScreen;

            imdb = new IMDBInfoProvider(IMDBDownloaderProxy.IEProxy);
            
            // The search button stays disabled until txtSearch_TextChanged sees non-blank text.
            btnStopSearch.Enabled = false;
            btnSearch.Enabled = false;
            pnlSearchProg.Hide();
            // The progress strip is a 2-pixel-high bar placed just below the search box; the
            // animation timer sets its width and horizontal position.
            pnlSearchProg.Top = txtSearch.Top + txtSearch.Height;
            pnlSearchProg.Height = 2;
            // A temporary scroll bar is created only to read the standard vertical scroll bar
            // width, so the title column fills what the other columns and the scroll bar leave.
            // Example: with a client width of 407 and a 17-pixel scroll bar, the title column gets
            // 407 - 40 - 46 - 17 - 1 = 303.
            using (VScrollBar vScrollBar1 = new VScrollBar())
            {
                colSResTitle.Width = lsvSearchResults.ClientSize.Width - colSResRow.Width - colSResBrowse.Width - vScrollBar1.Width - 1;
            }

            btnGetInfo.Enabled = false;
            btnStopGetInfo.Enabled = false;
            pnlInfoProg.Hide();
            // The information progress strip sits 2 pixels above the tree.
            pnlInfoProg.Top = trvInfo.Top - 2;
            pnlInfoProg.Height = 2;
            // The None source blanks both statistics labels, replacing their designer placeholder
            // text.
            DisplayGetInfoStatistics(InformationSource.None, 0, 0, 0, 0);

            // Saving stays disabled until LoadInfoXML has a valid document to show.
            SetupSaveControls(false);
            cmbDefaultSaveFormat.Items.AddRange(App.SAVE_FORMATS);
            // Selecting index 0 requires both item lists to be non-empty; on an empty list the
            // ComboBox throws.
            cmbDefaultSaveFormat.SelectedIndex = 0;
            cmbDefaultFileName.Items.AddRange(App.GetDefaultFileNames());
            cmbDefaultFileName.SelectedIndex = 0;

            // Timers to animate
            tmrAnimSearch = new System.Windows.Forms.Timer();
            // Each 10 ms tick widens the progress strip by 8 pixels while a request runs.
            tmrAnimSearch.Interval = 10;
            tmrAnimSearch.Tick += this.tmrAnimSearch_Tick;
            tmrAnimSearch.Enabled = false;
            tmrAnimInfo = new System.Windows.Forms.Timer();
            tmrAnimInfo.Interval = 10;
            tmrAnimInfo.Tick += this.tmrAnimInfo_Tick;
            tmrAnimInfo.Enabled = false;

            // Right-Menu of InfoTreeView menu events
            mnuInfoRClick = new ContextMenu();
            // The menu object is attached once; only its items change per click.
            trvInfo.ContextMenu = mnuInfoRClick;
        }

        /// <summary>
        /// Clears the clipboard and then sets the text. Any exception, including the one SetText
        /// throws for null or empty text, shows an error box and returns false instead of
        /// propagating.
        /// </summary>
        private bool CopyTextToClipboard(string text)
        {
            bool result;
            try
            {
                Clipboard.Clear();
                Clipboard.SetText(text);
                result = true;
            }
            catch
            {
                result = false;
                MessageBox.Show(this, "Could not copy to the clipboard.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return result;
        }

        /// <summary>
        /// Turns arbitrary text into a usable file name. Null becomes empty and the text is
        /// trimmed. Common forbidden characters are swapped for look-alikes, and any other
        /// character in Path.GetInvalidFileNameChars is removed. Example: "AC/DC: Live?" becomes
        /// "AC]DC; Live@".
        /// </summary>
        private string ConvertToFileName(string stringIn)
        {
            //https://en.wikipedia.org/wiki/Filename#Comparison_of_filename_limitations
            //ntfs <	> : " / \ | ? *
            //fat <	/ \ [ ] : ; | = ,
            System.Text.StringBuilder sb;
            char[] invChars = Path.GetInvalidFileNameChars();
            if (stringIn == null)
            {
                sb = new System.Text.StringBuilder("");
            }
            else
            {
                sb = new System.Text.StringBuilder(stringIn.Trim());
            }
            // The substitutions run before the removal pass, so these characters survive as
            // replacements instead of disappearing.
            sb.Replace('/', ']');
            sb.Replace('\\', '[');
            sb.Replace('|', '-');
            sb.Replace('*', '#');
            sb.Replace('"', '\'');
            sb.Replace('?', '@');
            sb.Replace(':', ';');
            sb.Replace('<', '(');
            sb.Replace('>', ')');
            bool isInv;
            int ni, si, nl = sb.Length;
            int ns = invChars.Length;
            // ni only advances when the character is kept. After a Remove, the next character
            // shifts into position ni and nl shrinks, so every character is checked exactly once.
            for (ni = 0; ni < nl; )
            {
                isInv = false;
                for (si = 0; si < ns; si++)
                {
                    if (sb[ni] == invChars[si])
                    {
                        isInv = true;
                        // Setting si to ns ends the inner search as soon as a match is found.
                        si = ns;
                    }
                }
                if (isInv)
                {
                    sb.Remove(ni, 1);
                    nl--;
                }
                else
                {
                    ni++;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Resolves the file-name box into a base file name, where an empty result means invalid.
        /// "&lt;ID&gt;", "&lt;Title&gt;" and "&lt;FullTitle&gt;", with optional spaces inside the
        /// brackets, take the text of the matching child of App.infoXML's root, compared
        /// case-sensitively. Any other bracketed word, a missing element or a missing document
        /// gives "". Plain text is kept as typed. Unlike ConvertToFileName, invalid characters are
        /// not replaced but reject the whole name.
        /// </summary>
        private string TranslateFileName(string fileName)
        {
            XmlNode infoElem;
            char[] invChars = Path.GetInvalidFileNameChars();
            if (fileName == null)
            {
                fileName = "";
            }
            fileName = fileName.Trim();
            if (fileName.StartsWith("<") && fileName.EndsWith(">"))
            {
                // Strips the angle brackets and trims, so "< Title >" is matched as "Title".
                fileName = fileName.Substring(1, fileName.Length - 2).Trim();
                if (string.Compare(fileName, "ID") == 0)
                {
                    // The null-conditional chain yields null when no document is loaded, which
                    // falls through to the empty result.
                    infoElem = App.infoXML?.DocumentElement?.SelectSingleNode("ID");
                    if (infoElem != null)
                    {
                        fileName = App.FullTrim(infoElem.InnerText);
                    }
                    else
                    {
                        fileName = "";
                    }
                }
                else if (string.Compare(fileName, "Title") == 0)
                {
                    infoElem = App.infoXML?.DocumentElement?.SelectSingleNode("Title");
                    if (infoElem != null)
                    {
                        fileName = App.FullTrim(infoElem.InnerText);
                    }
                    else
                    {
                        fileName = "";
                    }
                }
                else if (string.Compare(fileName, "FullTitle") == 0)
                {
                    infoElem = App.infoXML?.DocumentElement?.SelectSingleNode("FullTitle");
                    if (infoElem != null)
                    {
                        fileName = App.FullTrim(infoElem.InnerText);
                    }
                    else
                    {
                        fileName = "";
                    }
                }
                else
                {
                    fileName = "";
                }
            }
            // The check runs after substitution, so a title containing a character such as ':'
            // (invalid on Windows) makes the whole result empty.
            if (fileName.Length > 0)
            {
                if (fileName.IndexOfAny(invChars) >= 0)
                {
                    fileName = "";
                }
            }
            return fileName;
        }

        /// <summary>
        /// Keeps the menu item, the Save button and the drag panel enabled or disabled together;
        /// the panel colour shows whether dragging is possible.
        /// </summary>
        private void SetupSaveControls(bool isEnabled)
        {
            mnuFileSaveAs.Enabled = isEnabled;
            btnSave.Enabled = isEnabled;
            if (isEnabled)
            {
                pnlSaveDrag.Enabled = true;
                pnlSaveDrag.BackColor = COLOR_DRAG_BOX;
            }
            else
            {
                pnlSaveDrag.Enabled = false;
                pnlSaveDrag.BackColor = SystemColors.ControlDark;
            }
        }

        /// <summary>
        /// Callback for imdb.IMDBSearch. With cancel set and cancelForNewSearch true, it restarts
        /// the search with this.searchQuery, the field rather than the searchQuery parameter. With
        /// a plain cancel it only returns to idle. An error without cancel shows a message, and
        /// success rebuilds the result list.
        /// </summary>
        private void SearchComplete(List<IMDBSearchResult> results, string searchQuery, bool error, bool cancel)
        {
            bool restart = false;
            if (cancel && cancelForNewSearch)
            {
                if (this.searchQuery.Length > 0)
                {
                    restart = true;
                    // On restart the status stays Search, so the Cancel button and the progress
                    // animation keep running.
                    imdb.IMDBSearch(this.searchQuery, SearchComplete);
                }
            }
            if (!restart)
            {
                statusSearch = IMDBDownloaderStatus.Idle;
                tmrAnimSearch.Enabled = false;
                btnStopSearch.Enabled = false;
                pnlSearchProg.Hide();
            }
            // A cancel hides any error, so stopping a search never produces an error message.
            if (error && !cancel)
            {
                txtSearch.Focus();
                MessageBox.Show("IMDB search is not accessible, or internal error has ocurred.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            if (!error && !cancel)
            {
                // Rows are built into a separate list and added in one AddRange between
                // BeginUpdate and EndUpdate, replacing the old rows.
                List<ListViewItem> li = new List<ListViewItem>();
                ListViewItem curRow;
                ListViewItem.ListViewSubItem curCell;
                Color rowBGColor1 = SystemColors.Window;
                // Alternating row shading: odd rows use the window colour and even rows a version
                // darkened by -30 through App.ChangeColorLuminosity; row 1 is plain and row 2 is
                // shaded.
                Color rowBGColor2 = App.ChangeColorLuminosity(rowBGColor1, -30);
                Color rowBGColor;
                Color fontColorTitle = lsvSearchResults.ForeColor;
                // Row numbers are drawn in a lightened version of the list's text colour so the
                // title stands out.
                Color fontColorTitle2 = App.ChangeColorLuminosity(fontColorTitle, 400);
                Color fontColorBrowse = SystemColors.HotTrack;
                Font fontBase = lsvSearchResults.Font;
                Font fontUnderlined = new Font(fontBase, FontStyle.Underline);
                int ni = 1;
                lblResults.Text = "Search results for \"" + searchQuery + "\":";
                foreach (IMDBSearchResult si in results)
                {
                    rowBGColor = (ni % 2 == 0) ? rowBGColor2 : rowBGColor1;
                    //
                    curRow = new ListViewItem(ni.ToString());
                    // Without this, the item's own colours and font would override the per-cell
                    // styles set below.
                    curRow.UseItemStyleForSubItems = false;
                    curRow.BackColor = rowBGColor;
                    curRow.ForeColor = fontColorTitle2;
                    //
                    curCell = new ListViewItem.ListViewSubItem(curRow, TAG_CTRL_BROWSE, fontColorBrowse, rowBGColor, fontUnderlined);
                    curCell.Tag = TAG_CTRL_BROWSE;
                    curRow.SubItems.Add(curCell);
                    //
                    curRow.SubItems.Add(si.MovieTitle, fontColorTitle, rowBGColor, fontBase);
                    //
                    curRow.SubItems.Add(si.IMDBURL);
                    curRow.SubItems.Add(si.ThumbImageURL);
                    //
                    li.Add(curRow);
                    ni++;
                }
                lsvSearchResults.BeginUpdate();
                lsvSearchResults.Items.Clear();
                lsvSearchResults.Items.AddRange(li.ToArray());
                lsvSearchResults.EndUpdate();
                if (lsvSearchResults.Items.Count > 0)
                {
                    // Selecting the first row fires SelectedIndexChanged, which enables the
                    // Retrieve button. Focus moves to the list only if the user is not still in
                    // the search box.
                    lsvSearchResults.Items[0].Selected = true;
                    if (!txtSearch.Focused)
                    {
                        lsvSearchResults.Focus();
                    }
                }
                else
                {
                    // With no results, focus goes back to the search box for a new query.
                    txtSearch.Focus();
                }
            }
        }

        /// <summary>
        /// True only for a direct child of a root node: it has a parent, and that parent has none.
        /// Null gives false.
        /// </summary>
        private bool IsInfoTreeNodeOnLevel1(TreeNode treeNode)
        {
            bool result = false;
            if (treeNode != null)
            {
                if (treeNode.Parent != null)
                {
                    if (treeNode.Parent.Parent == null)
                    {
                        result = true;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// True only for a grandchild of a root node, exactly two levels deep. Null gives false.
        /// </summary>
        private bool IsInfoTreeNodeOnLevel2(TreeNode treeNode)
        {
            bool result = false;
            if (treeNode != null)
            {
                if (treeNode.Parent != null)
                {
                    if (treeNode.Parent.Parent != null)
                    {
                        if (treeNode.Parent.Parent.Parent == null)
                        {
                            result = true;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Fills the two statistics labels. For IMDBInfoProvider it shows pages and size, or bar
        /// characters when either is zero, and always shows the durations. File leaves the labels
        /// as they are, and any other source clears them. Example: 3 pages and 250000 bytes show
        /// "3" and "244 KiB", since 250000 / 1024 is truncated to 244. A duration of 1.23456 shows
        /// as "1.235" and 1234.5 as "1,234.5".
        /// </summary>
        private void DisplayGetInfoStatistics(InformationSource infoSource, int downloadedPages, long downloadedSize, double durationDownload, double durationProcess)
        {
            if (infoSource == InformationSource.IMDBInfoProvider)
            {
                if (downloadedPages > 0 && downloadedSize > 0)
                {
                    lblStatPages.Text = string.Format(
                        CultureInfo.InvariantCulture,
                        "IMDB pages downloaded: {0:D}, Total download size: {1:N0} KiB",
                        downloadedPages, downloadedSize / 1024
                        );
                }
                else
                {
                    // This branch uses the current culture, but only bar characters are inserted.
                    lblStatPages.Text = string.Format("IMDB pages downloaded: {0}, Total download size: {1}", App.CHAR_HORIZONTAL_BAR, App.CHAR_HORIZONTAL_BAR);
                }
                lblStatDuration.Text = string.Format(
                    CultureInfo.InvariantCulture,
                    "Duration of download: {0:###,##0.0##} s, Duration of process of information: {1:###,##0.0##} s",
                    durationDownload, durationProcess
                );
            }
            else if (infoSource == InformationSource.File)
            {
                //do nothing
            }
            else
            {
                lblStatPages.Text = "";
                lblStatDuration.Text = "";
            }
        }

        /// <summary>
        /// Prepares App.infoXML for display. It rejects a document whose root fails
        /// App.CheckInfoXML. Otherwise it pulls the four statistics elements out of the root and
        /// offers to add or delete unrecognized categories, then sorts. It offers to fix categories
        /// reported by App.GetInfoXMLNodesWithIssues, then rebuilds the tree and shows the
        /// statistics. Time spent in the dialogs is left out of the processing duration.
        /// </summary>
        private void LoadInfoXML()
        {
            DateTime dtStart = DateTime.Now;
            frmEditInfo frmEI = null;
            frmAddDelMainNodes frmADN = null;
            List<int> intList;
            List<string> strList;
            List<XmlNode> nodeList;
            XmlNode curNode;
            DialogResult editRes;
            int ni, nm;
            int downloadedPages;
            long downloadedSize;
            double durationDownload, durationProcess;
            CheckInfoXMLDetail xmlCheck = App.CheckInfoXML();
            if (!xmlCheck.IsRootNodeValid)
            {
                // After this, App.infoXML is null, so the main block below is skipped and the tree
                // shows only the error node.
                App.infoXML.RemoveAll();
                App.infoXML = null;
                TreeNode errNode = new TreeNode("Information structure is incorrect!");
                errNode.ForeColor = App.ChangeColorLuminosity(Color.Red, -400);
                errNode.NodeFont = new Font(trvInfo.Font, FontStyle.Italic);
                trvInfo.Nodes.Clear();
                trvInfo.Nodes.Add(errNode);
                DisplayGetInfoStatistics(InformationSource.None, 0, 0, 0, 0);
                SetupSaveControls(false);
            }
            if (App.infoXML != null)
            {
                downloadedPages = 0;
                downloadedSize = 0;
                durationDownload = durationProcess = 0;
                // Each statistics element is read, removed so it does not appear as a category in
                // the tree, and taken off the invalid-node count so it alone cannot trigger the
                // unrecognized-categories dialog. A failed parse leaves the value at 0.
                curNode = App.infoXML.DocumentElement.SelectSingleNode("InfoTotalDownloadedPages");
                if (curNode != null)
                {
                    int.TryParse(curNode.InnerText, out downloadedPages);
                    App.infoXML.DocumentElement.RemoveChild(curNode);
                    xmlCheck.CountOfInvalidNodes--;
                }
                curNode = App.infoXML.DocumentElement.SelectSingleNode("InfoTotalDownloadedBytes");
                if (curNode != null)
                {
                    long.TryParse(curNode.InnerText, out downloadedSize);
                    App.infoXML.DocumentElement.RemoveChild(curNode);
                    xmlCheck.CountOfInvalidNodes--;
                }
                curNode = App.infoXML.DocumentElement.SelectSingleNode("InfoDownloadDuration");
                if (curNode != null)
                {
                    // Durations are parsed with the invariant culture and allow thousands
                    // separators, so the result does not depend on the user's locale settings.
                    double.TryParse(curNode.InnerText, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out durationDownload);
                    App.infoXML.DocumentElement.RemoveChild(curNode);
                    xmlCheck.CountOfInvalidNodes--;
                }
                curNode = App.infoXML.DocumentElement.SelectSingleNode("InfoProcessDuration");
                if (curNode != null)
                {
                    double.TryParse(curNode.InnerText, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out durationProcess);
                    App.infoXML.DocumentElement.RemoveChild(curNode);
                    xmlCheck.CountOfInvalidNodes--;
                }

                editRes = DialogResult.None;
                if (xmlCheck.CountOfInvalidNodes > 0)
                {
                    frmADN = new frmAddDelMainNodes();
                    // Time so far is added before the dialog and dtStart is reset afterwards, so
                    // the user's time in the dialog is not counted.
                    durationProcess += DateTime.Now.Subtract(dtStart).TotalSeconds;
                    MessageBox.Show(this, "There are some unrecognized categories in set of information. It is recommended to remove them.", "Remove Unrecognized Categories", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    editRes = frmADN.ShowDialog(this);
                    dtStart = DateTime.Now;
                }
                if (editRes == DialogResult.OK)
                {
                    // Deletion indices are processed from last to first so each removal does not
                    // shift the positions still to be removed; this expects the indices in
                    // ascending order.
                    intList = new List<int>(frmADN.DeletedNodesIndices);
                    strList = new List<string>(frmADN.AddedNodesNames);
                    nm = intList.Count;
                    for (ni = nm - 1; ni >= 0; ni--)
                    {
                        App.infoXML.DocumentElement.RemoveChild(App.infoXML.DocumentElement.ChildNodes[intList[ni]]);
                    }
                    nm = strList.Count;
                    for (ni = 0; ni < nm; ni++)
                    {
                        App.infoXML.DocumentElement.AppendChild(App.CreateInfoXMLNode(strList[ni], "Media"));
                    }
                }
                if (frmADN != null)
                {
                    frmADN.Dispose();
                }

                // Sorting happens before the issue check because the indices returned by
                // GetInfoXMLNodesWithIssues refer to the child order at the time of the call.
                App.SortInfoXML();
                //
                intList = App.GetInfoXMLNodesWithIssues();
                nodeList = new List<XmlNode>();
                nm = intList.Count;
                for (ni = 0; ni < nm; ni++)
                {
                    nodeList.Add(App.infoXML.DocumentElement.ChildNodes[intList[ni]]);
                }
                editRes = DialogResult.None;
                if (intList.Count > 0)
                {
                    frmEI = new frmEditInfo(
                        nodeList, intList.ToArray(),
                        App.infoXML.DocumentElement.Name, "Fix Issues of Information Categories",
                        true
                    );
                    durationProcess += DateTime.Now.Subtract(dtStart).TotalSeconds;
                    MessageBox.Show(this, "Some of categories in set of information have issues. It is recommended to fix them.", "Fix Issues of Categories", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    editRes = frmEI.ShowDialog(this);
                    dtStart = DateTime.Now;
                }
                // On OK, the originals of the edited nodes are removed first, last index first.
                // The next block then appends the edited versions and sorts again, so their final
                // order comes from App.SortInfoXML, not their old positions.
                if (editRes == DialogResult.OK)
                {
                    intList = new List<int>(frmEI.EditedNodesIndices);
                    nm = intList.Count;
                    for (ni = nm - 1; ni >= 0; ni--)
                    {
                        App.infoXML.DocumentElement.RemoveChild(App.infoXML.DocumentElement.ChildNodes[intList[ni]]);
                    }
                }
                if (editRes == DialogResult.OK)
                {
                    nodeList = new List<XmlNode>(frmEI.EditedNodes);
                    nm = nodeList.Count;
                    for (ni = 0; ni < nm; ni++)
                    {
                        // ImportNode copies each edited node into App.infoXML so it can be
                        // appended there.
                        App.infoXML.DocumentElement.AppendChild(App.infoXML.ImportNode(nodeList[ni], true));
                    }
                    App.SortInfoXML();
                }
                if (frmEI != null)
                {
                    frmEI.Dispose();
                }
                nodeList.Clear();
                //
                trvInfo.BeginUpdate();
                trvInfo.Nodes.Clear();
                // The tree is rebuilt from the root with index path {0}; the edit and delete
                // handlers rely on paths built this way.
                trvInfo.Nodes.Add(App.XMLNodeToTreeNode(App.infoXML.DocumentElement, new int[] { 0 }, trvInfo.Font, trvInfo.ForeColor));
                trvInfo.ExpandAll();
                trvInfo.Nodes[0].EnsureVisible();
                trvInfo.EndUpdate();
                //
                durationProcess += DateTime.Now.Subtract(dtStart).TotalSeconds;
                DisplayGetInfoStatistics(InformationSource.IMDBInfoProvider, downloadedPages, downloadedSize, durationDownload, durationProcess);
                SetupSaveControls(true);
                // Focus moves to the save group once information is ready to save.
                grIMDBInfoSave.Focus();
            }
        }

        /// <summary>
        /// Callback for imdb.GetIMDBInfo, following the same cancel/restart/error rules as
        /// SearchComplete but restarting with this.movieURL. On success, each top-level node of the
        /// returned document is copied into a fresh App.infoXML, the returned document is emptied,
        /// and LoadInfoXML does the rest. A null document changes nothing beyond returning to idle.
        /// </summary>
        private void InfoComplete(XmlDocument movieInfoXML, string movieURL, bool error, bool cancel)
        {
            int ni, nm;
            bool restart = false;
            if (cancel && cancelForNewInfo)
            {
                if (this.movieURL.Length > 0)
                {
                    restart = true;
                    imdb.GetIMDBInfo(this.movieURL, InfoComplete);
                }
            }
            if (!restart)
            {
                statusInfo = IMDBDownloaderStatus.Idle;
                tmrAnimInfo.Enabled = false;
                btnStopGetInfo.Enabled = false;
                pnlInfoProg.Hide();
            }
            if (error && !cancel)
            {
                lsvSearchResults.Focus();
                MessageBox.Show("IMDB is not accessible, or internal error has ocurred.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            if (!error && !cancel)
            {
                if (movieInfoXML != null)
                {
                    App.infoXML = new XmlDocument();
                    nm = movieInfoXML.ChildNodes.Count;
                    for (ni = 0; ni < nm; ni++)
                    {
                        App.infoXML.AppendChild(App.infoXML.ImportNode(movieInfoXML.ChildNodes[ni], true));
                    }
                    movieInfoXML.RemoveAll();
                    movieInfoXML = null;
                    LoadInfoXML();
                }
            }
        }

        /// <summary>
        /// While a search runs, the first tick shows a 2-pixel strip centred under the search box,
        /// and each later tick widens it by 8 and recentres it. Once it is wider than the box it
        /// wraps back to 2. Example: with a 411-pixel box the width goes 2, 10, …, 410, then 418
        /// exceeds 411 and it restarts at 2. SearchComplete hides the strip.
        /// </summary>
        private void tmrAnimSearch_Tick(object sender, EventArgs e)
        {
            if (statusSearch != IMDBDownloaderStatus.Idle)
            {
                if (!pnlSearchProg.Visible)
                {
                    pnlSearchProg.Width = 2;
                    pnlSearchProg.Left = txtSearch.Left + (txtSearch.Width - 2) / 2;
                    pnlSearchProg.Show();
                }
                else
                {
                    int pw;
                    if ((pw = (pnlSearchProg.Width += 8)) > txtSearch.Width)
                    {
                        pw = 2;
                    }
                    pnlSearchProg.Width = pw;
                    pnlSearchProg.Left = txtSearch.Left + (txtSearch.Width - pw) / 2;
                }
            }
        }

        /// <summary>
        /// Search is possible only when the box holds non-whitespace text.
        /// </summary>
        private void txtSearch_TextChanged(object sender, EventArgs e)
        {
            if (txtSearch.Text.Trim().Length > 0)
            {
                if (!btnSearch.Enabled)
                {
                    btnSearch.Enabled = true;
                }
            }
            else
            {
                if (btnSearch.Enabled)
                {
                    btnSearch.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Enter runs the search and suppresses the key press so the text box does not react to it
        /// as well. Checking KeyCode means modified Enter presses also trigger the search.
        /// </summary>
        private void txtSearch_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                e.SuppressKeyPress = true;
                btnSearch.PerformClick();
                btnSearch.Focus();
            }
        }

        /// <summary>
        /// The query is stored before anything else, so a restart after cancel uses the newest
        /// text. When idle it starts a search. When busy it sets cancelForNewSearch and cancels,
        /// and SearchComplete then re-issues the search with this.searchQuery.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            searchQuery = txtSearch.Text.Trim();
            if (searchQuery.Length > 0)
            {
                if (statusSearch == IMDBDownloaderStatus.Idle)
                {
                    statusSearch = IMDBDownloaderStatus.Search;
                    btnStopSearch.Enabled = true;
                    tmrAnimSearch.Enabled = true;
                    imdb.IMDBSearch(searchQuery, SearchComplete);
                }
                else
                {
                    cancelForNewSearch = true;
                    imdb.CancelIMDBSearch();
                }
            }
        }

        /// <summary>
        /// Clearing the flag before cancelling makes SearchComplete just return to idle instead of
        /// restarting.
        /// </summary>
        private void btnStopSearch_Click(object sender, EventArgs e)
        {
            if (statusSearch != IMDBDownloaderStatus.Idle)
            {
                cancelForNewSearch = false;
                imdb.CancelIMDBSearch();
                btnStopSearch.Enabled = false;
            }
        }

        /// <summary>
        /// Same animation as tmrAnimSearch_Tick, centred over the top of the information tree and
        /// wrapping at the tree's width.
        /// </summary>
        private void tmrAnimInfo_Tick(object sender, EventArgs e)
        {
            if (statusInfo != IMDBDownloaderStatus.Idle)
            {
                if (!pnlInfoProg.Visible)
                {
                    pnlInfoProg.Width = 2;
                    pnlInfoProg.Left = trvInfo.Left + (trvInfo.Width - 2) / 2;
                    pnlInfoProg.Show();
                }
                else
                {
                    int pw;
                    if ((pw = (pnlInfoProg.Width += 8)) > trvInfo.Width)
                    {
                        pw = 2;
                    }
                    pnlInfoProg.Width = pw;
                    pnlInfoProg.Left = trvInfo.Left + (trvInfo.Width - pw) / 2;
                }
            }
        }

        /// <summary>
        /// A left click on an IMDB cell, recognised by its Tag, opens the URL stored in sub-item 3
        /// with the system's default handler. Failures are shown as a message, and the click time
        /// is recorded either way.
        /// </summary>
        private void lsvSearchResults_MouseClick(object sender, MouseEventArgs e)
        {
            ListViewItem lvi = lsvSearchResults.GetItemAt(e.X, e.Y);
            if (e.Button == MouseButtons.Left && lvi != null)
            {
                ListViewItem.ListViewSubItem lvisi = lvi.GetSubItemAt(e.X, e.Y);
                if (lvisi != null)
                {
                    if ((string)lvisi.Tag == TAG_CTRL_BROWSE)
                    {
                        try
                        {
                            System.Diagnostics.Process.Start(lvi.SubItems[3].Text);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        dtIMDBBrowseClicked = DateTime.Now;
                    }
                }
            }
        }

        /// <summary>
        /// A double-click fetches information only if more than the system double-click time has
        /// passed since the last browse click. Example: with a 500 ms setting, a double-click 200
        /// ms after clicking an IMDB cell is ignored.
        /// </summary>
        private void lsvSearchResults_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if ((int)DateTime.Now.Subtract(dtIMDBBrowseClicked).TotalMilliseconds > SystemInformation.DoubleClickTime)
                {
                    btnGetInfo.PerformClick();
                }
            }
        }

        /// <summary>
        /// KeyData includes modifier keys, so only a plain Enter starts the download here, unlike
        /// the KeyCode check in the search box.
        /// </summary>
        private void lsvSearchResults_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                e.SuppressKeyPress = true;
                btnGetInfo.PerformClick();
            }
        }

        /// <summary>
        /// Retrieval is enabled only while exactly one row is selected.
        /// </summary>
        private void lsvSearchResults_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lsvSearchResults.SelectedItems.Count == 1)
            {
                if (!btnGetInfo.Enabled)
                {
                    btnGetInfo.Enabled = true;
                }
            }
            else
            {
                if (btnGetInfo.Enabled)
                {
                    btnGetInfo.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Takes the URL from hidden sub-item 3 of the selected row. It then follows the same
        /// start-or-cancel-and-restart pattern as btnSearch_Click, with InfoComplete restarting
        /// with this.movieURL.
        /// </summary>
        private void btnGetInfo_Click(object sender, EventArgs e)
        {
            if (lsvSearchResults.SelectedItems.Count == 1)
            {
                movieURL = lsvSearchResults.SelectedItems[0].SubItems[3].Text.Trim();
            }
            else
            {
                movieURL = "";
            }
            if (movieURL.Length > 0)
            {
                if (statusInfo == IMDBDownloaderStatus.Idle)
                {
                    statusInfo = IMDBDownloaderStatus.GetMovieInfo;
                    btnStopGetInfo.Enabled = true;
                    tmrAnimInfo.Enabled = true;
                    imdb.GetIMDBInfo(movieURL, InfoComplete);
                }
                else
                {
                    cancelForNewInfo = true;
                    imdb.CancelGetIMDBInfo();
                }
            }
        }

        /// <summary>
        /// Clearing the flag makes InfoComplete just return to idle instead of restarting.
        /// </summary>
        private void btnStopGetInfo_Click(object sender, EventArgs e)
        {
            if (statusInfo != IMDBDownloaderStatus.Idle)
            {
                cancelForNewInfo = false;
                imdb.CancelGetIMDBInfo();
                btnStopGetInfo.Enabled = false;
            }
        }

        /// <summary>
        /// Handles every context-menu item by comparing the sender's Tag with the TAG_MENU
        /// constants. When clickedTreeNode is null, tag stays null and no branch runs. Only the
        /// four expand/collapse branches form an else-if chain; each later action is a separate
        /// check on the same tag.
        /// </summary>
        private void mnuInfoRClick_Clicked(object sender, EventArgs e)
        {
            string tag = null;
            InfoTreeNodeTag tagObj = default(InfoTreeNodeTag);
            if (clickedTreeNode != null)
            {
                tag = (string)((System.Windows.Forms.MenuItem)sender).Tag;
                tagObj = (InfoTreeNodeTag)(clickedTreeNode.Tag);
            }
            //Expand
            if (tag == TAG_MENU_EXPAND)
            {
                trvInfo.BeginUpdate();
                // ExpandAll opens the node and all its descendants; Collapse(false) below closes
                // the node and its descendants as well.
                clickedTreeNode.ExpandAll();
                clickedTreeNode.EnsureVisible();
                trvInfo.EndUpdate();
            }
            //Collapse
            else if (tag == TAG_MENU_COLLAPSE)
            {
                trvInfo.BeginUpdate();
                clickedTreeNode.Collapse(false);
                clickedTreeNode.EnsureVisible();
                trvInfo.EndUpdate();
            }
            //Expand Children
            else if (tag == TAG_MENU_EXPAND_CHILDREN)
            {
                trvInfo.BeginUpdate();
                // Expands each child subtree fully; the clicked node itself is opened through
                // EnsureVisible's parents only when it is not the root.
                foreach (TreeNode tni in clickedTreeNode.Nodes)
                {
                    tni.ExpandAll();
                }
                clickedTreeNode.EnsureVisible();
                trvInfo.EndUpdate();
            }
            //Collapse Children
            else if (tag == TAG_MENU_COLLAPSE_CHILDREN)
            {
                trvInfo.BeginUpdate();
                foreach (TreeNode tni in clickedTreeNode.Nodes)
                {
                    tni.Collapse(false);
                }
                clickedTreeNode.EnsureVisible();
                trvInfo.EndUpdate();
            }
            //Edit Main Items
            if (tag == TAG_MENU_ADD_DELETE_MAIN_NODES)
            {
                // Same add/delete flow as in LoadInfoXML, followed by a full sort and tree
                // rebuild, so every tree node gets fresh index paths.
                frmAddDelMainNodes frmADN = new frmAddDelMainNodes();
                DialogResult editRes = frmADN.ShowDialog(this);
                if (editRes == DialogResult.OK)
                {
                    List<int> intList = frmADN.DeletedNodesIndices;
                    List<string> strList = frmADN.AddedNodesNames;
                    int ni, nm;
                    nm = intList.Count;
                    for (ni = nm - 1; ni >= 0; ni--)
                    {
                        App.infoXML.DocumentElement.RemoveChild(App.infoXML.DocumentElement.ChildNodes[intList[ni]]);
                    }
                    nm = strList.Count;
                    for (ni = 0; ni < nm; ni++)
                    {
                        App.infoXML.DocumentElement.AppendChild(App.CreateInfoXMLNode(strList[ni], "Media"));
                    }
                    App.SortInfoXML();
                    trvInfo.BeginUpdate();
                    trvInfo.Nodes.Clear();
                    trvInfo.Nodes.Add(App.XMLNodeToTreeNode(App.infoXML.DocumentElement, new int[] { 0 }, trvInfo.Font, trvInfo.ForeColor));
                    trvInfo.ExpandAll();
                    trvInfo.Nodes[0].EnsureVisible();
                    trvInfo.EndUpdate();
                }
                frmADN.Dispose();
            }
            //Edit Main Nodes
            if (tag == TAG_MENU_EDIT && tagObj.Name == "Media" && clickedTreeNode.Parent == null)
            {
                // Runs only for a root element named "Media". All root children go into the
                // dialog; on OK all of them are removed, last first, the edited set is imported
                // and sorted, and the tree is rebuilt.
                int ni, nm = App.infoXML.DocumentElement.ChildNodes.Count;
                List<int> intList = new List<int>();
                List<XmlNode> nodeList = new List<XmlNode>();
                for (ni = 0; ni < nm; ni++)
                {
                    intList.Add(ni);
                    nodeList.Add(App.infoXML.DocumentElement.ChildNodes[ni]);
                }
                frmEditInfo frmEI = new frmEditInfo(
                    nodeList, intList.ToArray(),
                    "Media", "Edit Categories",
                    true
                );
                DialogResult editRes = frmEI.ShowDialog(this);
                if (editRes == DialogResult.OK)
                {
                    nodeList = new List<XmlNode>(frmEI.EditedNodes);
                    nm = intList.Count;
                    for (ni = nm - 1; ni >= 0; ni--)
                    {
                        App.infoXML.DocumentElement.RemoveChild(App.infoXML.DocumentElement.ChildNodes[intList[ni]]);
                    }
                    nm = nodeList.Count;
                    for (ni = 0; ni < nm; ni++)
                    {
                        App.infoXML.DocumentElement.AppendChild(App.infoXML.ImportNode(nodeList[ni], true));
                    }
                    App.SortInfoXML();
                    trvInfo.BeginUpdate();
                    trvInfo.Nodes.Clear();
                    trvInfo.Nodes.Add(App.XMLNodeToTreeNode(App.infoXML.DocumentElement, new int[] { 0 }, trvInfo.Font, trvInfo.ForeColor));
                    trvInfo.ExpandAll();
                    trvInfo.Nodes[0].EnsureVisible();
                    trvInfo.EndUpdate();
                }
                frmEI.Dispose();
            }
            //Edit General Nodes
            if (tag == TAG_MENU_EDIT && clickedTreeNode.Parent != null && tagObj.IndexPathOfXML.Length > 1)
            {
                // Element 0 of IndexPathOfXML is the root, and the last element is the node's
                // index inside its parent. The loop walks the middle elements to reach the parent
                // XML node. Example: path {0, 3, 1} gives myIndex 1 and curNode =
                // root.ChildNodes[3], so root.ChildNodes[3].ChildNodes[1] is edited.
                int ni, nj, nm;
                XmlNode curNode = App.infoXML.DocumentElement;
                //
                nm = tagObj.IndexPathOfXML.Length - 1;
                int myIndex = tagObj.IndexPathOfXML[nm];
                for (ni = 1; ni < nm; ni++)
                {
                    curNode = curNode.ChildNodes[tagObj.IndexPathOfXML[ni]];
                }
                List<int> intList = new List<int>();
                List<XmlNode> nodeList = new List<XmlNode>();
                intList.Add(myIndex);
                nodeList.Add(curNode.ChildNodes[myIndex]);
                frmEditInfo frmEI = new frmEditInfo(
                    nodeList, intList.ToArray(),
                    curNode.Name, "Edit: " + App.GetReadableNodeName(curNode.Name) + " > " + App.GetReadableNodeName(curNode.ChildNodes[myIndex].Name),
                    false
                );
                DialogResult editRes = frmEI.ShowDialog(this);
                if (editRes == DialogResult.OK)
                {
                    nodeList = new List<XmlNode>(frmEI.EditedNodes);
                    curNode.RemoveChild(curNode.ChildNodes[myIndex]);
                    // After removal, an index equal to the child count means the node was last, so
                    // it is appended. Otherwise it is inserted before the node now at that index,
                    // which puts the edited node back in its old position.
                    if (myIndex == curNode.ChildNodes.Count)
                    {
                        curNode.AppendChild(App.infoXML.ImportNode(nodeList[0], true));
                    }
                    else
                    {
                        curNode.InsertBefore(App.infoXML.ImportNode(nodeList[0], true), curNode.ChildNodes[myIndex]);
                    }
                    // Only the matching tree node is replaced; it keeps the same index path
                    // because its XML position did not change.
                    TreeNode tnc = clickedTreeNode.Parent;
                    nj = clickedTreeNode.Index;
                    trvInfo.BeginUpdate();
                    tnc.Nodes.RemoveAt(nj);
                    tnc.Nodes.Insert(nj, App.XMLNodeToTreeNode(curNode.ChildNodes[myIndex], tagObj.IndexPathOfXML, trvInfo.Font, trvInfo.ForeColor));
                    tnc.Nodes[nj].ExpandAll();
                    trvInfo.SelectedNode = tnc.Nodes[nj];
                    tnc.Nodes[nj].EnsureVisible();
                    trvInfo.EndUpdate();
                }
                frmEI.Dispose();
            }
            //Delete
            if (tag == TAG_MENU_DELETE && clickedTreeNode.Parent != null && tagObj.IndexPathOfXML.Length > 1)
            {
                // Finds the parent XML node and index with the same path walk as editing. The
                // confirmation names a category for level-1 nodes and an item otherwise, and
                // defaults to No.
                int ni, nj, nm;
                XmlNode curNode = App.infoXML.DocumentElement;
                //
                nm = tagObj.IndexPathOfXML.Length - 1;
                int myIndex = tagObj.IndexPathOfXML[nm];
                for (ni = 1; ni < nm; ni++)
                {
                    curNode = curNode.ChildNodes[tagObj.IndexPathOfXML[ni]];
                }
                //
                DialogResult deleteConfirmRes = DialogResult.No;
                if (IsInfoTreeNodeOnLevel1(clickedTreeNode))
                {
                    deleteConfirmRes = MessageBox.Show(this, "Are you sure you want to delete this category permanently?", "Delete Category", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                }
                else
                {
                    deleteConfirmRes = MessageBox.Show(this, "Are you sure you want to delete this item permanently?", "Delete Item", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                }
                if (deleteConfirmRes == DialogResult.Yes)
                {
                    // After the XML child is removed, the whole parent tree node is rebuilt from
                    // curNode so the index paths of the remaining siblings are renumbered. The
                    // parent is replaced in its owner collection, which is trvInfo.Nodes when the
                    // parent is a root.
                    curNode.RemoveChild(curNode.ChildNodes[myIndex]);
                    //
                    TreeNode tnc = clickedTreeNode.Parent;
                    TreeNodeCollection tncOwner = (tnc.Parent == null) ? trvInfo.Nodes : tnc.Parent.Nodes;
                    nj = tnc.Index;
                    trvInfo.BeginUpdate();
                    tncOwner.RemoveAt(nj);
                    tnc = App.XMLNodeToTreeNode(curNode, ((InfoTreeNodeTag)tnc.Tag).IndexPathOfXML, trvInfo.Font, trvInfo.ForeColor);
                    tncOwner.Insert(nj, tnc);
                    tnc.ExpandAll();
                    trvInfo.SelectedNode = tnc;
                    tnc.EnsureVisible();
                    trvInfo.EndUpdate();
                }
            }
            //Copy > Clipboard > All
            if (tag == TAG_MENU_COPY)
            {
                // Text nodes copy the readable form of their value; attributes copy "Name: value"
                // with the value trimmed.
                if (tagObj.NodeType == InfoTreeNodeType.Text)
                {
                    CopyTextToClipboard(App.GetReadableNodeName(tagObj.Value));
                }
                else if (tagObj.NodeType == InfoTreeNodeType.Attribute)
                {
                    CopyTextToClipboard(App.GetReadableNodeName(tagObj.Name) + ": " + tagObj.Value.Trim());
                }
            }
            //Copy > Clipboard > Name
            if (tag == TAG_MENU_COPY_NAME)
            {
                // Element and attribute nodes both copy only the readable name.
                if (tagObj.NodeType == InfoTreeNodeType.Element)
                {
                    CopyTextToClipboard(App.GetReadableNodeName(tagObj.Name));
                }
                else if (tagObj.NodeType == InfoTreeNodeType.Attribute)
                {
                    CopyTextToClipboard(App.GetReadableNodeName(tagObj.Name));
                }
            }
            //Copy > Clipboard > Value
            if (tag == TAG_MENU_COPY_VALUE)
            {
                if (tagObj.NodeType == InfoTreeNodeType.Attribute)
                {
                    CopyTextToClipboard(tagObj.Value.Trim());
                }
            }
            //Copy > Clipboard > Name as File Name > Whole
            if (tag == TAG_MENU_COPY_FILE_NAME)
            {
                // The file-name variants below copy the same strings as the plain copies above,
                // passed through ConvertToFileName.
                if (tagObj.NodeType == InfoTreeNodeType.Text)
                {
                    CopyTextToClipboard(ConvertToFileName(App.GetReadableNodeName(tagObj.Value)));
                }
                else if (tagObj.NodeType == InfoTreeNodeType.Attribute)
                {
                    CopyTextToClipboard(ConvertToFileName(App.GetReadableNodeName(tagObj.Name) + ": " + tagObj.Value.Trim()));
                }
            }
            //Copy > Clipboard > Name as File Name > Name
            if (tag == TAG_MENU_COPY_NAME_FILE_NAME)
            {
                if (tagObj.NodeType == InfoTreeNodeType.Element)
                {
                    CopyTextToClipboard(ConvertToFileName(App.GetReadableNodeName(tagObj.Name)));
                }
                else if (tagObj.NodeType == InfoTreeNodeType.Attribute)
                {
                    CopyTextToClipboard(ConvertToFileName(App.GetReadableNodeName(tagObj.Name)));
                }
            }
            //Copy > Clipboard > Name as File Name > Value
            if (tag == TAG_MENU_COPY_VALUE_FILE_NAME)
            {
                if (tagObj.NodeType == InfoTreeNodeType.Attribute)
                {
                    CopyTextToClipboard(ConvertToFileName(tagObj.Value.Trim()));
                }
            }
        }

        /// <summary>
        /// Any click on a node records and selects it. A click where GetNodeAt does not match the
        /// event's node clears clickedTreeNode. A right-click then rebuilds the menu from the
        /// node's type and depth. A click off a node leaves the old items in place, but
        /// mnuInfoRClick_Clicked ignores them because clickedTreeNode is null.
        /// </summary>
        private void trvInfo_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            List<System.Windows.Forms.MenuItem> lmi = new List<System.Windows.Forms.MenuItem>();
            //selects node to which mouse is clicked
            clickedTreeNode = trvInfo.GetNodeAt(e.Location);
            System.Windows.Forms.MenuItem mi;
            InfoTreeNodeTag clickedTreeNodeTag;
            if (clickedTreeNode != null && clickedTreeNode == e.Node)
            {
                trvInfo.SelectedNode = clickedTreeNode;
                clickedTreeNodeTag = (InfoTreeNodeTag)clickedTreeNode.Tag;
            }
            else
            {
                clickedTreeNode = null;
                clickedTreeNodeTag = default(InfoTreeNodeTag);
            }
            //Right-Menu
            if (clickedTreeNode != null && e.Button == MouseButtons.Right)
            {
                mnuInfoRClick.MenuItems.Clear();
                // Root elements get Edit and Add/Delete. The handler acts on Edit for a root only
                // when its tag name is "Media".
                if (clickedTreeNodeTag.NodeType == InfoTreeNodeType.Element && clickedTreeNode.Parent == null)
                {
                    mi = new System.Windows.Forms.MenuItem("Edit...", mnuInfoRClick_Clicked);
                    mi.Tag = TAG_MENU_EDIT;
                    lmi.Add(mi);
                    mi = new System.Windows.Forms.MenuItem("Add/Delete Categories...", mnuInfoRClick_Clicked);
                    mi.Tag = TAG_MENU_ADD_DELETE_MAIN_NODES;
                    lmi.Add(mi);
                    mi = new System.Windows.Forms.MenuItem("-");
                    lmi.Add(mi);
                }
                // Level-1 and level-2 elements can be edited and deleted; a root never meets this
                // test, so Edit is not listed twice.
                if (clickedTreeNodeTag.NodeType == InfoTreeNodeType.Element && (IsInfoTreeNodeOnLevel1(clickedTreeNode) || IsInfoTreeNodeOnLevel2(clickedTreeNode)))
                {
                    mi = new System.Windows.Forms.MenuItem("Edit...", mnuInfoRClick_Clicked);
                    mi.Tag = TAG_MENU_EDIT;
                    lmi.Add(mi);
                    mi = new System.Windows.Forms.MenuItem(TAG_MENU_DELETE, mnuInfoRClick_Clicked);
                    mi.Tag = TAG_MENU_DELETE;
                    lmi.Add(mi);
                    mi = new System.Windows.Forms.MenuItem("-");
                    lmi.Add(mi);
                }
                if (clickedTreeNodeTag.NodeType == InfoTreeNodeType.Element)
                {
                    mi = new System.Windows.Forms.MenuItem("Copy Name", mnuInfoRClick_Clicked);
                    mi.Tag = TAG_MENU_COPY_NAME;
                    lmi.Add(mi);
                    //
                    mi = new System.Windows.Forms.MenuItem("Copy Name As File Name", mnuInfoRClick_Clicked);
                    mi.Tag = TAG_MENU_COPY_NAME_FILE_NAME;
                    lmi.Add(mi);
                    //
                    mi = new System.Windows.Forms.MenuItem("-");
                    lmi.Add(mi);
                    //
                    mi = new System.Windows.Forms.MenuItem(TAG_MENU_EXPAND, mnuInfoRClick_Clicked);
                    mi.Tag = TAG_MENU_EXPAND;
                    lmi.Add(mi);
                    mi = new System.Windows.Forms.MenuItem(TAG_MENU_COLLAPSE, mnuInfoRClick_Clicked);
                    mi.Tag = TAG_MENU_COLLAPSE;
                    lmi.Add(mi);
                    mi = new System.Windows.Forms.MenuItem("Expand Children", mnuInfoRClick_Clicked);
                    mi.Tag = TAG_MENU_EXPAND_CHILDREN;
                    lmi.Add(mi);
                    mi = new System.Windows.Forms.MenuItem("Collapse Children", mnuInfoRClick_Clicked);
                    mi.Tag = TAG_MENU_COLLAPSE_CHILDREN;
                    lmi.Add(mi);
                }
                if (clickedTreeNodeTag.NodeType == InfoTreeNodeType.Text)
                {
                    mi = new System.Windows.Forms.MenuItem(TAG_MENU_COPY, mnuInfoRClick_Clicked);
                    mi.Tag = TAG_MENU_COPY;
                    lmi.Add(mi);
                    //
                    mi = new System.Windows.Forms.MenuItem("Copy As File Name", mnuInfoRClick_Clicked);
                    mi.Tag = TAG_MENU_COPY_FILE_NAME;
                    lmi.Add(mi);
                }
                // Attributes get the largest menu: whole, value and name copies, each also as a
                // file name.
                if (clickedTreeNodeTag.NodeType == InfoTreeNodeType.Attribute)
                {
                    mi = new System.Windows.Forms.MenuItem(TAG_MENU_COPY, mnuInfoRClick_Clicked);
                    mi.Tag = TAG_MENU_COPY;
                    lmi.Add(mi);
                    //
                    mi = new System.Windows.Forms.MenuItem("Copy As File Name", mnuInfoRClick_Clicked);
                    mi.Tag = TAG_MENU_COPY_FILE_NAME;
                    lmi.Add(mi);
                    //
                    mi = new System.Windows.Forms.MenuItem("-");
                    lmi.Add(mi);
                    //
                    mi = new System.Windows.Forms.MenuItem("Copy Value", mnuInfoRClick_Clicked);
                    mi.Tag = TAG_MENU_COPY_VALUE;
                    lmi.Add(mi);
                    //
                    mi = new System.Windows.Forms.MenuItem("Copy Value As File Name", mnuInfoRClick_Clicked);
                    mi.Tag = TAG_MENU_COPY_VALUE_FILE_NAME;
                    lmi.Add(mi);
                    //
                    mi = new System.Windows.Forms.MenuItem("-");
                    lmi.Add(mi);
                    //
                    mi = new System.Windows.Forms.MenuItem("Copy Name", mnuInfoRClick_Clicked);
                    mi.Tag = TAG_MENU_COPY_NAME;
                    lmi.Add(mi);
                    //
                    mi = new System.Windows.Forms.MenuItem("Copy Name As File Name", mnuInfoRClick_Clicked);
                    mi.Tag = TAG_MENU_COPY_NAME_FILE_NAME;
                    lmi.Add(mi);
                }
                if(lmi.Count > 0)
                {
                    mnuInfoRClick.MenuItems.AddRange(lmi.ToArray());
                }
            }
        }

        /// <summary>
        /// Splits the free width of the save group between the two combo boxes. availableWidth is
        /// what remains left of the Save button after both labels and five margins. If half of it
        /// is under 60, nothing changes. Otherwise the format box gets 60 plus 20% of the
        /// remainder, capped at 160, and the name box gets the rest. Example: available 370 gives
        /// half 185, extra 370 - 185 - 60 = 125, format 60 + 25 = 85 and name 285.
        /// </summary>
        private void grIMDBInfoSave_Resize(object sender, EventArgs e)
        {
            // Skipped while minimized.
            if (this.WindowState != FormWindowState.Minimized)
            {
                grIMDBInfoSave.SuspendLayout();
                int margin = lblDefaultFileName.Left;
                int availableWidth = btnSave.Left - lblDefaultFileName.Left - lblDefaultFileName.Width - margin * 5 - lblDefaultSaveFormat.Width;
                int saveFormatWidth, fileNameWidth;
                saveFormatWidth = availableWidth / 2;
                if (saveFormatWidth >= 60)
                {
                    fileNameWidth = saveFormatWidth;
                    saveFormatWidth = 60;
                    int extraWidth = availableWidth - fileNameWidth - saveFormatWidth;
                    saveFormatWidth += (int)(0.2 * extraWidth);
                    if (saveFormatWidth > 160)
                    {
                        saveFormatWidth = 160;
                    }
                    fileNameWidth = availableWidth - saveFormatWidth;
                    cmbDefaultFileName.Width = fileNameWidth;
                    lblDefaultSaveFormat.Left = cmbDefaultFileName.Left + cmbDefaultFileName.Width + margin;
                    cmbDefaultSaveFormat.Width = saveFormatWidth;
                    cmbDefaultSaveFormat.Left = lblDefaultSaveFormat.Left + lblDefaultSaveFormat.Width;
                }
                grIMDBInfoSave.ResumeLayout();
            }
        }

        /// <summary>
        /// Resolves the file name and, with information loaded and the left button pressed, writes
        /// the file into Application.StartupPath with the chosen format as extension. It then
        /// starts a file drag with the Move effect, so the drop target receives that file. Save
        /// errors show a message and cancel the drag, while exceptions cancel it silently.
        /// </summary>
        private void pnlSaveDrag_MouseDown(object sender, MouseEventArgs e)
        {
            string tmpFName;
            bool isValid = false;
            //check file name
            tmpFName = TranslateFileName(cmbDefaultFileName.Text);
            isValid = (App.infoXML != null) && e.Button == MouseButtons.Left && tmpFName.Length > 0;
            if (!isValid)
            {
                // The error box appears only for an empty name; a missing document or another
                // mouse button just does nothing.
                if (tmpFName.Length == 0)
                {
                    MessageBox.Show(this, "File name is invalid.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    cmbDefaultFileName.SelectAll();
                    cmbDefaultFileName.Focus();
                }
            }
            if (isValid)
            {
                try
                {
                    tmpFName = Path.Combine(Application.StartupPath, tmpFName + "." + cmbDefaultSaveFormat.Text);
                    string saveError = App.SaveInformationToDisk(tmpFName, cmbDefaultSaveFormat.Text);
                    if (saveError.Length > 0)
                    {
                        MessageBox.Show(this, saveError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        tmpFName = "";
                    }
                }
                catch
                {
                    tmpFName = "";
                }
                isValid = tmpFName.Length > 0;
            }
            if (isValid)
            {
                // The panel turns orange for the duration of the drag. DoDragDrop returns only
                // when the drag ends, and the normal colour is then restored.
                pnlSaveDrag.BackColor = COLOR_DRAG_START;
                pnlSaveDrag.Refresh();
                //
                DataObject dataObject = new DataObject(DataFormats.FileDrop, new string[] { tmpFName });
                pnlSaveDrag.DoDragDrop(dataObject, DragDropEffects.Move);
                //
                pnlSaveDrag.BackColor = COLOR_DRAG_BOX;
            }
        }

        private void mnuFileExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Opens a Save As dialog pre-filled with the translated default name. The name may be
        /// empty, and nothing happens without loaded information. The filter list has one entry per
        /// save format, and the chosen filter decides the format that is written.
        /// </summary>
        private void SaveAs_Click(object sender, EventArgs e)
        {
            int ni, nl = cmbDefaultSaveFormat.Items.Count;
            string tmpSaveFormat;
            string filters = "";
            //check file name
            string tmpFName = TranslateFileName(cmbDefaultFileName.Text);
            if (App.infoXML != null)
            {
                SaveFileDialog saveFileDialog1 = new SaveFileDialog();
                saveFileDialog1.AddExtension = true;
                saveFileDialog1.AutoUpgradeEnabled = true;
                saveFileDialog1.CheckFileExists = false;
                saveFileDialog1.CheckPathExists = true;
                saveFileDialog1.CreatePrompt = false;
                saveFileDialog1.OverwritePrompt = true;
                saveFileDialog1.RestoreDirectory = false;
                saveFileDialog1.SupportMultiDottedExtensions = false;
                saveFileDialog1.Title = "Save Information As";
                saveFileDialog1.ValidateNames = true;
                //
                saveFileDialog1.FileName = tmpFName;
                //
                for (ni = 0; ni < nl; ni++)
                {
                    tmpSaveFormat = (string)(cmbDefaultSaveFormat.Items[ni]);
                    // Builds "NAME File|*.name|" for each format, for example "XML File|*.xml|"
                    // for an item "xml". The trailing '|' is cut off below, which needs at least
                    // one format in the list.
                    filters = filters + tmpSaveFormat.ToUpperInvariant() + " File|*." + tmpSaveFormat.ToLowerInvariant() + "|";
                }
                saveFileDialog1.Filter = filters.Substring(0, filters.Length - 1);
                if (cmbDefaultSaveFormat.SelectedIndex >= 0)
                {
                    // FilterIndex is 1-based, hence the +1 here and the -1 when reading it back.
                    saveFileDialog1.FilterIndex = cmbDefaultSaveFormat.SelectedIndex + 1;
                }
                else
                {
                    saveFileDialog1.FilterIndex = 1;
                }
                if (!string.IsNullOrWhiteSpace(lastSaveDirectory))
                {
                    saveFileDialog1.InitialDirectory = lastSaveDirectory;
                }
                String saveError = "";
                DialogResult saveRes = saveFileDialog1.ShowDialog(this);
                if (saveRes == DialogResult.OK)
                {
                    // The folder is remembered only after a confirmed dialog.
                    lastSaveDirectory = Path.GetDirectoryName(saveFileDialog1.FileName);
                    // The format comes from the filter picked in the dialog, not from the combo
                    // box selection.
                    saveError = App.SaveInformationToDisk(saveFileDialog1.FileName, (string)(cmbDefaultSaveFormat.Items[saveFileDialog1.FilterIndex - 1]));
                }
                if (saveRes == DialogResult.OK && saveError.Length > 0)
                {
                    MessageBox.Show(this, saveError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                saveFileDialog1.Dispose();
            }
        }

        private void mnuHelpAbout_Click(object sender, EventArgs e)
        {
            // Shown modally and disposed right after it closes.
            frmAbout frmAb = new frmAbout();
            frmAb.ShowDialog();
            frmAb.Dispose();
        }

        private void frmMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Asks the provider to clear its working directory when the window closes.
            imdb.ClearWorkingDirectory();
        }
    }
}
