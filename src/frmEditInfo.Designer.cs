using System;
using System.Windows.Forms;
using System.Drawing;
using MovieInfoDownloader.Properties;

namespace MovieInfoDownloader
{
    public partial class frmEditInfo : Form
    {
        private void InitializeComponent()
        {
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.lsvInfo = new System.Windows.Forms.ListView();
            this.trvCategories = new System.Windows.Forms.TreeView();
            this.txtOtherContentRating = new System.Windows.Forms.TextBox();
            this.rbtnOtherContentRatings = new System.Windows.Forms.RadioButton();
            this.lblMPAAFilmRatings = new System.Windows.Forms.Label();
            this.rbtnMPAAUR = new System.Windows.Forms.RadioButton();
            this.rbtnMPAANC17 = new System.Windows.Forms.RadioButton();
            this.rbtnMPAAR = new System.Windows.Forms.RadioButton();
            this.rbtnMPAAPG13 = new System.Windows.Forms.RadioButton();
            this.rbtnMPAAPG = new System.Windows.Forms.RadioButton();
            this.rbtnMPAAG = new System.Windows.Forms.RadioButton();
            this.grpCategories = new System.Windows.Forms.GroupBox();
            this.grpMultiItems = new System.Windows.Forms.GroupBox();
            this.btnInfoMoveDown = new System.Windows.Forms.Button();
            this.btnInfoMoveUp = new System.Windows.Forms.Button();
            this.btnInfoDelete = new System.Windows.Forms.Button();
            this.btnInfoEdit = new System.Windows.Forms.Button();
            this.btnInfoAdd = new System.Windows.Forms.Button();
            this.btnInfoSelectFavorites = new System.Windows.Forms.Button();
            this.btnInfoSelectInverse = new System.Windows.Forms.Button();
            this.btnInfoSelectNone = new System.Windows.Forms.Button();
            this.btnInfoSelectAll = new System.Windows.Forms.Button();
            this.grpContentRating = new System.Windows.Forms.GroupBox();
            this.picOtherContentRatingStatus = new System.Windows.Forms.PictureBox();
            this.rbtnMPAANR = new System.Windows.Forms.RadioButton();
            this.pnlNavigation = new System.Windows.Forms.Panel();
            this.lblNavStatus = new System.Windows.Forms.Label();
            this.btnNavNext = new System.Windows.Forms.Button();
            this.btnNavPrevious = new System.Windows.Forms.Button();
            this.grpFields = new System.Windows.Forms.GroupBox();
            this.field5 = new MovieInfoDownloader.PatchedComboBox();
            this.field4 = new MovieInfoDownloader.PatchedComboBox();
            this.field3 = new MovieInfoDownloader.PatchedComboBox();
            this.field2 = new MovieInfoDownloader.PatchedComboBox();
            this.picFieldStatus5 = new System.Windows.Forms.PictureBox();
            this.lblField5Title = new System.Windows.Forms.Label();
            this.picFieldStatus4 = new System.Windows.Forms.PictureBox();
            this.picFieldStatus3 = new System.Windows.Forms.PictureBox();
            this.picFieldStatus2 = new System.Windows.Forms.PictureBox();
            this.picFieldStatus1 = new System.Windows.Forms.PictureBox();
            this.field1 = new MovieInfoDownloader.PatchedComboBox();
            this.lblField4Title = new System.Windows.Forms.Label();
            this.pnlPlaceHolderVertical = new System.Windows.Forms.Panel();
            this.pnlPlaceHolderHorizontal = new System.Windows.Forms.Panel();
            this.lblField3Title = new System.Windows.Forms.Label();
            this.lblField2Title = new System.Windows.Forms.Label();
            this.lblField1Title = new System.Windows.Forms.Label();
            this.pnlDesc = new System.Windows.Forms.Panel();
            this.pnlDescBackground = new System.Windows.Forms.Panel();
            this.lblDesc = new System.Windows.Forms.Label();
            this.lblDescTitle = new System.Windows.Forms.Label();
            this.lblBigMessage = new System.Windows.Forms.Label();
            this.grpCategories.SuspendLayout();
            this.grpMultiItems.SuspendLayout();
            this.grpContentRating.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picOtherContentRatingStatus)).BeginInit();
            this.pnlNavigation.SuspendLayout();
            this.grpFields.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picFieldStatus5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picFieldStatus4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picFieldStatus3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picFieldStatus2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picFieldStatus1)).BeginInit();
            this.pnlDesc.SuspendLayout();
            this.pnlDescBackground.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(783, 363);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(77, 30);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Visible = false;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(722, 363);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(55, 30);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Visible = false;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // lsvInfo
            // 
            this.lsvInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lsvInfo.FullRowSelect = true;
            this.lsvInfo.GridLines = true;
            this.lsvInfo.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lsvInfo.HideSelection = false;
            this.lsvInfo.Location = new System.Drawing.Point(6, 24);
            this.lsvInfo.Name = "lsvInfo";
            this.lsvInfo.ShowItemToolTips = true;
            this.lsvInfo.Size = new System.Drawing.Size(394, 125);
            this.lsvInfo.TabIndex = 0;
            this.lsvInfo.UseCompatibleStateImageBehavior = false;
            this.lsvInfo.View = System.Windows.Forms.View.Details;
            this.lsvInfo.SelectedIndexChanged += new System.EventHandler(this.lsvInfo_SelectedIndexChanged);
            this.lsvInfo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lsvInfo_KeyDown);
            this.lsvInfo.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lsvInfo_MouseDoubleClick);
            // 
            // trvCategories
            // 
            this.trvCategories.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.trvCategories.FullRowSelect = true;
            this.trvCategories.HideSelection = false;
            this.trvCategories.Indent = 20;
            this.trvCategories.ItemHeight = 25;
            this.trvCategories.Location = new System.Drawing.Point(6, 24);
            this.trvCategories.Name = "trvCategories";
            this.trvCategories.ShowLines = false;
            this.trvCategories.ShowPlusMinus = false;
            this.trvCategories.ShowRootLines = false;
            this.trvCategories.Size = new System.Drawing.Size(215, 116);
            this.trvCategories.TabIndex = 0;
            this.trvCategories.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.trvCategories_BeforeSelect);
            this.trvCategories.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.trvCategories_AfterSelect);
            // 
            // txtOtherContentRating
            // 
            this.txtOtherContentRating.Location = new System.Drawing.Point(90, 277);
            this.txtOtherContentRating.Name = "txtOtherContentRating";
            this.txtOtherContentRating.Size = new System.Drawing.Size(136, 25);
            this.txtOtherContentRating.TabIndex = 8;
            this.txtOtherContentRating.TextChanged += new System.EventHandler(this.Fields_TextChanged);
            // 
            // rbtnOtherContentRatings
            // 
            this.rbtnOtherContentRatings.AutoSize = true;
            this.rbtnOtherContentRatings.Location = new System.Drawing.Point(22, 278);
            this.rbtnOtherContentRatings.Name = "rbtnOtherContentRatings";
            this.rbtnOtherContentRatings.Size = new System.Drawing.Size(62, 21);
            this.rbtnOtherContentRatings.TabIndex = 7;
            this.rbtnOtherContentRatings.Text = "Other:";
            this.rbtnOtherContentRatings.UseVisualStyleBackColor = true;
            this.rbtnOtherContentRatings.CheckedChanged += new System.EventHandler(this.ContentRatingFields_CheckedChanged);
            // 
            // lblMPAAFilmRatings
            // 
            this.lblMPAAFilmRatings.AutoSize = true;
            this.lblMPAAFilmRatings.Location = new System.Drawing.Point(22, 37);
            this.lblMPAAFilmRatings.Name = "lblMPAAFilmRatings";
            this.lblMPAAFilmRatings.Size = new System.Drawing.Size(114, 17);
            this.lblMPAAFilmRatings.TabIndex = 35;
            this.lblMPAAFilmRatings.Text = "MPAA film ratings:";
            // 
            // rbtnMPAAUR
            // 
            this.rbtnMPAAUR.AutoSize = true;
            this.rbtnMPAAUR.Location = new System.Drawing.Point(22, 235);
            this.rbtnMPAAUR.Name = "rbtnMPAAUR";
            this.rbtnMPAAUR.Size = new System.Drawing.Size(229, 21);
            this.rbtnMPAAUR.TabIndex = 6;
            this.rbtnMPAAUR.TabStop = true;
            this.rbtnMPAAUR.Text = "UR   (Unrated, equal to Not Rated)";
            this.rbtnMPAAUR.UseVisualStyleBackColor = true;
            this.rbtnMPAAUR.CheckedChanged += new System.EventHandler(this.ContentRatingFields_CheckedChanged);
            // 
            // rbtnMPAANC17
            // 
            this.rbtnMPAANC17.AutoSize = true;
            this.rbtnMPAANC17.Location = new System.Drawing.Point(22, 181);
            this.rbtnMPAANC17.Name = "rbtnMPAANC17";
            this.rbtnMPAANC17.Size = new System.Drawing.Size(149, 21);
            this.rbtnMPAANC17.TabIndex = 4;
            this.rbtnMPAANC17.TabStop = true;
            this.rbtnMPAANC17.Text = "NC-17   (Adults Only)";
            this.rbtnMPAANC17.UseVisualStyleBackColor = true;
            this.rbtnMPAANC17.CheckedChanged += new System.EventHandler(this.ContentRatingFields_CheckedChanged);
            // 
            // rbtnMPAAR
            // 
            this.rbtnMPAAR.AutoSize = true;
            this.rbtnMPAAR.Location = new System.Drawing.Point(22, 154);
            this.rbtnMPAAR.Name = "rbtnMPAAR";
            this.rbtnMPAAR.Size = new System.Drawing.Size(112, 21);
            this.rbtnMPAAR.TabIndex = 3;
            this.rbtnMPAAR.TabStop = true;
            this.rbtnMPAAR.Text = "R   (Restricted)";
            this.rbtnMPAAR.UseVisualStyleBackColor = true;
            this.rbtnMPAAR.CheckedChanged += new System.EventHandler(this.ContentRatingFields_CheckedChanged);
            // 
            // rbtnMPAAPG13
            // 
            this.rbtnMPAAPG13.AutoSize = true;
            this.rbtnMPAAPG13.Location = new System.Drawing.Point(22, 127);
            this.rbtnMPAAPG13.Name = "rbtnMPAAPG13";
            this.rbtnMPAAPG13.Size = new System.Drawing.Size(239, 21);
            this.rbtnMPAAPG13.TabIndex = 2;
            this.rbtnMPAAPG13.TabStop = true;
            this.rbtnMPAAPG13.Text = "PG-13   (Parents Strongly Cautioned)";
            this.rbtnMPAAPG13.UseVisualStyleBackColor = true;
            this.rbtnMPAAPG13.CheckedChanged += new System.EventHandler(this.ContentRatingFields_CheckedChanged);
            // 
            // rbtnMPAAPG
            // 
            this.rbtnMPAAPG.AutoSize = true;
            this.rbtnMPAAPG.Location = new System.Drawing.Point(22, 100);
            this.rbtnMPAAPG.Name = "rbtnMPAAPG";
            this.rbtnMPAAPG.Size = new System.Drawing.Size(233, 21);
            this.rbtnMPAAPG.TabIndex = 1;
            this.rbtnMPAAPG.TabStop = true;
            this.rbtnMPAAPG.Text = "PG   (Parental Guidance Suggested)";
            this.rbtnMPAAPG.UseVisualStyleBackColor = true;
            this.rbtnMPAAPG.CheckedChanged += new System.EventHandler(this.ContentRatingFields_CheckedChanged);
            // 
            // rbtnMPAAG
            // 
            this.rbtnMPAAG.AutoSize = true;
            this.rbtnMPAAG.Location = new System.Drawing.Point(22, 73);
            this.rbtnMPAAG.Name = "rbtnMPAAG";
            this.rbtnMPAAG.Size = new System.Drawing.Size(163, 21);
            this.rbtnMPAAG.TabIndex = 0;
            this.rbtnMPAAG.TabStop = true;
            this.rbtnMPAAG.Text = "G   (General Audiences)";
            this.rbtnMPAAG.UseVisualStyleBackColor = true;
            this.rbtnMPAAG.CheckedChanged += new System.EventHandler(this.ContentRatingFields_CheckedChanged);
            // 
            // grpCategories
            // 
            this.grpCategories.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.grpCategories.Controls.Add(this.trvCategories);
            this.grpCategories.Location = new System.Drawing.Point(MG_FULL, 211);
            this.grpCategories.Name = "grpCategories";
            this.grpCategories.Size = new System.Drawing.Size(227, 146);
            this.grpCategories.TabIndex = 0;
            this.grpCategories.TabStop = false;
            this.grpCategories.Text = "Categories";
            this.grpCategories.Visible = false;
            // 
            // grpMultiItems
            // 
            this.grpMultiItems.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpMultiItems.Controls.Add(this.btnInfoMoveDown);
            this.grpMultiItems.Controls.Add(this.btnInfoMoveUp);
            this.grpMultiItems.Controls.Add(this.btnInfoDelete);
            this.grpMultiItems.Controls.Add(this.btnInfoEdit);
            this.grpMultiItems.Controls.Add(this.btnInfoAdd);
            this.grpMultiItems.Controls.Add(this.btnInfoSelectFavorites);
            this.grpMultiItems.Controls.Add(this.btnInfoSelectInverse);
            this.grpMultiItems.Controls.Add(this.btnInfoSelectNone);
            this.grpMultiItems.Controls.Add(this.btnInfoSelectAll);
            this.grpMultiItems.Controls.Add(this.lsvInfo);
            this.grpMultiItems.Location = new System.Drawing.Point(MG_FULL, MG_FULL);
            this.grpMultiItems.Name = "grpMultiItems";
            this.grpMultiItems.Size = new System.Drawing.Size(406, 193);
            this.grpMultiItems.TabIndex = 1;
            this.grpMultiItems.TabStop = false;
            this.grpMultiItems.Text = "###";
            this.grpMultiItems.Visible = false;
            // 
            // btnInfoMoveDown
            // 
            this.btnInfoMoveDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnInfoMoveDown.BackColor = System.Drawing.Color.DarkGray;
            this.btnInfoMoveDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnInfoMoveDown.ForeColor = System.Drawing.Color.Black;
            this.btnInfoMoveDown.Image = global::MovieInfoDownloader.Properties.Resources.btn_16_pointer_down;
            this.btnInfoMoveDown.Location = new System.Drawing.Point(228, 155);
            this.btnInfoMoveDown.Name = "btnInfoMoveDown";
            this.btnInfoMoveDown.Size = new System.Drawing.Size(32, 32);
            this.btnInfoMoveDown.TabIndex = 5;
            this.btnInfoMoveDown.UseVisualStyleBackColor = false;
            this.btnInfoMoveDown.Click += new System.EventHandler(this.MultiItemButtons_Click);
            // 
            // btnInfoMoveUp
            // 
            this.btnInfoMoveUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnInfoMoveUp.BackColor = System.Drawing.Color.DarkGray;
            this.btnInfoMoveUp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnInfoMoveUp.ForeColor = System.Drawing.Color.Black;
            this.btnInfoMoveUp.Image = global::MovieInfoDownloader.Properties.Resources.btn_16_pointer_up;
            this.btnInfoMoveUp.Location = new System.Drawing.Point(262, 155);
            this.btnInfoMoveUp.Name = "btnInfoMoveUp";
            this.btnInfoMoveUp.Size = new System.Drawing.Size(32, 32);
            this.btnInfoMoveUp.TabIndex = 4;
            this.btnInfoMoveUp.UseVisualStyleBackColor = false;
            this.btnInfoMoveUp.Click += new System.EventHandler(this.MultiItemButtons_Click);
            // 
            // btnInfoDelete
            // 
            this.btnInfoDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnInfoDelete.BackColor = System.Drawing.Color.DarkGray;
            this.btnInfoDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnInfoDelete.ForeColor = System.Drawing.Color.Black;
            this.btnInfoDelete.Image = global::MovieInfoDownloader.Properties.Resources.btn_16_trash;
            this.btnInfoDelete.Location = new System.Drawing.Point(300, 155);
            this.btnInfoDelete.Name = "btnInfoDelete";
            this.btnInfoDelete.Size = new System.Drawing.Size(32, 32);
            this.btnInfoDelete.TabIndex = 3;
            this.btnInfoDelete.UseVisualStyleBackColor = false;
            this.btnInfoDelete.Click += new System.EventHandler(this.MultiItemButtons_Click);
            // 
            // btnInfoEdit
            // 
            this.btnInfoEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnInfoEdit.BackColor = System.Drawing.Color.DarkGray;
            this.btnInfoEdit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnInfoEdit.ForeColor = System.Drawing.Color.Black;
            this.btnInfoEdit.Image = global::MovieInfoDownloader.Properties.Resources.btn_16_pencil;
            this.btnInfoEdit.Location = new System.Drawing.Point(334, 155);
            this.btnInfoEdit.Name = "btnInfoEdit";
            this.btnInfoEdit.Size = new System.Drawing.Size(32, 32);
            this.btnInfoEdit.TabIndex = 2;
            this.btnInfoEdit.UseVisualStyleBackColor = false;
            this.btnInfoEdit.Click += new System.EventHandler(this.MultiItemButtons_Click);
            // 
            // btnInfoAdd
            // 
            this.btnInfoAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnInfoAdd.BackColor = System.Drawing.Color.DarkGray;
            this.btnInfoAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnInfoAdd.ForeColor = System.Drawing.Color.Black;
            this.btnInfoAdd.Image = global::MovieInfoDownloader.Properties.Resources.btn_16_plus;
            this.btnInfoAdd.Location = new System.Drawing.Point(368, 155);
            this.btnInfoAdd.Name = "btnInfoAdd";
            this.btnInfoAdd.Size = new System.Drawing.Size(32, 32);
            this.btnInfoAdd.TabIndex = 1;
            this.btnInfoAdd.UseVisualStyleBackColor = false;
            this.btnInfoAdd.Click += new System.EventHandler(this.MultiItemButtons_Click);
            // 
            // btnInfoSelectFavorites
            // 
            this.btnInfoSelectFavorites.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnInfoSelectFavorites.BackColor = System.Drawing.Color.DarkGray;
            this.btnInfoSelectFavorites.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnInfoSelectFavorites.Font = new System.Drawing.Font("Segoe UI", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.btnInfoSelectFavorites.ForeColor = System.Drawing.Color.Black;
            this.btnInfoSelectFavorites.Image = global::MovieInfoDownloader.Properties.Resources.btn_16_heart;
            this.btnInfoSelectFavorites.Location = new System.Drawing.Point(40, 155);
            this.btnInfoSelectFavorites.Name = "btnInfoSelectFavorites";
            this.btnInfoSelectFavorites.Size = new System.Drawing.Size(32, 32);
            this.btnInfoSelectFavorites.TabIndex = 8;
            this.btnInfoSelectFavorites.UseVisualStyleBackColor = false;
            this.btnInfoSelectFavorites.Click += new System.EventHandler(this.MultiItemSelectButtons_Click);
            // 
            // btnInfoSelectInverse
            // 
            this.btnInfoSelectInverse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnInfoSelectInverse.BackColor = System.Drawing.Color.DarkGray;
            this.btnInfoSelectInverse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnInfoSelectInverse.Font = new System.Drawing.Font("Segoe UI", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.btnInfoSelectInverse.ForeColor = System.Drawing.Color.Black;
            this.btnInfoSelectInverse.Image = global::MovieInfoDownloader.Properties.Resources.btn_16_square_half_empty;
            this.btnInfoSelectInverse.Location = new System.Drawing.Point(6, 155);
            this.btnInfoSelectInverse.Name = "btnInfoSelectInverse";
            this.btnInfoSelectInverse.Size = new System.Drawing.Size(32, 32);
            this.btnInfoSelectInverse.TabIndex = 9;
            this.btnInfoSelectInverse.UseVisualStyleBackColor = false;
            this.btnInfoSelectInverse.Click += new System.EventHandler(this.MultiItemSelectButtons_Click);
            // 
            // btnInfoSelectNone
            // 
            this.btnInfoSelectNone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnInfoSelectNone.BackColor = System.Drawing.Color.DarkGray;
            this.btnInfoSelectNone.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnInfoSelectNone.Font = new System.Drawing.Font("Segoe UI", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.btnInfoSelectNone.ForeColor = System.Drawing.Color.Black;
            this.btnInfoSelectNone.Image = global::MovieInfoDownloader.Properties.Resources.btn_16_square_empty;
            this.btnInfoSelectNone.Location = new System.Drawing.Point(74, 155);
            this.btnInfoSelectNone.Name = "btnInfoSelectNone";
            this.btnInfoSelectNone.Size = new System.Drawing.Size(32, 32);
            this.btnInfoSelectNone.TabIndex = 7;
            this.btnInfoSelectNone.UseVisualStyleBackColor = false;
            this.btnInfoSelectNone.Click += new System.EventHandler(this.MultiItemSelectButtons_Click);
            // 
            // btnInfoSelectAll
            // 
            this.btnInfoSelectAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnInfoSelectAll.BackColor = System.Drawing.Color.DarkGray;
            this.btnInfoSelectAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnInfoSelectAll.Font = new System.Drawing.Font("Segoe UI", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.btnInfoSelectAll.ForeColor = System.Drawing.Color.Black;
            this.btnInfoSelectAll.Image = global::MovieInfoDownloader.Properties.Resources.btn_16_square_filled;
            this.btnInfoSelectAll.Location = new System.Drawing.Point(108, 155);
            this.btnInfoSelectAll.Name = "btnInfoSelectAll";
            this.btnInfoSelectAll.Size = new System.Drawing.Size(32, 32);
            this.btnInfoSelectAll.TabIndex = 6;
            this.btnInfoSelectAll.UseVisualStyleBackColor = false;
            this.btnInfoSelectAll.Click += new System.EventHandler(this.MultiItemSelectButtons_Click);
            // 
            // grpContentRating
            // 
            this.grpContentRating.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpContentRating.Controls.Add(this.picOtherContentRatingStatus);
            this.grpContentRating.Controls.Add(this.rbtnMPAANR);
            this.grpContentRating.Controls.Add(this.txtOtherContentRating);
            this.grpContentRating.Controls.Add(this.lblMPAAFilmRatings);
            this.grpContentRating.Controls.Add(this.rbtnOtherContentRatings);
            this.grpContentRating.Controls.Add(this.rbtnMPAAG);
            this.grpContentRating.Controls.Add(this.rbtnMPAAPG);
            this.grpContentRating.Controls.Add(this.rbtnMPAAPG13);
            this.grpContentRating.Controls.Add(this.rbtnMPAAUR);
            this.grpContentRating.Controls.Add(this.rbtnMPAAR);
            this.grpContentRating.Controls.Add(this.rbtnMPAANC17);
            this.grpContentRating.Location = new System.Drawing.Point(424, MG_FULL);
            this.grpContentRating.Name = "grpContentRating";
            this.grpContentRating.Size = new System.Drawing.Size(257, 345);
            this.grpContentRating.TabIndex = 2;
            this.grpContentRating.TabStop = false;
            this.grpContentRating.Text = "###";
            this.grpContentRating.Visible = false;
            // 
            // picOtherContentRatingStatus
            // 
            this.picOtherContentRatingStatus.Location = new System.Drawing.Point(232, 277);
            this.picOtherContentRatingStatus.Name = "picOtherContentRatingStatus";
            this.picOtherContentRatingStatus.Size = new System.Drawing.Size(28, 25);
            this.picOtherContentRatingStatus.TabIndex = 37;
            this.picOtherContentRatingStatus.TabStop = false;
            // 
            // rbtnMPAANR
            // 
            this.rbtnMPAANR.AutoSize = true;
            this.rbtnMPAANR.Location = new System.Drawing.Point(22, 208);
            this.rbtnMPAANR.Name = "rbtnMPAANR";
            this.rbtnMPAANR.Size = new System.Drawing.Size(124, 21);
            this.rbtnMPAANR.TabIndex = 5;
            this.rbtnMPAANR.TabStop = true;
            this.rbtnMPAANR.Text = "NR   (Not Rated)";
            this.rbtnMPAANR.UseVisualStyleBackColor = true;
            this.rbtnMPAANR.CheckedChanged += new System.EventHandler(this.ContentRatingFields_CheckedChanged);
            // 
            // pnlNavigation
            // 
            this.pnlNavigation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlNavigation.Controls.Add(this.lblNavStatus);
            this.pnlNavigation.Controls.Add(this.btnNavNext);
            this.pnlNavigation.Controls.Add(this.btnNavPrevious);
            this.pnlNavigation.Location = new System.Drawing.Point(MG_FULL, 363);
            this.pnlNavigation.Name = "pnlNavigation";
            this.pnlNavigation.Size = new System.Drawing.Size(691, 37);
            this.pnlNavigation.TabIndex = 6;
            this.pnlNavigation.Visible = false;
            // 
            // lblNavStatus
            // 
            this.lblNavStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblNavStatus.Font = new System.Drawing.Font("Segoe UI Semilight", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.lblNavStatus.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblNavStatus.Location = new System.Drawing.Point(3, 0);
            this.lblNavStatus.Name = "lblNavStatus";
            this.lblNavStatus.Size = new System.Drawing.Size(562, 30);
            this.lblNavStatus.TabIndex = 27;
            this.lblNavStatus.Text = "###";
            // 
            // btnNavNext
            // 
            this.btnNavNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNavNext.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.btnNavNext.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.btnNavNext.Image = global::MovieInfoDownloader.Properties.Resources.btn_16_arrow_right;
            this.btnNavNext.Location = new System.Drawing.Point(637, 0);
            this.btnNavNext.Name = "btnNavNext";
            this.btnNavNext.Size = new System.Drawing.Size(54, 30);
            this.btnNavNext.TabIndex = 0;
            this.btnNavNext.UseVisualStyleBackColor = true;
            this.btnNavNext.Click += new System.EventHandler(this.btnNavNext_Click);
            // 
            // btnNavPrevious
            // 
            this.btnNavPrevious.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNavPrevious.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.btnNavPrevious.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.btnNavPrevious.Image = global::MovieInfoDownloader.Properties.Resources.btn_16_arrow_left;
            this.btnNavPrevious.Location = new System.Drawing.Point(577, 0);
            this.btnNavPrevious.Name = "btnNavPrevious";
            this.btnNavPrevious.Size = new System.Drawing.Size(54, 30);
            this.btnNavPrevious.TabIndex = 1;
            this.btnNavPrevious.UseVisualStyleBackColor = true;
            this.btnNavPrevious.Click += new System.EventHandler(this.btnNavPrevious_Click);
            // 
            // grpFields
            // 
            this.grpFields.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpFields.Controls.Add(this.field5);
            this.grpFields.Controls.Add(this.field4);
            this.grpFields.Controls.Add(this.field3);
            this.grpFields.Controls.Add(this.field2);
            this.grpFields.Controls.Add(this.picFieldStatus5);
            this.grpFields.Controls.Add(this.lblField5Title);
            this.grpFields.Controls.Add(this.picFieldStatus4);
            this.grpFields.Controls.Add(this.picFieldStatus3);
            this.grpFields.Controls.Add(this.picFieldStatus2);
            this.grpFields.Controls.Add(this.picFieldStatus1);
            this.grpFields.Controls.Add(this.field1);
            this.grpFields.Controls.Add(this.lblField4Title);
            this.grpFields.Controls.Add(this.pnlPlaceHolderVertical);
            this.grpFields.Controls.Add(this.pnlPlaceHolderHorizontal);
            this.grpFields.Controls.Add(this.lblField3Title);
            this.grpFields.Controls.Add(this.lblField2Title);
            this.grpFields.Controls.Add(this.lblField1Title);
            this.grpFields.Location = new System.Drawing.Point(687, MG_FULL);
            this.grpFields.Name = "grpFields";
            this.grpFields.Size = new System.Drawing.Size(173, 345);
            this.grpFields.TabIndex = 3;
            this.grpFields.TabStop = false;
            this.grpFields.Text = "###";
            this.grpFields.Visible = false;
            // 
            // field5
            // 
            this.field5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.field5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.field5.FormattingEnabled = true;
            this.field5.Location = new System.Drawing.Point(22, 313);
            this.field5.Name = "field5";
            this.field5.Size = new System.Drawing.Size(95, 25);
            this.field5.TabIndex = 4;
            this.field5.SelectedIndexChanged += new System.EventHandler(this.Fields_SelectedIndexChanged);
            this.field5.TextChanged += new System.EventHandler(this.Fields_TextChanged);
            this.field5.Enter += new System.EventHandler(this.Fields_Enter);
            // 
            // field4
            // 
            this.field4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.field4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.field4.FormattingEnabled = true;
            this.field4.Location = new System.Drawing.Point(22, 249);
            this.field4.Name = "field4";
            this.field4.Size = new System.Drawing.Size(95, 25);
            this.field4.TabIndex = 3;
            this.field4.SelectedIndexChanged += new System.EventHandler(this.Fields_SelectedIndexChanged);
            this.field4.TextChanged += new System.EventHandler(this.Fields_TextChanged);
            this.field4.Enter += new System.EventHandler(this.Fields_Enter);
            // 
            // field3
            // 
            this.field3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.field3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.field3.FormattingEnabled = true;
            this.field3.Location = new System.Drawing.Point(22, 185);
            this.field3.Name = "field3";
            this.field3.Size = new System.Drawing.Size(95, 25);
            this.field3.TabIndex = 2;
            this.field3.SelectedIndexChanged += new System.EventHandler(this.Fields_SelectedIndexChanged);
            this.field3.TextChanged += new System.EventHandler(this.Fields_TextChanged);
            this.field3.Enter += new System.EventHandler(this.Fields_Enter);
            // 
            // field2
            // 
            this.field2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.field2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.field2.FormattingEnabled = true;
            this.field2.Location = new System.Drawing.Point(22, 121);
            this.field2.Name = "field2";
            this.field2.Size = new System.Drawing.Size(95, 25);
            this.field2.TabIndex = 1;
            this.field2.SelectedIndexChanged += new System.EventHandler(this.Fields_SelectedIndexChanged);
            this.field2.TextChanged += new System.EventHandler(this.Fields_TextChanged);
            this.field2.Enter += new System.EventHandler(this.Fields_Enter);
            // 
            // picFieldStatus5
            // 
            this.picFieldStatus5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picFieldStatus5.Location = new System.Drawing.Point(123, 313);
            this.picFieldStatus5.Name = "picFieldStatus5";
            this.picFieldStatus5.Size = new System.Drawing.Size(28, 25);
            this.picFieldStatus5.TabIndex = 52;
            this.picFieldStatus5.TabStop = false;
            // 
            // lblField5Title
            // 
            this.lblField5Title.AutoSize = true;
            this.lblField5Title.Location = new System.Drawing.Point(22, 293);
            this.lblField5Title.Name = "lblField5Title";
            this.lblField5Title.Size = new System.Drawing.Size(32, 17);
            this.lblField5Title.TabIndex = 51;
            this.lblField5Title.Text = "###";
            // 
            // picFieldStatus4
            // 
            this.picFieldStatus4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picFieldStatus4.Location = new System.Drawing.Point(123, 249);
            this.picFieldStatus4.Name = "picFieldStatus4";
            this.picFieldStatus4.Size = new System.Drawing.Size(28, 25);
            this.picFieldStatus4.TabIndex = 49;
            this.picFieldStatus4.TabStop = false;
            // 
            // picFieldStatus3
            // 
            this.picFieldStatus3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picFieldStatus3.Location = new System.Drawing.Point(123, 185);
            this.picFieldStatus3.Name = "picFieldStatus3";
            this.picFieldStatus3.Size = new System.Drawing.Size(28, 25);
            this.picFieldStatus3.TabIndex = 48;
            this.picFieldStatus3.TabStop = false;
            // 
            // picFieldStatus2
            // 
            this.picFieldStatus2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picFieldStatus2.Location = new System.Drawing.Point(123, 121);
            this.picFieldStatus2.Name = "picFieldStatus2";
            this.picFieldStatus2.Size = new System.Drawing.Size(28, 25);
            this.picFieldStatus2.TabIndex = 47;
            this.picFieldStatus2.TabStop = false;
            // 
            // picFieldStatus1
            // 
            this.picFieldStatus1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picFieldStatus1.Location = new System.Drawing.Point(123, 57);
            this.picFieldStatus1.Name = "picFieldStatus1";
            this.picFieldStatus1.Size = new System.Drawing.Size(28, 25);
            this.picFieldStatus1.TabIndex = 36;
            this.picFieldStatus1.TabStop = false;
            // 
            // field1
            // 
            this.field1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.field1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.field1.FormattingEnabled = true;
            this.field1.Location = new System.Drawing.Point(22, 57);
            this.field1.Name = "field1";
            this.field1.Size = new System.Drawing.Size(95, 25);
            this.field1.TabIndex = 0;
            this.field1.SelectedIndexChanged += new System.EventHandler(this.Fields_SelectedIndexChanged);
            this.field1.TextChanged += new System.EventHandler(this.Fields_TextChanged);
            this.field1.Enter += new System.EventHandler(this.Fields_Enter);
            // 
            // lblField4Title
            // 
            this.lblField4Title.AutoSize = true;
            this.lblField4Title.Location = new System.Drawing.Point(22, 229);
            this.lblField4Title.Name = "lblField4Title";
            this.lblField4Title.Size = new System.Drawing.Size(32, 17);
            this.lblField4Title.TabIndex = 44;
            this.lblField4Title.Text = "###";
            // 
            // pnlPlaceHolderVertical
            // 
            this.pnlPlaceHolderVertical.BackColor = System.Drawing.SystemColors.Highlight;
            this.pnlPlaceHolderVertical.Location = new System.Drawing.Point(157, 174);
            this.pnlPlaceHolderVertical.MaximumSize = new System.Drawing.Size(10, 100);
            this.pnlPlaceHolderVertical.MinimumSize = new System.Drawing.Size(10, 100);
            this.pnlPlaceHolderVertical.Name = "pnlPlaceHolderVertical";
            this.pnlPlaceHolderVertical.Size = new System.Drawing.Size(10, 100);
            this.pnlPlaceHolderVertical.TabIndex = 37;
            this.pnlPlaceHolderVertical.Visible = false;
            // 
            // pnlPlaceHolderHorizontal
            // 
            this.pnlPlaceHolderHorizontal.BackColor = System.Drawing.SystemColors.Highlight;
            this.pnlPlaceHolderHorizontal.Location = new System.Drawing.Point(96, 225);
            this.pnlPlaceHolderHorizontal.MaximumSize = new System.Drawing.Size(100, 10);
            this.pnlPlaceHolderHorizontal.MinimumSize = new System.Drawing.Size(100, 10);
            this.pnlPlaceHolderHorizontal.Name = "pnlPlaceHolderHorizontal";
            this.pnlPlaceHolderHorizontal.Size = new System.Drawing.Size(100, 10);
            this.pnlPlaceHolderHorizontal.TabIndex = 1;
            this.pnlPlaceHolderHorizontal.Visible = false;
            // 
            // lblField3Title
            // 
            this.lblField3Title.AutoSize = true;
            this.lblField3Title.Location = new System.Drawing.Point(22, 165);
            this.lblField3Title.Name = "lblField3Title";
            this.lblField3Title.Size = new System.Drawing.Size(32, 17);
            this.lblField3Title.TabIndex = 42;
            this.lblField3Title.Text = "###";
            // 
            // lblField2Title
            // 
            this.lblField2Title.AutoSize = true;
            this.lblField2Title.Location = new System.Drawing.Point(22, 101);
            this.lblField2Title.Name = "lblField2Title";
            this.lblField2Title.Size = new System.Drawing.Size(32, 17);
            this.lblField2Title.TabIndex = 40;
            this.lblField2Title.Text = "###";
            // 
            // lblField1Title
            // 
            this.lblField1Title.AutoSize = true;
            this.lblField1Title.Location = new System.Drawing.Point(22, 37);
            this.lblField1Title.Name = "lblField1Title";
            this.lblField1Title.Size = new System.Drawing.Size(32, 17);
            this.lblField1Title.TabIndex = 38;
            this.lblField1Title.Text = "###";
            // 
            // pnlDesc
            // 
            this.pnlDesc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlDesc.BackColor = System.Drawing.Color.Black;
            this.pnlDesc.Controls.Add(this.pnlDescBackground);
            this.pnlDesc.Location = new System.Drawing.Point(245, 211);
            this.pnlDesc.Name = "pnlDesc";
            this.pnlDesc.Size = new System.Drawing.Size(173, 111);
            this.pnlDesc.TabIndex = 7;
            this.pnlDesc.Visible = false;
            // 
            // pnlDescBackground
            // 
            this.pnlDescBackground.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlDescBackground.BackColor = System.Drawing.SystemColors.Window;
            this.pnlDescBackground.Controls.Add(this.lblDesc);
            this.pnlDescBackground.Controls.Add(this.lblDescTitle);
            this.pnlDescBackground.Location = new System.Drawing.Point(6, 7);
            this.pnlDescBackground.Name = "pnlDescBackground";
            this.pnlDescBackground.Size = new System.Drawing.Size(161, 98);
            this.pnlDescBackground.TabIndex = 0;
            // 
            // lblDesc
            // 
            this.lblDesc.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDesc.AutoEllipsis = true;
            this.lblDesc.AutoSize = true;
            this.lblDesc.Location = new System.Drawing.Point(MG_FULL, 32);
            this.lblDesc.Name = "lblDesc";
            this.lblDesc.Size = new System.Drawing.Size(32, 17);
            this.lblDesc.TabIndex = 38;
            this.lblDesc.Text = "###";
            // 
            // lblDescTitle
            // 
            this.lblDescTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDescTitle.AutoEllipsis = true;
            this.lblDescTitle.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblDescTitle.Location = new System.Drawing.Point(MG_FULL, MG_FULL);
            this.lblDescTitle.Name = "lblDescTitle";
            this.lblDescTitle.Size = new System.Drawing.Size(137, 18);
            this.lblDescTitle.TabIndex = 37;
            this.lblDescTitle.Text = "###";
            // 
            // lblBigMessage
            // 
            this.lblBigMessage.AutoSize = true;
            this.lblBigMessage.Font = new System.Drawing.Font("Segoe UI", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.lblBigMessage.Location = new System.Drawing.Point(245, 332);
            this.lblBigMessage.Name = "lblBigMessage";
            this.lblBigMessage.Size = new System.Drawing.Size(45, 25);
            this.lblBigMessage.TabIndex = 39;
            this.lblBigMessage.Text = "###";
            this.lblBigMessage.Visible = false;
            // 
            // frmEditInfo
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(872, 405);
            this.Controls.Add(this.lblBigMessage);
            this.Controls.Add(this.grpMultiItems);
            this.Controls.Add(this.pnlDesc);
            this.Controls.Add(this.grpContentRating);
            this.Controls.Add(this.grpFields);
            this.Controls.Add(this.pnlNavigation);
            this.Controls.Add(this.grpCategories);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmEditInfo";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "###";
            this.Shown += new System.EventHandler(this.frmEditInfo_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmEditInfo_KeyDown);
            this.grpCategories.ResumeLayout(false);
            this.grpMultiItems.ResumeLayout(false);
            this.grpContentRating.ResumeLayout(false);
            this.grpContentRating.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picOtherContentRatingStatus)).EndInit();
            this.pnlNavigation.ResumeLayout(false);
            this.grpFields.ResumeLayout(false);
            this.grpFields.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picFieldStatus5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picFieldStatus4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picFieldStatus3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picFieldStatus2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picFieldStatus1)).EndInit();
            this.pnlDesc.ResumeLayout(false);
            this.pnlDescBackground.ResumeLayout(false);
            this.pnlDescBackground.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
