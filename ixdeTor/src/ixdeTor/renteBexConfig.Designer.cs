namespace ixdeTor
{
    partial class renteBexConfig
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(renteBexConfig));
            this.chkShowDropZone = new System.Windows.Forms.CheckBox();
            this.lblActions = new System.Windows.Forms.Label();
            this.listActions = new System.Windows.Forms.CheckedListBox();
            this.chkAskOptions = new System.Windows.Forms.CheckBox();
            this.chkEnableQueue = new System.Windows.Forms.CheckBox();
            this.lblStationery = new System.Windows.Forms.Label();
            this.cmbStationery = new System.Windows.Forms.ComboBox();
            this.chkEmbedSourceDocument = new System.Windows.Forms.CheckBox();
            this.lblEmbedFolder = new System.Windows.Forms.Label();
            this.txtEmbedFolder = new System.Windows.Forms.TextBox();
            this.btnSearchEmbedFolder = new System.Windows.Forms.Button();
            this.grpProcessOptions = new System.Windows.Forms.GroupBox();
            this.lbldays = new System.Windows.Forms.Label();
            this.nupNoDays = new System.Windows.Forms.NumericUpDown();
            this.chkDeleteTempFiles = new System.Windows.Forms.CheckBox();
            this.lblAction = new System.Windows.Forms.Label();
            this.cmbActionProfile = new System.Windows.Forms.ComboBox();
            this.grpProcessOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nupNoDays)).BeginInit();
            this.SuspendLayout();
            // 
            // chkShowDropZone
            // 
            resources.ApplyResources(this.chkShowDropZone, "chkShowDropZone");
            this.chkShowDropZone.Name = "chkShowDropZone";
            this.chkShowDropZone.UseVisualStyleBackColor = true;
            this.chkShowDropZone.CheckedChanged += new System.EventHandler(this.chkShowDropZone_CheckedChanged);
            // 
            // lblActions
            // 
            resources.ApplyResources(this.lblActions, "lblActions");
            this.lblActions.Name = "lblActions";
            // 
            // listActions
            // 
            resources.ApplyResources(this.listActions, "listActions");
            this.listActions.CheckOnClick = true;
            this.listActions.FormattingEnabled = true;
            this.listActions.Name = "listActions";
            this.listActions.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listActions_ItemCheck);
            // 
            // chkAskOptions
            // 
            resources.ApplyResources(this.chkAskOptions, "chkAskOptions");
            this.chkAskOptions.Name = "chkAskOptions";
            this.chkAskOptions.UseVisualStyleBackColor = true;
            this.chkAskOptions.CheckedChanged += new System.EventHandler(this.chkAskOptions_CheckedChanged);
            // 
            // chkEnableQueue
            // 
            resources.ApplyResources(this.chkEnableQueue, "chkEnableQueue");
            this.chkEnableQueue.Name = "chkEnableQueue";
            this.chkEnableQueue.UseVisualStyleBackColor = true;
            this.chkEnableQueue.CheckedChanged += new System.EventHandler(this.chkEnableQueue_CheckedChanged);
            // 
            // lblStationery
            // 
            resources.ApplyResources(this.lblStationery, "lblStationery");
            this.lblStationery.Name = "lblStationery";
            // 
            // cmbStationery
            // 
            resources.ApplyResources(this.cmbStationery, "cmbStationery");
            this.cmbStationery.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbStationery.FormattingEnabled = true;
            this.cmbStationery.Name = "cmbStationery";
            this.cmbStationery.SelectedIndexChanged += new System.EventHandler(this.cmbStationery_SelectedIndexChanged);
            // 
            // chkEmbedSourceDocument
            // 
            resources.ApplyResources(this.chkEmbedSourceDocument, "chkEmbedSourceDocument");
            this.chkEmbedSourceDocument.Name = "chkEmbedSourceDocument";
            this.chkEmbedSourceDocument.UseVisualStyleBackColor = true;
            this.chkEmbedSourceDocument.CheckedChanged += new System.EventHandler(this.chkEmbedSourceDocument_CheckedChanged);
            // 
            // lblEmbedFolder
            // 
            resources.ApplyResources(this.lblEmbedFolder, "lblEmbedFolder");
            this.lblEmbedFolder.Name = "lblEmbedFolder";
            // 
            // txtEmbedFolder
            // 
            resources.ApplyResources(this.txtEmbedFolder, "txtEmbedFolder");
            this.txtEmbedFolder.Name = "txtEmbedFolder";
            // 
            // btnSearchEmbedFolder
            // 
            resources.ApplyResources(this.btnSearchEmbedFolder, "btnSearchEmbedFolder");
            this.btnSearchEmbedFolder.Name = "btnSearchEmbedFolder";
            this.btnSearchEmbedFolder.UseVisualStyleBackColor = true;
            this.btnSearchEmbedFolder.Click += new System.EventHandler(this.btnSearchEmbedFolder_Click);
            // 
            // grpProcessOptions
            // 
            resources.ApplyResources(this.grpProcessOptions, "grpProcessOptions");
            this.grpProcessOptions.Controls.Add(this.lbldays);
            this.grpProcessOptions.Controls.Add(this.nupNoDays);
            this.grpProcessOptions.Controls.Add(this.chkDeleteTempFiles);
            this.grpProcessOptions.Controls.Add(this.chkEmbedSourceDocument);
            this.grpProcessOptions.Controls.Add(this.btnSearchEmbedFolder);
            this.grpProcessOptions.Controls.Add(this.lblEmbedFolder);
            this.grpProcessOptions.Controls.Add(this.txtEmbedFolder);
            this.grpProcessOptions.Name = "grpProcessOptions";
            this.grpProcessOptions.TabStop = false;
            // 
            // lbldays
            // 
            resources.ApplyResources(this.lbldays, "lbldays");
            this.lbldays.Name = "lbldays";
            // 
            // nupNoDays
            // 
            resources.ApplyResources(this.nupNoDays, "nupNoDays");
            this.nupNoDays.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nupNoDays.Name = "nupNoDays";
            this.nupNoDays.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // chkDeleteTempFiles
            // 
            resources.ApplyResources(this.chkDeleteTempFiles, "chkDeleteTempFiles");
            this.chkDeleteTempFiles.Checked = true;
            this.chkDeleteTempFiles.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkDeleteTempFiles.Name = "chkDeleteTempFiles";
            this.chkDeleteTempFiles.UseVisualStyleBackColor = true;
            this.chkDeleteTempFiles.CheckedChanged += new System.EventHandler(this.chkDeleteTempFiles_CheckedChanged);
            // 
            // lblAction
            // 
            resources.ApplyResources(this.lblAction, "lblAction");
            this.lblAction.Name = "lblAction";
            // 
            // cmbActionProfile
            // 
            resources.ApplyResources(this.cmbActionProfile, "cmbActionProfile");
            this.cmbActionProfile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbActionProfile.FormattingEnabled = true;
            this.cmbActionProfile.Name = "cmbActionProfile";
            this.cmbActionProfile.SelectedIndexChanged += new System.EventHandler(this.cmbAction_SelectedIndexChanged);
            // 
            // renteBexConfig
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblAction);
            this.Controls.Add(this.cmbActionProfile);
            this.Controls.Add(this.grpProcessOptions);
            this.Controls.Add(this.chkShowDropZone);
            this.Controls.Add(this.lblActions);
            this.Controls.Add(this.listActions);
            this.Controls.Add(this.chkAskOptions);
            this.Controls.Add(this.chkEnableQueue);
            this.Controls.Add(this.lblStationery);
            this.Controls.Add(this.cmbStationery);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "renteBexConfig";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.renteBexConfig_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.renteBexConfig_FormClosed);
            this.grpProcessOptions.ResumeLayout(false);
            this.grpProcessOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nupNoDays)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.CheckBox chkShowDropZone;
        private System.Windows.Forms.Label lblActions;
        private System.Windows.Forms.CheckedListBox listActions;
        private System.Windows.Forms.CheckBox chkAskOptions;
        private System.Windows.Forms.CheckBox chkEnableQueue;
        private System.Windows.Forms.Label lblStationery;
        private System.Windows.Forms.ComboBox cmbStationery;
        private System.Windows.Forms.CheckBox chkEmbedSourceDocument;
        private System.Windows.Forms.Label lblEmbedFolder;
        private System.Windows.Forms.TextBox txtEmbedFolder;
        private System.Windows.Forms.Button btnSearchEmbedFolder;
        private System.Windows.Forms.GroupBox grpProcessOptions;
        private System.Windows.Forms.CheckBox chkDeleteTempFiles;
        private System.Windows.Forms.Label lbldays;
        private System.Windows.Forms.NumericUpDown nupNoDays;
        private System.Windows.Forms.Label lblAction;
        private System.Windows.Forms.ComboBox cmbActionProfile;
    }
}
