using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Xml;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using BelviFen.BLL.HR;
using BelviFen.BLL.System;
using BelviFen.BLL.Terminal;
using BelviFen.Entities.HR;
using BelviFen.Entities.Terminals;
using BelviFen.Global.Core;
using BelviFen.Global.Utilities;
using BelviFen.Language;
using BelviFen.Log;
using BelviFen.UI.Base;
using BelviFen.ZKControl;

namespace BelviFen.Wizard
{
    public class ImportWizard : FrmBase
    {
        /// <summary>
        /// Number of punches handed to the batch create. It stays 0 when nothing new was found.
        /// </summary>
        private int succeedRecords = 0;
        private Dictionary<string, string> WorkcodeDic = new Dictionary<string, string>();
        private Dictionary<string, string> WorkstateDic = new Dictionary<string, string>();

        #region init construct method

        public ImportWizard()
        {
            InitializeComponent();
        }

        /// <summary>
        /// If names repeat, the first entry wins, because later duplicates are not added.
        /// </summary>
        private void LoadBaseData()
        {
            WorkcodeBLL punchBLL = new WorkcodeBLL();
            List<Workcode> ListWorkcode = new List<Workcode>(punchBLL.GetAllWorkcode());
            for (int i = 0; i < ListWorkcode.Count; i++)
            {
                if (!WorkcodeDic.ContainsKey(ListWorkcode[i].wc_name))
                {
                    WorkcodeDic.Add(ListWorkcode[i].wc_name, ListWorkcode[i].wc_code.ToString());
                }
            }
            WorkstateBLL wsBLL = new WorkstateBLL();
            List<Workstate> ListWs = new List<Workstate>(wsBLL.GetAllWorkstate());
            for (int i = 0; i < ListWs.Count; i++)
            {
                if (!WorkstateDic.ContainsKey(ListWs[i].ws_alias))
                {
                    WorkstateDic.Add(ListWs[i].ws_alias, ListWs[i].ws_code.ToString());
                }
            }
        }

        #endregion

        #region property

        public int SucceedRecords
        {
            get
            {
                return succeedRecords;
            }
        }

        /// <summary>
        /// Unknown names are returned unchanged, so a numeric code in the file still converts
        /// later.
        /// </summary>
        private string GetWorkcode(string workcode)
        {
            string result = workcode;
            if (WorkcodeDic.ContainsKey(workcode))
            {
                result = WorkcodeDic[workcode];
            }
            return result;
        }

        private string GetWorkState(string workstate)
        {
            string result = workstate;
            if (WorkstateDic.ContainsKey(workstate))
            {
                result = WorkstateDic[workstate];
            }
            return result;
        }

        string importType = string.Empty;

        #endregion

        /// <summary>
        /// importType must already be set, because it names the child of "root" in CustomField.xml.
        /// The file is loaded by a relative path, so it resolves against the current directory.
        /// </summary>
        private void LoadFields()
        {
            XmlDocument doc = new XmlDocument();
            doc.Load("CustomField.xml");
            ImportFields fields = null;
            XmlNode node = doc.SelectSingleNode("root").SelectSingleNode(importType);
            foreach (XmlElement elem in node.ChildNodes)
            {
                fields = new ImportFields();
                // emp_pwd is shown through the "Password" resource key instead of its lowercased
                // column name.
                if (elem.GetAttribute("columnName").Equals("emp_pwd"))
                {
                    fields.DisplayText = crm.GetString("Password", "Password");
                }
                else
                {
                    fields.DisplayText = crm.GetString(elem.GetAttribute("columnName").ToLower(), elem.GetAttribute("columnName"));
                }
                fields.DataFieldName = elem.GetAttribute("columnName");
                importFields.Add(fields);
            }
            gridControl2.DataSource = importFields;
        }

        List<ImportFields> importFields = new List<ImportFields>();

        private void btnOpen_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
            openFileDialog.RestoreDirectory = true;
            string fileFilter = string.Empty;
            switch (rgFileType.SelectedIndex)
            {
                case 0:
                    fileFilter = "Excel Files 97-2003(*.xls)|*.xls";
                    break;
                case 1:
                    fileFilter = "Text Files(*.txt)|*.txt";
                    break;
                case 2:
                    fileFilter = "CSV Files(*.csv)|*.csv";
                    break;
            }
            openFileDialog.Filter = fileFilter;
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                edtSourceFile.Text = openFileDialog.FileName;
            }
        }

        /// <summary>
        /// read data from the source file
        /// </summary>
        /// <param name="filename"></param>
        private void GetDataFromFile(string filename)
        {
            System.Windows.Forms.Cursor cursor = System.Windows.Forms.Cursor.Current;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            DataTable dt = null;
            // The old preview is cleared first. A failed read then leaves no DataSource, and
            // Finish reports NoData instead of importing stale rows.
            gridControl1.DataSource = null;
            gridView1.Columns.Clear();
            gridView1.RefreshData();
            string errorMsg = string.Empty;
            if (edtSourceFile.Text != string.Empty)
            {
                if (rgFileType.SelectedIndex == 0)
                {
                    dt = BelviFen.Global.Utilities.ImportBase.ImportFromExcel(filename, out errorMsg);
                }
                else
                {
                    // The separator is trimmed first, so a blank or all-space entry falls back to
                    // tab for text and comma for CSV. "tab" in any case becomes a tab character.
                    string sep = edtSeparator.Text.Trim();
                    if (string.IsNullOrEmpty(sep))
                    {
                        if (rgFileType.SelectedIndex == 1)
                        {
                            sep = "\t";
                        }
                        else if (rgFileType.SelectedIndex == 2)
                        {
                            sep = ",";
                        }
                    }
                    if (sep.ToLower() == "tab")
                    {
                        sep = "\t";
                    }
                    
                    dt = BelviFen.Global.Utilities.ImportBase.ImportText(filename, sep, out errorMsg);
                }
                if (dt == null)
                {
                    XtraMessageBoxHelper.Error(errorMsg);
                }
                else
                {
                    for (int i = 0; i < dt.Columns.Count; i++)
                    {
                        // Columns are renamed "1".."n" so the preview headers match the 1-based
                        // numbers typed into ExcelCol.
                        dt.Columns[i].ColumnName = (i + 1).ToString();
                    }

                    gridControl1.DataSource = dt;
                    gridView1.RefreshData();

                }
            }
            System.Windows.Forms.Cursor.Current = cursor;
            if (gridView1.Columns.Count > 0)
            {
                // The spin editor is bounded to the loaded column count. 0 stays allowed as the
                // "not mapped" value.
                repositoryItemSpinEdit1.MaxValue = gridView1.Columns.Count;
                repositoryItemSpinEdit1.MinValue = 0;
            }
        }

        private void edtSkipLine_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Only digits, backspace (8) and Enter (13) are let through. Any other key is replaced
            // by char 0.
            if (!(e.KeyChar == '0' || e.KeyChar == '1' || e.KeyChar == '2' || e.KeyChar == '3'
                  || e.KeyChar == '4' || e.KeyChar == '5' || e.KeyChar == '6' || e.KeyChar == '7'
                  || e.KeyChar == '8' || e.KeyChar == '9' || e.KeyChar == Convert.ToChar(8) || e.KeyChar == Convert.ToChar(13))) 
            {
                e.KeyChar = Convert.ToChar(0);
            }
        }

        /// <summary>
        /// get the column index of specified field
        /// </summary>
        /// <param name="FieldName"></param>
        /// <returns></returns>
        private int FieldsIndex(string FieldName)
        {
            int index = -1;
            for (int i = 0; i < this.importFields.Count; i++)
            {
                if (importFields[i].DataFieldName == FieldName)
                {
                    // ExcelCol is 1-based, and 0 means unmapped. For example, ExcelCol 3 gives
                    // DataTable index 2, and 0 gives -1.
                    if (importFields[i].ExcelCol >= 1)
                    {
                        index = importFields[i].ExcelCol - 1;
                    }
                    break;
                }
            }
            return index;
        }

        private bool ImportPunchesData()
        {
            DataTable dt = gridControl1.DataSource as DataTable;
            int indexPunchTime = FieldsIndex("punch_time");
            int indexPunchType = FieldsIndex("punch_type");
            int indexWorkcode = FieldsIndex("workcode");
            int indexWorkstate = FieldsIndex("workstate");
            int indexTerminal = FieldsIndex("terminal");
            int indexPin = FieldsIndex("emp_pin");
            // The import is refused only when no field at all is mapped. An unmapped PIN passes
            // this check but then skips every row.
            if (indexPunchTime == -1 && indexPunchType == -1 && indexWorkcode == -1 && indexWorkstate == -1 && indexTerminal == -1 && indexPin == -1)
            {
                XtraMessageBoxHelper.Error(crm.GetString("HintSelectImportColumn"));
                return false;
            }
            EmployeeBLL empBLL = new EmployeeBLL();
            PunchesBLL punBLL = new PunchesBLL();
            List<Object> punchesList = new List<Object>();
            Employee curEmployee = null;
            // The skip count is used directly as the first row index, so with the default "1" on a
            // 10-row table rows 1 to 9 are imported and row 0 (the header) is ignored.
            int skipLine;
            int.TryParse(edtSkipLine.Text, out skipLine);
            for (int i = skipLine; i < dt.Rows.Count; i++)
            {
                DataRow dr = dt.Rows[i];
                string pin = string.Empty;
                bool employeeExists = false;
                Punches punch = new Punches();
                try
                {
                    if (indexPin >= 0)
                    {
                        if (dr[indexPin].ToString() != string.Empty)
                        {
                            pin = dr[indexPin].ToString();
                        }
                    }
                    if (string.IsNullOrEmpty(pin))
                    {
                        continue;
                    }

                    // Only the last matched employee is cached, so consecutive rows with the same
                    // PIN need one lookup. Each change of PIN queries again.
                    if (curEmployee != null)
                    {
                        if (pin == curEmployee.emp_pin)
                        {
                            employeeExists = true;
                        }
                    }
                    if (employeeExists)
                    {
                        punch.employee = curEmployee;
                    }
                    else
                    {
                        Employee employee = empBLL.GetEmployeeByPin(pin);
                        if (employee != null)
                        {
                            curEmployee = employee;
                            punch.employee = employee;
                        }
                        else
                        {
                            // Rows whose PIN matches no employee are dropped without a message.
                            continue;
                        }
                    }
                    if (indexPunchTime >= 0)
                    {
                        if (dr[indexPunchTime].ToString() != string.Empty)
                        {
                            // A time that cannot be parsed drops the whole row. An empty cell
                            // keeps whatever punch_time the new Punches object already holds.
                            try
                            {
                                punch.punch_time = Convert.ToDateTime(dr[indexPunchTime].ToString());
                            }
                            catch
                            {
                                continue;
                            }
                        }
                    }
                    // Without a mapped type column every punch is automatic. With one, only text
                    // equal to the localized "PunchTypeManual" string gives "1", and any other
                    // text gives "0".
                    punch.punch_type = "0";  // automatic
                    if (indexPunchType >= 0)
                    {
                        punch.punch_type = dr[indexPunchType].ToString();
                        string manual = string.Empty;
                        manual = crm.GetString("PunchTypeManual");
                        if (manual == punch.punch_type)
                        {
                            punch.punch_type = "1";  // manual
                        }
                        else
                        {
                            punch.punch_type = "0";  // automatic
                        }
                    }
                    if (indexWorkcode >= 0)
                    {
                        try
                        {
                            // Known workcode names become their codes, and other text is tried as
                            // a number. If conversion fails, workcode is left unset and the row is
                            // still imported.
                            punch.workcode = Convert.ToInt32(this.GetWorkcode(dr[indexWorkcode].ToString()));
                        }
                        catch
                        {
                        }
                    }
                    if (indexWorkstate >= 0)
                    {
                        try
                        {
                            punch.workstate = Convert.ToInt32(this.GetWorkState(dr[indexWorkstate].ToString()));
                        }
                        catch
                        {
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.Error(ex.Message);
                    continue;
                }
                // Only rows that reach here unskipped are checked. Whether a row counts as a
                // duplicate depends only on employee id and punch time.
                if (!punBLL.IsPunchesExist(punch.employee.id, punch.punch_time))
                {
                    punchesList.Add(punch);
                }
            }
            if (punchesList.Count > 0)
            {
                try
                {
                    // succeedRecords is set only when the batch call returns. If it throws, the
                    // count stays at its previous value and the method returns false, so the
                    // wizard stays open.
                    punBLL.BatchCreatePunhces(punchesList);
                    succeedRecords = punchesList.Count;
                }
                catch (Exception ex)
                {
                    LogHelper.Error(ex.Message);
                    XtraMessageBoxHelper.Error(ex.Message);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// AutoFill the col index
        /// </summary>
        private void btnAutoFill_Click(object sender, EventArgs e)
        {
            // Field i gets column i+1 in list order. With 6 fields and 4 columns, fields 1-4 get
            // 1..4 and fields 5-6 keep their previous values.
            for (int i = 0; i < this.importFields.Count; i++)
            {
                if (i + 1 > gridView1.Columns.Count)
                {
                    break;
                }
                importFields[i].ExcelCol = i + 1;
            }
            gridView2.RefreshData();
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < this.importFields.Count; i++)
            {
                importFields[i].ExcelCol = 0;
            }
            gridView2.RefreshData();
        }
    
        /// <summary>
        /// import data
        /// </summary>
        private void wizardControl1_FinishClick(object sender, CancelEventArgs e)
        {
            System.Windows.Forms.Cursor cursor = System.Windows.Forms.Cursor.Current;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            bool blnSucceed = false;
            DataTable data = gridControl1.DataSource as DataTable;
            if (data == null)
            {
                XtraMessageBoxHelper.Error(crm.GetString("NoData"));
            }
            else if (importType == "punches")
            {
                blnSucceed = this.ImportPunchesData();
            }
            // Cancelling keeps the wizard open when there is no data or nothing is mapped. Only
            // the punches have an import here: with the employee fields nothing is written.
            e.Cancel = !blnSucceed;
            System.Windows.Forms.Cursor.Current = cursor;
        }

        private void ReLanguage()
        {
            ImportWizardPage1.DescriptionText = crm.GetString("ImportWizardStep1");
            ImportWizardPage2.DescriptionText = crm.GetString("ImportWizardStep2");
            ImportWizardControl.FinishText = crm.GetString("WizardFinish");
            ImportWizardControl.NextText = crm.GetString("WizardNext");
            ImportWizardControl.PreviousText = crm.GetString("WizardBack");
            ImportWizardControl.CancelText = crm.GetString("WizardCancel");
            colDisplayText.Caption = crm.GetString("FieldName");   // Field Name
            colDisplayText.Width = 100;
            colExcelCol.Caption = crm.GetString("ExcelCol");
            colExcelCol.Width = 60;
            groupControl2.Width = 454;
            rgFileType.Properties.Items[0].Description = crm.GetString("MS_Excel");
            rgFileType.Properties.Items[1].Description = crm.GetString("TextFile");
            rgFileType.Properties.Items[2].Description = crm.GetString("CSVFile");
            base.FormCaption = string.Format("{0} {1}", crm.GetString("ImportWizard"), crm.GetString(MenuBLL.CurrentMenu.MenuFlag));
        }

        private void edtSourceFile_TextChanged(object sender, EventArgs e)
        {
            // Next is enabled only while a path is entered.
            ImportWizardPage1.AllowNext = edtSourceFile.Text != string.Empty;
        }

        /// <summary>
        /// importType has to be assigned before LoadFields, which reads it.
        /// </summary>
        private void ImportWizard_Load(object sender, EventArgs e)
        {
            if (MenuBLL.CurrentMenu.MenuFlag == EnumSecondMenu.Import_Employee.ToString())
            {
                importType = "employee";
            }
            else
            {
                importType = "punches";
            }
            this.LoadFields();
            this.ReLanguage();
            this.LoadBaseData();
        }

        private void ImportWizardControl_NextClick(object sender, DevExpress.XtraWizard.WizardCommandButtonClickEventArgs e)
        {
            if (ImportWizardControl.SelectedPageIndex == 0)
            {
                string path = edtSourceFile.Text;
                // The file is checked here because the path can be typed by hand. e.Handled keeps
                // the wizard on the first page.
                if (!File.Exists(path))
                {
                    XtraMessageBoxHelper.Error(crm.GetString("FileNotExists"));
                    e.Handled = true;
                    return;
                }
                GetDataFromFile(path);
            }
        }

        private void rgFileType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing the path on every type change also disables Next through TextChanged, so a
            // file picked under another filter is not reused.
            this.edtSourceFile.Text = string.Empty;
            this.panel2.Visible = rgFileType.SelectedIndex != 0;
            if (rgFileType.SelectedIndex == 1)
            {
                // "TAB" is shown instead of a tab character. GetDataFromFile turns the word back
                // into "\t".
                edtSeparator.Text = "TAB";
            }
            else if (rgFileType.SelectedIndex == 2)
            {
                edtSeparator.Text = ",";
            }
        }

        #region designer

        private DevExpress.XtraWizard.WizardControl ImportWizardControl;
        private DevExpress.XtraWizard.WizardPage ImportWizardPage1;
        private DevExpress.XtraEditors.TextEdit edtSourceFile;
        private DevExpress.XtraEditors.LabelControl lblSourceFile;
        private DevExpress.XtraEditors.GroupControl grpFileType;
        private DevExpress.XtraEditors.RadioGroup rgFileType;
        private DevExpress.XtraWizard.WizardPage ImportWizardPage2;
        private DevExpress.XtraEditors.TextEdit edtSkipLine;
        private DevExpress.XtraEditors.LabelControl lblSkipLine;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView3;
        private DevExpress.XtraGrid.GridControl gridControl2;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private DevExpress.XtraGrid.Columns.GridColumn colDisplayText;
        private DevExpress.XtraGrid.Columns.GridColumn colExcelCol;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit1;
        private BelviFen.ZKControl.SimpleButton btnClear;
        private BelviFen.ZKControl.SimpleButton btnAutoFill;
        private DevExpress.XtraEditors.LabelControl btnSelectFile;
        private DevExpress.XtraEditors.LabelControl lblFields;
        private System.Windows.Forms.Panel panel2;
        private DevExpress.XtraEditors.LabelControl lblSeparator;
        private DevExpress.XtraEditors.TextEdit edtSeparator;
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.ImportWizardControl = new DevExpress.XtraWizard.WizardControl();
            this.ImportWizardPage1 = new DevExpress.XtraWizard.WizardPage();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lblSeparator = new DevExpress.XtraEditors.LabelControl();
            this.edtSeparator = new DevExpress.XtraEditors.TextEdit();
            this.btnSelectFile = new DevExpress.XtraEditors.LabelControl();
            this.edtSourceFile = new DevExpress.XtraEditors.TextEdit();
            this.lblSourceFile = new DevExpress.XtraEditors.LabelControl();
            this.grpFileType = new DevExpress.XtraEditors.GroupControl();
            this.rgFileType = new DevExpress.XtraEditors.RadioGroup();
            this.ImportWizardPage2 = new DevExpress.XtraWizard.WizardPage();
            this.gridControl2 = new DevExpress.XtraGrid.GridControl();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colDisplayText = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colExcelCol = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemSpinEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.lblFields = new DevExpress.XtraEditors.LabelControl();
            this.btnClear = new BelviFen.ZKControl.SimpleButton();
            this.btnAutoFill = new BelviFen.ZKControl.SimpleButton();
            this.edtSkipLine = new DevExpress.XtraEditors.TextEdit();
            this.lblSkipLine = new DevExpress.XtraEditors.LabelControl();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView3 = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.ImportWizardControl)).BeginInit();
            this.ImportWizardControl.SuspendLayout();
            this.ImportWizardPage1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtSeparator.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtSourceFile.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpFileType)).BeginInit();
            this.grpFileType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rgFileType.Properties)).BeginInit();
            this.ImportWizardPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtSkipLine.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView3)).BeginInit();
            this.SuspendLayout();
            // 
            // ImportWizardControl
            // 
            this.ImportWizardControl.Controls.Add(this.ImportWizardPage1);
            this.ImportWizardControl.Controls.Add(this.ImportWizardPage2);
            this.ImportWizardControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ImportWizardControl.Location = new System.Drawing.Point(3, 33);
            this.ImportWizardControl.LookAndFeel.SkinMaskColor = System.Drawing.Color.GreenYellow;
            this.ImportWizardControl.LookAndFeel.SkinName = "Visual Studio 2013 Light";
            this.ImportWizardControl.LookAndFeel.UseDefaultLookAndFeel = false;
            this.ImportWizardControl.MinimumSize = new System.Drawing.Size(117, 117);
            this.ImportWizardControl.Name = "ImportWizardControl";
            this.ImportWizardControl.Pages.AddRange(new DevExpress.XtraWizard.BaseWizardPage[] {
            this.ImportWizardPage1,
            this.ImportWizardPage2});
            this.ImportWizardControl.Size = new System.Drawing.Size(724, 430);
            this.ImportWizardControl.FinishClick += new System.ComponentModel.CancelEventHandler(this.wizardControl1_FinishClick);
            this.ImportWizardControl.NextClick += new DevExpress.XtraWizard.WizardCommandButtonClickEventHandler(this.ImportWizardControl_NextClick);
            // 
            // ImportWizardPage1
            // 
            this.ImportWizardPage1.AllowNext = false;
            this.ImportWizardPage1.Controls.Add(this.panel2);
            this.ImportWizardPage1.Controls.Add(this.btnSelectFile);
            this.ImportWizardPage1.Controls.Add(this.edtSourceFile);
            this.ImportWizardPage1.Controls.Add(this.lblSourceFile);
            this.ImportWizardPage1.Controls.Add(this.grpFileType);
            this.ImportWizardPage1.Name = "ImportWizardPage1";
            this.ImportWizardPage1.Size = new System.Drawing.Size(692, 287);
            this.ImportWizardPage1.Text = "";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.lblSeparator);
            this.panel2.Controls.Add(this.edtSeparator);
            this.panel2.Location = new System.Drawing.Point(3, 181);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(576, 25);
            this.panel2.TabIndex = 26;
            this.panel2.Visible = false;
            // 
            // lblSeparator
            // 
            this.lblSeparator.Location = new System.Drawing.Point(5, 5);
            this.lblSeparator.Name = "lblSeparator";
            this.lblSeparator.Size = new System.Drawing.Size(53, 14);
            this.lblSeparator.TabIndex = 17;
            this.lblSeparator.Text = "Separator";
            // 
            // edtSeparator
            // 
            this.edtSeparator.EditValue = ",";
            this.edtSeparator.Location = new System.Drawing.Point(114, 2);
            this.edtSeparator.Name = "edtSeparator";
            this.edtSeparator.Properties.MaxLength = 5;
            this.edtSeparator.Size = new System.Drawing.Size(65, 20);
            this.edtSeparator.TabIndex = 19;
            // 
            // btnSelectFile
            // 
            this.btnSelectFile.Appearance.HoverImage = BelviFen.ZKControl.Properties.Resources.filePath_2;
            this.btnSelectFile.Appearance.Image = BelviFen.ZKControl.Properties.Resources.filePath_1;
            this.btnSelectFile.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.btnSelectFile.Location = new System.Drawing.Point(547, 211);
            this.btnSelectFile.Name = "btnSelectFile";
            this.btnSelectFile.Size = new System.Drawing.Size(30, 14);
            this.btnSelectFile.TabIndex = 11;
            this.btnSelectFile.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // edtSourceFile
            // 
            this.edtSourceFile.Location = new System.Drawing.Point(117, 208);
            this.edtSourceFile.Name = "edtSourceFile";
            this.edtSourceFile.Size = new System.Drawing.Size(462, 20);
            this.edtSourceFile.TabIndex = 2;
            this.edtSourceFile.TextChanged += new System.EventHandler(this.edtSourceFile_TextChanged);
            // 
            // lblSourceFile
            // 
            this.lblSourceFile.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblSourceFile.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblSourceFile.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblSourceFile.Location = new System.Drawing.Point(6, 209);
            this.lblSourceFile.Name = "lblSourceFile";
            this.lblSourceFile.Size = new System.Drawing.Size(108, 34);
            this.lblSourceFile.TabIndex = 1;
            this.lblSourceFile.Text = "Source File";
            // 
            // grpFileType
            // 
            this.grpFileType.Appearance.BackColor = System.Drawing.Color.White;
            this.grpFileType.Appearance.Options.UseBackColor = true;
            this.grpFileType.Controls.Add(this.rgFileType);
            this.grpFileType.Location = new System.Drawing.Point(3, 3);
            this.grpFileType.LookAndFeel.UseDefaultLookAndFeel = false;
            this.grpFileType.LookAndFeel.UseWindowsXPTheme = true;
            this.grpFileType.Name = "grpFileType";
            this.grpFileType.Size = new System.Drawing.Size(576, 177);
            this.grpFileType.TabIndex = 0;
            this.grpFileType.Text = "Import File Type";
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
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "CSV File")});
            this.rgFileType.Size = new System.Drawing.Size(568, 152);
            this.rgFileType.TabIndex = 0;
            this.rgFileType.SelectedIndexChanged += new System.EventHandler(this.rgFileType_SelectedIndexChanged);
            // 
            // ImportWizardPage2
            // 
            this.ImportWizardPage2.Controls.Add(this.gridControl2);
            this.ImportWizardPage2.Controls.Add(this.lblFields);
            this.ImportWizardPage2.Controls.Add(this.btnClear);
            this.ImportWizardPage2.Controls.Add(this.btnAutoFill);
            this.ImportWizardPage2.Controls.Add(this.edtSkipLine);
            this.ImportWizardPage2.Controls.Add(this.lblSkipLine);
            this.ImportWizardPage2.Controls.Add(this.groupControl2);
            this.ImportWizardPage2.Name = "ImportWizardPage2";
            this.ImportWizardPage2.Size = new System.Drawing.Size(692, 287);
            this.ImportWizardPage2.Text = "";
            // 
            // gridControl2
            // 
            this.gridControl2.Cursor = System.Windows.Forms.Cursors.Default;
            this.gridControl2.Location = new System.Drawing.Point(7, 35);
            this.gridControl2.MainView = this.gridView2;
            this.gridControl2.Name = "gridControl2";
            this.gridControl2.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemSpinEdit1});
            this.gridControl2.Size = new System.Drawing.Size(215, 249);
            this.gridControl2.TabIndex = 0;
            this.gridControl2.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView2});
            // 
            // gridView2
            // 
            this.gridView2.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colDisplayText,
            this.colExcelCol});
            this.gridView2.GridControl = this.gridControl2;
            this.gridView2.Name = "gridView2";
            this.gridView2.OptionsCustomization.AllowFilter = false;
            this.gridView2.OptionsCustomization.AllowGroup = false;
            this.gridView2.OptionsCustomization.AllowSort = false;
            this.gridView2.OptionsView.ColumnAutoWidth = false;
            this.gridView2.OptionsView.ShowGroupPanel = false;
            this.gridView2.OptionsView.ShowIndicator = false;
            // 
            // colDisplayText
            // 
            this.colDisplayText.Caption = "Field Name";
            this.colDisplayText.FieldName = "DisplayText";
            this.colDisplayText.Name = "colDisplayText";
            this.colDisplayText.OptionsColumn.AllowEdit = false;
            this.colDisplayText.Visible = true;
            this.colDisplayText.VisibleIndex = 0;
            this.colDisplayText.Width = 110;
            // 
            // colExcelCol
            // 
            this.colExcelCol.AppearanceHeader.Options.UseTextOptions = true;
            this.colExcelCol.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colExcelCol.Caption = "ExcelCol";
            this.colExcelCol.ColumnEdit = this.repositoryItemSpinEdit1;
            this.colExcelCol.FieldName = "ExcelCol";
            this.colExcelCol.Name = "colExcelCol";
            this.colExcelCol.Visible = true;
            this.colExcelCol.VisibleIndex = 1;
            this.colExcelCol.Width = 70;
            // 
            // repositoryItemSpinEdit1
            // 
            this.repositoryItemSpinEdit1.AutoHeight = false;
            this.repositoryItemSpinEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEdit1.IsFloatValue = false;
            this.repositoryItemSpinEdit1.Mask.EditMask = "N00";
            this.repositoryItemSpinEdit1.Name = "repositoryItemSpinEdit1";
            // 
            // lblFields
            // 
            this.lblFields.Location = new System.Drawing.Point(9, 13);
            this.lblFields.Name = "lblFields";
            this.lblFields.Size = new System.Drawing.Size(70, 14);
            this.lblFields.TabIndex = 8;
            this.lblFields.Text = "labelControl1";
            // 
            // btnClear
            // 
            this.btnClear.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.btnClear.Appearance.Options.UseBackColor = true;
            this.btnClear.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnClear.Location = new System.Drawing.Point(321, 2);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(87, 25);
            this.btnClear.TabIndex = 2;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnAutoFill
            // 
            this.btnAutoFill.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.btnAutoFill.Appearance.Options.UseBackColor = true;
            this.btnAutoFill.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnAutoFill.Location = new System.Drawing.Point(228, 2);
            this.btnAutoFill.Name = "btnAutoFill";
            this.btnAutoFill.Size = new System.Drawing.Size(87, 25);
            this.btnAutoFill.TabIndex = 1;
            this.btnAutoFill.Click += new System.EventHandler(this.btnAutoFill_Click);
            // 
            // edtSkipLine
            // 
            this.edtSkipLine.EditValue = "1";
            this.edtSkipLine.Location = new System.Drawing.Point(582, 3);
            this.edtSkipLine.Name = "edtSkipLine";
            this.edtSkipLine.Size = new System.Drawing.Size(68, 20);
            this.edtSkipLine.TabIndex = 3;
            this.edtSkipLine.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.edtSkipLine_KeyPress);
            // 
            // lblSkipLine
            // 
            this.lblSkipLine.Location = new System.Drawing.Point(496, 6);
            this.lblSkipLine.Name = "lblSkipLine";
            this.lblSkipLine.Size = new System.Drawing.Size(48, 14);
            this.lblSkipLine.TabIndex = 2;
            this.lblSkipLine.Text = "Skip Line";
            // 
            // groupControl2
            // 
            this.groupControl2.Controls.Add(this.gridControl1);
            this.groupControl2.Location = new System.Drawing.Point(226, 34);
            this.groupControl2.Name = "groupControl2";
            this.groupControl2.ShowCaption = false;
            this.groupControl2.Size = new System.Drawing.Size(467, 254);
            this.groupControl2.TabIndex = 1;
            this.groupControl2.Text = "groupControl2";
            // 
            // gridControl1
            // 
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl1.Location = new System.Drawing.Point(2, 2);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new System.Drawing.Size(463, 250);
            this.gridControl1.TabIndex = 0;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1,
            this.gridView3});
            // 
            // gridView1
            // 
            this.gridView1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.Editable = false;
            this.gridView1.OptionsCustomization.AllowFilter = false;
            this.gridView1.OptionsCustomization.AllowGroup = false;
            this.gridView1.OptionsCustomization.AllowSort = false;
            this.gridView1.OptionsView.ColumnAutoWidth = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.OptionsView.ShowIndicator = false;
            // 
            // gridView3
            // 
            this.gridView3.GridControl = this.gridControl1;
            this.gridView3.Name = "gridView3";
            // 
            // ImportWizard
            // 
            this.Appearance.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(730, 466);
            this.Controls.Add(this.ImportWizardControl);
            this.LookAndFeel.SkinName = "Visual Studio 2013 Light";
            this.LookAndFeel.UseDefaultLookAndFeel = false;
            this.Name = "ImportWizard";
            this.Text = "ImportWizard";
            this.Load += new System.EventHandler(this.ImportWizard_Load);
            this.Controls.SetChildIndex(this.ImportWizardControl, 0);
            ((System.ComponentModel.ISupportInitialize)(this.ImportWizardControl)).EndInit();
            this.ImportWizardControl.ResumeLayout(false);
            this.ImportWizardPage1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtSeparator.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtSourceFile.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpFileType)).EndInit();
            this.grpFileType.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rgFileType.Properties)).EndInit();
            this.ImportWizardPage2.ResumeLayout(false);
            this.ImportWizardPage2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtSkipLine.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView3)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}

/// <summary>
/// One row of the field-mapping grid. It pairs a data field with the 1-based source column chosen
/// for it, and 0 means not mapped.
/// </summary>
public class ImportFields:DevExpress.Utils.BaseObject
{
    private string displayText;
    private int excelCol = 0;
    private string dataFieldName;


    [DevExpress.Utils.LocalizableAttribute(true)]
    public string DisplayText
    {
        get { return displayText; }
        set
        {
            if (displayText != value)
            {
                displayText = value;
            }
        }
    }

    public int ExcelCol
    {
        get { return excelCol; }
        set
        {
            if (excelCol != value)
            {
                excelCol = value;
            }
        }
    }

    public string DataFieldName
    {
        get { return dataFieldName; }
        set
        {
            if (dataFieldName != value)
            {
                dataFieldName = value;
            }
        }
    }
}
