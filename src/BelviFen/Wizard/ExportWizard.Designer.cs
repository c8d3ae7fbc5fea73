namespace BelviFen.Wizard
{
    partial class ExportWizard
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.wizardControl1 = new DevExpress.XtraWizard.WizardControl();
            this.wizardPage1 = new DevExpress.XtraWizard.WizardPage();
            this.btnSelectFile = new DevExpress.XtraEditors.LabelControl();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gv1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.edtSourceFile = new DevExpress.XtraEditors.TextEdit();
            this.lblExportFile = new DevExpress.XtraEditors.LabelControl();
            this.grpFileType = new DevExpress.XtraEditors.GroupControl();
            this.rgFileType = new DevExpress.XtraEditors.RadioGroup();
            this.wizardPage2 = new DevExpress.XtraWizard.WizardPage();
            this.btnMoveDown = new DevExpress.XtraEditors.LabelControl();
            this.btnMoveUp = new DevExpress.XtraEditors.LabelControl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.lblPreFix = new DevExpress.XtraEditors.LabelControl();
            this.lblLengthOfPin = new DevExpress.XtraEditors.LabelControl();
            this.txtPinPrefix = new DevExpress.XtraEditors.TextEdit();
            this.txtPinLength = new DevExpress.XtraEditors.TextEdit();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lblSeparator = new DevExpress.XtraEditors.LabelControl();
            this.lblShowHeader = new DevExpress.XtraEditors.LabelControl();
            this.edtSeparator = new DevExpress.XtraEditors.TextEdit();
            this.chkShowHeader = new DevExpress.XtraEditors.CheckEdit();
            this.cmbTimeFormat = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cmbDateFormat = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblTimeFormat = new DevExpress.XtraEditors.LabelControl();
            this.lblDateFormat = new DevExpress.XtraEditors.LabelControl();
            this.grpFields = new DevExpress.XtraEditors.GroupControl();
            this.checkedListBoxControl1 = new DevExpress.XtraEditors.CheckedListBoxControl();
            ((System.ComponentModel.ISupportInitialize)(this.wizardControl1)).BeginInit();
            this.wizardControl1.SuspendLayout();
            this.wizardPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gv1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtSourceFile.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpFileType)).BeginInit();
            this.grpFileType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rgFileType.Properties)).BeginInit();
            this.wizardPage2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtPinPrefix.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPinLength.Properties)).BeginInit();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtSeparator.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowHeader.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTimeFormat.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDateFormat.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpFields)).BeginInit();
            this.grpFields.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkedListBoxControl1)).BeginInit();
            this.SuspendLayout();
            // 
            // wizardControl1
            // 
            this.wizardControl1.Appearance.Page.BackColor = System.Drawing.Color.White;
            this.wizardControl1.Appearance.Page.Options.UseBackColor = true;
            this.wizardControl1.Controls.Add(this.wizardPage1);
            this.wizardControl1.Controls.Add(this.wizardPage2);
            this.wizardControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardControl1.Location = new System.Drawing.Point(3, 33);
            this.wizardControl1.LookAndFeel.SkinMaskColor = System.Drawing.Color.GreenYellow;
            this.wizardControl1.LookAndFeel.SkinMaskColor2 = System.Drawing.Color.Black;
            this.wizardControl1.LookAndFeel.SkinName = "Office 2013 Light Gray";
            this.wizardControl1.LookAndFeel.UseDefaultLookAndFeel = false;
            this.wizardControl1.MinimumSize = new System.Drawing.Size(117, 117);
            this.wizardControl1.Name = "wizardControl1";
            this.wizardControl1.Pages.AddRange(new DevExpress.XtraWizard.BaseWizardPage[] {
            this.wizardPage1,
            this.wizardPage2});
            this.wizardControl1.Size = new System.Drawing.Size(652, 418);
            this.wizardControl1.FinishClick += new System.ComponentModel.CancelEventHandler(this.wizardControl1_FinishClick);
            // 
            // wizardPage1
            // 
            this.wizardPage1.Controls.Add(this.btnSelectFile);
            this.wizardPage1.Controls.Add(this.gridControl1);
            this.wizardPage1.Controls.Add(this.edtSourceFile);
            this.wizardPage1.Controls.Add(this.lblExportFile);
            this.wizardPage1.Controls.Add(this.grpFileType);
            this.wizardPage1.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.wizardPage1.Name = "wizardPage1";
            this.wizardPage1.Size = new System.Drawing.Size(620, 275);
            this.wizardPage1.Text = "";
            // 
            // btnSelectFile
            // 
            this.btnSelectFile.Appearance.HoverImage = BelviFen.LorriNo.Properties.Resources.filePath_2;
            this.btnSelectFile.Appearance.Image = BelviFen.LorriNo.Properties.Resources.filePath_1;
            this.btnSelectFile.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.btnSelectFile.Location = new System.Drawing.Point(551, 205);
            this.btnSelectFile.Name = "btnSelectFile";
            this.btnSelectFile.Size = new System.Drawing.Size(30, 14);
            this.btnSelectFile.TabIndex = 12;
            this.btnSelectFile.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // gridControl1
            // 
            this.gridControl1.Cursor = System.Windows.Forms.Cursors.Default;
            this.gridControl1.Location = new System.Drawing.Point(11, 241);
            this.gridControl1.MainView = this.gv1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new System.Drawing.Size(72, 31);
            this.gridControl1.TabIndex = 8;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gv1});
            this.gridControl1.Visible = false;
            // 
            // gv1
            // 
            this.gv1.GridControl = this.gridControl1;
            this.gv1.Name = "gv1";
            // 
            // edtSourceFile
            // 
            this.edtSourceFile.Location = new System.Drawing.Point(117, 202);
            this.edtSourceFile.Name = "edtSourceFile";
            this.edtSourceFile.Size = new System.Drawing.Size(466, 20);
            this.edtSourceFile.TabIndex = 6;
            this.edtSourceFile.TextChanged += new System.EventHandler(this.edtSourceFile_TextChanged);
            // 
            // lblExportFile
            // 
            this.lblExportFile.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblExportFile.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblExportFile.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblExportFile.Location = new System.Drawing.Point(7, 201);
            this.lblExportFile.Name = "lblExportFile";
            this.lblExportFile.Size = new System.Drawing.Size(106, 43);
            this.lblExportFile.TabIndex = 5;
            this.lblExportFile.Text = "Save File";
            // 
            // grpFileType
            // 
            this.grpFileType.Controls.Add(this.rgFileType);
            this.grpFileType.Location = new System.Drawing.Point(7, 3);
            this.grpFileType.LookAndFeel.UseDefaultLookAndFeel = false;
            this.grpFileType.LookAndFeel.UseWindowsXPTheme = true;
            this.grpFileType.Name = "grpFileType";
            this.grpFileType.Size = new System.Drawing.Size(576, 178);
            this.grpFileType.TabIndex = 4;
            this.grpFileType.Text = "Export File Type";
            // 
            // rgFileType
            // 
            this.rgFileType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rgFileType.Location = new System.Drawing.Point(4, 20);
            this.rgFileType.Name = "rgFileType";
            this.rgFileType.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.rgFileType.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "MS Excel"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Text File"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "CSV File"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "PDF File")});
            this.rgFileType.Size = new System.Drawing.Size(568, 153);
            this.rgFileType.TabIndex = 0;
            this.rgFileType.SelectedIndexChanged += new System.EventHandler(this.rgFileType_SelectedIndexChanged);
            // 
            // wizardPage2
            // 
            this.wizardPage2.Controls.Add(this.btnMoveDown);
            this.wizardPage2.Controls.Add(this.btnMoveUp);
            this.wizardPage2.Controls.Add(this.panel1);
            this.wizardPage2.Controls.Add(this.cmbTimeFormat);
            this.wizardPage2.Controls.Add(this.cmbDateFormat);
            this.wizardPage2.Controls.Add(this.lblTimeFormat);
            this.wizardPage2.Controls.Add(this.lblDateFormat);
            this.wizardPage2.Controls.Add(this.grpFields);
            this.wizardPage2.Name = "wizardPage2";
            this.wizardPage2.Size = new System.Drawing.Size(620, 275);
            this.wizardPage2.Text = "";
            // 
            // btnMoveDown
            // 
            this.btnMoveDown.Appearance.HoverImage = BelviFen.LorriNo.Properties.Resources.moveDown_2;
            this.btnMoveDown.Appearance.Image = BelviFen.LorriNo.Properties.Resources.moveDown;
            this.btnMoveDown.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.btnMoveDown.Location = new System.Drawing.Point(48, 5);
            this.btnMoveDown.Name = "btnMoveDown";
            this.btnMoveDown.Size = new System.Drawing.Size(28, 28);
            this.btnMoveDown.TabIndex = 24;
            this.btnMoveDown.Click += new System.EventHandler(this.btnMoveDown_Click);
            // 
            // btnMoveUp
            // 
            this.btnMoveUp.Appearance.HoverImage = BelviFen.LorriNo.Properties.Resources.moveUp_2;
            this.btnMoveUp.Appearance.Image = BelviFen.LorriNo.Properties.Resources.moveUp;
            this.btnMoveUp.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.btnMoveUp.Location = new System.Drawing.Point(14, 5);
            this.btnMoveUp.Name = "btnMoveUp";
            this.btnMoveUp.Size = new System.Drawing.Size(28, 28);
            this.btnMoveUp.TabIndex = 24;
            this.btnMoveUp.Click += new System.EventHandler(this.btnMoveUp_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Location = new System.Drawing.Point(353, 96);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(241, 163);
            this.panel1.TabIndex = 23;
            this.panel1.Visible = false;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.lblPreFix);
            this.panel3.Controls.Add(this.lblLengthOfPin);
            this.panel3.Controls.Add(this.txtPinPrefix);
            this.panel3.Controls.Add(this.txtPinLength);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 60);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(241, 70);
            this.panel3.TabIndex = 26;
            // 
            // lblPreFix
            // 
            this.lblPreFix.Location = new System.Drawing.Point(8, 42);
            this.lblPreFix.Name = "lblPreFix";
            this.lblPreFix.Size = new System.Drawing.Size(30, 14);
            this.lblPreFix.TabIndex = 20;
            this.lblPreFix.Text = "Prefix";
            // 
            // lblLengthOfPin
            // 
            this.lblLengthOfPin.Location = new System.Drawing.Point(8, 9);
            this.lblLengthOfPin.Name = "lblLengthOfPin";
            this.lblLengthOfPin.Size = new System.Drawing.Size(133, 14);
            this.lblLengthOfPin.TabIndex = 21;
            this.lblLengthOfPin.Text = "Pin of digits in employee";
            // 
            // txtPinPrefix
            // 
            this.txtPinPrefix.EditValue = "0";
            this.txtPinPrefix.Location = new System.Drawing.Point(196, 39);
            this.txtPinPrefix.Name = "txtPinPrefix";
            this.txtPinPrefix.Properties.MaxLength = 1;
            this.txtPinPrefix.Size = new System.Drawing.Size(37, 20);
            this.txtPinPrefix.TabIndex = 22;
            // 
            // txtPinLength
            // 
            this.txtPinLength.EditValue = "";
            this.txtPinLength.Location = new System.Drawing.Point(196, 6);
            this.txtPinLength.Name = "txtPinLength";
            this.txtPinLength.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.txtPinLength.Properties.MaxLength = 2;
            this.txtPinLength.Size = new System.Drawing.Size(37, 20);
            this.txtPinLength.TabIndex = 23;
            this.txtPinLength.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtNumber_KeyPress);
            this.txtPinLength.Leave += new System.EventHandler(this.txtPinLength_Leave);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.lblSeparator);
            this.panel2.Controls.Add(this.lblShowHeader);
            this.panel2.Controls.Add(this.edtSeparator);
            this.panel2.Controls.Add(this.chkShowHeader);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(241, 60);
            this.panel2.TabIndex = 25;
            // 
            // lblSeparator
            // 
            this.lblSeparator.Location = new System.Drawing.Point(8, 10);
            this.lblSeparator.Name = "lblSeparator";
            this.lblSeparator.Size = new System.Drawing.Size(53, 14);
            this.lblSeparator.TabIndex = 17;
            this.lblSeparator.Text = "Separator";
            // 
            // lblShowHeader
            // 
            this.lblShowHeader.Location = new System.Drawing.Point(8, 41);
            this.lblShowHeader.Name = "lblShowHeader";
            this.lblShowHeader.Size = new System.Drawing.Size(74, 14);
            this.lblShowHeader.TabIndex = 18;
            this.lblShowHeader.Text = "Show Header";
            // 
            // edtSeparator
            // 
            this.edtSeparator.EditValue = ",";
            this.edtSeparator.Location = new System.Drawing.Point(196, 7);
            this.edtSeparator.Name = "edtSeparator";
            this.edtSeparator.Properties.MaxLength = 5;
            this.edtSeparator.Size = new System.Drawing.Size(37, 20);
            this.edtSeparator.TabIndex = 19;
            // 
            // chkShowHeader
            // 
            this.chkShowHeader.Location = new System.Drawing.Point(214, 38);
            this.chkShowHeader.Name = "chkShowHeader";
            this.chkShowHeader.Properties.AutoWidth = true;
            this.chkShowHeader.Properties.Caption = "";
            this.chkShowHeader.Size = new System.Drawing.Size(19, 19);
            this.chkShowHeader.TabIndex = 20;
            // 
            // cmbTimeFormat
            // 
            this.cmbTimeFormat.EditValue = "HH:mm";
            this.cmbTimeFormat.EnterMoveNextControl = true;
            this.cmbTimeFormat.Location = new System.Drawing.Point(473, 70);
            this.cmbTimeFormat.Name = "cmbTimeFormat";
            this.cmbTimeFormat.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbTimeFormat.Properties.Items.AddRange(new object[] {
            "",
            "HH:mm:ss",
            "HH:mm",
            "hh:mm tt"});
            this.cmbTimeFormat.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbTimeFormat.Size = new System.Drawing.Size(114, 20);
            this.cmbTimeFormat.TabIndex = 22;
            // 
            // cmbDateFormat
            // 
            this.cmbDateFormat.EditValue = "MM/dd/yyyy";
            this.cmbDateFormat.EnterMoveNextControl = true;
            this.cmbDateFormat.Location = new System.Drawing.Point(473, 36);
            this.cmbDateFormat.Name = "cmbDateFormat";
            this.cmbDateFormat.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbDateFormat.Properties.Items.AddRange(new object[] {
            "MM/dd/yyyy",
            "MM-dd-yyyy",
            "MM.dd.yyyy",
            "dd/MM/yyyy",
            "dd-MM-yyyy",
            "dd.MM.yyyy",
            "yyyy/MM/dd",
            "yyyy-MM-dd",
            "yyyy.MM.dd"});
            this.cmbDateFormat.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbDateFormat.Size = new System.Drawing.Size(114, 20);
            this.cmbDateFormat.TabIndex = 21;
            // 
            // lblTimeFormat
            // 
            this.lblTimeFormat.Location = new System.Drawing.Point(359, 73);
            this.lblTimeFormat.Name = "lblTimeFormat";
            this.lblTimeFormat.Size = new System.Drawing.Size(69, 14);
            this.lblTimeFormat.TabIndex = 14;
            this.lblTimeFormat.Text = "Time Format";
            // 
            // lblDateFormat
            // 
            this.lblDateFormat.Location = new System.Drawing.Point(359, 39);
            this.lblDateFormat.Name = "lblDateFormat";
            this.lblDateFormat.Size = new System.Drawing.Size(68, 14);
            this.lblDateFormat.TabIndex = 13;
            this.lblDateFormat.Text = "Date Format";
            // 
            // grpFields
            // 
            this.grpFields.Controls.Add(this.checkedListBoxControl1);
            this.grpFields.Location = new System.Drawing.Point(3, 35);
            this.grpFields.LookAndFeel.UseDefaultLookAndFeel = false;
            this.grpFields.LookAndFeel.UseWindowsXPTheme = true;
            this.grpFields.Name = "grpFields";
            this.grpFields.Size = new System.Drawing.Size(344, 224);
            this.grpFields.TabIndex = 1;
            this.grpFields.Text = "Fields";
            // 
            // checkedListBoxControl1
            // 
            this.checkedListBoxControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.checkedListBoxControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkedListBoxControl1.Location = new System.Drawing.Point(4, 20);
            this.checkedListBoxControl1.LookAndFeel.SkinName = "Visual Studio 2013 Light";
            this.checkedListBoxControl1.LookAndFeel.UseDefaultLookAndFeel = false;
            this.checkedListBoxControl1.Name = "checkedListBoxControl1";
            this.checkedListBoxControl1.Size = new System.Drawing.Size(336, 199);
            this.checkedListBoxControl1.TabIndex = 0;
            // 
            // ExportWizard
            // 
            this.Appearance.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(658, 454);
            this.Controls.Add(this.wizardControl1);
            this.LookAndFeel.SkinName = "Visual Studio 2013 Light";
            this.LookAndFeel.UseDefaultLookAndFeel = false;
            this.Name = "ExportWizard";
            this.Text = "ExportWizard";
            this.Load += new System.EventHandler(this.ExportWizard_Load);
            this.Controls.SetChildIndex(this.wizardControl1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.wizardControl1)).EndInit();
            this.wizardControl1.ResumeLayout(false);
            this.wizardPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gv1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtSourceFile.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpFileType)).EndInit();
            this.grpFileType.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rgFileType.Properties)).EndInit();
            this.wizardPage2.ResumeLayout(false);
            this.wizardPage2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtPinPrefix.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPinLength.Properties)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtSeparator.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowHeader.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTimeFormat.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDateFormat.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpFields)).EndInit();
            this.grpFields.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkedListBoxControl1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gv1;
        private DevExpress.XtraEditors.TextEdit edtSourceFile;
        private DevExpress.XtraEditors.LabelControl lblExportFile;
        private DevExpress.XtraEditors.GroupControl grpFileType;
        private DevExpress.XtraEditors.RadioGroup rgFileType;
        private DevExpress.XtraWizard.WizardPage wizardPage2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel3;
        private DevExpress.XtraEditors.LabelControl lblPreFix;
        private DevExpress.XtraEditors.LabelControl lblLengthOfPin;
        private DevExpress.XtraEditors.TextEdit txtPinPrefix;
        private DevExpress.XtraEditors.TextEdit txtPinLength;
        private System.Windows.Forms.Panel panel2;
        private DevExpress.XtraEditors.LabelControl lblSeparator;
        private DevExpress.XtraEditors.LabelControl lblShowHeader;
        private DevExpress.XtraEditors.TextEdit edtSeparator;
        private DevExpress.XtraEditors.CheckEdit chkShowHeader;
        private DevExpress.XtraEditors.ComboBoxEdit cmbTimeFormat;
        private DevExpress.XtraEditors.ComboBoxEdit cmbDateFormat;
        private DevExpress.XtraEditors.LabelControl lblTimeFormat;
        private DevExpress.XtraEditors.LabelControl lblDateFormat;
        private DevExpress.XtraEditors.GroupControl grpFields;
        private DevExpress.XtraEditors.CheckedListBoxControl checkedListBoxControl1;
        private DevExpress.XtraWizard.WizardControl wizardControl1;
        private DevExpress.XtraWizard.WizardPage wizardPage1;
        private DevExpress.XtraEditors.LabelControl btnSelectFile;
        private DevExpress.XtraEditors.LabelControl btnMoveUp;
        private DevExpress.XtraEditors.LabelControl btnMoveDown;
    }
}
