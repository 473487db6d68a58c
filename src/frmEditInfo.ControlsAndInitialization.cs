/*
 * Holds the editor form's controls and state, and builds its starting data. The constructor
 * deep-copies the XML nodes handed in and keeps a sorted copy of their indices. It then runs the
 * interface setup with the load flag raised, so that setup triggers no updates. Two converters
 * translate between a row of the info list view and an XML element for a category such as Cast or
 * Awards. For each category, both converters map row columns to element text and named attributes
 * in the same fixed order, so a row read from XML can be written back. The edited copies and
 * indices are exposed through two properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using MovieInfoDownloader.Properties;

namespace MovieInfoDownloader {
	public partial class frmEditInfo : Form {

		#region EDITOR FORM CONTROLS

		private Button btnCancel;
		private Button btnOK;
		private ListView lsvInfo;
		private TreeView trvCategories;
		private RadioButton rbtnMPAAUR;
		private RadioButton rbtnMPAANC17;
		private RadioButton rbtnMPAAR;
		private RadioButton rbtnMPAAPG13;
		private RadioButton rbtnMPAAPG;
		private RadioButton rbtnMPAAG;
		private Label lblMPAAFilmRatings;
		private RadioButton rbtnOtherContentRatings;
		private TextBox txtOtherContentRating;
		private GroupBox grpCategories;
		private GroupBox grpMultiItems;
		private GroupBox grpContentRating;
		private Panel pnlNavigation;
		private Label lblNavStatus;
		private Button btnNavNext;
		private Button btnNavPrevious;
		private GroupBox grpFields;
		private Panel pnlPlaceHolderHorizontal;
		private Panel pnlPlaceHolderVertical;
		private Label lblField3Title;
		private Label lblField2Title;
		private Label lblField1Title;
		private Label lblField4Title;
		private RadioButton rbtnMPAANR;
		private Panel pnlDesc;
		private Panel pnlDescBackground;
		private Label lblDesc;
		private Label lblDescTitle;
		private Button btnInfoSelectInverse;
		private Button btnInfoSelectNone;
		private Button btnInfoSelectAll;
		private Button btnInfoSelectFavorites;
		private PictureBox picFieldStatus1;
		private PictureBox picOtherContentRatingStatus;
		private PictureBox picFieldStatus4;
		private PictureBox picFieldStatus3;
		private PictureBox picFieldStatus2;
		private Button btnInfoMoveDown;
		private Button btnInfoMoveUp;
		private Button btnInfoDelete;
		private Button btnInfoEdit;
		private Button btnInfoAdd;
		private PictureBox picFieldStatus5;
		private Label lblField5Title;
		private PatchedComboBox field1;
		private PatchedComboBox field5;
		private PatchedComboBox field4;
		private PatchedComboBox field3;
		private PatchedComboBox field2;
		private Label lblBigMessage;
		private IContainer components = null;

		#endregion EDITOR FORM CONTROLS

		#region EDITOR FORM CONSTANTS / VARIABLES

		const int MG_FULL = 12; // Margin size full in pixels
		const int MG_HALF = 6; // Margin size half in pixels

		/// <summary>
		/// Status colors are opaque RGB, because FromArgb with three arguments sets alpha to 255.
		/// They are readonly rather than const because Color is a struct that C# cannot hold as a
		/// constant.
		/// </summary>
		private readonly Color COLOR_INFO = Color.FromArgb(50, 150, 255);
		private readonly Color COLOR_WARN = Color.FromArgb(250, 170, 0);
		private readonly Color COLOR_ERROR = Color.FromArgb(200, 0, 0);
		private readonly Color COLOR_OK = Color.FromArgb(30, 160, 0);

		bool loadingInitial = true; // Flag to ensure the form's initial load does not trigger updates
		bool loadingNode = true; // Flag to ensure selecting a different category in the tree view does not trigger updates
		bool batchSelectingInfoItems = false; // Flag to ensure batch selecting infomration items does not trigger updates

		List<XmlNode> nodesToEdit = null; // List of the nodes to be edited, one per selected info element (multiple selections possible on Cast, Awards, etc.)
		List<int> indicesOfNodesToEdit = null; // List of parent nodes' indices to ensure proper order when updating the XML
		/// <summary>
		/// Starts at -1, which is outside any valid list index, so no node counts as selected until
		/// one is chosen.
		/// </summary>
		int nodeIndex = -1; // Index of the currently selected node in the list of nodes to be edited
		string nodeName = null; // Name of the currently selected node
		string parentNodeName = null; // Name of the parent node of the currently selected node
		bool changesAreSaved = true; // Used to determine potential loss of edits if navigating between info items that share the same category (e.g. Cast entries)

		const int THEME_LUM_PERMILLE_BACK = 950;
		const int THEME_LUM_PERMILLE_FORE = -300;

		#endregion EDITOR FORM CONSTANTS / VARIABLES

		#region EDITOR FORM INITIALIZATION

		/// <summary>
		/// Requires nodesToEdit and indicesOfNodesToEdit to be non-null and of equal length.
		/// Otherwise both fields stay null and the interface is still built, with nothing loaded.
		/// loadingInitial is raised before InitializeComponent so that change events fired while
		/// controls are built see the flag. It is lowered only after InitializeEditInterface
		/// returns.
		/// </summary>
		public frmEditInfo(List<XmlNode> nodesToEdit, int[] indicesOfNodesToEdit, string parentNodeName, string windowTitle, bool forceShowCategories) {
			loadingInitial = true; // Flag to ensure the form's initial load does not trigger updates
			InitializeComponent();
			this.Icon = Resources.icon;
			this.Text = windowTitle;
			if (nodesToEdit != null && indicesOfNodesToEdit != null && nodesToEdit.Count == indicesOfNodesToEdit.Length) {
				this.parentNodeName = parentNodeName;
				this.nodesToEdit = new List<XmlNode>();
				int infoItemsCount = nodesToEdit.Count;
				// Clone on an XmlNode copies the whole subtree, so edits in this form change only
				// these copies and not the caller's nodes.
				for (int i = 0; i < infoItemsCount; i++) this.nodesToEdit.Add(nodesToEdit[i].Clone());
				// The caller's list is emptied after copying, so after construction the caller
				// holds no nodes and must read the copies back through EditedNodes.
				nodesToEdit.Clear();
				this.indicesOfNodesToEdit = new List<int>(indicesOfNodesToEdit);
				// Sorted ascending, e.g. {5, 2, 7} becomes {2, 5, 7}; the order of
				// this.nodesToEdit is left as it was passed in.
				this.indicesOfNodesToEdit.Sort();
			}
			InitializeEditInterface(forceShowCategories);
			loadingInitial = false;
		}

		/// <summary>
		/// Returns the form's own list rather than a copy, so callers see every later change to it.
		/// It is null when the constructor's input check failed.
		/// </summary>
		public List<XmlNode> EditedNodes {
			get { return nodesToEdit; }
		}

		/// <summary>
		/// Returns the same list object the form holds, ascending after construction. It is null
		/// under the same condition as EditedNodes.
		/// </summary>
		public List<int> EditedNodesIndices {
			get { return indicesOfNodesToEdit; }
		}

		/// <summary>
		/// Builds a new element in App.infoXML from row lsviIndex of lsvInfo, choosing the element
		/// name from the category in nodeName, and only when parentNodeName is "Media". Column 0
		/// becomes the element text and later columns become attributes in a fixed order. Each cell
		/// is trimmed and skipped when empty or whitespace, so no blank text or attributes are
		/// written. Returns null for an out-of-range index or an unmatched category.
		/// </summary>
		private XmlNode infoListItemToXMLNode(int lsviIndex) {
			XmlElement nodeResult = null;
			// This check guards every branch below, so lsvInfo.Items is never indexed out of
			// range. The sub-item positions each branch reads must still exist on the row.
			bool indexIsValid = lsviIndex >= 0 && lsviIndex < lsvInfo.Items.Count;

			if (indexIsValid && nodeName == "Posters" && parentNodeName == "Media") {
				nodeResult = App.infoXML.CreateElement("URL");
				// Creating nodes through App.infoXML makes them owned by that document, so they
				// can be inserted there without importing.
				if (!string.IsNullOrWhiteSpace(lsvInfo.Items[lsviIndex].SubItems[0].Text)) nodeResult.AppendChild(App.infoXML.CreateTextNode(lsvInfo.Items[lsviIndex].SubItems[0].Text.Trim()));
			}

			if (indexIsValid && nodeName == "Durations" && parentNodeName == "Media") {
				nodeResult = App.infoXML.CreateElement("Duration");
				if (!string.IsNullOrWhiteSpace(lsvInfo.Items[lsviIndex].SubItems[0].Text)) nodeResult.AppendChild(App.infoXML.CreateTextNode(lsvInfo.Items[lsviIndex].SubItems[0].Text.Trim()));
				// Example: row ["1h 52m", ""] yields a Duration element with text 1h 52m and no
				// Description attribute, because the blank second cell is skipped.
				if (!string.IsNullOrWhiteSpace(lsvInfo.Items[lsviIndex].SubItems[1].Text)) nodeResult.SetAttribute("Description", lsvInfo.Items[lsviIndex].SubItems[1].Text.Trim());
			}

			if (indexIsValid && nodeName == "Genres" && parentNodeName == "Media") {
				nodeResult = App.infoXML.CreateElement("Genre");
				if (!string.IsNullOrWhiteSpace(lsvInfo.Items[lsviIndex].SubItems[0].Text)) nodeResult.AppendChild(App.infoXML.CreateTextNode(lsvInfo.Items[lsviIndex].SubItems[0].Text.Trim()));
			}

			if (indexIsValid && nodeName == "ReleaseDates" && parentNodeName == "Media") {
				nodeResult = App.infoXML.CreateElement("ReleaseDate");
				if (!string.IsNullOrWhiteSpace(lsvInfo.Items[lsviIndex].SubItems[0].Text)) nodeResult.AppendChild(App.infoXML.CreateTextNode(lsvInfo.Items[lsviIndex].SubItems[0].Text.Trim()));
				if (!string.IsNullOrWhiteSpace(lsvInfo.Items[lsviIndex].SubItems[1].Text)) nodeResult.SetAttribute("Country", lsvInfo.Items[lsviIndex].SubItems[1].Text.Trim());
				// Three columns: the date text, then Country, then Description, the same order in
				// which xmlNodeToInfoListItem adds them.
				if (!string.IsNullOrWhiteSpace(lsvInfo.Items[lsviIndex].SubItems[2].Text)) nodeResult.SetAttribute("Description", lsvInfo.Items[lsviIndex].SubItems[2].Text.Trim());
			}

			if (indexIsValid && nodeName == "Countries" && parentNodeName == "Media") {
				nodeResult = App.infoXML.CreateElement("Country");
				if (!string.IsNullOrWhiteSpace(lsvInfo.Items[lsviIndex].SubItems[0].Text)) nodeResult.AppendChild(App.infoXML.CreateTextNode(lsvInfo.Items[lsviIndex].SubItems[0].Text.Trim()));
			}

			if (indexIsValid && nodeName == "Languages" && parentNodeName == "Media") {
				nodeResult = App.infoXML.CreateElement("Language");
				if (!string.IsNullOrWhiteSpace(lsvInfo.Items[lsviIndex].SubItems[0].Text)) nodeResult.AppendChild(App.infoXML.CreateTextNode(lsvInfo.Items[lsviIndex].SubItems[0].Text.Trim()));
			}

			if (indexIsValid && nodeName == "Colors" && parentNodeName == "Media") {
				nodeResult = App.infoXML.CreateElement("Color");
				if (!string.IsNullOrWhiteSpace(lsvInfo.Items[lsviIndex].SubItems[0].Text)) nodeResult.AppendChild(App.infoXML.CreateTextNode(lsvInfo.Items[lsviIndex].SubItems[0].Text.Trim()));
			}

			if (indexIsValid && nodeName == "Awards" && parentNodeName == "Media") {
				nodeResult = App.infoXML.CreateElement("Award");
				if (!string.IsNullOrWhiteSpace(lsvInfo.Items[lsviIndex].SubItems[0].Text)) nodeResult.AppendChild(App.infoXML.CreateTextNode(lsvInfo.Items[lsviIndex].SubItems[0].Text.Trim()));
				// Awards read five columns, 0 to 4. Row ["Best Picture", "Won", "", "", ""] gives
				// an Award with Outcome set to Won and no Name, Year or Event attribute.
				if (!string.IsNullOrWhiteSpace(lsvInfo.Items[lsviIndex].SubItems[1].Text)) nodeResult.SetAttribute("Outcome", lsvInfo.Items[lsviIndex].SubItems[1].Text.Trim());
				if (!string.IsNullOrWhiteSpace(lsvInfo.Items[lsviIndex].SubItems[2].Text)) nodeResult.SetAttribute("Name", lsvInfo.Items[lsviIndex].SubItems[2].Text.Trim());
				if (!string.IsNullOrWhiteSpace(lsvInfo.Items[lsviIndex].SubItems[3].Text)) nodeResult.SetAttribute("Year", lsvInfo.Items[lsviIndex].SubItems[3].Text.Trim());
				if (!string.IsNullOrWhiteSpace(lsvInfo.Items[lsviIndex].SubItems[4].Text)) nodeResult.SetAttribute("Event", lsvInfo.Items[lsviIndex].SubItems[4].Text.Trim());
			}

			if (indexIsValid && nodeName == "Companies" && parentNodeName == "Media") {
				nodeResult = App.infoXML.CreateElement("Company");
				if (!string.IsNullOrWhiteSpace(lsvInfo.Items[lsviIndex].SubItems[0].Text)) nodeResult.AppendChild(App.infoXML.CreateTextNode(lsvInfo.Items[lsviIndex].SubItems[0].Text.Trim()));
				if (!string.IsNullOrWhiteSpace(lsvInfo.Items[lsviIndex].SubItems[1].Text)) nodeResult.SetAttribute("Description", lsvInfo.Items[lsviIndex].SubItems[1].Text.Trim());
			}

			if (indexIsValid && nodeName == "AKA" && parentNodeName == "Media") {
				// The AKA category writes Title elements, so the element name is not the singular
				// of the category name; Music likewise writes Name.
				nodeResult = App.infoXML.CreateElement("Title");
				if (!string.IsNullOrWhiteSpace(lsvInfo.Items[lsviIndex].SubItems[0].Text)) nodeResult.AppendChild(App.infoXML.CreateTextNode(lsvInfo.Items[lsviIndex].SubItems[0].Text.Trim()));
				if (!string.IsNullOrWhiteSpace(lsvInfo.Items[lsviIndex].SubItems[1].Text)) nodeResult.SetAttribute("Description", lsvInfo.Items[lsviIndex].SubItems[1].Text.Trim());
			}

			// Directors, Writers and Producers share one layout: the person's name as element text
			// and the second column in the Credit attribute.
			if (indexIsValid && nodeName == "Directors" && parentNodeName == "Media") {
				nodeResult = App.infoXML.CreateElement("Director");
				if (!string.IsNullOrWhiteSpace(lsvInfo.Items[lsviIndex].SubItems[0].Text)) nodeResult.AppendChild(App.infoXML.CreateTextNode(lsvInfo.Items[lsviIndex].SubItems[0].Text.Trim()));
				if (!string.IsNullOrWhiteSpace(lsvInfo.Items[lsviIndex].SubItems[1].Text)) nodeResult.SetAttribute("Credit", lsvInfo.Items[lsviIndex].SubItems[1].Text.Trim());
			}

			if (indexIsValid && nodeName == "Writers" && parentNodeName == "Media") {
				nodeResult = App.infoXML.CreateElement("Writer");
				if (!string.IsNullOrWhiteSpace(lsvInfo.Items[lsviIndex].SubItems[0].Text)) nodeResult.AppendChild(App.infoXML.CreateTextNode(lsvInfo.Items[lsviIndex].SubItems[0].Text.Trim()));
				if (!string.IsNullOrWhiteSpace(lsvInfo.Items[lsviIndex].SubItems[1].Text)) nodeResult.SetAttribute("Credit", lsvInfo.Items[lsviIndex].SubItems[1].Text.Trim());
			}

			if (indexIsValid && nodeName == "Cast" && parentNodeName == "Media") {
				nodeResult = App.infoXML.CreateElement("Actor");
				if (!string.IsNullOrWhiteSpace(lsvInfo.Items[lsviIndex].SubItems[0].Text)) nodeResult.AppendChild(App.infoXML.CreateTextNode(lsvInfo.Items[lsviIndex].SubItems[0].Text.Trim()));
				// Cast rows become Actor elements, with the second column stored in the Character
				// attribute.
				if (!string.IsNullOrWhiteSpace(lsvInfo.Items[lsviIndex].SubItems[1].Text)) nodeResult.SetAttribute("Character", lsvInfo.Items[lsviIndex].SubItems[1].Text.Trim());
			}

			if (indexIsValid && nodeName == "Producers" && parentNodeName == "Media") {
				nodeResult = App.infoXML.CreateElement("Producer");
				if (!string.IsNullOrWhiteSpace(lsvInfo.Items[lsviIndex].SubItems[0].Text)) nodeResult.AppendChild(App.infoXML.CreateTextNode(lsvInfo.Items[lsviIndex].SubItems[0].Text.Trim()));
				if (!string.IsNullOrWhiteSpace(lsvInfo.Items[lsviIndex].SubItems[1].Text)) nodeResult.SetAttribute("Credit", lsvInfo.Items[lsviIndex].SubItems[1].Text.Trim());
			}

			if (indexIsValid && nodeName == "Music" && parentNodeName == "Media") {
				nodeResult = App.infoXML.CreateElement("Name");
				if (!string.IsNullOrWhiteSpace(lsvInfo.Items[lsviIndex].SubItems[0].Text)) nodeResult.AppendChild(App.infoXML.CreateTextNode(lsvInfo.Items[lsviIndex].SubItems[0].Text.Trim()));
			}

			if (indexIsValid && nodeName == "PlotKeywords" && parentNodeName == "Media") {
				nodeResult = App.infoXML.CreateElement("PlotKeyword");
				if (!string.IsNullOrWhiteSpace(lsvInfo.Items[lsviIndex].SubItems[0].Text)) nodeResult.AppendChild(App.infoXML.CreateTextNode(lsvInfo.Items[lsviIndex].SubItems[0].Text.Trim()));
				// The Favorite cell is stored as typed, after trimming, with no check of its
				// value.
				if (!string.IsNullOrWhiteSpace(lsvInfo.Items[lsviIndex].SubItems[1].Text)) nodeResult.SetAttribute("Favorite", lsvInfo.Items[lsviIndex].SubItems[1].Text.Trim());
			}

			// Each branch tests a different nodeName, so at most one matches. If none did,
			// nodeResult is still null here.
			return nodeResult;
		}

		/// <summary>
		/// Reverse of infoListItemToXMLNode: builds a list row from an element when its name and
		/// the given parent name form a known pair, such as Actor under Cast. Here the parent name
		/// is the category itself, not "Media". Missing attributes become empty cells rather than
		/// being left out, so every row of a category has the same column count. The other
		/// converter relies on this when it reads fixed sub-item positions. Returns null for a null
		/// node or an unknown pair.
		/// </summary>
		private ListViewItem xmlNodeToInfoListItem(XmlNode nodeToConvert, string nameOfParentNode) {
			ListViewItem LVI = null;
			string possibleNodeName = null;
			// With a null node, possibleNodeName stays null and no branch matches, so
			// nodeToConvert is never dereferenced when null.
			if (nodeToConvert != null) possibleNodeName = nodeToConvert.Name;
			string nodeVal;

			if (possibleNodeName == "URL" && nameOfParentNode == "Posters") {
				nodeVal = nodeToConvert.InnerText;
				LVI = new ListViewItem(nodeVal);
			}

			if (possibleNodeName == "Duration" && nameOfParentNode == "Durations") {
				nodeVal = nodeToConvert.InnerText;
				LVI = new ListViewItem(nodeToConvert.InnerText);
				nodeVal = "";
				// The Attributes indexer yields null for a name that is absent, hence the check
				// before reading Value.
				if (nodeToConvert.Attributes["Description"] != null) nodeVal = nodeToConvert.Attributes["Description"].Value;
				LVI.SubItems.Add(nodeVal);
			}

			if (possibleNodeName == "Genre" && nameOfParentNode == "Genres") {
				nodeVal = nodeToConvert.InnerText;
				LVI = new ListViewItem(nodeVal);
			}

			if (possibleNodeName == "ReleaseDate" && nameOfParentNode == "ReleaseDates") {
				nodeVal = nodeToConvert.InnerText;
				LVI = new ListViewItem(nodeVal);
				nodeVal = "";
				if (nodeToConvert.Attributes["Country"] != null) nodeVal = nodeToConvert.Attributes["Country"].Value;
				LVI.SubItems.Add(nodeVal);
				nodeVal = "";
				if (nodeToConvert.Attributes["Description"] != null) nodeVal = nodeToConvert.Attributes["Description"].Value;
				LVI.SubItems.Add(nodeVal);
			}

			if (possibleNodeName == "Country" && nameOfParentNode == "Countries") {
				nodeVal = nodeToConvert.InnerText;
				LVI = new ListViewItem(nodeVal);
			}

			if (possibleNodeName == "Language" && nameOfParentNode == "Languages") {
				nodeVal = nodeToConvert.InnerText;
				LVI = new ListViewItem(nodeVal);
			}

			if (possibleNodeName == "Color" && nameOfParentNode == "Colors") {
				nodeVal = nodeToConvert.InnerText;
				LVI = new ListViewItem(nodeVal);
			}

			// Awards produce the main text plus four cells in the order Outcome, Name, Year,
			// Event, giving five columns. An Award with only Outcome="Won" yields [text, "Won",
			// "", "", ""].
			if (possibleNodeName == "Award" && nameOfParentNode == "Awards") {
				nodeVal = nodeToConvert.InnerText;
				LVI = new ListViewItem(nodeVal);
				nodeVal = "";
				if (nodeToConvert.Attributes["Outcome"] != null) nodeVal = nodeToConvert.Attributes["Outcome"].Value;
				LVI.SubItems.Add(nodeVal);
				nodeVal = "";
				if (nodeToConvert.Attributes["Name"] != null) nodeVal = nodeToConvert.Attributes["Name"].Value;
				LVI.SubItems.Add(nodeVal);
				nodeVal = "";
				if (nodeToConvert.Attributes["Year"] != null) nodeVal = nodeToConvert.Attributes["Year"].Value;
				LVI.SubItems.Add(nodeVal);
				nodeVal = "";
				if (nodeToConvert.Attributes["Event"] != null) nodeVal = nodeToConvert.Attributes["Event"].Value;
				LVI.SubItems.Add(nodeVal);
			}

			if (possibleNodeName == "Company" && nameOfParentNode == "Companies") {
				nodeVal = nodeToConvert.InnerText;
				LVI = new ListViewItem(nodeVal);
				nodeVal = "";
				if (nodeToConvert.Attributes["Description"] != null) nodeVal = nodeToConvert.Attributes["Description"].Value;
				LVI.SubItems.Add(nodeVal);
			}

			if (possibleNodeName == "Title" && nameOfParentNode == "AKA") {
				nodeVal = nodeToConvert.InnerText;
				LVI = new ListViewItem(nodeVal);
				nodeVal = "";
				if (nodeToConvert.Attributes["Description"] != null) nodeVal = nodeToConvert.Attributes["Description"].Value;
				LVI.SubItems.Add(nodeVal);
			}

			if (possibleNodeName == "Director" && nameOfParentNode == "Directors") {
				nodeVal = nodeToConvert.InnerText;
				LVI = new ListViewItem(nodeVal);
				nodeVal = "";
				if (nodeToConvert.Attributes["Credit"] != null) nodeVal = nodeToConvert.Attributes["Credit"].Value;
				LVI.SubItems.Add(nodeVal);
			}

			if (possibleNodeName == "Writer" && nameOfParentNode == "Writers") {
				nodeVal = nodeToConvert.InnerText;
				LVI = new ListViewItem(nodeVal);
				nodeVal = "";
				if (nodeToConvert.Attributes["Credit"] != null) nodeVal = nodeToConvert.Attributes["Credit"].Value;
				LVI.SubItems.Add(nodeVal);
			}

			if (possibleNodeName == "Actor" && nameOfParentNode == "Cast") {
				nodeVal = nodeToConvert.InnerText;
				LVI = new ListViewItem(nodeVal);
				nodeVal = "";
				if (nodeToConvert.Attributes["Character"] != null) nodeVal = nodeToConvert.Attributes["Character"].Value;
				LVI.SubItems.Add(nodeVal);
			}

			if (possibleNodeName == "Producer" && nameOfParentNode == "Producers") {
				nodeVal = nodeToConvert.InnerText;
				LVI = new ListViewItem(nodeVal);
				nodeVal = "";
				if (nodeToConvert.Attributes["Credit"] != null) nodeVal = nodeToConvert.Attributes["Credit"].Value;
				LVI.SubItems.Add(nodeVal);
			}

			// Music pairs with Name elements, the same element name infoListItemToXMLNode writes
			// back.
			if (possibleNodeName == "Name" && nameOfParentNode == "Music") {
				nodeVal = nodeToConvert.InnerText;
				LVI = new ListViewItem(nodeVal);
			}

			if (possibleNodeName == "PlotKeyword" && nameOfParentNode == "PlotKeywords") {
				nodeVal = nodeToConvert.InnerText;
				LVI = new ListViewItem(nodeVal);
				nodeVal = "";
				if (nodeToConvert.Attributes["Favorite"] != null) nodeVal = nodeToConvert.Attributes["Favorite"].Value;
				LVI.SubItems.Add(nodeVal);
			}

			// Turning this off lets sub-items carry their own colors and font instead of the
			// row's. It is set only when a row was built.
			if (LVI != null) LVI.UseItemStyleForSubItems = false;
			return LVI;
		}
		#endregion EDITOR FORM INITIALIZATION

	}
}
