/*
 * Drives a two-page export wizard that turns employee, punch, operation-log or attendance-summary
 * data into an Excel, text, CSV or PDF file. On load, the current menu flag picks the export kind.
 * That choice sets exportType (the node read from CustomField.xml), the success message and which
 * option panels are visible, and LoadFields then fills the field checklist and format settings
 * from that XML. On Finish, ExportData calls GetExportDT, which branches on the same menu flag to
 * one builder per kind. The employee, punch and summary builders first call GetSelectedFields,
 * which writes the user's choices back to CustomField.xml and returns the checked column names in
 * list order. The finished DataTable is bound to the hidden grid for Excel and PDF output, or
 * handed to ExportBase for text and CSV; callers set PunchesTable, daySummaryList,
 * SelectedEmployees or GridView beforehand, depending on the kind.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPrinting;
using BelviFen.BLL.HR;
using BelviFen.Global.Core;
using BelviFen.Global.Utilities;
using BelviFen.Log;
using BelviFen.BLL.System;
using BelviFen.UI.Base;
using BelviFen.Entities.Attendance;
using BelviFen.Entities.HR;

namespace BelviFen.Wizard
{
    /// <summary>
    /// 数据导出向导类
    /// </summary>
    public partial class ExportWizard : FrmBase
    {
        /// <summary>
        /// Input for GetExportCalculateData: each entry is one paycode result for one employee on
        /// one date. Only consecutive entries with the same date and employee are merged into a
        /// single output row, so a date/employee pair that is split up in the list produces several
        /// rows.
        /// </summary>
        public List<DaySummary> daySummaryList;
        #region 私有变量
        //保存后弹出的信息
        private string message = string.Empty;
        //导出类型
        private string exportType = string.Empty;
        /// <summary>
        /// Set by the caller through PunchesTable and used as-is by GetExportPunchesData, which
        /// removes, reorders and renames columns on this same instance, so the caller's table
        /// changes shape after an export.
        /// </summary>
        private DataTable punchesTable = new DataTable();
        /// <summary>
        /// Comma-separated employee ids; GetSafeIdList keeps only the integer entries before they
        /// go into the SQL IN list.
        /// </summary>
        private string selectedEmployeees = string.Empty;
        #endregion

        #region 外部属性
        /// <summary>
        /// 视图的Gridview
        /// </summary>
        public GridView GridView //导出Opratelog需要
        {
            // Replaces the designer-created view held in gv1 with the caller's view;
            // GetExportOpLogData reads its DataSource, and the Excel and PDF exports call their
            // export methods on whatever view gv1 holds.
            set { gv1 = value; }
        }

        /// <summary>
        /// 员工考勤记录DataTable
        /// </summary>
        public DataTable PunchesTable
        {
            // Only the reference is stored, so every column edit made during export happens on the
            // caller's table.
            set { punchesTable = value; }
        }

        /// <summary>
        /// Selected employee, splited by comma
        /// </summary>
        public string SelectedEmployees
        {
            // Each entry may be wrapped in single quotes; GetSafeIdList trims spaces and quotes
            // before parsing.
            set { selectedEmployeees = value; }
        }

        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public ExportWizard()
        {
            // Builds both wizard pages and wires their events; which kind of export this is gets
            // decided later, in the Load handler.
            InitializeComponent();
        }
        #endregion

        #region 事件句柄

        #region 公用事件
        /// <summary>
        /// Load Event
        /// </summary>
        private void ExportWizard_Load(object sender, EventArgs e)
        {
            // The menu flag chooses the export kind, and GetExportDT repeats the same chain, so a
            // new kind needs a branch in both places. If no flag matches, exportType stays empty
            // and no fields are loaded.
            if (MenuBLL.CurrentMenu.MenuFlag == EnumSecondMenu.Employee.ToString())
            {
                //导出员工
                panel3.Visible = false;
                // exportType names the child of root in CustomField.xml that holds this kind's
                // field list, read by LoadFields and rewritten by GetSelectedFields.
                exportType = "employee";
                // ExportData passes this text to string.Format with the exported row count as
                // argument 0.
                message = crm.GetString("SucceedExportEmployees", "");
                // Must follow the exportType assignment, because LoadFields selects the XML node
                // by that value.
                LoadFields();
            }
            else if (MenuBLL.CurrentMenu.MenuFlag == EnumSecondMenu.Punches.ToString())
            {
                // 导出Punch
                panel3.Visible = true;
                // Punch exports show panel3, whose pin length and prefix are used to left-pad the
                // emp_pin column.
                exportType = "punches";
                message = crm.GetString("SucceedExportPunches", "");
                LoadFields();
            }
            else if (MenuBLL.CurrentMenu.MenuFlag == EnumSecondMenu.OpLog.ToString())
            {
                //导出Oplog
                wizardPage2.Visible = false;
                // OpLog sets no exportType and loads no fields, since its data comes straight from
                // the grid view and the field page is hidden.
                message = crm.GetString("SucceedExportLogs", "");
                // Proposes a default path such as "<current directory>\OpLog.xls"; setting the
                // text also raises edtSourceFile_TextChanged.
                SetDefaultExportFile(EnumSecondMenu.OpLog.ToString());
            }
            else if (MenuBLL.CurrentMenu.MenuFlag == EnumSecondMenu.CalculateResult.ToString())
            {
                //导出Summary
                panel3.Visible = true;
                exportType = "calculate";
                message = crm.GetString("SucceedExportCalculateResult", "");
                // Summary dates are formatted with the date format only, so the time selector and
                // its label are hidden.
                cmbTimeFormat.Visible = false;
                lblTimeFormat.Visible = false;
                LoadFields();
            }

            // Runs after the branches; the caption built in ReLanguage also uses the current menu
            // flag as a lookup key.
            ReLanguage();
            // Next stays off until edtSourceFile_TextChanged sees a non-empty path.
            wizardPage1.AllowNext = false;
        }

        #region 导出自定义字段 方法

        /// <summary>
        /// Load Fields
        /// </summary>
        private void LoadFields()
        {
            // Loaded by relative path, so the file is found relative to the process's current
            // directory.
            XmlDocument xml = new XmlDocument();
            xml.Load("CustomField.xml");
            // Expected layout: root holds one child per export kind whose elements carry
            // columnName and checked attributes, plus a condition node whose first child holds the
            // format settings.
            XmlNode nodeTable = xml.SelectSingleNode("root").SelectSingleNode(exportType);
            // Items are added in file order, which is the order GetSelectedFields saved last time,
            // so the user's ordering and checks carry over between exports.
            foreach (XmlElement element in nodeTable.ChildNodes)
            {
                CheckedListBoxItem clbi = new CheckedListBoxItem();
                // The card-number label is looked up with the lowercased key "emp_cardnumber", the
                // same key GetExportEmployeeData uses when renaming that column.
                if (element.GetAttribute("columnName").Equals("emp_cardNumber"))
                {
                    clbi.Value = new ComboxData
                                     {
                                         Text = crm.GetString(element.GetAttribute("columnName").ToLower(), element.GetAttribute("columnName")),
                                         Value = element.GetAttribute("columnName")
                                     };
                }
                else if (element.GetAttribute("columnName").Equals("emp_pwd"))
                {
                    // The password column is labelled with the "Password" key rather than its
                    // column name.
                    clbi.Value = new ComboxData
                                     {
                                         Text = crm.GetString("Password", "Password"),
                                         Value = element.GetAttribute("columnName")
                                     };
                }
                else
                {
                    // Every other column uses its own name as both lookup key and fallback text;
                    // Value always keeps the raw column name, which GetSelectedFields writes back
                    // and returns.
                    clbi.Value = new ComboxData
                                     {
                                         Text = crm.GetString(element.GetAttribute("columnName"), element.GetAttribute("columnName")),
                                         Value = element.GetAttribute("columnName")
                                     };
                }
                // Only the exact value "1" checks the item; a missing or different value leaves it
                // unchecked.
                clbi.CheckState = element.GetAttribute("checked") == "1" ? CheckState.Checked : CheckState.Unchecked;
                checkedListBoxControl1.Items.Add(clbi);
            }
            XmlNode condition = xml.SelectSingleNode("root").SelectSingleNode("condition");
            // Formats are stored as combo indexes, e.g. DateFormat="7" selects "yyyy-MM-dd" and
            // TimeFormat="2" selects "HH:mm"; time index 0 is the empty entry.
            cmbDateFormat.SelectedIndex = ((XmlElement)condition.ChildNodes[0]).GetAttribute("DateFormat").ToInt();
            cmbTimeFormat.SelectedIndex = ((XmlElement)condition.ChildNodes[0]).GetAttribute("TimeFormat").ToInt();
            // The separator loaded here is overwritten whenever the file type changes, because
            // rgFileType_SelectedIndexChanged sets its own value.
            edtSeparator.Text = ((XmlElement)condition.ChildNodes[0]).GetAttribute("Separator");
            chkShowHeader.Checked = ((XmlElement)condition.ChildNodes[0]).GetAttribute("ShowHeader") == "1" ? true : false;
            // Pin length and prefix are restored as raw text; they are parsed only at export time.
            txtPinLength.Text = ((XmlElement)condition.ChildNodes[0]).GetAttribute("PinLength");
            txtPinPrefix.Text = ((XmlElement)condition.ChildNodes[0]).GetAttribute("Prefix");
        }

        /// <summary>
        /// 重新加载语言
        /// </summary>
        private void ReLanguage()
        {
            //设置向导步骤的语言
            wizardPage1.DescriptionText = crm.GetString("ExportWizardStep1", "");
            wizardPage2.DescriptionText = crm.GetString("ExportWizardStep2", "");
            wizardControl1.FinishText = crm.GetString("WizardFinish", "");
            wizardControl1.NextText = crm.GetString("WizardNext", "");
            wizardControl1.PreviousText = crm.GetString("WizardBack", "");
            wizardControl1.CancelText = crm.GetString("WizardCancel", "");
            // Radio item indexes 0 to 3 (Excel, text, CSV, PDF) are the same indexes switched on
            // in ExportData, btnSave_Click, ChangeFile and rgFileType_SelectedIndexChanged, so the
            // order must stay aligned.
            rgFileType.Properties.Items[0].Description = crm.GetString("MS_Excel", "");
            rgFileType.Properties.Items[1].Description = crm.GetString("TextFile", "");
            rgFileType.Properties.Items[2].Description = crm.GetString("CSVFile", "");
            rgFileType.Properties.Items[3].Description = crm.GetString("PDFFile", "");
            // Caption is the wizard title followed by the menu flag looked up as a text key.
            FormCaption = string.Format("{0} {1}", crm.GetString("ExportWizard", ""),
                                        crm.GetString(MenuBLL.CurrentMenu.MenuFlag, ""));
        }

        /// <summary>
        /// 设置默认的导出文件
        /// </summary>
        /// <param name="filename">文件名</param>
        private void SetDefaultExportFile(string filename)
        {
            // Plain concatenation, e.g. current directory "C:\App" and name "OpLog" give
            // "C:\App\OpLog.xls".
            edtSourceFile.Text = Environment.CurrentDirectory + "\\" + filename + ".xls";
        }

        /// <summary>
        /// 保存导出的设定
        /// </summary>
        /// <returns></returns>
        private List<string> GetSelectedFields()
        {
            // Both persists and returns: it rebuilds this kind's node and the condition node from
            // the current controls and saves over CustomField.xml, so the settings are stored on
            // every export attempt, before any data is built.
            XmlDocument xml = new XmlDocument();
            xml.Load("CustomField.xml");
            XmlNode nodeTable = xml.SelectSingleNode("root").SelectSingleNode(exportType);
            // RemoveAll drops the node's children and attributes; fields are then re-appended in
            // the checklist's current order.
            nodeTable.RemoveAll();

            XmlNode condition = xml.SelectSingleNode("root").SelectSingleNode("condition");
            // The condition node is emptied and refilled with a single field element, the one
            // LoadFields reads as ChildNodes[0].
            condition.RemoveAll();
            XmlElement ele = xml.CreateElement("field");
            // Indexes are stored as text; SelectedIndex is -1 when nothing is selected.
            ele.SetAttribute("DateFormat", cmbDateFormat.SelectedIndex.ToString());
            ele.SetAttribute("TimeFormat", cmbTimeFormat.SelectedIndex.ToString());
            ele.SetAttribute("Separator", edtSeparator.Text);
            ele.SetAttribute("ShowHeader", chkShowHeader.Checked ? "1" : "0");
            ele.SetAttribute("PinLength", txtPinLength.Text);
            ele.SetAttribute("Prefix", txtPinPrefix.Text);
            condition.AppendChild(ele);

            // Walks items until GetItem returns null, i.e. one past the last item.
            int i = 0;
            List<string> selectedFields = new List<string>();
            //根据勾选的字段输出表头
            while (checkedListBoxControl1.GetItem(i) != null)
            {
                ComboxData cd = ((CheckedListBoxItem)checkedListBoxControl1.Items[i]).Value as ComboxData;

                // Every item is saved with its check state, checked or not, so unchecked fields
                // keep their place in the order.
                string isChecked = checkedListBoxControl1.Items[i].CheckState == CheckState.Checked ? "1" : "0";

                XmlElement nodeField = xml.CreateElement("field");
                nodeField.SetAttribute("columnName", cd.Value);
                nodeField.SetAttribute("checked", isChecked);
                nodeTable.AppendChild(nodeField);

                //如果字段被勾选
                if (CheckState.Checked.Equals(checkedListBoxControl1.GetItemCheckState(i)))
                {
                    selectedFields.Add(cd.Value);
                }
                i++;
            }
            //如果未勾选任何字段，则默认导出所有字段
            if (selectedFields.Count == 0)
            {
                i = 0;
                nodeTable.RemoveAll();
                while (checkedListBoxControl1.GetItem(i) != null)
                {
                    ComboxData cd = ((CheckedListBoxItem)checkedListBoxControl1.Items[i]).Value as ComboxData;

                    XmlElement nodeField = xml.CreateElement("field");
                    nodeField.SetAttribute("columnName", cd.Value);
                    nodeField.SetAttribute("checked", "1");
                    nodeTable.AppendChild(nodeField);

                    selectedFields.Add((((CheckedListBoxItem)checkedListBoxControl1.Items[i]).Value as ComboxData).Value);
                    i++;
                }
            }

            // Saved back to the same relative path the file was loaded from.
            xml.Save("CustomField.xml");
            return selectedFields;
        }

        #endregion

        #endregion

        #region 导出前数据组装

        /// <summary>
        /// 组装员工数据
        /// </summary>
        /// <returns></returns>
        private DataTable GetExportEmployeeData()
        {
            // Builds the SQL text: a.id is always selected first, then one column per selected
            // field in list order.
            DataTable dt = null;
            //获取用户勾选的导出字段
            List<string> selectedFields = GetSelectedFields();

            EmployeeBLL empBLL = new EmployeeBLL();
            string strSql = "select distinct a.id ";
            for (int i = 0; i < selectedFields.Count; i++)  //employee表里面只有department_id 
            {
                string fieldName = selectedFields[i];
                // "department" maps to the joined d.dept_name; other names are appended as
                // a.<name> only if IsSafeFieldName accepts them and are dropped otherwise. E.g.
                // {"emp_pin","department"} gives "select distinct a.id ,a.emp_pin,d.dept_name".
                switch (fieldName)
                {
                    case "department":
                        strSql += ",d.dept_name";
                        break;
                    default:
                        if (IsSafeFieldName(fieldName))
                        {
                            strSql = string.Format("{0},a.{1}", strSql, fieldName);
                        }
                        break;
                }
            }
            // Restricts to active employees (emp_active=1) whose ids survive GetSafeIdList,
            // ordered by id.
            strSql = strSql + " from hr_employee a left outer join hr_department d on a.department_id=d.id where a.emp_active=1 " +
                "and a.id in(" + GetSafeIdList(selectedEmployeees) + ") order by a.id ";
            dt = empBLL.GetEmplooyeeWithDataTable(strSql);
            // Only with rows: the a.id column at index 0 is dropped, then the remaining columns
            // are renamed and formatted.
            if (dt.Rows.Count > 0)
            {
                //抛弃掉第一列
                dt.Columns.RemoveAt(0);
                // -1 marks a column as absent; the indexes are recorded in the same pass that
                // renames, before any name is replaced by translated text.
                int genderSn = -1;
                int hireDateSn = -1;
                int birthDaySn = -1;
                int fireDateSn = -1;
                for (int col = 0; col < dt.Columns.Count; col++)
                {
                    string columnName = dt.Columns[col].ColumnName;
                    if (columnName.Equals("emp_gender"))
                    {
                        genderSn = col;
                    }
                    else if (columnName.Equals("emp_hiredate"))
                    {
                        hireDateSn = col;
                    }
                    else if (columnName.Equals("emp_birthday"))
                    {
                        birthDaySn = col;
                    }
                    else if (columnName.Equals("emp_firedate"))
                    {
                        fireDateSn = col;
                    }
                    else if (columnName.Equals("emp_pwd"))
                    {
                        // Password and card-number columns are mapped to the keys "PassWord" and
                        // "emp_cardnumber" before the translated header is looked up.
                        columnName = "PassWord";
                    }
                    else if (columnName.Equals("emp_cardNumber"))
                    {
                        columnName = "emp_cardnumber";
                    }
                    dt.Columns[col].ColumnName = crm.GetString(columnName, columnName);
                }

                // Logically this is "any of gender, hire date, birthday or fire date is present";
                // otherwise the row loop is skipped.
                if (!(genderSn < 0 && hireDateSn < 0 && birthDaySn < 0) || fireDateSn >= 0)
                {
                    for (int ro = 0; ro < dt.Rows.Count; ro++)
                    {
                        if (genderSn >= 0)
                        {
                            string txt = dt.Rows[ro][genderSn].ToString();
                            switch (txt)
                            {
                                // Gender "0" and "1" become localized labels; any other value,
                                // including NULL (which prints as empty), becomes an empty string.
                                case "0":
                                    txt = crm.GetString("GenderBoy", "");
                                    break;
                                case "1":
                                    txt = crm.GetString("GenderGirl", "");
                                    break;
                                default:
                                    txt = string.Empty;
                                    break;
                            }
                            dt.Rows[ro][genderSn] = txt;
                        }
                        if (hireDateSn >= 0 && dt.Rows[ro][hireDateSn].ToString() != string.Empty)
                        {
                            try
                            {
                                // Dates are parsed with the invariant culture and rewritten in the
                                // chosen format, e.g. 2015-03-09 with "dd.MM.yyyy" becomes
                                // "09.03.2015". A hire date that fails is logged and kept;
                                // birthday and fire date failures leave the value without logging.
                                dt.Rows[ro][hireDateSn] = Convert.ToDateTime(dt.Rows[ro][hireDateSn], CultureInfo.InvariantCulture).ToString(cmbDateFormat.Text.Trim());
                            }
                            catch
                            {
                                LogHelper.Error(dt.Rows[ro][hireDateSn].ToString());
                            }
                        }
                        if (birthDaySn >= 0 && dt.Rows[ro][birthDaySn].ToString() != string.Empty)
                        {
                            try
                            {
                                dt.Rows[ro][birthDaySn] = Convert.ToDateTime(dt.Rows[ro][birthDaySn], CultureInfo.InvariantCulture).ToString(cmbDateFormat.Text.Trim());
                            }
                            catch
                            {
                            }
                        }
                        if (fireDateSn >= 0 && dt.Rows[ro][fireDateSn].ToString() != string.Empty)
                        {
                            try
                            {
                                dt.Rows[ro][fireDateSn] = Convert.ToDateTime(dt.Rows[ro][fireDateSn], CultureInfo.InvariantCulture).ToString(cmbDateFormat.Text.Trim());
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }
            return dt;
        }

        /// <summary>
        /// 字段名是否只包含字母、数字及下划线
        /// </summary>
        private static bool IsSafeFieldName(string fieldName)
        {
            // Accepts only ASCII letters, digits and underscores, at least one; null counts as
            // empty and fails. E.g. "emp_pin" passes, while "emp pin" or "a;b" do not.
            return Regex.IsMatch(fieldName ?? string.Empty, "^[A-Za-z0-9_]+$");
        }

        /// <summary>
        /// 只保留逗号分隔的数字ID
        /// </summary>
        private static string GetSafeIdList(string ids)
        {
            // Example: "12, '15',abc,,7" gives "12,15,7". Each entry is trimmed of spaces, then
            // quotes; blanks and non-integers are skipped, and parsed values are rewritten
            // invariantly, so "007" becomes "7". A null or empty input yields an empty string.
            List<string> safeIds = new List<string>();
            if (!string.IsNullOrEmpty(ids))
            {
                foreach (string id in ids.Split(','))
                {
                    int value;
                    if (int.TryParse(id.Trim().Trim('\''), NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
                    {
                        safeIds.Add(value.ToString(CultureInfo.InvariantCulture));
                    }
                }
            }
            return string.Join(",", safeIds.ToArray());
        }

        /// <summary>
        /// 取得Punches数据
        /// </summary>
        /// <returns></returns>
        private DataTable GetExportPunchesData()
        {
            // Not a copy: every change below is made on the table the caller supplied.
            DataTable dt = punchesTable;
            //获取用户勾选的导出字段
            List<string> selectedFields = GetSelectedFields();

            //根据勾选的字段删减列
            List<string> removedFields = new List<string>();
            // Unselected columns are collected first and removed in a second loop, because
            // removing from Columns while enumerating it with foreach throws
            // InvalidOperationException.
            foreach (DataColumn column in dt.Columns)
            {
                string field = selectedFields.Find(s => (s == column.ColumnName));
                if (field == null)
                {
                    removedFields.Add(column.ColumnName);
                }
            }
            foreach (string field in removedFields)
            {
                dt.Columns.Remove(field);
            }

            //根据勾选的字段，调整顺序
            for (int index = 0; index < selectedFields.Count; index++)
            {
                // Moves each selected column to its list position; every selected name must exist
                // as a column here, since the lookup by name is used directly.
                dt.Columns[selectedFields[index]].SetOrdinal(index);
            }

            // Column indexes are found after reordering and before renaming, because renaming
            // replaces the raw names being matched.
            int pinIdx = -1;
            int punchTypeSn = -1;
            int punchtimeSn = -1;
            for (int col = 0; col < dt.Columns.Count; col++)
            {
                string text = dt.Columns[col].ColumnName;
                if (text == "emp_pin")
                {
                    pinIdx = col;
                }
                if (text == "punch_type")
                {
                    punchTypeSn = col;
                }
                if (text == "punch_time")
                {
                    punchtimeSn = col;
                }
                //替换掉英文关键字成语言文件里的关键字
                dt.Columns[col].ColumnName = crm.GetString(text, text);
            }

            //对punch_type及punch_time列格式化
            if (punchTypeSn >= 0 || punchtimeSn >= 0)
            {
                // The row loop runs only when a type or time column exists, and the pin padding
                // inside it runs only within this loop.
                for (int ro = 0; ro < dt.Rows.Count; ro++)
                {
                    if (punchTypeSn >= 0)
                    {
                        string txt = dt.Rows[ro][punchTypeSn].ToString();
                        switch (txt)
                        {
                            // Punch type "0" and "1" become localized labels; anything else is
                            // blanked.
                            case "0":
                                txt = crm.GetString("PunchTypeNormal", "");
                                break;
                            case "1":
                                txt = crm.GetString("PunchTypeManual", "");
                                break;
                            default:
                                txt = string.Empty;
                                break;
                        }
                        dt.Rows[ro][punchTypeSn] = txt;
                    }
                    if (punchtimeSn >= 0 && dt.Rows[ro][punchtimeSn].ToString() != string.Empty)
                    {
                        try
                        {
                            // Date and time formats are joined by a space, e.g. "MM/dd/yyyy" and
                            // "HH:mm" give "03/09/2015 08:05"; the empty time entry leaves a
                            // trailing space. Parse failures keep the original value.
                            dt.Rows[ro][punchtimeSn] = Convert.ToDateTime(dt.Rows[ro][punchtimeSn], CultureInfo.InvariantCulture).ToString(cmbDateFormat.Text.Trim() + " " + cmbTimeFormat.Text.Trim());
                        }
                        catch
                        {
                        }
                    }
                    try
                    {
                        // Pads the pin with the prefix's first character, e.g. "42" with length 5
                        // and prefix '0' becomes "00042"; PadLeft leaves longer pins unchanged. An
                        // empty or non-numeric length, or an empty prefix, throws into the empty
                        // catch and the row is left unpadded.
                        int lengthOfPin = Convert.ToInt32(txtPinLength.Text.Trim());
                        char pinPrefix = txtPinPrefix.Text.ToCharArray()[0];
                        if (pinIdx >= 0 && panel3.Visible && lengthOfPin > 0)
                        {
                            dt.Rows[ro][pinIdx] = dt.Rows[ro][pinIdx].ToString().PadLeft(lengthOfPin, pinPrefix);
                        }
                    }
                    catch { }
                }
            }
            return dt;
        }

        /// <summary>
        /// 获取操作日志要导出的数据
        /// </summary>
        /// <returns></returns>
        private DataTable GetExportOpLogData()
        {
            // The caller's view must have a DataView as its DataSource; ToTable copies the rows
            // the view currently exposes into a new table.
            DataTable dt = ((DataView)gv1.DataSource).ToTable();
            return dt;
        }

        /// <summary>
        /// 获取考勤计算结果导出数据
        /// </summary>
        /// <returns></returns>
        private DataTable GetExportCalculateData()
        {
            //获取用户勾选的导出字段
            List<string> selectedFields = GetSelectedFields();
            // Pivots the list into one row per date and employee: columns 0 to 3 are date, pin,
            // name and timetable, followed by one column per paycode.
            List<string> removedFields = new List<string>();
            PaycodeBLL paycodeBLL = new PaycodeBLL();
            List<Paycode> paycodeList = paycodeBLL.GetAllPaycode();
            Dictionary<int, int> dicOfSummaryColumn = new Dictionary<int, int>();
            DataTable dtResult = new DataTable();
            dtResult.Columns.Add(crm.GetString("att_date", "att_date"));
            dtResult.Columns.Add(crm.GetString("emp_pin", "emp_pin"));
            dtResult.Columns.Add(crm.GetString("emp_Name", "emp_Name"));
            dtResult.Columns.Add(crm.GetString("timetable", "timetable"));
            // dicOfSummaryColumn maps paycode id to column index from 4 upward, e.g. ids 10 and 11
            // map to 4 and 5. A paycode whose translated name repeats an existing column gets no
            // entry, so its results are not written.
            int columnIndex = 4;
            foreach (Paycode paycode in paycodeList)
            {
                if (!dtResult.Columns.Contains(crm.GetString("pc_" + paycode.pc_desc, paycode.pc_desc)))
                {
                    dicOfSummaryColumn.Add(paycode.id, columnIndex++);
                    dtResult.Columns.Add(crm.GetString("pc_" + paycode.pc_desc, paycode.pc_desc));
                }
            }

            //填充数据行
            DateTime dateFlag = new DateTime(1900, 1, 1);
            int employeeIdFlag = -1;
            // The current row is filled in place and added only when the date or employee changes,
            // with the last one added after the loop.
            DataRow rowFlag = dtResult.NewRow();
            bool isFirst = true;

            //获取pin的长度
            int pinLength = 0;
            try
            {
                // An unparsable length leaves 0; together with the '\0' prefix for an empty text,
                // either one turns padding off.
                pinLength = Convert.ToInt32(txtPinLength.Text.Trim());
            }
            catch { }
            char pinPrefix = txtPinPrefix.Text.Length > 0 ? txtPinPrefix.Text[0] : '\0';
            foreach (DaySummary ds in daySummaryList)
            {
                int pcColumn = -1;
                // Entries without a paycode are skipped before grouping, so they never start or
                // fill a row.
                if (ds.paycode == null)
                {
                    continue;
                }
                // New key: the previous row is stored and a new one started. E.g. (d1,E1,Late),
                // (d1,E1,Early), (d2,E1,Late) produce two rows, with the first holding both Late
                // and Early.
                if (dateFlag != ds.att_date || employeeIdFlag != ds.employee.id)
                {
                    dateFlag = ds.att_date;
                    employeeIdFlag = ds.employee.id;
                    if (!isFirst)
                    {
                        dtResult.Rows.Add(rowFlag);
                        rowFlag = dtResult.NewRow();
                    }
                    isFirst = false;
                    rowFlag[0] = ds.att_date.ToString(cmbDateFormat.Text.Trim());
                    if (pinLength > 0 && pinPrefix != '\0')
                    {
                        rowFlag[1] = ds.employee.emp_pin.PadLeft(pinLength, pinPrefix);
                    }
                    else
                    {
                        rowFlag[1] = ds.employee.emp_pin;
                    }
                    rowFlag[2] = ds.employee.emp_Name.Fullname;
                    if (ds.timetable != null)
                    {
                        rowFlag[3] = ds.timetable.timetable_info.timetable_name;
                    }
                    else
                    {
                        rowFlag[3] = string.Empty;
                    }
                    if (dicOfSummaryColumn.ContainsKey(ds.paycode.id))
                    {
                        pcColumn = dicOfSummaryColumn[ds.paycode.id];
                        // pc_results is converted to int and formatted by
                        // ReportDateTimeFormat.TimetoString; a paycode repeated within the same
                        // group overwrites the earlier value.
                        rowFlag[pcColumn] = ReportDateTimeFormat.TimetoString(Convert.ToInt32(ds.pc_results));
                    }

                }
                else
                {
                    if (dicOfSummaryColumn.ContainsKey(ds.paycode.id))
                    {
                        pcColumn = dicOfSummaryColumn[ds.paycode.id];
                        rowFlag[pcColumn] = ReportDateTimeFormat.TimetoString(Convert.ToInt32(ds.pc_results));
                    }
                }
            }
            // Adds the final row; with an empty list, or every entry skipped, this adds one row
            // whose cells are all empty.
            dtResult.Rows.Add(rowFlag);

            //根据代码及勾选字段，生成表格
            //删除未勾选字段
            foreach (DataColumn column in dtResult.Columns)
            {
                // Matching compares translated text: a column is kept when a selected field's
                // GetString result equals its column name, since these columns were named with
                // translated text.
                string field = selectedFields.Find(s => (crm.GetString(s, s) == column.ColumnName));
                if (field == null)
                {
                    removedFields.Add(column.ColumnName);
                }
            }
            foreach (string field in removedFields)
            {
                dtResult.Columns.Remove(field);
            }

            //根据被选中的字段，改变列的显示位置
            int ordinal = 0;
            for (int column = 0; column < selectedFields.Count; column++)
            {
                string name = crm.GetString(selectedFields[column], selectedFields[column]);
                if (dtResult.Columns.Contains(name))
                {
                    // ordinal counts only columns that exist, so skipped fields leave no gaps;
                    // e.g. [emp_pin, missing, att_date] puts emp_pin at 0 and att_date at 1.
                    dtResult.Columns[name].SetOrdinal(ordinal++);
                }
                else
                {
                    continue;
                }
                // For a paycode column, the Caption is set to its non-empty export_code, while
                // ColumnName keeps the translated text used for matching.
                foreach (Paycode paycode in paycodeList)
                {
                    if (crm.GetString("pc_" + paycode.pc_desc, paycode.pc_desc).Equals(name))
                    {
                        if (!string.IsNullOrEmpty(paycode.export_code))
                        {
                            try
                            {
                                dtResult.Columns[name].Caption = paycode.export_code;
                            }
                            catch { }
                            break;
                        }
                    }
                }
            }
            return dtResult;
        }
        #endregion

        /// <summary>
        /// 获取要导出的DA数据
        /// </summary>
        /// <returns></returns>
        private DataTable GetExportDT()
        {
            // Same menu-flag chain as the Load handler; null when nothing matches, which
            // ExportData reports as no data.
            if (MenuBLL.CurrentMenu.MenuFlag == EnumSecondMenu.Employee.ToString())
            {
                return GetExportEmployeeData();
            }
            else if (MenuBLL.CurrentMenu.MenuFlag == EnumSecondMenu.Punches.ToString())
            {
                return GetExportPunchesData();
            }
            else if (MenuBLL.CurrentMenu.MenuFlag == EnumSecondMenu.OpLog.ToString())
            {
                return GetExportOpLogData();
            }
            else if (MenuBLL.CurrentMenu.MenuFlag == EnumSecondMenu.CalculateResult.ToString())
            {
                return GetExportCalculateData();
            }
            return null;
        }

        /// <summary>
        /// 数据导出的方法
        /// </summary>
        /// <returns>导出操作的结果</returns>
        private bool ExportData()
        {
            // Keeps the current cursor so the failure paths can put it back after the wait cursor.
            Cursor cur = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            DataTable dt = GetExportDT();
            if (dt == null)
            {
                XtraMessageBoxHelper.Error(crm.GetString("PromptNoData", ""));
                Cursor.Current = cur;
                return false;
            }
            string separator = "";
            bool success = true;
            try
            {
                // Binding the table to gridControl1 is what lets gv1 write it for the Excel and
                // PDF cases; text and CSV use dt directly.
                gridControl1.DataSource = dt;
                switch (rgFileType.SelectedIndex)
                {
                    case 0:
                        // ".xlsx" anywhere after the first character selects XLSX; everything else
                        // is written as XLS, limited to 65535 data rows because that format holds
                        // 65536 rows including the header.
                        if (edtSourceFile.Text.IndexOf(".xlsx") > 0)
                        {
                            gv1.ExportToXlsx(edtSourceFile.Text, new XlsxExportOptions { ShowGridLines = true });
                        }
                        else
                        {
                            if (dt.Rows.Count > 65535)
                            {
                                XtraMessageBoxHelper.Error(crm.GetString("MoreRecord", ""));
                                Cursor.Current = cur;
                                return false;
                            }
                            gv1.ExportToXls(edtSourceFile.Text, new XlsExportOptions { ShowGridLines = true });
                        }
                        break;
                    // Text falls through to the CSV case. The separator defaults to tab, any
                    // non-empty text is trimmed and used, an empty separator for CSV gives a
                    // comma, and the text "tab" in any case gives a tab, e.g. the "TAB" set by the
                    // file-type radio.
                    case 1:
                        //导出TXT
                    case 2:
                        //导出CSV
                        separator = "\t";
                        if (!string.IsNullOrEmpty(edtSeparator.Text))
                        {
                            separator = edtSeparator.Text.Trim();
                        }
                        else if (rgFileType.SelectedIndex == 2)
                        {
                            separator = ",";
                        }
                        if (edtSeparator.Text.ToLower() == "tab")
                        {
                            separator = "\t";
                        }
                        // ExportBase.ExportData's false result is turned into the ExportFailed
                        // message below.
                        success = ExportBase.ExportData(dt, edtSourceFile.Text, separator, chkShowHeader.Checked);
                        break;
                    case 3:
                        gv1.ExportToPdf(edtSourceFile.Text, new PdfExportOptions());
                        break;
                }
                if (!success)
                {
                    XtraMessageBoxHelper.Error(crm.GetString("ExportFailed", "Export failed"));
                    Cursor.Current = cur;
                    return false;
                }
                // Reports the message for this export kind with the exported row count.
                XtraMessageBoxHelper.Information(string.Format(message, dt.Rows.Count));
                return true;
            }
            catch (System.Exception e)
            {
                // Exceptions from the export calls are logged and shown, then execution falls
                // through to restore the cursor and return false.
                LogHelper.Error(e.Message);
                XtraMessageBoxHelper.Error(e.Message);
            }
            Cursor.Current = cur;
            return false;
        }

        /// <summary>
        /// 修改导出的文件路径
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // The filter follows the selected file type; a confirmed path replaces edtSourceFile's
            // text, which raises TextChanged and enables Next, while cancelling leaves the path
            // unchanged.
            SaveFileDialog sd = new SaveFileDialog();
            sd.RestoreDirectory = true;
            string filter = string.Empty;

            //根据不同的文件类型，准备文件选择的描述文字
            switch (rgFileType.SelectedIndex)
            {
                case 0:
                    filter = "Excel Files 97-2003(*.xls)|*.xls";
                    break;
                case 1:
                    filter = "Text Files(*.txt)|*.txt";
                    break;
                case 2:
                    filter = "CSV Files(*.csv)|*.csv";
                    break;
                case 3:
                    filter = "Text documents(*.pdf)|*.pdf";
                    break;
            }
            sd.Filter = filter;
            if (sd.ShowDialog() == DialogResult.OK)
            {
                edtSourceFile.Text = sd.FileName;
            }
        }

        /// <summary>
        /// 单击完成
        /// </summary>
        private void wizardControl1_FinishClick(object sender, CancelEventArgs e)
        {
            // A blank or whitespace-only path stops with an error; e.Cancel is not set here, and
            // ExportData's result is not used.
            if (string.IsNullOrEmpty(edtSourceFile.Text.Trim()))
            {
                XtraMessageBoxHelper.Error(crm.GetString("EmptyExportFile", "Please set export file"));
                return;
            }
            ExportData();
        }
        
        /// <summary>
        /// Move Up button Click event
        /// </summary>
        private void btnMoveUp_Click(object sender, EventArgs e)
        {
            // Swaps the selected item with the one above, carrying both check states, and keeps
            // the selection on the moved item; e.g. with index 2 selected, items 1 and 2 swap and
            // the selection becomes 1. This order is the exported column order.
            int currentIndex = checkedListBoxControl1.SelectedIndex;
            if (currentIndex > 0)
            {
                CheckedListBoxItem item = checkedListBoxControl1.Items[currentIndex];
                CheckState state = checkedListBoxControl1.GetItemCheckState(currentIndex);
                checkedListBoxControl1.Items[currentIndex] = checkedListBoxControl1.Items[currentIndex - 1];
                checkedListBoxControl1.SetItemChecked(currentIndex, checkedListBoxControl1.GetItemChecked(currentIndex - 1));
                checkedListBoxControl1.Items[currentIndex - 1] = item;
                checkedListBoxControl1.Items[currentIndex - 1].CheckState = state;
                checkedListBoxControl1.SelectedIndex = currentIndex - 1;
            }
        }

        /// <summary>
        /// Move down button Click event
        /// </summary>
        private void btnMoveDown_Click(object sender, EventArgs e)
        {
            // Mirror of the move-up handler; it does nothing with no selection or with the last
            // item selected.
            int currentIndex = checkedListBoxControl1.SelectedIndex;
            if (currentIndex >= 0 && currentIndex < checkedListBoxControl1.Items.Count - 1)
            {
                CheckedListBoxItem item = checkedListBoxControl1.Items[currentIndex];
                CheckState state = checkedListBoxControl1.GetItemCheckState(currentIndex);
                checkedListBoxControl1.Items[currentIndex] = checkedListBoxControl1.Items[currentIndex + 1];
                checkedListBoxControl1.SetItemChecked(currentIndex, checkedListBoxControl1.GetItemChecked(currentIndex + 1));
                checkedListBoxControl1.Items[currentIndex + 1] = item;
                checkedListBoxControl1.Items[currentIndex + 1].CheckState = state;
                checkedListBoxControl1.SelectedIndex = currentIndex + 1;
            }
        }

        /// <summary>
        /// 文字改变时设置是否可进入下一步
        /// </summary>
        private void edtSourceFile_TextChanged(object sender, EventArgs e)
        {
            // Next is allowed once the path has any text.
            wizardPage1.AllowNext = !string.IsNullOrEmpty(edtSourceFile.Text);
        }

        /// <summary>
        /// 当选择文件类型时
        /// </summary>
        private void rgFileType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Excel and PDF hide panel1 (separator, header and pin options). Text sets the
            // separator to "TAB", which ExportData turns into a tab, and CSV sets a comma; the
            // path's extension is then switched to match.
            switch (rgFileType.SelectedIndex)
            {
                case 0:
                    //excel
                case 3:
                    panel1.Visible = false;
                    break;
                case 1:
                    //txt
                    edtSeparator.Text = "TAB";
                    panel1.Visible = true;
                    break;
                case 2:
                    edtSeparator.Text = ",";
                    panel1.Visible = true;
                    break;
            }
            ChangeFile(rgFileType.SelectedIndex);
        }

        /// <summary>
        /// Takes the text after the last dot as the old extension and replaces "." plus that text
        /// with the new one, e.g. "C:\out\log.xls" with type 2 becomes "C:\out\log.csv". An empty
        /// path is left alone.
        /// </summary>
        private void ChangeFile(int fileType)
        {
            string ext = string.Empty;
            string newFileType = string.Empty;
            if (!string.IsNullOrEmpty(edtSourceFile.Text))
            {
                int idx = edtSourceFile.Text.LastIndexOf(".");
                if (idx > 0)
                {
                    ext = edtSourceFile.Text.Substring(idx + 1);
                }
                switch (fileType)
                {
                    case 0:
                        newFileType = ".xls";
                        break;
                    case 1:
                        newFileType = ".txt";
                        break;
                    case 2:
                        newFileType = ".csv";
                        break;
                    case 3:
                        newFileType = ".pdf";
                        break;
                }
                edtSourceFile.Text = edtSourceFile.Text.Replace("." + ext, newFileType);
            }
        }

        private void txtNumber_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Lets digits and Enter (character 13) through; any other key is replaced with
            // character 0 so it isn't typed into the pin length box.
            if (e.KeyChar == '0' || e.KeyChar == '1' || e.KeyChar == '2' || e.KeyChar == '3' || e.KeyChar == '4' || e.KeyChar == '5' ||
                e.KeyChar == '6' || e.KeyChar == '7' || e.KeyChar == '8' || e.KeyChar == '9' || e.KeyChar == Convert.ToChar(13))
            {
                return;
            }
            e.KeyChar = Convert.ToChar(0);
        }

        #region 改变导出格式状态

        /// <summary>
        /// Limits the pin length to 100 when the box loses focus.
        /// </summary>
        private void txtPinLength_Leave(object sender, EventArgs e)
        {
            if (txtPinLength.Text.Trim().ToInt() > 100)
            {
                txtPinLength.Text = "100";
            }
        }

        #endregion

        #endregion




     }
}
