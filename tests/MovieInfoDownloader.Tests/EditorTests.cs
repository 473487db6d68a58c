/*
 * These tests drive frmEditInfo, frmAddDelMainNodes and frmMain's tree menu the way a user would,
 * over the document LoadInfo places in the static App.infoXML. Private controls and handlers are
 * reached by reflection through FormsHelper. Each modal dialog is answered by a handler given to
 * FormsHelper.WhenDialogOpens, registered before the action that opens the dialog, since that
 * action blocks until the dialog closes. Each test checks either the editor's EditedNodes and
 * EditedNodesIndices directly, or that frmMain wrote them into infoXML and rebuilt its tree.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace MovieInfoDownloader.Tests
{
    public class EditorTests
    {
        // The information of "The Matrix" from the IMDB stand-in's data, as App.infoXML holds a retrieved document.
        public static void LoadInfo()
        {
            // A new document is created each time, so one test's edits never reach the next.
            // ImportNode with a deep copy is needed because an XmlDocument only accepts nodes it
            // owns.
            App.infoXML = new XmlDocument();
            App.infoXML.AppendChild(App.infoXML.ImportNode(IMDBStandIn.TitleData("tt0133093"), true));
        }

        // The main window showing that information, as frmMain loads a retrieved document.
        public static frmMain OpenWithInfo()
        {
            LoadInfo();
            frmMain form = new frmMain();
            // Showing the form first gives the tree a handle, so the nodes that LoadInfoXML adds
            // have real bounds for RightClick.
            form.Show();
            // Invokes the private loader by reflection, the step the window takes after a
            // retrieval.
            FormsHelper.Call(form, "LoadInfoXML");
            return form;
        }

        public static TreeNode Category(frmMain form, string name)
        {
            // Node 0 is the document root and its children are the categories. Each is matched by
            // the name in its tag, not by its readable text.
            return FormsHelper.Field<TreeView>(form, "trvInfo").Nodes[0].Nodes.Cast<TreeNode>().First(n => ((InfoTreeNodeTag)n.Tag).Name == name);
        }

        // Right-clicks a node of the information tree and chooses an item of its menu.
        public static void RightClick(frmMain form, TreeNode node, string menuText)
        {
            TreeView tree = FormsHelper.Field<TreeView>(form, "trvInfo");
            // The node is scrolled into view so its Bounds are on screen. The click lands 2 pixels
            // inside its left edge, at half its height.
            node.EnsureVisible();
            Rectangle bounds = node.Bounds;
            // Calling the handler directly prepares the menu for that node; the item is then
            // clicked by its exact text. First throws if the menu has no such item.
            FormsHelper.Call(form, "trvInfo_NodeMouseClick", tree, new TreeNodeMouseClickEventArgs(node, MouseButtons.Right, 1, bounds.X + 2, bounds.Y + bounds.Height / 2));
            FormsHelper.Field<ContextMenu>(form, "mnuInfoRClick").MenuItems.Cast<MenuItem>().First(m => m.Text == menuText).PerformClick();
        }

        private static void SelectCategory(Form editor, string name)
        {
            TreeView categories = FormsHelper.Field<TreeView>(editor, "trvCategories");
            // Category rows show readable names, so the raw name is converted with
            // GetReadableNodeName before matching.
            categories.SelectedNode = categories.Nodes.Cast<TreeNode>().First(n => n.Text == App.GetReadableNodeName(name));
        }

        private static ListView ItemsList(Form editor)
        {
            return FormsHelper.Field<ListView>(editor, "lsvInfo");
        }

        [Fact]
        public void EditCategoriesOKReturnsTheEditedNodesWithTheirIndices()
        {
            LoadInfo();
            List<XmlNode> nodes = App.infoXML.DocumentElement.ChildNodes.Cast<XmlNode>().ToList();
            int[] indices = Enumerable.Range(0, nodes.Count).ToArray();
            // Every category is passed with its index from 0 to n-1 under the parent Media.
            using (frmEditInfo editor = new frmEditInfo(nodes, indices, "Media", "Edit Categories", true))
            {
                editor.Show();
                SelectCategory(editor, "Title");
                FormsHelper.Field<ComboBox>(editor, "field1").Text = "Matrix";
                FormsHelper.Field<Button>(editor, "btnNavNext").PerformClick();
                FormsHelper.Field<Button>(editor, "btnOK").PerformClick();
                Assert.Equal(DialogResult.OK, editor.DialogResult);
                // The indices come back unchanged. Cast was never touched, and it comes back with
                // the same XML as in the document.
                Assert.Equal(indices, editor.EditedNodesIndices);
                Assert.Equal("Matrix", editor.EditedNodes.Single(n => n.Name == "Title").InnerText);
                Assert.Equal(App.infoXML.DocumentElement.SelectSingleNode("Cast").OuterXml, editor.EditedNodes.Single(n => n.Name == "Cast").OuterXml);
            }
        }

        [Fact]
        public void NextAndPreviousWalkEveryCategoryAndLeaveItAsItWas()
        {
            LoadInfo();
            int count = App.infoXML.DocumentElement.ChildNodes.Count;
            List<XmlNode> nodes = App.infoXML.DocumentElement.ChildNodes.Cast<XmlNode>().ToList();
            using (frmEditInfo editor = new frmEditInfo(nodes, Enumerable.Range(0, count).ToArray(), "Media", "Edit Categories", true))
            {
                editor.Show();
                TreeView categories = FormsHelper.Field<TreeView>(editor, "trvCategories");
                Label status = FormsHelper.Field<Label>(editor, "lblNavStatus");
                // Starting at category 0, count - 1 presses of Next reach the last one, and the
                // selected index is checked after each press. With 20 categories the status then
                // reads "Category #20 of 20".
                for (int i = 1; i < count; i++)
                {
                    FormsHelper.Field<Button>(editor, "btnNavNext").PerformClick();
                    Assert.Equal(i, categories.SelectedNode.Index);
                }
                Assert.Equal("Category #" + count + " of " + count, status.Text);
                // Previous from the last category steps back one, to count - 2.
                FormsHelper.Field<Button>(editor, "btnNavPrevious").PerformClick();
                Assert.Equal(count - 2, categories.SelectedNode.Index);
                FormsHelper.Field<Button>(editor, "btnOK").PerformClick();
                // Walking through without typing must leave every category equal to the
                // document's, as compared through IMDBStandIn.Canonical.
                Assert.Equal(App.infoXML.DocumentElement.ChildNodes.Cast<XmlNode>().Select(IMDBStandIn.Canonical), editor.EditedNodes.Select(IMDBStandIn.Canonical));
            }
        }

        [Fact]
        public void EditFromTheTreeAppliesOnOKAndDiscardsOnCancel()
        {
            using (frmMain form = OpenWithInfo())
            {
                TreeNode media = FormsHelper.Field<TreeView>(form, "trvInfo").Nodes[0];
                // The handler is registered before the right-click, because the click opens the
                // editor modally and does not return until the handler closes it.
                FormsHelper.WhenDialogOpens(editor =>
                {
                    SelectCategory(editor, "Title");
                    FormsHelper.Field<ComboBox>(editor, "field1").Text = "Matrix";
                    // Cancel discards the typed title, so infoXML keeps the original.
                    FormsHelper.Click(editor, "Cancel");
                });
                RightClick(form, media, "Edit...");
                Assert.Equal("The Matrix", App.infoXML.DocumentElement.SelectSingleNode("Title").InnerText);

                FormsHelper.WhenDialogOpens(editor =>
                {
                    SelectCategory(editor, "Title");
                    FormsHelper.Field<ComboBox>(editor, "field1").Text = "Matrix";
                    FormsHelper.Click(editor, "OK");
                });
                // OK writes the category back into infoXML and rebuilds the tree, whose Title node
                // shows the new text as its first child.
                RightClick(form, media, "Edit...");
                Assert.Equal("Matrix", App.infoXML.DocumentElement.SelectSingleNode("Title").InnerText);
                Assert.Equal("Matrix", Category(form, "Title").Nodes[0].Text);

                // One item: only the clicked actor changes.
                FormsHelper.WhenDialogOpens(editor =>
                {
                    // Editing from an item opens the editor on that one actor, so no category
                    // needs to be selected.
                    FormsHelper.Field<ComboBox>(editor, "field1").Text = "Keanu Charles Reeves";
                    FormsHelper.Click(editor, "OK");
                });
                // Only the first actor's text changes. Its Character attribute and the second
                // actor stay as they were, and the tree's actor node shows the new name as its
                // first child.
                RightClick(form, Category(form, "Cast").Nodes[0], "Edit...");
                XmlNodeList actors = App.infoXML.DocumentElement.SelectNodes("Cast/Actor");
                Assert.Equal("Keanu Charles Reeves", actors[0].InnerText);
                Assert.Equal("Neo", actors[0].Attributes["Character"].Value);
                Assert.Equal("Laurence Fishburne", actors[1].InnerText);
                Assert.Equal("Keanu Charles Reeves", Category(form, "Cast").Nodes[0].Nodes[0].Text);
            }
        }

        [Fact]
        public void ListCategoryAddDeleteAndMoveChangeItsItems()
        {
            LoadInfo();
            XmlNode genres = App.infoXML.DocumentElement.SelectSingleNode("Genres");
            // Only Genres is passed, with index 10, and that index must come back unchanged.
            using (frmEditInfo editor = new frmEditInfo(new List<XmlNode> { genres }, new[] { 10 }, "Media", "Edit: Genres", false))
            {
                editor.Show();
                ListView items = ItemsList(editor);
                items.Items[1].Selected = true;
                // Moving item 1 up places it at position 0.
                FormsHelper.Field<Button>(editor, "btnInfoMoveUp").PerformClick();
                FormsHelper.WhenDialogOpens(child =>
                {
                    FormsHelper.Field<ComboBox>(child, "field1").Text = "Drama";
                    FormsHelper.Click(child, "OK");
                });
                // Add opens a child editor for the new item, which the handler above fills and
                // confirms.
                FormsHelper.Field<Button>(editor, "btnInfoAdd").PerformClick();
                // The selection is cleared first so that only item 1 is deleted.
                FormsHelper.Field<Button>(editor, "btnInfoSelectNone").PerformClick();
                items.Items[1].Selected = true;
                // Delete asks for confirmation in a message box, and this handler answers Yes.
                FormsHelper.WhenDialogOpens(box => FormsHelper.Click(box, "Yes"));
                FormsHelper.Field<Button>(editor, "btnInfoDelete").PerformClick();
                FormsHelper.Field<Button>(editor, "btnOK").PerformClick();
                Assert.Equal(new[] { "Sci-Fi", "Drama" }, editor.EditedNodes[0].ChildNodes.Cast<XmlNode>().Select(n => n.InnerText));
                Assert.Equal(new[] { 10 }, editor.EditedNodesIndices);
            }
        }

        [Fact]
        public void AddDeleteCategoriesAddsTheCheckedAndDeletesTheUnchecked()
        {
            using (frmMain form = OpenWithInfo())
            {
                List<string> added = null;
                List<int> deleted = null;
                // The dialog's results are captured inside the handler, right after OK, while the
                // dialog is still at hand.
                FormsHelper.WhenDialogOpens(dialog =>
                {
                    ListView categories = FormsHelper.Field<ListView>(dialog, "lsvCategories");
                    // Unchecking a present category marks it for deletion, and checking an absent
                    // one marks it for adding.
                    categories.Items.Cast<ListViewItem>().First(i => i.Text == App.GetReadableNodeName("Awards")).Checked = false;
                    categories.Items.Cast<ListViewItem>().First(i => i.Text == App.GetReadableNodeName("URL")).Checked = true;
                    // A second handler answers the confirmation box that OK raises, so it must be
                    // registered before OK is clicked.
                    FormsHelper.WhenDialogOpens(box => FormsHelper.Click(box, "Yes"));
                    FormsHelper.Click(dialog, "OK");
                    added = ((frmAddDelMainNodes)dialog).AddedNodesNames;
                    deleted = ((frmAddDelMainNodes)dialog).DeletedNodesIndices;
                });
                // The index of Awards is taken before the change, because DeletedNodesIndices
                // refers to positions in the document as it was.
                int awards = App.infoXML.DocumentElement.ChildNodes.Cast<XmlNode>().ToList().FindIndex(n => n.Name == "Awards");
                RightClick(form, FormsHelper.Field<TreeView>(form, "trvInfo").Nodes[0], "Add/Delete Categories...");
                Assert.Equal(new[] { "URL" }, added);
                Assert.Equal(new[] { awards }, deleted);
                Assert.Null(App.infoXML.DocumentElement.SelectSingleNode("Awards"));
                // URL is added and sorted to the front, in infoXML and in the tree alike.
                Assert.Equal("URL", App.infoXML.DocumentElement.FirstChild.Name);
                Assert.Equal("URL", ((InfoTreeNodeTag)FormsHelper.Field<TreeView>(form, "trvInfo").Nodes[0].Nodes[0].Tag).Name);
            }
        }

        [Fact]
        public void TreeDeleteThenDeleteAgainRemovesTheTwoClickedNodes()
        {
            using (frmMain form = OpenWithInfo())
            {
                // Answering No to the confirmation leaves all four actors.
                FormsHelper.WhenDialogOpens(box => FormsHelper.Click(box, "No"));
                RightClick(form, Category(form, "Cast").Nodes[0], "Delete");
                Assert.Equal(4, App.infoXML.DocumentElement.SelectNodes("Cast/Actor").Count);

                FormsHelper.WhenDialogOpens(box => FormsHelper.Click(box, "Yes"));
                // Deleting actor 0 leaves the former actors 1, 2 and 3. Tree child 2 is then the
                // former actor 3, so the former actors 1 and 2 remain.
                RightClick(form, Category(form, "Cast").Nodes[0], "Delete");
                FormsHelper.WhenDialogOpens(box => FormsHelper.Click(box, "Yes"));
                RightClick(form, Category(form, "Cast").Nodes[2], "Delete");
                Assert.Equal(new[] { "Laurence Fishburne", "Carrie-Anne Moss" },
                    App.infoXML.DocumentElement.SelectNodes("Cast/Actor").Cast<XmlNode>().Select(n => n.InnerText));
                // The tree is rebuilt to match, with each actor's first child showing its name.
                Assert.Equal(new[] { "Laurence Fishburne", "Carrie-Anne Moss" }, Category(form, "Cast").Nodes.Cast<TreeNode>().Select(n => n.Nodes[0].Text));

                FormsHelper.WhenDialogOpens(box => FormsHelper.Click(box, "Yes"));
                // Whole categories are deleted the same way, and Producers, also present, must
                // survive.
                RightClick(form, Category(form, "Cast"), "Delete");
                FormsHelper.WhenDialogOpens(box => FormsHelper.Click(box, "Yes"));
                RightClick(form, Category(form, "Music"), "Delete");
                Assert.Null(App.infoXML.DocumentElement.SelectSingleNode("Cast"));
                Assert.Null(App.infoXML.DocumentElement.SelectSingleNode("Music"));
                Assert.NotNull(App.infoXML.DocumentElement.SelectSingleNode("Producers"));
            }
        }

        [Fact]
        public void CopyPutsWhatTheMenuItemNamesOnTheClipboard()
        {
            using (frmMain form = OpenWithInfo())
            {
                // Child 1 of the first actor is its Character attribute node, shown as "Character:
                // Neo".
                TreeNode character = Category(form, "Cast").Nodes[0].Nodes[1];
                RightClick(form, character, "Copy");
                Assert.Equal("Character: Neo", Clipboard.GetText());
                // As a file name the colon becomes a semicolon, while Copy Name and Copy Value
                // give the two halves.
                RightClick(form, character, "Copy As File Name");
                Assert.Equal("Character; Neo", Clipboard.GetText());
                RightClick(form, character, "Copy Name");
                Assert.Equal("Character", Clipboard.GetText());
                RightClick(form, character, "Copy Value");
                Assert.Equal("Neo", Clipboard.GetText());
                // For a text node Copy gives just its value, and for a category Copy Name gives
                // its readable name.
                RightClick(form, Category(form, "Cast").Nodes[0].Nodes[0], "Copy");
                Assert.Equal("Keanu Reeves", Clipboard.GetText());
                RightClick(form, Category(form, "AKA"), "Copy Name");
                Assert.Equal(App.GetReadableNodeName("AKA"), Clipboard.GetText());
            }
        }

        [Fact]
        public void ExpandAndCollapseActOnTheNodeOrItsChildren()
        {
            using (frmMain form = OpenWithInfo())
            {
                TreeNode cast = Category(form, "Cast");
                // Collapse Children keeps the node open and closes only its children, while
                // Collapse closes the node itself.
                RightClick(form, cast, "Collapse Children");
                Assert.True(cast.IsExpanded);
                Assert.DoesNotContain(cast.Nodes.Cast<TreeNode>(), n => n.IsExpanded);
                RightClick(form, cast, "Collapse");
                Assert.False(cast.IsExpanded);
                // Expand opens the node and its children, so child 3 is open too. After the
                // children are collapsed again, Expand Children opens every one of them.
                RightClick(form, cast, "Expand");
                Assert.True(cast.IsExpanded && cast.Nodes[3].IsExpanded);
                RightClick(form, cast, "Collapse Children");
                RightClick(form, cast, "Expand Children");
                Assert.True(cast.Nodes.Cast<TreeNode>().All(n => n.IsExpanded));
            }
        }
    }
}
