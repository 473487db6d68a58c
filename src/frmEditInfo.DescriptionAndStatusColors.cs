/*
 * Shows a help panel that explains whichever edit field is active, and colors tree nodes, list
 * sub-items and status boxes to show whether data is valid. The panel must first be added to its
 * parent and given a width by SetupDescriptionBox, because SetDescriptionBoxText later reads
 * pnlDesc.Parent to place the panel. ShowFieldDescription chooses a text from the current nodeName
 * and parentNodeName pair and from which field control it was given. It then passes the label's
 * caption and the text to SetDescriptionBoxText, which sizes the panel to the text and pins it to
 * the bottom of the parent. The color helpers write a color only when it differs from the one
 * already set.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace MovieInfoDownloader {
  public partial class frmEditInfo : Form {
    #region Methods
    #region private void SetupDescriptionBox (Control parent)
    /// <summary>
    /// Puts pnlDesc into the parent and makes its left margin match field1.Left. The width leaves
    /// that same margin on the right: field1.Left 12 in a parent 500 wide gives a panel 476 wide at
    /// x=12. The description label gets the title label's width as both its minimum and maximum. A
    /// MaximumSize height of 0 means WinForms puts no limit on height, so only the width is fixed.
    /// </summary>
    private void SetupDescriptionBox (Control parent) {
      // This one value is used as the margin on both horizontal sides here, and
      // SetDescriptionBoxText reuses it as the bottom margin.
      Int32 nLeft = this.field1.Left;

      // Set left position of panel horizontally
      parent.Controls.Add (this.pnlDesc);
      this.pnlDesc.Left = nLeft;

      // Set width of panel horizontally
      this.pnlDesc.Width = this.pnlDesc.Parent.ClientSize.Width - (nLeft * 2);

      // Set width of label horizontally
      this.lblDesc.MinimumSize = this.lblDesc.MaximumSize = new Size (this.lblDescTitle.Width, 0);
    }
    #endregion
    #region private void SetDescriptionBoxTheme (Color clrTheme)
    /// <summary>
    /// The outer panel takes the raw theme color. The inner background panel's back and fore colors
    /// come from the same hue through ChangeColorLuminosity with two different per-mille constants,
    /// so all three shades change together when the theme changes.
    /// </summary>
    private void SetDescriptionBoxTheme (Color clrTheme) {
      this.pnlDesc.BackColor = clrTheme;
      this.pnlDescBackground.BackColor = MovieInfoDownloader.App.ChangeColorLuminosity (clrTheme, THEME_LUM_PERMILLE_BACK);
      this.pnlDescBackground.ForeColor = MovieInfoDownloader.App.ChangeColorLuminosity (clrTheme, THEME_LUM_PERMILLE_FORE);
    }
    #endregion
    #region private void SetDescriptionBoxText (String title, String description)
    /// <summary>
    /// The label height is read right after the new text is assigned, so the panel's height follows
    /// the label's height at that moment. The padding above the title is added again below the
    /// description, and the background inset is counted twice, once for the top and once for the
    /// bottom. For example, lblDesc.Top 30, lblDesc.Height 60, lblDescTitle.Top 8 and
    /// pnlDescBackground.Top 4 give 30+60+8+8 = 106.
    /// </summary>
    private void SetDescriptionBoxText (String title, String description) {
      this.lblDescTitle.Text = title;
      // The description is assigned before the height calculation below because that calculation
      // reads lblDesc.Height.
      this.lblDesc.Text = description;
      
      // Adjust height of panel to the size of label's height

      this.pnlDesc.Height = this.lblDesc.Top + this.lblDesc.Height + this.lblDescTitle.Top + (this.pnlDescBackground.Top * 2);

      // Set top position of panel vertically
      this.pnlDesc.Top = this.pnlDesc.Parent.ClientSize.Height - this.pnlDesc.Height - this.pnlDesc.Left;
    }
    #endregion
    #region private void ShowFieldDescription (Object field)
    /// <summary>
    /// Each block tests an exact nodeName and parentNodeName pair. No two pairs are the same, so at
    /// most one block runs even though the blocks are separate ifs rather than else-ifs. Fields are
    /// matched by reference against field1 to field5. If the node pair or the field matches
    /// nothing, the panel keeps its previous text. Every title except ContentRating's is copied
    /// from the label of the matching field, so the panel heading follows the label's caption.
    /// </summary>
    private void ShowFieldDescription (Object field) {
      String fieldTitle;
      String fieldDetail;

      // The same node name "URL" appears again under "Posters" below, so the parent name is what
      // tells the two apart.
      if (this.nodeName == "URL" && this.parentNodeName == "Media") {
        if (field == this.field1) {
          fieldTitle = this.lblField1Title.Text;
          fieldDetail = "URL (address of web page) of media on IMDB web site. This URL should be like http://www.imdb.com/title/tt#######/";
          this.SetDescriptionBoxText (fieldTitle, fieldDetail);
        }
      }
      if (this.nodeName == "ID" && this.parentNodeName == "Media") {
        if (field == this.field1) {
          fieldTitle = this.lblField1Title.Text;
          fieldDetail = "Identifier (ID) of media on IMDB web site. It should be like tt#######";
          this.SetDescriptionBoxText (fieldTitle, fieldDetail);
        }
      }
      // MediaType is the only Media node here with a second field; field2 holds the optional
      // description.
      if (this.nodeName == "MediaType" && this.parentNodeName == "Media") {
        if (field == this.field1) {
          fieldTitle = this.lblField1Title.Text;
          fieldDetail = "Enumeration of identifiers of media types.";
          this.SetDescriptionBoxText (fieldTitle, fieldDetail);
        }
        else if (field == this.field2) {
          fieldTitle = this.lblField2Title.Text;
          fieldDetail = "[Optional] Description of media type.";
          this.SetDescriptionBoxText (fieldTitle, fieldDetail);
        }
      }
      if (this.nodeName == "URL" && this.parentNodeName == "Posters") {
        if (field == this.field1) {
          fieldTitle = this.lblField1Title.Text;
          fieldDetail = "URL of poster of movie.";
          this.SetDescriptionBoxText (fieldTitle, fieldDetail);
        }
      }
      // "Title" also appears under "AKA" further down with a different meaning, so the parent
      // check is needed here too.
      if (this.nodeName == "Title" && this.parentNodeName == "Media") {
        if (field == this.field1) {
          fieldTitle = this.lblField1Title.Text;
          fieldDetail = "Title or name of media.";
          this.SetDescriptionBoxText (fieldTitle, fieldDetail);
        }
      }
      if (this.nodeName == "Year" && this.parentNodeName == "Media") {
        if (field == this.field1) {
          fieldTitle = this.lblField1Title.Text;
          fieldDetail = "Year or range of years of media. Range is shown by an \"En Dash\". You just type normal \"Dash\" and it will be replaced by \"En Dash\".\n\n\r" +
                        "Acceptable formats:\n\n\r" +
                        "YYYY\n\r" +
                        "YYYY1–\n\r" +
                        "YYYY1–YYYY2\n\r";
          this.SetDescriptionBoxText (fieldTitle, fieldDetail);
        }
      }
      if (this.nodeName == "FullTitle" && this.parentNodeName == "Media") {
        if (field == this.field1) {
          fieldTitle = this.lblField1Title.Text;
          fieldDetail = "Complete title of media. Typically starts with title or name of media and ends with year of years of media in parentheses.";
          this.SetDescriptionBoxText (fieldTitle, fieldDetail);
        }
      }
      // This block does not test which field was passed. Any control within this node shows the
      // same text, and the title comes from the group box caption instead of a field label.
      if (this.nodeName == "ContentRating" && this.parentNodeName == "Media") {
        fieldTitle = this.grpContentRating.Text;
        fieldDetail = "If media is a movie and it is rated by MPAA, appropriate MPAA rating should be selected.\n\r" +
                      "If media's content-rating is anything else, it should be entered in \"Other\" field.";
        this.SetDescriptionBoxText (fieldTitle, fieldDetail);
      }
      // The 0 to 10 range is only stated in the help text; nothing in this method checks the
      // value.
      if (this.nodeName == "Rating" && this.parentNodeName == "Media") {
        if (field == this.field1) {
          fieldTitle = this.lblField1Title.Text;
          fieldDetail = "Rating or score of media. A fractional number between 0 and 10, including both.";
          this.SetDescriptionBoxText (fieldTitle, fieldDetail);
        }
      }
      // Duration has a second field for an optional label for that run time.
      if (this.nodeName == "Duration" && this.parentNodeName == "Durations") {
        if (field == this.field1) {
          fieldTitle = this.lblField1Title.Text;
          fieldDetail = "Duration or run-time of media (usually movie) in minutes.";
          this.SetDescriptionBoxText (fieldTitle, fieldDetail);
        }
        else if (field == this.field2) {
          fieldTitle = this.lblField2Title.Text;
          fieldDetail = "[Optional] Description for this particular duration or run-time. E.g. Unrated, Director's Cut, etc.";
          this.SetDescriptionBoxText (fieldTitle, fieldDetail);
        }
      }
      if (this.nodeName == "Genre" && this.parentNodeName == "Genres") {
        if (field == this.field1) {
          fieldTitle = this.lblField1Title.Text;
          fieldDetail = "Genre of media.";
          this.SetDescriptionBoxText (fieldTitle, fieldDetail);
        }
      }
      // ReleaseDate covers three fields: date, country and an optional description.
      if (this.nodeName == "ReleaseDate" && this.parentNodeName == "ReleaseDates") {
        if (field == this.field1) {
          fieldTitle = this.lblField1Title.Text;
          fieldDetail = "The date that media is released on.\r\n" +
                        "\n" +
                        "Date can be presented in multiple formats and with multiple separators.\r\n" +
                        "Formats: YYYY, YYYY-MM, MM-YYYY, YYYY-MM-DD, DD-MM-YYYY. Month names and abbreviation of them are allowed.\r\n" +
                        "Separators: White-space, Comma(,), Period (.), Slash (/), Backslash (\\) and Hyphen (-).";
          this.SetDescriptionBoxText (fieldTitle, fieldDetail);
        }
        else if (field == this.field2) {
          fieldTitle = this.lblField2Title.Text;
          fieldDetail = "The country of this particular release.";
          this.SetDescriptionBoxText (fieldTitle, fieldDetail);
        }
        else if (field == this.field3) {
          fieldTitle = this.lblField3Title.Text;
          fieldDetail = "[Optional] Description of this particular release.";
          this.SetDescriptionBoxText (fieldTitle, fieldDetail);
        }
      }
      if (this.nodeName == "Country" && this.parentNodeName == "Countries") {
        if (field == this.field1) {
          fieldTitle = this.lblField1Title.Text;
          fieldDetail = "The country that media is made in.";
          this.SetDescriptionBoxText (fieldTitle, fieldDetail);
        }
      }
      if (this.nodeName == "Language" && this.parentNodeName == "Languages") {
        if (field == this.field1) {
          fieldTitle = this.lblField1Title.Text;
          fieldDetail = "The language that is spoken in media.";
          this.SetDescriptionBoxText (fieldTitle, fieldDetail);
        }
      }
      if (this.nodeName == "Color" && this.parentNodeName == "Colors") {
        if (field == this.field1) {
          fieldTitle = this.lblField1Title.Text;
          fieldDetail = "Visual color of media.";
          this.SetDescriptionBoxText (fieldTitle, fieldDetail);
        }
      }
      // Award is the only node here that uses field4 and field5. It handles five fields in order:
      // award title, outcome, prize name, year and event name.
      if (this.nodeName == "Award" && this.parentNodeName == "Awards") {
        if (field == this.field1) {
          fieldTitle = this.lblField1Title.Text;
          fieldDetail = "Title of award. E.g. Best Actor, Best Movie, etc.";
          this.SetDescriptionBoxText (fieldTitle, fieldDetail);
        }
        else if (field == this.field2) {
          fieldTitle = this.lblField2Title.Text;
          fieldDetail = "The final outcome of nomination for award.";
          this.SetDescriptionBoxText (fieldTitle, fieldDetail);
        }
        else if (field == this.field3) {
          fieldTitle = this.lblField3Title.Text;
          fieldDetail = "Name of award or prize. E.g. Oscar, Golden Globe, etc.";
          this.SetDescriptionBoxText (fieldTitle, fieldDetail);
        }
        else if (field == this.field4) {
          fieldTitle = this.lblField4Title.Text;
          fieldDetail = "Year of event or festival. Or the same, year of winning award.";
          this.SetDescriptionBoxText (fieldTitle, fieldDetail);
        }
        else if (field == this.field5) {
          fieldTitle = this.lblField5Title.Text;
          fieldDetail = "Name of event or festival that award is given in it. E.g. Academy Awards, Golden Globe Awards, etc.";
          this.SetDescriptionBoxText (fieldTitle, fieldDetail);
        }
      }
      if (this.nodeName == "Company" && this.parentNodeName == "Companies") {
        if (field == this.field1) {
          fieldTitle = this.lblField1Title.Text;
          fieldDetail = "Name of company that has produced media.";
          this.SetDescriptionBoxText (fieldTitle, fieldDetail);
        }
        else if (field == this.field2) {
          fieldTitle = this.lblField2Title.Text;
          fieldDetail = "[Optional] Description or credit for this company.";
          this.SetDescriptionBoxText (fieldTitle, fieldDetail);
        }
      }
      // Under AKA, field1 is an alternative title and field2 an optional note, unlike Title under
      // Media, which has one field.
      if (this.nodeName == "Title" && this.parentNodeName == "AKA") {
        if (field == this.field1) {
          fieldTitle = this.lblField1Title.Text;
          fieldDetail = "Alternative title for media. A title that media is also known as it.";
          this.SetDescriptionBoxText (fieldTitle, fieldDetail);
        }
        else if (field == this.field2) {
          fieldTitle = this.lblField2Title.Text;
          fieldDetail = "[Optional] Description for this title.";
          this.SetDescriptionBoxText (fieldTitle, fieldDetail);
        }
      }
      if (this.nodeName == "Director" && this.parentNodeName == "Directors") {
        if (field == this.field1) {
          fieldTitle = this.lblField1Title.Text;
          fieldDetail = "Name of director of media.";
          this.SetDescriptionBoxText (fieldTitle, fieldDetail);
        }
        else if (field == this.field2) {
          fieldTitle = this.lblField2Title.Text;
          fieldDetail = "[Optional] Credit for this director.";
          this.SetDescriptionBoxText (fieldTitle, fieldDetail);
        }
      }
      if (this.nodeName == "Writer" && this.parentNodeName == "Writers") {
        if (field == this.field1) {
          fieldTitle = this.lblField1Title.Text;
          fieldDetail = "Name of writer or creator of media.";
          this.SetDescriptionBoxText (fieldTitle, fieldDetail);
        }
        else if (field == this.field2) {
          fieldTitle = this.lblField2Title.Text;
          fieldDetail = "[Optional] Credit for this writer.";
          this.SetDescriptionBoxText (fieldTitle, fieldDetail);
        }
      }
      // For Cast entries, field2 holds the character played rather than a credit, unlike the
      // Director, Writer and Producer blocks around it.
      if (this.nodeName == "Actor" && this.parentNodeName == "Cast") {
        if (field == this.field1) {
          fieldTitle = this.lblField1Title.Text;
          fieldDetail = "Name of actor or actress of media.";
          this.SetDescriptionBoxText (fieldTitle, fieldDetail);
        }
        else if (field == this.field2) {
          fieldTitle = this.lblField2Title.Text;
          fieldDetail = "[Optional] Character of actor or actress in media.";
          this.SetDescriptionBoxText (fieldTitle, fieldDetail);
        }
      }
      if (this.nodeName == "Producer" && this.parentNodeName == "Producers") {
        if (field == this.field1) {
          fieldTitle = this.lblField1Title.Text;
          fieldDetail = "Name of producer of media.";
          this.SetDescriptionBoxText (fieldTitle, fieldDetail);
        }
        else if (field == this.field2) {
          fieldTitle = this.lblField2Title.Text;
          fieldDetail = "[Optional] Credit for this producer.";
          this.SetDescriptionBoxText (fieldTitle, fieldDetail);
        }
      }
      if (this.nodeName == "Name" && this.parentNodeName == "Music") {
        if (field == this.field1) {
          fieldTitle = this.lblField1Title.Text;
          fieldDetail = "Name of artist, musician or person who has made or produced music for media.";
          this.SetDescriptionBoxText (fieldTitle, fieldDetail);
        }
      }
      // PlotKeyword's second field describes a flag marking the keyword as more important, not
      // free text.
      if (this.nodeName == "PlotKeyword" && this.parentNodeName == "PlotKeywords") {
        if (field == this.field1) {
          fieldTitle = this.lblField1Title.Text;
          fieldDetail = "A phrase or keyword that describes an aspect of plot of media.";
          this.SetDescriptionBoxText (fieldTitle, fieldDetail);
        }
        else if (field == this.field2) {
          fieldTitle = this.lblField2Title.Text;
          fieldDetail = "Indicates whether this phrase or keyword is more favorite and important.";
          this.SetDescriptionBoxText (fieldTitle, fieldDetail);
        }
      }
    }
    #endregion
    #region private void ShowCategoryStatus (Int32 catIndex)
    /// <summary>
    /// The index must be valid for both trvCategories.Nodes and nodesToEdit because it reads from
    /// both; any out-of-range value, including a negative one, does nothing. A valid node takes the
    /// tree's own colors so it blends in. An invalid node gets COLOR_ERROR with white text.
    /// </summary>
    private void ShowCategoryStatus (Int32 catIndex) {
      if (catIndex >= 0 && catIndex < this.trvCategories.Nodes.Count && catIndex < this.nodesToEdit.Count) {
        Color clrBack;
        Color clrFore;

        // Every category is checked against the same parentNodeName field, whatever the index.
        if (MovieInfoDownloader.App.IsInfoXMLNodeValid (this.nodesToEdit[catIndex], this.parentNodeName)) {
          clrBack = this.trvCategories.BackColor;
          clrFore = this.trvCategories.ForeColor;
        }
        else {
          clrBack = this.COLOR_ERROR;
          clrFore = Color.White;
        }
        // Writes only when the color changes, so repeated calls with the same status assign
        // nothing.
        if (this.trvCategories.Nodes[catIndex].BackColor != clrBack) {
          this.trvCategories.Nodes[catIndex].BackColor = clrBack;
        }
        if (this.trvCategories.Nodes[catIndex].ForeColor != clrFore) {
          this.trvCategories.Nodes[catIndex].ForeColor = clrFore;
        }
      }
    }
    #endregion
    #region private void SetSubItemColors (ref ListViewSubItem subItem, Color clrBack, Color clrFore)
    /// <summary>
    /// A null sub-item is ignored. Only the sub-item's colors change; the ref variable itself is
    /// never reassigned.
    /// </summary>
    private void SetSubItemColors (ref ListViewItem.ListViewSubItem subItem, Color clrBack, Color clrFore) {
      if (subItem != null) {
        if (subItem.BackColor != clrBack) {
          subItem.BackColor = clrBack;
        }
        if (subItem.ForeColor != clrFore) {
          subItem.ForeColor = clrFore;
        }
      }
    }
    #endregion
    #region private void SetFieldStatusColor (ref PictureBox fieldStatus, Color clrBack)
    /// <summary>
    /// A null box is ignored. Only BackColor is used, so the box's status is shown by its fill
    /// color alone, and it is written only when it differs.
    /// </summary>
    private void SetFieldStatusColor (ref PictureBox fieldStatus, Color clrBack) {
      if (fieldStatus != null) {
        if (fieldStatus.BackColor != clrBack) {
          fieldStatus.BackColor = clrBack;
        }
      }
    }
    #endregion
    #endregion
  }
}
