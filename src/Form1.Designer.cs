namespace CSMW_Editor
{
    partial class Form1
    {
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.picTileSet = new System.Windows.Forms.PictureBox();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.otherToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tilesetEditorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.entityListEditorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.titleScreenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.emulateAtEntryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.emulateAtCheckpointToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.emulateAtCursorPositionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.madeByPrivotorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.picLevel = new System.Windows.Forms.PictureBox();
            this.hScrollBar1 = new System.Windows.Forms.HScrollBar();
            this.listTools = new System.Windows.Forms.ListBox();
            this.lblTool = new System.Windows.Forms.Label();
            this.picTileSelected = new System.Windows.Forms.PictureBox();
            this.btnToolDesc = new System.Windows.Forms.Button();
            this.picMultiSelect = new System.Windows.Forms.PictureBox();
            this.lblSelectedDescription = new System.Windows.Forms.Label();
            this.panelHotkeys = new System.Windows.Forms.Panel();
            this.panelBaseModel = new System.Windows.Forms.Panel();
            this.panelDoor = new System.Windows.Forms.Panel();
            this.btnDoorGoto = new System.Windows.Forms.Button();
            this.txtDoorHexB = new System.Windows.Forms.TextBox();
            this.lblDoorDest = new System.Windows.Forms.Label();
            this.lblDoorDesc = new System.Windows.Forms.Label();
            this.listDoorNumber = new System.Windows.Forms.ListBox();
            this.listDoorSource = new System.Windows.Forms.ListBox();
            this.musicSelectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panelPath = new System.Windows.Forms.Panel();
            this.listPath = new System.Windows.Forms.ListBox();
            this.lblPathNumber = new System.Windows.Forms.Label();
            this.fontDialog1 = new System.Windows.Forms.FontDialog();
            this.lblPathNode = new System.Windows.Forms.Label();
            this.listPathNode = new System.Windows.Forms.ListBox();
            this.comboPathSprite = new System.Windows.Forms.ComboBox();
            this.lblPathSprite = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.picTileSet)).BeginInit();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTileSelected)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picMultiSelect)).BeginInit();
            this.panelHotkeys.SuspendLayout();
            this.panelDoor.SuspendLayout();
            this.panelPath.SuspendLayout();
            this.SuspendLayout();
            // 
            // picTileSet
            // 
            this.picTileSet.Location = new System.Drawing.Point(530, 33);
            this.picTileSet.Name = "picTileSet";
            this.picTileSet.Size = new System.Drawing.Size(256, 256);
            this.picTileSet.TabIndex = 0;
            this.picTileSet.TabStop = false;
            this.picTileSet.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picTileSet_MouseDown);
            this.picTileSet.MouseMove += new System.Windows.Forms.MouseEventHandler(this.picTileSet_MouseMove);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.stageToolStripMenuItem,
            this.optionsToolStripMenuItem,
            this.otherToolStripMenuItem,
            this.toolStripMenuItem3});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(800, 24);
            this.menuStrip1.TabIndex = 1;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.toolStripMenuItem1,
            this.saveToolStripMenuItem,
            this.saveAsToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new System.Drawing.Size(138, 22);
            this.openToolStripMenuItem.Text = "Open";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(135, 6);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(138, 22);
            this.saveToolStripMenuItem.Text = "Save";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.Size = new System.Drawing.Size(138, 22);
            this.saveAsToolStripMenuItem.Text = "Save As...";
            this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.saveAsToolStripMenuItem_Click);
            // 
            // stageToolStripMenuItem
            // 
            this.stageToolStripMenuItem.Name = "stageToolStripMenuItem";
            this.stageToolStripMenuItem.Size = new System.Drawing.Size(48, 20);
            this.stageToolStripMenuItem.Text = "Stage";
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            this.optionsToolStripMenuItem.Size = new System.Drawing.Size(61, 20);
            this.optionsToolStripMenuItem.Text = "Options";
            // 
            // otherToolStripMenuItem
            // 
            this.otherToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tilesetEditorToolStripMenuItem,
            this.entityListEditorToolStripMenuItem,
            this.titleScreenToolStripMenuItem,
            this.musicSelectToolStripMenuItem,
            this.toolStripMenuItem2,
            this.emulateAtEntryToolStripMenuItem,
            this.emulateAtCheckpointToolStripMenuItem,
            this.emulateAtCursorPositionToolStripMenuItem});
            this.otherToolStripMenuItem.Name = "otherToolStripMenuItem";
            this.otherToolStripMenuItem.Size = new System.Drawing.Size(49, 20);
            this.otherToolStripMenuItem.Text = "Other";
            // 
            // tilesetEditorToolStripMenuItem
            // 
            this.tilesetEditorToolStripMenuItem.Name = "tilesetEditorToolStripMenuItem";
            this.tilesetEditorToolStripMenuItem.Size = new System.Drawing.Size(231, 22);
            this.tilesetEditorToolStripMenuItem.Text = "Tileset editor";
            this.tilesetEditorToolStripMenuItem.Click += new System.EventHandler(this.tilesetEditorToolStripMenuItem_Click);
            // 
            // entityListEditorToolStripMenuItem
            // 
            this.entityListEditorToolStripMenuItem.Name = "entityListEditorToolStripMenuItem";
            this.entityListEditorToolStripMenuItem.Size = new System.Drawing.Size(231, 22);
            this.entityListEditorToolStripMenuItem.Text = "Entity list editor";
            this.entityListEditorToolStripMenuItem.Click += new System.EventHandler(this.entityListEditorToolStripMenuItem_Click);
            // 
            // titleScreenToolStripMenuItem
            // 
            this.titleScreenToolStripMenuItem.Name = "titleScreenToolStripMenuItem";
            this.titleScreenToolStripMenuItem.Size = new System.Drawing.Size(231, 22);
            this.titleScreenToolStripMenuItem.Text = "Title screen";
            this.titleScreenToolStripMenuItem.Click += new System.EventHandler(this.titleScreenToolStripMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(228, 6);
            this.toolStripMenuItem2.Visible = false;
            // 
            // emulateAtEntryToolStripMenuItem
            // 
            this.emulateAtEntryToolStripMenuItem.Name = "emulateAtEntryToolStripMenuItem";
            this.emulateAtEntryToolStripMenuItem.Size = new System.Drawing.Size(212, 22);
            this.emulateAtEntryToolStripMenuItem.Text = "Emulate at entry";
            this.emulateAtEntryToolStripMenuItem.Visible = false;
            this.emulateAtEntryToolStripMenuItem.Click += new System.EventHandler(this.emulateAtEntryToolStripMenuItem_Click);
            // 
            // emulateAtCheckpointToolStripMenuItem
            // 
            this.emulateAtCheckpointToolStripMenuItem.Name = "emulateAtCheckpointToolStripMenuItem";
            this.emulateAtCheckpointToolStripMenuItem.Size = new System.Drawing.Size(212, 22);
            this.emulateAtCheckpointToolStripMenuItem.Text = "Emulate at checkpoint";
            this.emulateAtCheckpointToolStripMenuItem.Visible = false;
            // 
            // emulateAtCursorPositionToolStripMenuItem
            // 
            this.emulateAtCursorPositionToolStripMenuItem.Name = "emulateAtCursorPositionToolStripMenuItem";
            this.emulateAtCursorPositionToolStripMenuItem.Size = new System.Drawing.Size(212, 22);
            this.emulateAtCursorPositionToolStripMenuItem.Text = "Emulate at cursor position";
            this.emulateAtCursorPositionToolStripMenuItem.Visible = false;
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.madeByPrivotorToolStripMenuItem});
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(24, 20);
            this.toolStripMenuItem3.Text = "?";
            // 
            // madeByPrivotorToolStripMenuItem
            // 
            this.madeByPrivotorToolStripMenuItem.Name = "madeByPrivotorToolStripMenuItem";
            this.madeByPrivotorToolStripMenuItem.Size = new System.Drawing.Size(176, 22);
            this.madeByPrivotorToolStripMenuItem.Text = "Made by Privotor";
            // 
            // picLevel
            // 
            this.picLevel.Location = new System.Drawing.Point(12, 33);
            this.picLevel.Name = "picLevel";
            this.picLevel.Size = new System.Drawing.Size(512, 448);
            this.picLevel.TabIndex = 2;
            this.picLevel.TabStop = false;
            this.picLevel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picLevel_MouseDown);
            this.picLevel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.picLevel_MouseMove);
            this.picLevel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.picLevel_MouseUp);
            // 
            // hScrollBar1
            // 
            this.hScrollBar1.LargeChange = 32;
            this.hScrollBar1.Location = new System.Drawing.Point(12, 484);
            this.hScrollBar1.Maximum = 128;
            this.hScrollBar1.Name = "hScrollBar1";
            this.hScrollBar1.Size = new System.Drawing.Size(512, 17);
            this.hScrollBar1.TabIndex = 3;
            this.hScrollBar1.ValueChanged += new System.EventHandler(this.hScrollBar1_ValueChanged);
            // 
            // listTools
            // 
            this.listTools.FormattingEnabled = true;
            this.listTools.Location = new System.Drawing.Point(530, 308);
            this.listTools.Name = "listTools";
            this.listTools.Size = new System.Drawing.Size(120, 173);
            this.listTools.TabIndex = 4;
            this.listTools.SelectedValueChanged += new System.EventHandler(this.listTools_SelectedValueChanged);
            // 
            // lblTool
            // 
            this.lblTool.AutoSize = true;
            this.lblTool.Location = new System.Drawing.Point(530, 292);
            this.lblTool.Name = "lblTool";
            this.lblTool.Size = new System.Drawing.Size(36, 13);
            this.lblTool.TabIndex = 5;
            this.lblTool.Text = "Tools:";
            // 
            // picTileSelected
            // 
            this.picTileSelected.Location = new System.Drawing.Point(530, 33);
            this.picTileSelected.Name = "picTileSelected";
            this.picTileSelected.Size = new System.Drawing.Size(16, 16);
            this.picTileSelected.TabIndex = 6;
            this.picTileSelected.TabStop = false;
            // 
            // btnToolDesc
            // 
            this.btnToolDesc.Location = new System.Drawing.Point(533, 487);
            this.btnToolDesc.Name = "btnToolDesc";
            this.btnToolDesc.Size = new System.Drawing.Size(117, 23);
            this.btnToolDesc.TabIndex = 7;
            this.btnToolDesc.Text = "Tool description";
            this.btnToolDesc.UseVisualStyleBackColor = true;
            this.btnToolDesc.Click += new System.EventHandler(this.btnToolDesc_Click);
            // 
            // picMultiSelect
            // 
            this.picMultiSelect.Location = new System.Drawing.Point(3, 3);
            this.picMultiSelect.Name = "picMultiSelect";
            this.picMultiSelect.Size = new System.Drawing.Size(128, 128);
            this.picMultiSelect.TabIndex = 8;
            this.picMultiSelect.TabStop = false;
            this.picMultiSelect.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picMultiSelect_MouseDown);
            this.picMultiSelect.MouseMove += new System.Windows.Forms.MouseEventHandler(this.picMultiSelect_MouseMove);
            // 
            // lblSelectedDescription
            // 
            this.lblSelectedDescription.AutoSize = true;
            this.lblSelectedDescription.Location = new System.Drawing.Point(3, 134);
            this.lblSelectedDescription.MaximumSize = new System.Drawing.Size(128, 64);
            this.lblSelectedDescription.Name = "lblSelectedDescription";
            this.lblSelectedDescription.Size = new System.Drawing.Size(35, 13);
            this.lblSelectedDescription.TabIndex = 9;
            this.lblSelectedDescription.Text = "label1";
            // 
            // panelHotkeys
            // 
            this.panelHotkeys.Controls.Add(this.picMultiSelect);
            this.panelHotkeys.Controls.Add(this.lblSelectedDescription);
            this.panelHotkeys.Location = new System.Drawing.Point(26, 266);
            this.panelHotkeys.Name = "panelHotkeys";
            this.panelHotkeys.Size = new System.Drawing.Size(139, 202);
            this.panelHotkeys.TabIndex = 10;
            this.panelHotkeys.Visible = false;
            // 
            // panelBaseModel
            // 
            this.panelBaseModel.Location = new System.Drawing.Point(656, 308);
            this.panelBaseModel.Name = "panelBaseModel";
            this.panelBaseModel.Size = new System.Drawing.Size(130, 202);
            this.panelBaseModel.TabIndex = 10;
            this.panelBaseModel.Visible = false;
            // 
            // panelDoor
            // 
            this.panelDoor.Controls.Add(this.btnDoorGoto);
            this.panelDoor.Controls.Add(this.txtDoorHexB);
            this.panelDoor.Controls.Add(this.lblDoorDest);
            this.panelDoor.Controls.Add(this.lblDoorDesc);
            this.panelDoor.Controls.Add(this.listDoorNumber);
            this.panelDoor.Controls.Add(this.listDoorSource);
            this.panelDoor.Location = new System.Drawing.Point(171, 266);
            this.panelDoor.Name = "panelDoor";
            this.panelDoor.Size = new System.Drawing.Size(130, 202);
            this.panelDoor.TabIndex = 10;
            this.panelDoor.Visible = false;
            // 
            // btnDoorGoto
            // 
            this.btnDoorGoto.Location = new System.Drawing.Point(67, 131);
            this.btnDoorGoto.Name = "btnDoorGoto";
            this.btnDoorGoto.Size = new System.Drawing.Size(60, 22);
            this.btnDoorGoto.TabIndex = 5;
            this.btnDoorGoto.Text = "Go to";
            this.btnDoorGoto.UseVisualStyleBackColor = true;
            this.btnDoorGoto.Click += new System.EventHandler(this.btnDoorGoto_Click);
            // 
            // txtDoorHexB
            // 
            this.txtDoorHexB.Enabled = false;
            this.txtDoorHexB.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Bold);
            this.txtDoorHexB.Location = new System.Drawing.Point(3, 179);
            this.txtDoorHexB.Name = "txtDoorHexB";
            this.txtDoorHexB.Size = new System.Drawing.Size(124, 21);
            this.txtDoorHexB.TabIndex = 4;
            this.txtDoorHexB.Text = "00 11 22 33";
            this.txtDoorHexB.TextChanged += new System.EventHandler(this.txtDoorHexB_TextChanged);
            // 
            // lblDoorDest
            // 
            this.lblDoorDest.AutoSize = true;
            this.lblDoorDest.Location = new System.Drawing.Point(3, 163);
            this.lblDoorDest.Name = "lblDoorDest";
            this.lblDoorDest.Size = new System.Drawing.Size(89, 13);
            this.lblDoorDest.TabIndex = 3;
            this.lblDoorDest.Text = "Stage destination";
            // 
            // lblDoorDesc
            // 
            this.lblDoorDesc.AutoSize = true;
            this.lblDoorDesc.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDoorDesc.Location = new System.Drawing.Point(3, 0);
            this.lblDoorDesc.Name = "lblDoorDesc";
            this.lblDoorDesc.Size = new System.Drawing.Size(112, 16);
            this.lblDoorDesc.TabIndex = 2;
            this.lblDoorDesc.Text = "Source   Door";
            // 
            // listDoorNumber
            // 
            this.listDoorNumber.FormattingEnabled = true;
            this.listDoorNumber.Items.AddRange(new object[] {
            "Door 0",
            "Door 1",
            "Door 2",
            "Door 3",
            "Door 4",
            "Door 5",
            "Door 6",
            "Door 7"});
            this.listDoorNumber.Location = new System.Drawing.Point(67, 19);
            this.listDoorNumber.Name = "listDoorNumber";
            this.listDoorNumber.Size = new System.Drawing.Size(60, 108);
            this.listDoorNumber.TabIndex = 1;
            this.listDoorNumber.SelectedIndexChanged += new System.EventHandler(this.listDoorNumber_SelectedIndexChanged);
            // 
            // listDoorSource
            // 
            this.listDoorSource.FormattingEnabled = true;
            this.listDoorSource.Location = new System.Drawing.Point(3, 19);
            this.listDoorSource.Name = "listDoorSource";
            this.listDoorSource.Size = new System.Drawing.Size(60, 134);
            this.listDoorSource.TabIndex = 0;
            this.listDoorSource.SelectedIndexChanged += new System.EventHandler(this.listDoorSource_SelectedIndexChanged);
            // 
            // musicSelectToolStripMenuItem
            // 
            this.musicSelectToolStripMenuItem.Name = "musicSelectToolStripMenuItem";
            this.musicSelectToolStripMenuItem.Size = new System.Drawing.Size(231, 22);
            this.musicSelectToolStripMenuItem.Text = "Music select";
            this.musicSelectToolStripMenuItem.Click += new System.EventHandler(this.musicSelectToolStripMenuItem_Click);
            // 
            // panelPath
            // 
            this.panelPath.Controls.Add(this.comboPathSprite);
            this.panelPath.Controls.Add(this.listPathNode);
            this.panelPath.Controls.Add(this.lblPathSprite);
            this.panelPath.Controls.Add(this.lblPathNode);
            this.panelPath.Controls.Add(this.lblPathNumber);
            this.panelPath.Controls.Add(this.listPath);
            this.panelPath.Location = new System.Drawing.Point(307, 266);
            this.panelPath.Name = "panelPath";
            this.panelPath.Size = new System.Drawing.Size(139, 202);
            this.panelPath.TabIndex = 10;
            this.panelPath.Visible = false;
            // 
            // listPath
            // 
            this.listPath.FormattingEnabled = true;
            this.listPath.Location = new System.Drawing.Point(3, 19);
            this.listPath.Name = "listPath";
            this.listPath.Size = new System.Drawing.Size(60, 134);
            this.listPath.TabIndex = 0;
            this.listPath.SelectedIndexChanged += new System.EventHandler(this.listPath_SelectedIndexChanged);
            // 
            // lblPathNumber
            // 
            this.lblPathNumber.AutoSize = true;
            this.lblPathNumber.Font = new System.Drawing.Font("Courier New", 9.75F);
            this.lblPathNumber.Location = new System.Drawing.Point(0, 3);
            this.lblPathNumber.Name = "lblPathNumber";
            this.lblPathNumber.Size = new System.Drawing.Size(48, 16);
            this.lblPathNumber.TabIndex = 1;
            this.lblPathNumber.Text = "Path#";
            // 
            // lblPathNode
            // 
            this.lblPathNode.AutoSize = true;
            this.lblPathNode.Font = new System.Drawing.Font("Courier New", 9.75F);
            this.lblPathNode.Location = new System.Drawing.Point(66, 3);
            this.lblPathNode.Name = "lblPathNode";
            this.lblPathNode.Size = new System.Drawing.Size(48, 16);
            this.lblPathNode.TabIndex = 2;
            this.lblPathNode.Text = "Node#";
            // 
            // listPathNode
            // 
            this.listPathNode.FormattingEnabled = true;
            this.listPathNode.Location = new System.Drawing.Point(69, 19);
            this.listPathNode.Name = "listPathNode";
            this.listPathNode.Size = new System.Drawing.Size(60, 134);
            this.listPathNode.TabIndex = 3;
            this.listPathNode.SelectedIndexChanged += new System.EventHandler(this.listPathNode_SelectedIndexChanged);
            // 
            // comboPathSprite
            // 
            this.comboPathSprite.FormattingEnabled = true;
            this.comboPathSprite.Location = new System.Drawing.Point(3, 178);
            this.comboPathSprite.Name = "comboPathSprite";
            this.comboPathSprite.Size = new System.Drawing.Size(126, 21);
            this.comboPathSprite.TabIndex = 4;
            this.comboPathSprite.SelectedIndexChanged += new System.EventHandler(this.comboPathSprite_SelectedIndexChanged);
            // 
            // lblPathSprite
            // 
            this.lblPathSprite.AutoSize = true;
            this.lblPathSprite.Font = new System.Drawing.Font("Courier New", 9.75F);
            this.lblPathSprite.Location = new System.Drawing.Point(3, 159);
            this.lblPathSprite.Name = "lblPathSprite";
            this.lblPathSprite.Size = new System.Drawing.Size(80, 16);
            this.lblPathSprite.TabIndex = 2;
            this.lblPathSprite.Text = "Animation";
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 514);
            this.Controls.Add(this.panelDoor);
            this.Controls.Add(this.panelPath);
            this.Controls.Add(this.panelHotkeys);
            this.Controls.Add(this.panelBaseModel);
            this.Controls.Add(this.picLevel);
            this.Controls.Add(this.btnToolDesc);
            this.Controls.Add(this.picTileSelected);
            this.Controls.Add(this.lblTool);
            this.Controls.Add(this.listTools);
            this.Controls.Add(this.hScrollBar1);
            this.Controls.Add(this.picTileSet);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Form1";
            this.Text = "CSMW Editor v1.1";
            this.Activated += new System.EventHandler(this.Form1_Activated);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form1_KeyDown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Form1_KeyPress);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Form1_KeyUp);
            ((System.ComponentModel.ISupportInitialize)(this.picTileSet)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTileSelected)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picMultiSelect)).EndInit();
            this.panelHotkeys.ResumeLayout(false);
            this.panelHotkeys.PerformLayout();
            this.panelDoor.ResumeLayout(false);
            this.panelDoor.PerformLayout();
            this.panelPath.ResumeLayout(false);
            this.panelPath.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox picTileSet;
        private System.Drawing.Color[] grayScale = new System.Drawing.Color[] { System.Drawing.Color.Black, System.Drawing.Color.DarkGray, System.Drawing.Color.LightGray, System.Drawing.Color.White,
            System.Drawing.Color.Black, System.Drawing.Color.DarkGray, System.Drawing.Color.LightGray, System.Drawing.Color.White,
            System.Drawing.Color.Black, System.Drawing.Color.DarkGray, System.Drawing.Color.LightGray, System.Drawing.Color.White,
            System.Drawing.Color.Black, System.Drawing.Color.DarkGray, System.Drawing.Color.LightGray, System.Drawing.Color.White};
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.PictureBox picLevel;
        private System.Windows.Forms.HScrollBar hScrollBar1;
        private System.Windows.Forms.ToolStripMenuItem stageToolStripMenuItem;
        private System.Windows.Forms.ListBox listTools;
        private System.Windows.Forms.Label lblTool;
        private System.Windows.Forms.PictureBox picTileSelected;
        private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem;
        private System.Windows.Forms.Button btnToolDesc;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem otherToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tilesetEditorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem entityListEditorToolStripMenuItem;
        private System.Windows.Forms.PictureBox picMultiSelect;
        private System.Windows.Forms.Label lblSelectedDescription;
        private System.Windows.Forms.Panel panelHotkeys;
        private System.Windows.Forms.Panel panelBaseModel;
        private System.Windows.Forms.Panel panelDoor;
        private System.Windows.Forms.Label lblDoorDesc;
        private System.Windows.Forms.ListBox listDoorNumber;
        private System.Windows.Forms.ListBox listDoorSource;
        private System.Windows.Forms.TextBox txtDoorHexB;
        private System.Windows.Forms.Label lblDoorDest;
        private System.Windows.Forms.Button btnDoorGoto;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem emulateAtEntryToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem emulateAtCheckpointToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem emulateAtCursorPositionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem madeByPrivotorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem titleScreenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem musicSelectToolStripMenuItem;
        private System.Windows.Forms.Panel panelPath;
        private System.Windows.Forms.Label lblPathNumber;
        private System.Windows.Forms.ListBox listPath;
        private System.Windows.Forms.ListBox listPathNode;
        private System.Windows.Forms.Label lblPathNode;
        private System.Windows.Forms.FontDialog fontDialog1;
        private System.Windows.Forms.ComboBox comboPathSprite;
        private System.Windows.Forms.Label lblPathSprite;
    }
}
