/*
 * Lays out the info editor form for the items in nodesToEdit. InitializeEditInterface first hides
 * every group, panel and button, attaches keyboard-hint tooltips and colors the middle buttons
 * through SetButtonTheme. It then sizes the description box and the field status squares. Last, it
 * picks one of three layouts from the item count: a category tree with navigation for several
 * items, a single editor that calls SetupEditInterface directly, or a centered error message when
 * there is nothing to edit.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace MovieInfoDownloader
{
    public partial class frmEditInfo : Form
	{
		//	---	SetButtonTheme	=========================================================================================================================

		private void SetButtonTheme(Button button)
		{
			// Black is the fallback for any enabled button not matched below.
			Color color = Color.Black;

			// The disabled test comes first, so a disabled button turns grey whichever button it
			// is.
			if (!button.Enabled)										color = Color.FromArgb(0x90, 0x90, 0x90);
			else if (	(button == btnInfoSelectAll) ||
						(button == btnInfoSelectNone) ||
						(button == btnInfoSelectFavorites) ||
						(button == btnInfoSelectInverse))				color = Color.FromArgb(0x90, 0x30, 0xA0);
			else if ((button == btnInfoMoveUp) || (button == btnInfoMoveDown))
																		color = Color.FromArgb(0x10, 0x58, 0xFF);
			else if (button == btnInfoAdd)								color = Color.FromArgb(0x20, 0xA0, 0x00);
			else if (button == btnInfoEdit)								color = Color.FromArgb(0xDE, 0x90, 0x00);
			else if (button == btnInfoDelete)							color = Color.FromArgb(0xD0, 0x00, 0x00);

			// The border and hover colors are recomputed only when the back color changes, so
			// repeated calls in the same state do nothing.
			if (button.BackColor != color)
			{
				button.BackColor = color;
				button.FlatAppearance.BorderSize			= 1;
				// The border, hover and pressed shades all come from the same base color: -500 for
				// the border, +150 for hover and -250 for pressed.
				button.FlatAppearance.BorderColor			= App.ChangeColorLuminosity(color, -500);				
				button.FlatAppearance.MouseOverBackColor	= App.ChangeColorLuminosity(color, 150);
				button.FlatAppearance.MouseDownBackColor	= App.ChangeColorLuminosity(color, -250);
			}
		}

		//	---	InitializeEditInterface	=========================================================================================================================

		private void InitializeEditInterface(bool forceShowCategories)
		{
			// Everything starts hidden, and each branch below makes visible only what its layout
			// needs.
			grpContentRating.Visible				=
			grpFields.Visible						=
			grpCategories.Visible					=
			grpMultiItems.Visible = false;

			pnlDesc.Visible							= false;
			pnlNavigation.Visible					= false;
			lblBigMessage.Visible					= false;
			pnlPlaceHolderVertical.Visible =
			pnlPlaceHolderHorizontal.Visible =
			btnCancel.Visible =
			btnOK.Visible = false;

			// Popups stay for 10 seconds and appear after 100 ms.
			ToolTip toolTip							= new ToolTip();

			toolTip.AutoPopDelay					= 10000;
			toolTip.InitialDelay					= 100;
			toolTip.ReshowDelay						= 0;

			toolTip.SetToolTip(btnInfoSelectAll, "Select all items (Ctrl+A)");
			toolTip.SetToolTip(btnInfoSelectNone, "Deselect all items (Ctrl+D)");
			toolTip.SetToolTip(btnInfoSelectFavorites, "Select favorite items (Ctrl+L)");
			toolTip.SetToolTip(btnInfoSelectInverse, "Invert selection (Ctrl+I)");
			toolTip.SetToolTip(btnInfoAdd, "Add new item... (Insert)");
			toolTip.SetToolTip(btnInfoEdit, "Edit selected item... (F2)");
			toolTip.SetToolTip(btnInfoDelete, "Delete selected items (Delete)");
			toolTip.SetToolTip(btnInfoMoveUp, "Move selected items up (Alt+Up)");
			toolTip.SetToolTip(btnInfoMoveDown, "Move selected items down (Alt+Down)");
			toolTip.SetToolTip(btnNavNext, "Go to next category (F5)");
			toolTip.SetToolTip(btnNavPrevious, "Go to previous category (F4)");

			// Theme the buttons in the middle (which are outside a box)
			SetButtonTheme(btnInfoSelectAll);
			SetButtonTheme(btnInfoSelectNone);
			SetButtonTheme(btnInfoSelectFavorites);
			SetButtonTheme(btnInfoSelectInverse);
			SetButtonTheme(btnInfoAdd);
			SetButtonTheme(btnInfoEdit);
			SetButtonTheme(btnInfoDelete);
			SetButtonTheme(btnInfoMoveUp);
			SetButtonTheme(btnInfoMoveDown);

			// Configure Description box
			int	border											= 1;
			int edgeDecrement									= 24;
			// Leaves a 24 px strip on the left and a 1 px border on the other sides. For example,
			// a 400x300 client area gives a 374x298 background at (25,1), ending at x=399.
			pnlDescBackground.Size								= new Size(pnlDesc.ClientSize.Width - border * 2 - edgeDecrement, pnlDesc.ClientSize.Height - border * 2);
			pnlDescBackground.Location							= new Point(border + edgeDecrement, border);
			
			SetDescriptionBoxTheme(COLOR_INFO);

			// Resize info fields and the statuses (red/yellow/green thingy right next to the fields)
			picFieldStatus1.Size								= new Size(field1.Height, field1.Height);
			picFieldStatus2.Size								= new Size(field2.Height, field2.Height);
			picFieldStatus3.Size								= new Size(field3.Height, field3.Height);
			picFieldStatus4.Size								= new Size(field4.Height, field4.Height);
			picFieldStatus5.Size								= new Size(field5.Height, field5.Height);

			// Mirrors the field's left margin on the right. With a client width of 500, Left 10
			// and height 20, the status goes at x=470 and ends 10 px from the edge.
			picFieldStatus1.Location							= new Point(grpFields.ClientSize.Width - field1.Left - picFieldStatus1.Width, field1.Top);
			picFieldStatus2.Location							= new Point(grpFields.ClientSize.Width - field2.Left - picFieldStatus2.Width, field2.Top);
			picFieldStatus3.Location							= new Point(grpFields.ClientSize.Width - field3.Left - picFieldStatus3.Width, field3.Top);
			picFieldStatus4.Location							= new Point(grpFields.ClientSize.Width - field4.Left - picFieldStatus4.Width, field4.Top);
			picFieldStatus5.Location							= new Point(grpFields.ClientSize.Width - field5.Left - picFieldStatus5.Width, field5.Top);

			// Runs after the status is placed, so the field stretches up to the status square. In
			// the example above this gives 460.
			field1.Width										= picFieldStatus1.Left - field1.Left;
			field2.Width										= picFieldStatus2.Left - field2.Left;
			field3.Width										= picFieldStatus3.Left - field3.Left;
			field4.Width										= picFieldStatus4.Left - field4.Left;
			field5.Width										= picFieldStatus5.Left - field5.Left;

			// Resize Other Content Rating and its status
			picOtherContentRatingStatus.Size					= new Size(txtOtherContentRating.Height, txtOtherContentRating.Height);
			// The status sits just right of the text box, whose width is unchanged.
			picOtherContentRatingStatus.Location				= new Point(txtOtherContentRating.Left + txtOtherContentRating.Width, txtOtherContentRating.Top);

			// A null list counts as zero items and leads to the error branch.
			int count = nodesToEdit != null ? nodesToEdit.Count : 0;
			nodeIndex = -1;

			// Two or more items use the tree layout, and so does a single item when
			// forceShowCategories is set.
			if (count > 1 || (count == 1 && forceShowCategories))
			{
				//
				//	MANY ITEMS
				//
				trvCategories.BeginUpdate();

				// Tree node i matches nodesToEdit[i], and ShowCategoryStatus receives that same
				// index.
				for (int i = 0; i < count; i++)
				{
					TreeNode treeNode				= new TreeNode(App.GetReadableNodeName(nodesToEdit[i].Name));

					trvCategories.Nodes.Add(treeNode);
					ShowCategoryStatus(i);
				}

				trvCategories.EndUpdate();
				// Fixed 240 px wide, and tall enough to leave 36 px plus the OK button's height
				// for the bottom row.
				grpCategories.Size					= new Size(240, this.ClientSize.Height - 36 - btnOK.Height);
				grpCategories.Location				= new Point(MG_FULL, MG_FULL);
				pnlNavigation.Size					= new Size(btnOK.Left - MG_FULL * 2, btnOK.Height);
				pnlNavigation.Location				= new Point(MG_FULL, btnOK.Top);

				// Fills the width to the right of the category tree, with a half margin between
				// the two.
				grpMultiItems.Size					= new Size(this.ClientSize.Width - grpCategories.Width - 24 - MG_HALF, this.ClientSize.Height - 36 - btnOK.Height);
				grpMultiItems.Location				= new Point(MG_FULL + grpCategories.Width + MG_HALF, MG_FULL);
				// The three content groups share one rectangle, so whichever is shown takes the
				// same area.
				grpContentRating.Size				= grpFields.Size				= grpMultiItems.Size;
				grpContentRating.Location			= grpFields.Location			= grpMultiItems.Location;
				pnlDesc.Size						= grpMultiItems.Size;

				// The sizes above were computed from ClientSize before this resize.
				this.Size							= new Size(1024, 592);

				grpCategories.Visible				= pnlNavigation.Visible		= true;
				btnCancel.Visible					= btnOK.Visible				= true;
				// The condition guarantees at least one node exists here.
				trvCategories.SelectedNode			= trvCategories.Nodes[0];
			}
			else if (count == 1)
			{
				//
				//	ONLY 1 ITEM
				//
				grpMultiItems.Size					= new Size(this.ClientSize.Width - 24, this.ClientSize.Height - 36 - btnOK.Height);
				grpMultiItems.Location				= new Point(MG_FULL, MG_FULL);
				grpContentRating.Size				= grpFields.Size				= grpMultiItems.Size;
				grpContentRating.Location			= grpFields.Location			= grpMultiItems.Location;
				pnlDesc.Size						= grpMultiItems.Size;

				// Only one category selected
				nodeIndex							= 0;
				// With one item, the editor points straight at index 0 instead of waiting for a
				// tree selection.
				nodeName							= nodesToEdit[0].Name;

				this.Size							= GetWindowSizeInSingleEditMode();
				btnCancel.Visible =
				btnOK.Visible						= true;
				// Set before SetupEditInterface. loadingNode is cleared only after setup finishes.
				changesAreSaved						= true;

				SetupEditInterface();
				loadingNode							= false;
			}
			else
			{
				//
				//	UNEXPECTED
				//
				lblBigMessage.Text					= "Wrong Call!";
				// The window is 200 px wider and 80 px taller than the label, and the label is
				// then centered in the client area.
				this.Size							= new Size(lblBigMessage.Width + 200, lblBigMessage.Height + 80);
				lblBigMessage.Location				= new Point((this.ClientSize.Width - lblBigMessage.Width) / 2, (this.ClientSize.Height - lblBigMessage.Height) / 2);
				lblBigMessage.Visible				= true;
			}
		}
	}
}
