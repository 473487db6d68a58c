namespace MovieInfoDownloader
{
    partial class frmMain
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.grSearch = new System.Windows.Forms.GroupBox();
            this.btnStopGetInfo = new System.Windows.Forms.Button();
            this.btnGetInfo = new System.Windows.Forms.Button();
            this.btnStopSearch = new System.Windows.Forms.Button();
            this.lblResults = new System.Windows.Forms.Label();
            this.pnlSearchProg = new System.Windows.Forms.Panel();
            this.btnSearch = new System.Windows.Forms.Button();
            this.lsvSearchResults = new System.Windows.Forms.ListView();
            this.colSResRow = new System.Windows.Forms.ColumnHeader();
            this.colSResBrowse = new System.Windows.Forms.ColumnHeader();
            this.colSResTitle = new System.Windows.Forms.ColumnHeader();
            this.lblSearch = new System.Windows.Forms.Label();
            this.txtSearch = new System.Windows.Forms.TextBox();
            this.grIMDBInfo = new System.Windows.Forms.GroupBox();
            this.grIMDBInfoStatistics = new System.Windows.Forms.GroupBox();
            this.lblStatDuration = new System.Windows.Forms.Label();
            this.lblStatPages = new System.Windows.Forms.Label();
            this.grIMDBInfoSave = new System.Windows.Forms.GroupBox();
            this.cmbDefaultSaveFormat = new System.Windows.Forms.ComboBox();
            this.pnlSaveDrag = new System.Windows.Forms.Panel();
            this.btnSave = new System.Windows.Forms.Button();
            this.cmbDefaultFileName = new System.Windows.Forms.ComboBox();
            this.lblDefaultFileName = new System.Windows.Forms.Label();
            this.lblDefaultSaveFormat = new System.Windows.Forms.Label();
            this.pnlInfoProg = new System.Windows.Forms.Panel();
            this.trvInfo = new System.Windows.Forms.TreeView();
            this.mnuMain = new System.Windows.Forms.MenuStrip();
            this.mnuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuFileExit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelpAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.grSearch.SuspendLayout();
            this.grIMDBInfo.SuspendLayout();
            this.grIMDBInfoStatistics.SuspendLayout();
            this.grIMDBInfoSave.SuspendLayout();
            this.mnuMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // grSearch
            // 
            this.grSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.grSearch.Controls.Add(this.btnStopGetInfo);
            this.grSearch.Controls.Add(this.btnGetInfo);
            this.grSearch.Controls.Add(this.btnStopSearch);
            this.grSearch.Controls.Add(this.lblResults);
            this.grSearch.Controls.Add(this.pnlSearchProg);
            this.grSearch.Controls.Add(this.btnSearch);
            this.grSearch.Controls.Add(this.lsvSearchResults);
            this.grSearch.Controls.Add(this.lblSearch);
            this.grSearch.Controls.Add(this.txtSearch);
            this.grSearch.Location = new System.Drawing.Point(12, 31);
            this.grSearch.Name = "grSearch";
            this.grSearch.Size = new System.Drawing.Size(423, 298);
            this.grSearch.TabIndex = 0;
            this.grSearch.TabStop = false;
            this.grSearch.Text = "Find movie on IMDB";
            // 
            // btnStopGetInfo
            // 
            this.btnStopGetInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnStopGetInfo.Location = new System.Drawing.Point(95, 262);
            this.btnStopGetInfo.Name = "btnStopGetInfo";
            this.btnStopGetInfo.Size = new System.Drawing.Size(77, 30);
            this.btnStopGetInfo.TabIndex = 5;
            this.btnStopGetInfo.Text = "Cancel";
            this.btnStopGetInfo.UseVisualStyleBackColor = true;
            this.btnStopGetInfo.Click += new System.EventHandler(this.btnStopGetInfo_Click);
            // 
            // btnGetInfo
            // 
            this.btnGetInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnGetInfo.Font = new System.Drawing.Font("Segoe UI Semibold", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnGetInfo.Location = new System.Drawing.Point(172, 262);
            this.btnGetInfo.Name = "btnGetInfo";
            this.btnGetInfo.Size = new System.Drawing.Size(246, 30);
            this.btnGetInfo.TabIndex = 4;
            this.btnGetInfo.Text = "Retrieve IMDB\'s information";
            this.btnGetInfo.UseVisualStyleBackColor = true;
            this.btnGetInfo.Click += new System.EventHandler(this.btnGetInfo_Click);
            // 
            // btnStopSearch
            // 
            this.btnStopSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnStopSearch.Location = new System.Drawing.Point(225, 78);
            this.btnStopSearch.Name = "btnStopSearch";
            this.btnStopSearch.Size = new System.Drawing.Size(77, 30);
            this.btnStopSearch.TabIndex = 2;
            this.btnStopSearch.Text = "Cancel";
            this.btnStopSearch.UseVisualStyleBackColor = true;
            this.btnStopSearch.Click += new System.EventHandler(this.btnStopSearch_Click);
            // 
            // lblResults
            // 
            this.lblResults.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblResults.AutoEllipsis = true;
            this.lblResults.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblResults.Location = new System.Drawing.Point(6, 122);
            this.lblResults.Name = "lblResults";
            this.lblResults.Size = new System.Drawing.Size(411, 19);
            this.lblResults.TabIndex = 14;
            this.lblResults.Text = "Search results:";
            // 
            // pnlSearchProg
            // 
            this.pnlSearchProg.BackColor = System.Drawing.SystemColors.Highlight;
            this.pnlSearchProg.Location = new System.Drawing.Point(187, 78);
            this.pnlSearchProg.Name = "pnlSearchProg";
            this.pnlSearchProg.Size = new System.Drawing.Size(32, 30);
            this.pnlSearchProg.TabIndex = 12;
            // 
            // btnSearch
            // 
            this.btnSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSearch.Font = new System.Drawing.Font("Segoe UI Semibold", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSearch.Location = new System.Drawing.Point(302, 78);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(116, 30);
            this.btnSearch.TabIndex = 1;
            this.btnSearch.Text = "Search";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // lsvSearchResults
            // 
            this.lsvSearchResults.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lsvSearchResults.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colSResRow,
            this.colSResBrowse,
            this.colSResTitle});
            this.lsvSearchResults.FullRowSelect = true;
            this.lsvSearchResults.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lsvSearchResults.HideSelection = false;
            this.lsvSearchResults.Location = new System.Drawing.Point(6, 144);
            this.lsvSearchResults.MultiSelect = false;
            this.lsvSearchResults.Name = "lsvSearchResults";
            this.lsvSearchResults.ShowItemToolTips = true;
            this.lsvSearchResults.Size = new System.Drawing.Size(411, 112);
            this.lsvSearchResults.TabIndex = 3;
            this.lsvSearchResults.UseCompatibleStateImageBehavior = false;
            this.lsvSearchResults.View = System.Windows.Forms.View.Details;
            this.lsvSearchResults.SelectedIndexChanged += new System.EventHandler(this.lsvSearchResults_SelectedIndexChanged);
            this.lsvSearchResults.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lsvSearchResults_KeyDown);
            this.lsvSearchResults.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lsvSearchResults_MouseClick);
            this.lsvSearchResults.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lsvSearchResults_MouseDoubleClick);
            // 
            // colSResRow
            // 
            this.colSResRow.Text = "#";
            this.colSResRow.Width = 40;
            // 
            // colSResBrowse
            // 
            this.colSResBrowse.Text = "IMDB";
            this.colSResBrowse.Width = 46;
            // 
            // colSResTitle
            // 
            this.colSResTitle.Text = "Title";
            this.colSResTitle.Width = 300;
            // 
            // lblSearch
            // 
            this.lblSearch.AutoSize = true;
            this.lblSearch.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSearch.Location = new System.Drawing.Point(6, 27);
            this.lblSearch.Name = "lblSearch";
            this.lblSearch.Size = new System.Drawing.Size(85, 17);
            this.lblSearch.TabIndex = 10;
            this.lblSearch.Text = "Search IMDB:";
            // 
            // txtSearch
            // 
            this.txtSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSearch.Location = new System.Drawing.Point(6, 47);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.Size = new System.Drawing.Size(411, 25);
            this.txtSearch.TabIndex = 0;
            this.txtSearch.TextChanged += new System.EventHandler(this.txtSearch_TextChanged);
            this.txtSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSearch_KeyDown);
            // 
            // grIMDBInfo
            // 
            this.grIMDBInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grIMDBInfo.Controls.Add(this.grIMDBInfoStatistics);
            this.grIMDBInfo.Controls.Add(this.grIMDBInfoSave);
            this.grIMDBInfo.Controls.Add(this.pnlInfoProg);
            this.grIMDBInfo.Controls.Add(this.trvInfo);
            this.grIMDBInfo.Location = new System.Drawing.Point(441, 31);
            this.grIMDBInfo.Name = "grIMDBInfo";
            this.grIMDBInfo.Size = new System.Drawing.Size(465, 298);
            this.grIMDBInfo.TabIndex = 1;
            this.grIMDBInfo.TabStop = false;
            this.grIMDBInfo.Text = "IMDB information";
            // 
            // grIMDBInfoStatistics
            // 
            this.grIMDBInfoStatistics.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grIMDBInfoStatistics.Controls.Add(this.lblStatDuration);
            this.grIMDBInfoStatistics.Controls.Add(this.lblStatPages);
            this.grIMDBInfoStatistics.Location = new System.Drawing.Point(6, 147);
            this.grIMDBInfoStatistics.Name = "grIMDBInfoStatistics";
            this.grIMDBInfoStatistics.Size = new System.Drawing.Size(453, 76);
            this.grIMDBInfoStatistics.TabIndex = 2;
            this.grIMDBInfoStatistics.TabStop = false;
            this.grIMDBInfoStatistics.Text = "Retrieval statistics";
            // 
            // lblStatDuration
            // 
            this.lblStatDuration.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblStatDuration.AutoEllipsis = true;
            this.lblStatDuration.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStatDuration.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblStatDuration.Location = new System.Drawing.Point(6, 49);
            this.lblStatDuration.Name = "lblStatDuration";
            this.lblStatDuration.Size = new System.Drawing.Size(441, 18);
            this.lblStatDuration.TabIndex = 21;
            this.lblStatDuration.Text = "###";
            // 
            // lblStatPages
            // 
            this.lblStatPages.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblStatPages.AutoEllipsis = true;
            this.lblStatPages.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStatPages.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblStatPages.Location = new System.Drawing.Point(6, 26);
            this.lblStatPages.Name = "lblStatPages";
            this.lblStatPages.Size = new System.Drawing.Size(441, 18);
            this.lblStatPages.TabIndex = 23;
            this.lblStatPages.Text = "###";
            // 
            // grIMDBInfoSave
            // 
            this.grIMDBInfoSave.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grIMDBInfoSave.Controls.Add(this.cmbDefaultSaveFormat);
            this.grIMDBInfoSave.Controls.Add(this.pnlSaveDrag);
            this.grIMDBInfoSave.Controls.Add(this.btnSave);
            this.grIMDBInfoSave.Controls.Add(this.cmbDefaultFileName);
            this.grIMDBInfoSave.Controls.Add(this.lblDefaultFileName);
            this.grIMDBInfoSave.Controls.Add(this.lblDefaultSaveFormat);
            this.grIMDBInfoSave.Location = new System.Drawing.Point(6, 229);
            this.grIMDBInfoSave.Name = "grIMDBInfoSave";
            this.grIMDBInfoSave.Size = new System.Drawing.Size(453, 63);
            this.grIMDBInfoSave.TabIndex = 1;
            this.grIMDBInfoSave.TabStop = false;
            this.grIMDBInfoSave.Text = "Save information to disk";
            this.grIMDBInfoSave.Resize += new System.EventHandler(this.grIMDBInfoSave_Resize);
            // 
            // cmbDefaultSaveFormat
            // 
            this.cmbDefaultSaveFormat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbDefaultSaveFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDefaultSaveFormat.FormattingEnabled = true;
            this.cmbDefaultSaveFormat.Location = new System.Drawing.Point(303, 30);
            this.cmbDefaultSaveFormat.Name = "cmbDefaultSaveFormat";
            this.cmbDefaultSaveFormat.Size = new System.Drawing.Size(31, 25);
            this.cmbDefaultSaveFormat.TabIndex = 1;
            // 
            // pnlSaveDrag
            // 
            this.pnlSaveDrag.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlSaveDrag.BackColor = System.Drawing.SystemColors.ControlDark;
            this.pnlSaveDrag.BackgroundImage = global::MovieInfoDownloader.Properties.Resources.btn_16_drag;
            this.pnlSaveDrag.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pnlSaveDrag.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlSaveDrag.Location = new System.Drawing.Point(419, 28);
            this.pnlSaveDrag.Name = "pnlSaveDrag";
            this.pnlSaveDrag.Size = new System.Drawing.Size(28, 28);
            this.pnlSaveDrag.TabIndex = 24;
            this.pnlSaveDrag.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnlSaveDrag_MouseDown);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Location = new System.Drawing.Point(340, 27);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(77, 30);
            this.btnSave.TabIndex = 2;
            this.btnSave.Text = "Save...";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.SaveAs_Click);
            // 
            // cmbDefaultFileName
            // 
            this.cmbDefaultFileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbDefaultFileName.FormattingEnabled = true;
            this.cmbDefaultFileName.Location = new System.Drawing.Point(121, 30);
            this.cmbDefaultFileName.Name = "cmbDefaultFileName";
            this.cmbDefaultFileName.Size = new System.Drawing.Size(45, 25);
            this.cmbDefaultFileName.TabIndex = 0;
            // 
            // lblDefaultFileName
            // 
            this.lblDefaultFileName.AutoSize = true;
            this.lblDefaultFileName.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDefaultFileName.Location = new System.Drawing.Point(6, 33);
            this.lblDefaultFileName.Name = "lblDefaultFileName";
            this.lblDefaultFileName.Size = new System.Drawing.Size(109, 17);
            this.lblDefaultFileName.TabIndex = 21;
            this.lblDefaultFileName.Text = "Default file name:";
            // 
            // lblDefaultSaveFormat
            // 
            this.lblDefaultSaveFormat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDefaultSaveFormat.AutoSize = true;
            this.lblDefaultSaveFormat.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDefaultSaveFormat.Location = new System.Drawing.Point(172, 33);
            this.lblDefaultSaveFormat.Name = "lblDefaultSaveFormat";
            this.lblDefaultSaveFormat.Size = new System.Drawing.Size(125, 17);
            this.lblDefaultSaveFormat.TabIndex = 23;
            this.lblDefaultSaveFormat.Text = "Default save format:";
            // 
            // pnlInfoProg
            // 
            this.pnlInfoProg.BackColor = System.Drawing.SystemColors.Highlight;
            this.pnlInfoProg.Location = new System.Drawing.Point(427, 27);
            this.pnlInfoProg.Name = "pnlInfoProg";
            this.pnlInfoProg.Size = new System.Drawing.Size(32, 30);
            this.pnlInfoProg.TabIndex = 13;
            // 
            // trvInfo
            // 
            this.trvInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.trvInfo.HideSelection = false;
            this.trvInfo.Location = new System.Drawing.Point(6, 26);
            this.trvInfo.Name = "trvInfo";
            this.trvInfo.ShowNodeToolTips = true;
            this.trvInfo.Size = new System.Drawing.Size(453, 114);
            this.trvInfo.TabIndex = 0;
            this.trvInfo.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.trvInfo_NodeMouseClick);
            // 
            // mnuMain
            // 
            this.mnuMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFile,
            this.mnuHelp});
            this.mnuMain.Location = new System.Drawing.Point(0, 0);
            this.mnuMain.Name = "mnuMain";
            this.mnuMain.Size = new System.Drawing.Size(918, 24);
            this.mnuMain.TabIndex = 2;
            this.mnuMain.Text = "Menu Bar";
            // 
            // mnuFile
            // 
            this.mnuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFileSaveAs,
            this.toolStripMenuItem1,
            this.mnuFileExit});
            this.mnuFile.Name = "mnuFile";
            this.mnuFile.Size = new System.Drawing.Size(37, 20);
            this.mnuFile.Text = "&File";
            // 
            // mnuFileSaveAs
            // 
            this.mnuFileSaveAs.Name = "mnuFileSaveAs";
            this.mnuFileSaveAs.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.mnuFileSaveAs.Size = new System.Drawing.Size(229, 22);
            this.mnuFileSaveAs.Text = "&Save Information As...";
            this.mnuFileSaveAs.Click += new System.EventHandler(this.SaveAs_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(226, 6);
            // 
            // mnuFileExit
            // 
            this.mnuFileExit.Name = "mnuFileExit";
            this.mnuFileExit.ShortcutKeyDisplayString = "Alt+F4";
            this.mnuFileExit.Size = new System.Drawing.Size(229, 22);
            this.mnuFileExit.Text = "E&xit";
            this.mnuFileExit.Click += new System.EventHandler(this.mnuFileExit_Click);
            // 
            // mnuHelp
            // 
            this.mnuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuHelpAbout});
            this.mnuHelp.Name = "mnuHelp";
            this.mnuHelp.Size = new System.Drawing.Size(44, 20);
            this.mnuHelp.Text = "&Help";
            // 
            // mnuHelpAbout
            // 
            this.mnuHelpAbout.Name = "mnuHelpAbout";
            this.mnuHelpAbout.Size = new System.Drawing.Size(116, 22);
            this.mnuHelpAbout.Text = "&About...";
            this.mnuHelpAbout.Click += new System.EventHandler(this.mnuHelpAbout_Click);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(918, 341);
            this.Controls.Add(this.grIMDBInfo);
            this.Controls.Add(this.grSearch);
            this.Controls.Add(this.mnuMain);
            this.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MainMenuStrip = this.mnuMain;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "frmMain";
            this.Text = "###";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmMain_FormClosed);
            this.grSearch.ResumeLayout(false);
            this.grSearch.PerformLayout();
            this.grIMDBInfo.ResumeLayout(false);
            this.grIMDBInfoStatistics.ResumeLayout(false);
            this.grIMDBInfoSave.ResumeLayout(false);
            this.grIMDBInfoSave.PerformLayout();
            this.mnuMain.ResumeLayout(false);
            this.mnuMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.GroupBox grSearch;
        private System.Windows.Forms.Label lblResults;
        private System.Windows.Forms.Panel pnlSearchProg;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.ListView lsvSearchResults;
        private System.Windows.Forms.ColumnHeader colSResRow;
        private System.Windows.Forms.ColumnHeader colSResBrowse;
        private System.Windows.Forms.ColumnHeader colSResTitle;
        private System.Windows.Forms.Label lblSearch;
        private System.Windows.Forms.TextBox txtSearch;
        private System.Windows.Forms.GroupBox grIMDBInfo;
        private System.Windows.Forms.Button btnStopSearch;
        private System.Windows.Forms.Panel pnlInfoProg;
        private System.Windows.Forms.Button btnGetInfo;
        private System.Windows.Forms.Button btnStopGetInfo;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Label lblDefaultFileName;
        private System.Windows.Forms.Label lblDefaultSaveFormat;
        private System.Windows.Forms.ComboBox cmbDefaultFileName;
        private System.Windows.Forms.GroupBox grIMDBInfoSave;
        private System.Windows.Forms.TreeView trvInfo;
        private System.Windows.Forms.GroupBox grIMDBInfoStatistics;
        private System.Windows.Forms.Label lblStatDuration;
        private System.Windows.Forms.Label lblStatPages;
        private System.Windows.Forms.Panel pnlSaveDrag;
        private System.Windows.Forms.ComboBox cmbDefaultSaveFormat;
        private System.Windows.Forms.MenuStrip mnuMain;
        private System.Windows.Forms.ToolStripMenuItem mnuFile;
        private System.Windows.Forms.ToolStripMenuItem mnuFileSaveAs;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem mnuFileExit;
        private System.Windows.Forms.ToolStripMenuItem mnuHelp;
        private System.Windows.Forms.ToolStripMenuItem mnuHelpAbout;
    }
}
