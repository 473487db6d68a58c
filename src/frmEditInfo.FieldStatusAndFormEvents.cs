/*
 * Gives live validation feedback while the user edits one category node of a media record, and
 * handles the form's category navigation, saving and list keyboard events. ShowFieldStatus chooses
 * a rule block from the pair nodeName/parentNodeName and from the control that changed. It then
 * paints a status picture or a list sub-item with COLOR_ERROR, COLOR_WARN, COLOR_OK or the list's
 * own colors. Tree BeforeSelect writes the edited fields back into nodesToEdit at nodeIndex before
 * the selection moves, and AfterSelect reloads nodeIndex, nodeName and the editor under the
 * loadingNode flag. btnOK_Click repeats that write-back, validates all nodes, and either closes
 * with OK or jumps to the first invalid category.
 */
using BradaVik.IMDB;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace MovieInfoDownloader
{
	public partial class frmEditInfo : Form
	{
		/// <summary>
		/// Recolors the status of one edited value. field is the control that changed, compared by
		/// reference against the form's controls. indexOfInfoList is read only when field is
		/// lsvInfo, and must then be a valid row index, or the Items indexer throws. Every
		/// nodeName/parentNodeName pair below is distinct, so at most one block matches. An
		/// unmatched pair, or a control that a block does not test, leaves all colors unchanged.
		/// Parsers are treated as failing when they return an empty string.
		/// </summary>
		private void ShowFieldStatus(object field, int indexOfInfoList)
		{
			if (this.nodeName == "URL" && this.parentNodeName == "Media")
			{
				if (field == this.field1)
				{
					// The URL counts as valid only when App.ParseIMDBURLString yields a non-empty
					// result, so text the parser rejects turns the status picture to the error
					// color.
					bool isInvalid = App.ParseIMDBURLString(this.field1.Text).Length == 0;
					// The color starts as error and flips to OK only for valid input; every
					// single-field check below follows this shape, some with COLOR_WARN as the
					// starting color.
					Color color = this.COLOR_ERROR;
					if (!isInvalid)
					{
						color = this.COLOR_OK;
					}
					// picFieldStatus1 is passed by ref, so SetFieldStatusColor works on the form's
					// own field and not on a local copy.
					this.SetFieldStatusColor(ref this.picFieldStatus1, color);
				}
			}
			if (this.nodeName == "ID" && this.parentNodeName == "Media")
			{
				if (field == this.field1)
				{
					// Same rule as the URL check, but through the ID parser; an empty parse result
					// marks the field as invalid.
					bool isInvalid = App.ParseIMDBIDString(this.field1.Text).Length == 0;
					Color color = this.COLOR_ERROR;
					if (!isInvalid)
					{
						color = this.COLOR_OK;
					}
					this.SetFieldStatusColor(ref this.picFieldStatus1, color);
				}
			}
			if (this.nodeName == "MediaType" && this.parentNodeName == "Media")
			{
				if (field == this.field1)
				{
					// The media type is judged by the enum value and not by string length:
					// IMDBMediaType.None is the failure result.
					bool isInvalid = App.ParseMediaTypeIDString(this.field1.Text) == IMDBMediaType.None;
					Color color = this.COLOR_ERROR;
					if (!isInvalid)
					{
						color = this.COLOR_OK;
					}
					this.SetFieldStatusColor(ref this.picFieldStatus1, color);
				}
				else if (field == this.field2)
				{
					// The second MediaType field has no rule, so any change to it simply resets
					// its status to OK.
					this.SetFieldStatusColor(ref this.picFieldStatus2, this.COLOR_OK);
				}
			}
			if (this.nodeName == "Posters" && this.parentNodeName == "Media")
			{
				if (field == this.lsvInfo)
				{
					// For the posters list only column 0 of the given row is checked. A blank cell
					// gets the error background with white text; otherwise the list's own colors
					// are restored, so a corrected row loses its highlight.
					ListViewItem.ListViewSubItem subItem = this.lsvInfo.Items[indexOfInfoList].SubItems[0];
					Color backColor;
					Color foreColor;
					if (string.IsNullOrWhiteSpace(subItem.Text))
					{
						backColor = this.COLOR_ERROR;
						foreColor = Color.White;
					}
					else
					{
						backColor = this.lsvInfo.BackColor;
						foreColor = this.lsvInfo.ForeColor;
					}
					// subItem is passed by ref to SetSubItemColors; ListViewSubItem is a reference
					// type, so the color change lands on the row shown in the list.
					this.SetSubItemColors(ref subItem, backColor, foreColor);
				}
			}
			else if (this.nodeName == "URL" && this.parentNodeName == "Posters")
			{
				if (field == this.field1)
				{
					// A poster URL only has to be non-blank here; it does not go through the URL
					// parser used for the Media URL.
					bool isInvalid = string.IsNullOrWhiteSpace(this.field1.Text);
					Color color = this.COLOR_ERROR;
					if (!isInvalid)
					{
						color = this.COLOR_OK;
					}
					this.SetFieldStatusColor(ref this.picFieldStatus1, color);
				}
			}
			if (this.nodeName == "Title" && this.parentNodeName == "Media")
			{
				if (field == this.field1)
				{
					bool isInvalid = string.IsNullOrWhiteSpace(this.field1.Text);
					Color color = this.COLOR_ERROR;
					if (!isInvalid)
					{
						color = this.COLOR_OK;
					}
					this.SetFieldStatusColor(ref this.picFieldStatus1, color);
				}
			}
			if (this.nodeName == "Year" && this.parentNodeName == "Media")
			{
				if (field == this.field1)
				{
					// The year is valid when App.ParseYearString returns a non-empty result; any
					// text it rejects, including blank text, shows the error color.
					bool isInvalid = App.ParseYearString(this.field1.Text).Length == 0;
					Color color = this.COLOR_ERROR;
					if (!isInvalid)
					{
						color = this.COLOR_OK;
					}
					this.SetFieldStatusColor(ref this.picFieldStatus1, color);
				}
			}
			if (this.nodeName == "FullTitle" && this.parentNodeName == "Media")
			{
				if (field == this.field1)
				{
					bool isInvalid = string.IsNullOrWhiteSpace(this.field1.Text);
					Color color = this.COLOR_ERROR;
					if (!isInvalid)
					{
						color = this.COLOR_OK;
					}
					this.SetFieldStatusColor(ref this.picFieldStatus1, color);
				}
			}
			if (this.nodeName == "ContentRating" && this.parentNodeName == "Media")
			{
				// The content-rating status reacts to both the free-text box and its radio button.
				// A blank text box is only a warning, not an error.
				if (field == this.txtOtherContentRating || field == this.rbtnOtherContentRatings)
				{
					bool isInvalid = string.IsNullOrWhiteSpace(this.txtOtherContentRating.Text);
					Color color = this.COLOR_WARN;
					if (!isInvalid)
					{
						color = this.COLOR_OK;
					}
					this.SetFieldStatusColor(ref this.picOtherContentRatingStatus, color);
				}
				else
				{
					// Any other control under ContentRating, such as another choice, resets the
					// status to OK even when the free-text box is still blank.
					this.SetFieldStatusColor(ref this.picOtherContentRatingStatus, this.COLOR_OK);
				}
			}
			if (this.nodeName == "Rating" && this.parentNodeName == "Media")
			{
				if (field == this.field1)
				{
					// The rating text must survive App.ParseRatingString; an empty result marks it
					// as an error.
					bool isInvalid = App.ParseRatingString(this.field1.Text).Length == 0;
					Color color = this.COLOR_ERROR;
					if (!isInvalid)
					{
						color = this.COLOR_OK;
					}
					this.SetFieldStatusColor(ref this.picFieldStatus1, color);
				}
			}
			if (this.nodeName == "Durations" && this.parentNodeName == "Media")
			{
				if (field == this.lsvInfo)
				{
					// Duration rows have two checked columns. Column 0 must parse as a duration
					// (error otherwise); column 1 only warns when blank.
					ListViewItem.ListViewSubItem subItem = this.lsvInfo.Items[indexOfInfoList].SubItems[0];
					Color backColor;
					Color foreColor;
					if (App.ParseDurationString(subItem.Text).Length == 0)
					{
						backColor = this.COLOR_ERROR;
						foreColor = Color.White;
					}
					else
					{
						backColor = this.lsvInfo.BackColor;
						foreColor = this.lsvInfo.ForeColor;
					}
					this.SetSubItemColors(ref subItem, backColor, foreColor);
					// The same subItem variable is reused for the next column; both color locals
					// are reassigned on every branch, so no value carries over from column 0.
					subItem = this.lsvInfo.Items[indexOfInfoList].SubItems[1];
					if (string.IsNullOrWhiteSpace(subItem.Text))
					{
						backColor = this.COLOR_WARN;
						foreColor = Color.White;
					}
					else
					{
						backColor = this.lsvInfo.BackColor;
						foreColor = this.lsvInfo.ForeColor;
					}
					this.SetSubItemColors(ref subItem, backColor, foreColor);
				}
			}
			else if (this.nodeName == "Duration" && this.parentNodeName == "Durations")
			{
				if (field == this.field1)
				{
					// The editor for a single Duration mirrors the list rule: field1 must parse as
					// a duration and fails with the error color.
					bool isInvalid = App.ParseDurationString(this.field1.Text).Length == 0;
					Color color = this.COLOR_ERROR;
					if (!isInvalid)
					{
						color = this.COLOR_OK;
					}
					this.SetFieldStatusColor(ref this.picFieldStatus1, color);
				}
				else if (field == this.field2)
				{
					// A blank second duration field is a warning, matching the list's column 1
					// rule.
					bool isInvalid = string.IsNullOrWhiteSpace(this.field2.Text);
					Color color = this.COLOR_WARN;
					if (!isInvalid)
					{
						color = this.COLOR_OK;
					}
					this.SetFieldStatusColor(ref this.picFieldStatus2, color);
				}
			}
			if (this.nodeName == "Genres" && this.parentNodeName == "Media")
			{
				if (field == this.lsvInfo)
				{
					ListViewItem.ListViewSubItem subItem = this.lsvInfo.Items[indexOfInfoList].SubItems[0];
					Color backColor;
					Color foreColor;
					if (string.IsNullOrWhiteSpace(subItem.Text))
					{
						backColor = this.COLOR_ERROR;
						foreColor = Color.White;
					}
					else
					{
						backColor = this.lsvInfo.BackColor;
						foreColor = this.lsvInfo.ForeColor;
					}
					this.SetSubItemColors(ref subItem, backColor, foreColor);
				}
			}
			else if (this.nodeName == "Genre" && this.parentNodeName == "Genres")
			{
				if (field == this.field1)
				{
					bool isInvalid = string.IsNullOrWhiteSpace(this.field1.Text);
					Color color = this.COLOR_ERROR;
					if (!isInvalid)
					{
						color = this.COLOR_OK;
					}
					this.SetFieldStatusColor(ref this.picFieldStatus1, color);
				}
			}
			if (this.nodeName == "ReleaseDates" && this.parentNodeName == "Media")
			{
				if (field == this.lsvInfo)
				{
					ListViewItem.ListViewSubItem subItem = this.lsvInfo.Items[indexOfInfoList].SubItems[0];
					Color backColor;
					Color foreColor;
					// Release-date rows require both columns: column 0 must parse as a date, and
					// column 1 must be non-blank. Unlike durations, both failures use the error
					// color.
					if (App.ParseDateString(subItem.Text).Length == 0)
					{
						backColor = this.COLOR_ERROR;
						foreColor = Color.White;
					}
					else
					{
						backColor = this.lsvInfo.BackColor;
						foreColor = this.lsvInfo.ForeColor;
					}
					this.SetSubItemColors(ref subItem, backColor, foreColor);
					subItem = this.lsvInfo.Items[indexOfInfoList].SubItems[1];
					if (string.IsNullOrWhiteSpace(subItem.Text))
					{
						backColor = this.COLOR_ERROR;
						foreColor = Color.White;
					}
					else
					{
						backColor = this.lsvInfo.BackColor;
						foreColor = this.lsvInfo.ForeColor;
					}
					this.SetSubItemColors(ref subItem, backColor, foreColor);
				}
			}
			else if (this.nodeName == "ReleaseDate" && this.parentNodeName == "ReleaseDates")
			{
				if (field == this.field1)
				{
					// The single ReleaseDate editor applies the date parser to field1 and a
					// non-blank rule to field2, both with the error color, matching the list's two
					// columns.
					bool isInvalid = App.ParseDateString(this.field1.Text).Length == 0;
					Color color = this.COLOR_ERROR;
					if (!isInvalid)
					{
						color = this.COLOR_OK;
					}
					this.SetFieldStatusColor(ref this.picFieldStatus1, color);
				}
				else if (field == this.field2)
				{
					bool isInvalid = string.IsNullOrWhiteSpace(this.field2.Text);
					Color color = this.COLOR_ERROR;
					if (!isInvalid)
					{
						color = this.COLOR_OK;
					}
					this.SetFieldStatusColor(ref this.picFieldStatus2, color);
				}
				else if (field == this.field3)
				{
					// field3 of a release date has no rule and always shows OK.
					this.SetFieldStatusColor(ref this.picFieldStatus3, this.COLOR_OK);
				}
			}
			if (this.nodeName == "Countries" && this.parentNodeName == "Media")
			{
				if (field == this.lsvInfo)
				{
					ListViewItem.ListViewSubItem subItem = this.lsvInfo.Items[indexOfInfoList].SubItems[0];
					Color backColor;
					Color foreColor;
					if (string.IsNullOrWhiteSpace(subItem.Text))
					{
						backColor = this.COLOR_ERROR;
						foreColor = Color.White;
					}
					else
					{
						backColor = this.lsvInfo.BackColor;
						foreColor = this.lsvInfo.ForeColor;
					}
					this.SetSubItemColors(ref subItem, backColor, foreColor);
				}
			}
			else if (this.nodeName == "Country" && this.parentNodeName == "Countries")
			{
				if (field == this.field1)
				{
					bool isInvalid = string.IsNullOrWhiteSpace(this.field1.Text);
					Color color = this.COLOR_ERROR;
					if (!isInvalid)
					{
						color = this.COLOR_OK;
					}
					this.SetFieldStatusColor(ref this.picFieldStatus1, color);
				}
			}
			if (this.nodeName == "Languages" && this.parentNodeName == "Media")
			{
				if (field == this.lsvInfo)
				{
					ListViewItem.ListViewSubItem subItem = this.lsvInfo.Items[indexOfInfoList].SubItems[0];
					Color backColor;
					Color foreColor;
					if (string.IsNullOrWhiteSpace(subItem.Text))
					{
						backColor = this.COLOR_ERROR;
						foreColor = Color.White;
					}
					else
					{
						backColor = this.lsvInfo.BackColor;
						foreColor = this.lsvInfo.ForeColor;
					}
					this.SetSubItemColors(ref subItem, backColor, foreColor);
				}
			}
			else if (this.nodeName == "Language" && this.parentNodeName == "Languages")
			{
				if (field == this.field1)
				{
					bool isInvalid = string.IsNullOrWhiteSpace(this.field1.Text);
					Color color = this.COLOR_ERROR;
					if (!isInvalid)
					{
						color = this.COLOR_OK;
					}
					this.SetFieldStatusColor(ref this.picFieldStatus1, color);
				}
			}
			if (this.nodeName == "Colors" && this.parentNodeName == "Media")
			{
				if (field == this.lsvInfo)
				{
					ListViewItem.ListViewSubItem subItem = this.lsvInfo.Items[indexOfInfoList].SubItems[0];
					Color backColor;
					Color foreColor;
					if (string.IsNullOrWhiteSpace(subItem.Text))
					{
						backColor = this.COLOR_ERROR;
						foreColor = Color.White;
					}
					else
					{
						backColor = this.lsvInfo.BackColor;
						foreColor = this.lsvInfo.ForeColor;
					}
					this.SetSubItemColors(ref subItem, backColor, foreColor);
				}
			}
			else if (this.nodeName == "Color" && this.parentNodeName == "Colors")
			{
				if (field == this.field1)
				{
					bool isInvalid = string.IsNullOrWhiteSpace(this.field1.Text);
					Color color = this.COLOR_ERROR;
					if (!isInvalid)
					{
						color = this.COLOR_OK;
					}
					this.SetFieldStatusColor(ref this.picFieldStatus1, color);
				}
			}
			if (this.nodeName == "Awards" && this.parentNodeName == "Media")
			{
				if (field == this.lsvInfo)
				{
					// Award rows check five columns. Columns 0, 1, 2 and 4 must be non-blank, and
					// column 3 must hold a single year. Every failure uses the error color.
					ListViewItem.ListViewSubItem subItem = this.lsvInfo.Items[indexOfInfoList].SubItems[0];
					Color backColor;
					Color foreColor;
					if (string.IsNullOrWhiteSpace(subItem.Text))
					{
						backColor = this.COLOR_ERROR;
						foreColor = Color.White;
					}
					else
					{
						backColor = this.lsvInfo.BackColor;
						foreColor = this.lsvInfo.ForeColor;
					}
					this.SetSubItemColors(ref subItem, backColor, foreColor);
					subItem = this.lsvInfo.Items[indexOfInfoList].SubItems[1];
					if (string.IsNullOrWhiteSpace(subItem.Text))
					{
						backColor = this.COLOR_ERROR;
						foreColor = Color.White;
					}
					else
					{
						backColor = this.lsvInfo.BackColor;
						foreColor = this.lsvInfo.ForeColor;
					}
					this.SetSubItemColors(ref subItem, backColor, foreColor);
					subItem = this.lsvInfo.Items[indexOfInfoList].SubItems[2];
					if (string.IsNullOrWhiteSpace(subItem.Text))
					{
						backColor = this.COLOR_ERROR;
						foreColor = Color.White;
					}
					else
					{
						backColor = this.lsvInfo.BackColor;
						foreColor = this.lsvInfo.ForeColor;
					}
					this.SetSubItemColors(ref subItem, backColor, foreColor);
					subItem = this.lsvInfo.Items[indexOfInfoList].SubItems[3];
					// yearInvalid starts true and becomes false only when the year parses and the
					// text holds no App.CHAR_EN_DASH. A span written with an en dash between two
					// years is therefore rejected even if the year parser accepts it.
					bool yearInvalid = true;
					if (App.ParseYearString(subItem.Text).Length > 0)
					{
						yearInvalid = subItem.Text.IndexOf(App.CHAR_EN_DASH) >= 0;
					}
					if (yearInvalid)
					{
						backColor = this.COLOR_ERROR;
						foreColor = Color.White;
					}
					else
					{
						backColor = this.lsvInfo.BackColor;
						foreColor = this.lsvInfo.ForeColor;
					}
					this.SetSubItemColors(ref subItem, backColor, foreColor);
					subItem = this.lsvInfo.Items[indexOfInfoList].SubItems[4];
					if (string.IsNullOrWhiteSpace(subItem.Text))
					{
						backColor = this.COLOR_ERROR;
						foreColor = Color.White;
					}
					else
					{
						backColor = this.lsvInfo.BackColor;
						foreColor = this.lsvInfo.ForeColor;
					}
					this.SetSubItemColors(ref subItem, backColor, foreColor);
				}
			}
			else if (this.nodeName == "Award" && this.parentNodeName == "Awards")
			{
				// The single Award editor repeats the list rules field by field: field1 to field3
				// and field5 must be non-blank, and field4 gets the year test.
				if (field == this.field1)
				{
					bool isInvalid = string.IsNullOrWhiteSpace(this.field1.Text);
					Color color = this.COLOR_ERROR;
					if (!isInvalid)
					{
						color = this.COLOR_OK;
					}
					this.SetFieldStatusColor(ref this.picFieldStatus1, color);
				}
				else if (field == this.field2)
				{
					bool isInvalid = string.IsNullOrWhiteSpace(this.field2.Text);
					Color color = this.COLOR_ERROR;
					if (!isInvalid)
					{
						color = this.COLOR_OK;
					}
					this.SetFieldStatusColor(ref this.picFieldStatus2, color);
				}
				else if (field == this.field3)
				{
					bool isInvalid = string.IsNullOrWhiteSpace(this.field3.Text);
					Color color = this.COLOR_ERROR;
					if (!isInvalid)
					{
						color = this.COLOR_OK;
					}
					this.SetFieldStatusColor(ref this.picFieldStatus3, color);
				}
				else if (field == this.field4)
				{
					// Same two-step year test as the Awards list column 3: the text must parse,
					// and it must not contain the en dash character.
					bool isInvalid = App.ParseYearString(this.field4.Text).Length == 0;
					if (!isInvalid)
					{
						isInvalid = (this.field4.Text.IndexOf(App.CHAR_EN_DASH) >= 0);
					}
					Color color = this.COLOR_ERROR;
					if (!isInvalid)
					{
						color = this.COLOR_OK;
					}
					this.SetFieldStatusColor(ref this.picFieldStatus4, color);
				}
				else if (field == this.field5)
				{
					bool isInvalid = string.IsNullOrWhiteSpace(this.field5.Text);
					Color color = this.COLOR_ERROR;
					if (!isInvalid)
					{
						color = this.COLOR_OK;
					}
					this.SetFieldStatusColor(ref this.picFieldStatus5, color);
				}
			}
			if (this.nodeName == "Companies" && this.parentNodeName == "Media")
			{
				if (field == this.lsvInfo)
				{
					ListViewItem.ListViewSubItem subItem = this.lsvInfo.Items[indexOfInfoList].SubItems[0];
					Color backColor;
					Color foreColor;
					if (string.IsNullOrWhiteSpace(subItem.Text))
					{
						backColor = this.COLOR_ERROR;
						foreColor = Color.White;
					}
					else
					{
						backColor = this.lsvInfo.BackColor;
						foreColor = this.lsvInfo.ForeColor;
					}
					this.SetSubItemColors(ref subItem, backColor, foreColor);
				}
			}
			else if (this.nodeName == "Company" && this.parentNodeName == "Companies")
			{
				if (field == this.field1)
				{
					bool isInvalid = string.IsNullOrWhiteSpace(this.field1.Text);
					Color color = this.COLOR_ERROR;
					if (!isInvalid)
					{
						color = this.COLOR_OK;
					}
					this.SetFieldStatusColor(ref this.picFieldStatus1, color);
				}
				else if (field == this.field2)
				{
					// The second Company field has no rule, so editing it always shows OK.
					this.SetFieldStatusColor(ref this.picFieldStatus2, this.COLOR_OK);
				}
			}
			if (this.nodeName == "AKA" && this.parentNodeName == "Media")
			{
				if (field == this.lsvInfo)
				{
					ListViewItem.ListViewSubItem subItem = this.lsvInfo.Items[indexOfInfoList].SubItems[0];
					Color backColor;
					Color foreColor;
					if (string.IsNullOrWhiteSpace(subItem.Text))
					{
						backColor = this.COLOR_ERROR;
						foreColor = Color.White;
					}
					else
					{
						backColor = this.lsvInfo.BackColor;
						foreColor = this.lsvInfo.ForeColor;
					}
					this.SetSubItemColors(ref subItem, backColor, foreColor);
					// AKA rows: a blank title in column 0 is an error, but a blank column 1 is
					// only a warning.
					subItem = this.lsvInfo.Items[indexOfInfoList].SubItems[1];
					if (string.IsNullOrWhiteSpace(subItem.Text))
					{
						backColor = this.COLOR_WARN;
						foreColor = Color.White;
					}
					else
					{
						backColor = this.lsvInfo.BackColor;
						foreColor = this.lsvInfo.ForeColor;
					}
					this.SetSubItemColors(ref subItem, backColor, foreColor);
				}
			}
			else if (this.nodeName == "Title" && this.parentNodeName == "AKA")
			{
				if (field == this.field1)
				{
					bool isInvalid = string.IsNullOrWhiteSpace(this.field1.Text);
					Color color = this.COLOR_ERROR;
					if (!isInvalid)
					{
						color = this.COLOR_OK;
					}
					this.SetFieldStatusColor(ref this.picFieldStatus1, color);
				}
				else if (field == this.field2)
				{
					// Mirrors the AKA list: a missing second value only warns.
					bool isInvalid = string.IsNullOrWhiteSpace(this.field2.Text);
					Color color = this.COLOR_WARN;
					if (!isInvalid)
					{
						color = this.COLOR_OK;
					}
					this.SetFieldStatusColor(ref this.picFieldStatus2, color);
				}
			}
			if (this.nodeName == "Directors" && this.parentNodeName == "Media")
			{
				if (field == this.lsvInfo)
				{
					ListViewItem.ListViewSubItem subItem = this.lsvInfo.Items[indexOfInfoList].SubItems[0];
					Color backColor;
					Color foreColor;
					if (string.IsNullOrWhiteSpace(subItem.Text))
					{
						backColor = this.COLOR_ERROR;
						foreColor = Color.White;
					}
					else
					{
						backColor = this.lsvInfo.BackColor;
						foreColor = this.lsvInfo.ForeColor;
					}
					this.SetSubItemColors(ref subItem, backColor, foreColor);
				}
			}
			else if (this.nodeName == "Director" && this.parentNodeName == "Directors")
			{
				if (field == this.field1)
				{
					bool isInvalid = string.IsNullOrWhiteSpace(this.field1.Text);
					Color color = this.COLOR_ERROR;
					if (!isInvalid)
					{
						color = this.COLOR_OK;
					}
					this.SetFieldStatusColor(ref this.picFieldStatus1, color);
				}
				else if (field == this.field2)
				{
					// The second Director field carries no rule and always shows OK, as do the
					// matching Writer and Producer fields.
					this.SetFieldStatusColor(ref this.picFieldStatus2, this.COLOR_OK);
				}
			}
			if (this.nodeName == "Writers" && this.parentNodeName == "Media")
			{
				if (field == this.lsvInfo)
				{
					ListViewItem.ListViewSubItem subItem = this.lsvInfo.Items[indexOfInfoList].SubItems[0];
					Color backColor;
					Color foreColor;
					if (string.IsNullOrWhiteSpace(subItem.Text))
					{
						backColor = this.COLOR_ERROR;
						foreColor = Color.White;
					}
					else
					{
						backColor = this.lsvInfo.BackColor;
						foreColor = this.lsvInfo.ForeColor;
					}
					this.SetSubItemColors(ref subItem, backColor, foreColor);
				}
			}
			else if (this.nodeName == "Writer" && this.parentNodeName == "Writers")
			{
				if (field == this.field1)
				{
					bool isInvalid = string.IsNullOrWhiteSpace(this.field1.Text);
					Color color = this.COLOR_ERROR;
					if (!isInvalid)
					{
						color = this.COLOR_OK;
					}
					this.SetFieldStatusColor(ref this.picFieldStatus1, color);
				}
				else if (field == this.field2)
				{
					this.SetFieldStatusColor(ref this.picFieldStatus2, this.COLOR_OK);
				}
			}
			if (this.nodeName == "Cast" && this.parentNodeName == "Media")
			{
				if (field == this.lsvInfo)
				{
					ListViewItem.ListViewSubItem subItem = this.lsvInfo.Items[indexOfInfoList].SubItems[0];
					Color backColor;
					Color foreColor;
					if (string.IsNullOrWhiteSpace(subItem.Text))
					{
						backColor = this.COLOR_ERROR;
						foreColor = Color.White;
					}
					else
					{
						backColor = this.lsvInfo.BackColor;
						foreColor = this.lsvInfo.ForeColor;
					}
					this.SetSubItemColors(ref subItem, backColor, foreColor);
					// Cast rows: a blank name in column 0 is an error, and a blank column 1 only
					// warns.
					subItem = this.lsvInfo.Items[indexOfInfoList].SubItems[1];
					if (string.IsNullOrWhiteSpace(subItem.Text))
					{
						backColor = this.COLOR_WARN;
						foreColor = Color.White;
					}
					else
					{
						backColor = this.lsvInfo.BackColor;
						foreColor = this.lsvInfo.ForeColor;
					}
					this.SetSubItemColors(ref subItem, backColor, foreColor);
				}
			}
			else if (this.nodeName == "Actor" && this.parentNodeName == "Cast")
			{
				if (field == this.field1)
				{
					bool isInvalid = string.IsNullOrWhiteSpace(this.field1.Text);
					Color color = this.COLOR_ERROR;
					if (!isInvalid)
					{
						color = this.COLOR_OK;
					}
					this.SetFieldStatusColor(ref this.picFieldStatus1, color);
				}
				else if (field == this.field2)
				{
					// A blank second Actor field only warns, matching column 1 of the Cast list.
					bool isInvalid = string.IsNullOrWhiteSpace(this.field2.Text);
					Color color = this.COLOR_WARN;
					if (!isInvalid)
					{
						color = this.COLOR_OK;
					}
					this.SetFieldStatusColor(ref this.picFieldStatus2, color);
				}
			}
			if (this.nodeName == "Producers" && this.parentNodeName == "Media")
			{
				if (field == this.lsvInfo)
				{
					ListViewItem.ListViewSubItem subItem = this.lsvInfo.Items[indexOfInfoList].SubItems[0];
					Color backColor;
					Color foreColor;
					if (string.IsNullOrWhiteSpace(subItem.Text))
					{
						backColor = this.COLOR_ERROR;
						foreColor = Color.White;
					}
					else
					{
						backColor = this.lsvInfo.BackColor;
						foreColor = this.lsvInfo.ForeColor;
					}
					this.SetSubItemColors(ref subItem, backColor, foreColor);
				}
			}
			else if (this.nodeName == "Producer" && this.parentNodeName == "Producers")
			{
				if (field == this.field1)
				{
					bool isInvalid = string.IsNullOrWhiteSpace(this.field1.Text);
					Color color = this.COLOR_ERROR;
					if (!isInvalid)
					{
						color = this.COLOR_OK;
					}
					this.SetFieldStatusColor(ref this.picFieldStatus1, color);
				}
				else if (field == this.field2)
				{
					this.SetFieldStatusColor(ref this.picFieldStatus2, this.COLOR_OK);
				}
			}
			if (this.nodeName == "Music" && this.parentNodeName == "Media")
			{
				if (field == this.lsvInfo)
				{
					ListViewItem.ListViewSubItem subItem = this.lsvInfo.Items[indexOfInfoList].SubItems[0];
					Color backColor;
					Color foreColor;
					if (string.IsNullOrWhiteSpace(subItem.Text))
					{
						backColor = this.COLOR_ERROR;
						foreColor = Color.White;
					}
					else
					{
						backColor = this.lsvInfo.BackColor;
						foreColor = this.lsvInfo.ForeColor;
					}
					this.SetSubItemColors(ref subItem, backColor, foreColor);
				}
			}
			else if (this.nodeName == "Name" && this.parentNodeName == "Music")
			{
				if (field == this.field1)
				{
					bool isInvalid = string.IsNullOrWhiteSpace(this.field1.Text);
					Color color = this.COLOR_ERROR;
					if (!isInvalid)
					{
						color = this.COLOR_OK;
					}
					this.SetFieldStatusColor(ref this.picFieldStatus1, color);
				}
			}
			if (this.nodeName == "PlotKeywords" && this.parentNodeName == "Media")
			{
				if (field == this.lsvInfo)
				{
					ListViewItem.ListViewSubItem subItem = this.lsvInfo.Items[indexOfInfoList].SubItems[0];
					Color backColor;
					Color foreColor;
					if (string.IsNullOrWhiteSpace(subItem.Text))
					{
						backColor = this.COLOR_ERROR;
						foreColor = Color.White;
					}
					else
					{
						backColor = this.lsvInfo.BackColor;
						foreColor = this.lsvInfo.ForeColor;
					}
					this.SetSubItemColors(ref subItem, backColor, foreColor);
					// Plot keyword rows: a blank column 0 is an error, and a blank column 1 only
					// warns.
					subItem = this.lsvInfo.Items[indexOfInfoList].SubItems[1];
					if (string.IsNullOrWhiteSpace(subItem.Text))
					{
						backColor = this.COLOR_WARN;
						foreColor = Color.White;
					}
					else
					{
						backColor = this.lsvInfo.BackColor;
						foreColor = this.lsvInfo.ForeColor;
					}
					this.SetSubItemColors(ref subItem, backColor, foreColor);
				}
			}
			else if (this.nodeName == "PlotKeyword" && this.parentNodeName == "PlotKeywords")
			{
				if (field == this.field1)
				{
					bool isInvalid = string.IsNullOrWhiteSpace(this.field1.Text);
					Color color = this.COLOR_ERROR;
					if (!isInvalid)
					{
						color = this.COLOR_OK;
					}
					this.SetFieldStatusColor(ref this.picFieldStatus1, color);
				}
				else if (field == this.field2)
				{
					// field2 here is a selection control, and SelectedIndex -1 means nothing is
					// chosen. That case only warns, so a keyword may be saved without this choice.
					bool isInvalid = this.field2.SelectedIndex == -1;
					Color color = this.COLOR_WARN;
					if (!isInvalid)
					{
						color = this.COLOR_OK;
					}
					this.SetFieldStatusColor(ref this.picFieldStatus2, color);
				}
			}
		}

		private void frmEditInfo_Shown(object sender, EventArgs e)
		{
			// Focus is moved only once the form is visible, because focusing controls before the
			// form is shown has no visible effect.
			this.FocusOnFirstField(false);
		}

		private void frmEditInfo_KeyDown(object sender, KeyEventArgs e)
		{
			// F4 and F5 step through categories only when more than one node is being edited.
			// PerformClick runs the navigation handlers, whose selection change triggers the
			// BeforeSelect save and the AfterSelect reload before focus is set.
			if (this.nodesToEdit.Count > 1)
			{
				if (e.KeyData == Keys.F4)
				{
					this.btnNavPrevious.PerformClick();
					this.FocusOnFirstField(false);
				}
				else if (e.KeyData == Keys.F5)
				{
					this.btnNavNext.PerformClick();
					this.FocusOnFirstField(false);
				}
			}
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// The fields on screen are written back first; otherwise edits to the current category
			// would be missed by validation. The bounds check skips the write-back when
			// AfterSelect has left nodeIndex at -1.
			if (!this.changesAreSaved && this.nodeIndex >= 0 && this.nodeIndex < this.nodesToEdit.Count)
			{
				this.nodesToEdit[this.nodeIndex] = this.infoFieldsToXMLNode();
			}
			// ValidateAndRefineNodes(true) returns the indexes of nodes that fail. An empty list
			// is the only case that closes the dialog with OK.
			List<int> invalidIndexes = this.ValidateAndRefineNodes(true);
			if (invalidIndexes.Count == 0)
			{
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
			else
			{
				if (this.nodesToEdit.Count > 1)
				{
					// Tree node order matches nodesToEdit (AfterSelect checks that the counts
					// match), so the first invalid index selects the matching category. With a
					// single node there is nothing to switch to.
					this.trvCategories.SelectedNode = this.trvCategories.Nodes[invalidIndexes[0]];
				}
				// Focus is set before the modal message box, so the user can correct the field as
				// soon as the box is dismissed.
				this.FocusOnFirstField(true);
				MessageBox.Show(this, "Some of fields have invalid values. Correct them first.", "Cannot Save Information", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		private void trvCategories_BeforeSelect(object sender, TreeViewCancelEventArgs e)
		{
			// BeforeSelect fires while nodeIndex still points at the category being left, so this
			// is the last point where its on-screen edits can be stored under the right index.
			// ShowCategoryStatus then refreshes that category's status.
			if (!this.changesAreSaved && this.nodeIndex >= 0 && this.nodeIndex < this.nodesToEdit.Count)
			{
				this.nodesToEdit[this.nodeIndex] = this.infoFieldsToXMLNode();
				this.ShowCategoryStatus(this.nodeIndex);
			}
		}

		private void trvCategories_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// loadingNode stays true while SetupEditInterface fills the controls, letting handlers
			// such as the list's double-click and key handlers ignore events raised by the load.
			// changesAreSaved is set because freshly loaded fields equal the stored node.
			this.loadingNode = true;
			this.changesAreSaved = true;
			// Tree index equals list index only when the counts match. Otherwise nodeIndex -1 and
			// nodeName null mark that no category is loaded, which the bounds checks in
			// BeforeSelect and btnOK_Click treat as nothing to save.
			if (this.trvCategories.Nodes.Count == this.nodesToEdit.Count && this.trvCategories.SelectedNode != null)
			{
				this.nodeIndex = this.trvCategories.SelectedNode.Index;
				this.nodeName = this.nodesToEdit[this.nodeIndex].Name;
				// The label is 1-based: nodeIndex 2 with five nodes shows "Category #3 of 5".
				this.lblNavStatus.Text = string.Format(CultureInfo.InvariantCulture, "Category #{0:D} of {1:D}", this.nodeIndex + 1, this.nodesToEdit.Count);
				this.SetupEditInterface();
			}
			else
			{
				this.nodeIndex = -1;
				this.nodeName = null;
			}
			this.loadingNode = false;
		}

		/// <summary>
		/// Moves to the next category with no wrap-around, and with no selection it starts at the
		/// first. Example with 3 nodes and index 2 selected: newIndex becomes 3, is clamped to 2,
		/// equals currentIndex, and nothing happens.
		/// </summary>
		private void btnNavNext_Click(object sender, EventArgs e)
		{
			int count = this.trvCategories.Nodes.Count;
			if (count > 1)
			{
				int currentIndex = this.trvCategories.SelectedNode == null ? -1 : this.trvCategories.SelectedNode.Index;
				int newIndex;
				if (currentIndex < 0 || currentIndex >= count)
				{
					newIndex = 0;
				}
				else
				{
					newIndex = currentIndex + 1;
				}
				if (newIndex >= count)
				{
					newIndex = count - 1;
				}
				// The selection is assigned only when the target differs, so the last category is
				// never reselected.
				if (newIndex != currentIndex)
				{
					this.trvCategories.SelectedNode = this.trvCategories.Nodes[newIndex];
				}
			}
		}

		/// <summary>
		/// Mirror of btnNavNext_Click without wrap-around: at index 0, newIndex becomes -1, is
		/// clamped to 0, and the selection stays put.
		/// </summary>
		private void btnNavPrevious_Click(object sender, EventArgs e)
		{
			int count = this.trvCategories.Nodes.Count;
			if (count > 1)
			{
				int currentIndex = this.trvCategories.SelectedNode == null ? -1 : this.trvCategories.SelectedNode.Index;
				int newIndex;
				if (currentIndex < 0 || currentIndex >= count)
				{
					newIndex = 0;
				}
				else
				{
					newIndex = currentIndex - 1;
				}
				if (newIndex < 0)
				{
					newIndex = 0;
				}
				if (newIndex != currentIndex)
				{
					this.trvCategories.SelectedNode = this.trvCategories.Nodes[newIndex];
				}
			}
		}

		private void lsvInfo_SelectedIndexChanged(object sender, EventArgs e)
		{
			// batchSelectingInfoItems is set while many items change selection at once, so the
			// button updates are skipped during that run.
			if (this.batchSelectingInfoItems)
			{
				return;
			}
			// Delete, Move Up and Move Down need at least one selected item. Each button is
			// toggled only when its state really changes, and SetButtonTheme runs after that
			// change so the button's look follows its enabled state.
			if (this.lsvInfo.SelectedItems.Count >= 1)
			{
				if (!this.btnInfoDelete.Enabled)
				{
					this.btnInfoDelete.Enabled = true;
					this.SetButtonTheme(this.btnInfoDelete);
				}
				if (!this.btnInfoMoveUp.Enabled)
				{
					this.btnInfoMoveUp.Enabled = true;
					this.SetButtonTheme(this.btnInfoMoveUp);
				}
				if (!this.btnInfoMoveDown.Enabled)
				{
					this.btnInfoMoveDown.Enabled = true;
					this.SetButtonTheme(this.btnInfoMoveDown);
				}
			}
			else
			{
				if (this.btnInfoDelete.Enabled)
				{
					this.btnInfoDelete.Enabled = false;
					this.SetButtonTheme(this.btnInfoDelete);
				}
				if (this.btnInfoMoveUp.Enabled)
				{
					this.btnInfoMoveUp.Enabled = false;
					this.SetButtonTheme(this.btnInfoMoveUp);
				}
				if (this.btnInfoMoveDown.Enabled)
				{
					this.btnInfoMoveDown.Enabled = false;
					this.SetButtonTheme(this.btnInfoMoveDown);
				}
			}
			// Edit needs exactly one selected item; with none or with several, it is disabled.
			if (this.lsvInfo.SelectedItems.Count == 1)
			{
				if (!this.btnInfoEdit.Enabled)
				{
					this.btnInfoEdit.Enabled = true;
					this.SetButtonTheme(this.btnInfoEdit);
				}
			}
			else if (this.btnInfoEdit.Enabled)
			{
				this.btnInfoEdit.Enabled = false;
				this.SetButtonTheme(this.btnInfoEdit);
			}
		}

		private void lsvInfo_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			// Double-click edits only with the left button, outside a load, and with exactly one
			// item selected, matching the rule that enables the Edit button.
			if (e.Button == MouseButtons.Left && !this.loadingInitial && !this.loadingNode)
			{
				if (this.lsvInfo.SelectedItems.Count == 1)
				{
					this.btnInfoEdit.PerformClick();
				}
			}
		}

		private void lsvInfo_KeyDown(object sender, KeyEventArgs e)
		{
			// Key shortcuts are ignored while the initial data or a category is loading, so they
			// cannot act on half-filled controls.
			if (this.loadingInitial || this.loadingNode)
			{
				return;
			}
			if (e.KeyData == Keys.F2)
			{
				// SuppressKeyPress stops the list from also handling the key after the button's
				// action has run.
				e.SuppressKeyPress = true;
				this.btnInfoEdit.PerformClick();
			}
			else if (e.KeyData == Keys.Delete)
			{
				e.SuppressKeyPress = true;
				this.btnInfoDelete.PerformClick();
			}
			else if (e.KeyData == Keys.Insert)
			{
				e.SuppressKeyPress = true;
				this.btnInfoAdd.PerformClick();
			}
			else if (e.KeyData == (Keys.Up | Keys.Alt))
			{
				e.SuppressKeyPress = true;
				this.btnInfoMoveUp.PerformClick();
			}
			else if (e.KeyData == (Keys.Down | Keys.Alt))
			{
				e.SuppressKeyPress = true;
				this.btnInfoMoveDown.PerformClick();
			}
			else if (e.KeyData == (Keys.A | Keys.Control))
			{
				e.SuppressKeyPress = true;
				this.btnInfoSelectAll.PerformClick();
			}
			else if (e.KeyData == (Keys.D | Keys.Control))
			{
				e.SuppressKeyPress = true;
				this.btnInfoSelectNone.PerformClick();
			}
			else if (e.KeyData == (Keys.I | Keys.Control))
			{
				e.SuppressKeyPress = true;
				this.btnInfoSelectInverse.PerformClick();
			}
			else if (e.KeyData == (Keys.L | Keys.Control))
			{
				e.SuppressKeyPress = true;
				this.btnInfoSelectFavorites.PerformClick();
			}
		}
	}
}
