/*
 * Opens the attendance program's import and export wizards modally, the way the program opens
 * them, and checks what they write into a fresh SQLite database or into files. Each test instance
 * makes its own folder, makes it the current directory with the invariant culture, points DBHelper
 * at a new database there and fills it from the schema script plus a few rows; Dispose puts the
 * directory and culture back. Run shows a wizard and drives its pages from the Shown event, while
 * a timer closes message boxes and keeps their texts for the tests to compare. Import and Export
 * wrap Run for one pass through the pages.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BelviFen;
using BelviFen.BLL.HR;
using BelviFen.BLL.System;
using BelviFen.Entities;
using BelviFen.Entities.Attendance;
using BelviFen.Entities.Terminals;
using BelviFen.Wizard;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Mono.Data.Sqlite;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Content;
using PdfSharp.Pdf.Content.Objects;
using PdfSharp.Pdf.IO;
using Xunit;

namespace OBMEVAN.Tests.Wizards
{
    /// <summary>
    /// The import and export wizards, opened modally as the attendance program opens them (current
    /// menu and properties set first), their pages driven through the wizard's buttons under Xvfb.
    /// Message boxes are answered by a timer, which keeps their texts. CustomField.xml is read from
    /// the current directory: each test runs in a folder of its own with the shipped copy.
    /// </summary>
    [Collection("DBHelper")]
    public class WizardTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets a new name, and xUnit makes one instance per test, so each test
        /// has its own folder and database.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        /// <summary>
        /// Field initialisers run before the constructor body, so these hold the directory and
        /// culture as they were before the constructor changes them.
        /// </summary>
        private readonly string oldDir = Environment.CurrentDirectory;
        private readonly CultureInfo oldCulture = CultureInfo.CurrentCulture;
        /// <summary>
        /// The texts of every message box that Run's timer closed, in the order they were seen.
        /// </summary>
        private readonly List<string> messages = new List<string>();

        public WizardTests()
        {
            Directory.CreateDirectory(dir);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CustomField.xml"), Path.Combine(dir, "CustomField.xml"));
            // The wizards read CustomField.xml from the current directory, which is why the file
            // is copied here and the directory switched.
            Environment.CurrentDirectory = dir;
            // The invariant culture fixes the date shapes compared below, such as 03/01/2020 and
            // 01/15/2024 08:00.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            DBHelper.ConnectString = "Data Source=" + Path.Combine(dir, "att.db");
            // The seed rows are department 1 Sales; Ann (PIN 1, gender 1, with a hire date) and
            // Bob (PIN 2, gender 0, with none), who export as Female and Male; work code 5
            // Meeting; work state 1 Check-Out; and pay code Late with export code L01, with Early
            // and OT given an empty one.
            Exec(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Attendance.sql")) +
                 "insert into hr_department(dept_code, dept_name) values(1, 'Sales');" +
                 "insert into hr_employee(emp_pin, emp_firstname, emp_lastname, department_id, emp_gender, emp_hiredate) values('1', 'Ann', 'Lee', 1, 1, '2020-03-01 00:00:00');" +
                 "insert into hr_employee(emp_pin, emp_firstname, emp_lastname, department_id, emp_gender) values('2', 'Bob', 'Ray', 1, 0);" +
                 "insert into att_workcode(wc_code, wc_name) values(5, 'Meeting');" +
                 "insert into att_workstate(ws_code, ws_alias) values(1, 'Check-Out');" +
                 "insert into att_paycode(pc_desc, export_code) values('Late', 'L01');" +
                 "insert into att_paycode(pc_desc, export_code) values('Early', '');" +
                 "insert into att_paycode(pc_desc, export_code) values('OT', '');");
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = oldDir;
            CultureInfo.CurrentCulture = oldCulture;
        }

        /// <summary>
        /// Runs SQL on a new connection and returns the rows read, fields joined by "," and rows by
        /// ";", with any DateTime cut to day and time, so 2024-01-15 08:00 reads "15 08:00". SQL
        /// that returns no rows, such as the seed script, gives an empty string.
        /// </summary>
        private string Exec(string sql)
        {
            List<string> rows = new List<string>();
            using (SqliteConnection conn = new SqliteConnection(DBHelper.ConnectString))
            {
                conn.Open();
                using (SqliteCommand cmd = new SqliteCommand(sql, conn))
                using (SqliteDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        object[] values = new object[reader.FieldCount];
                        reader.GetValues(values);
                        rows.Add(string.Join(",", values.Select(v => v is DateTime ? ((DateTime)v).ToString("dd HH:mm") : v)));
                    }
                }
            }
            return string.Join(";", rows);
        }

        private static T F<T>(object form, string name)
        {
            // GetField answers null for an unknown name, so a wrong name fails here with a
            // NullReferenceException.
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>
        /// Find searches all nested controls, and Single needs exactly one visible match: a hidden
        /// button with the same name is passed over, while none or two visible ones fail the test.
        /// </summary>
        private static void Click(Form form, string button)
        {
            ((Button)form.Controls.Find(button, true).Single(c => c.Visible)).PerformClick();
        }

        /// <summary>
        /// Shows the wizard modally and drives it once it is on screen; message boxes are closed as
        /// they open and their texts kept.
        /// </summary>
        private DialogResult Run(Form wizard, Action drive)
        {
            // An exception from drive can't leave the Shown handler for the test, so it is kept
            // here and rethrown once ShowDialog returns.
            Exception failure = null;
            // A WinForms timer ticks on the UI thread, so it keeps running inside the wizard's
            // modal loop and inside each message box's own loop.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // ToList copies the open forms first, because setting DialogResult closes a box
                // and so changes Application.OpenForms.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Name == "XtraMessageBox").ToList())
                {
                    messages.Add(box.Controls["lblMessage"].Text);
                    box.DialogResult = DialogResult.OK;
                }
            };
            wizard.Shown += (s, e) =>
            {
                try
                {
                    drive();
                }
                catch (Exception ex)
                {
                    failure = ex;
                }
                // If the wizard is still open after drive, whether drive failed or just stopped
                // early, Abort ends ShowDialog so the test doesn't hang.
                if (wizard.Visible && wizard.DialogResult == DialogResult.None)
                    wizard.DialogResult = DialogResult.Abort;
            };
            timer.Start();
            using (wizard)
            using (timer)
            {
                // Blocks until the wizard closes; the using blocks then dispose the wizard and the
                // timer.
                DialogResult result = wizard.ShowDialog();
                if (failure != null)
                    throw failure;
                return result;
            }
        }

        /// <summary>
        /// One import pass. The first page takes the file type and source; the second takes the
        /// lines to skip and the field mapping before Next runs the import. The answer is the
        /// wizard's count of records written.
        /// </summary>
        private int Import(int fileType, string file, string skip, Action<ImportWizard> map)
        {
            ImportWizard wizard = new ImportWizard();
            Run(wizard, () =>
            {
                F<DevExpress.XtraEditors.RadioGroup>(wizard, "rgFileType").SelectedIndex = fileType;
                F<TextBox>(wizard, "edtSourceFile").Text = file;
                Click(wizard, "btnNext");
                F<TextBox>(wizard, "edtSkipLine").Text = skip;
                map(wizard);
                Click(wizard, "btnNext");
            });
            return wizard.SucceedRecords;
        }

        [Fact]
        public void ImportPunchesFromCsvTextAndXls()
        {
            MenuBLL.CurrentMenu = new SysMenu { MenuFlag = "Punches" };
            DBHelper.AddEntity(new Punches { employee = new EmployeeBLL().GetEmployeeByPin("1"), punch_time = new DateTime(2024, 1, 15, 8, 0, 0), punch_type = "0" });

            // CSV: a header line skipped, columns in the fields' order (AutoFill); the first punch is
            // in the database already and PIN 9 is nobody's.
            string csv = Path.Combine(dir, "p.csv");
            File.WriteAllLines(csv, new[] { "PIN,Time,Type,State,Code", "1,2024-01-15 08:00:00,Manual,Check-Out,Meeting",
                "1,2024-01-15 17:30:00,Manual,Check-Out,Meeting", "2,2024-01-15 09:00:00,Auto,3,7", "9,2024-01-15 09:00:00,Manual,1,1" });
            // Of the four data lines, the 08:00 punch is already stored and PIN 9 is unknown, so 2
            // are written. Manual becomes type 1, the names Check-Out and Meeting become codes 1
            // and 5, and the numbers 3 and 7 are kept as they are.
            Assert.Equal(2, Import(2, csv, "1", w => Click(w, "btnAutoFill")));

            // Tab-separated text, no header, time before PIN: the columns are given in the grid.
            string txt = Path.Combine(dir, "p.txt");
            File.WriteAllLines(txt, new[] { "2024-01-16 08:05:00\t2", "2024-01-15 17:30:00\t1" });
            Assert.Equal(1, Import(1, txt, "0", w =>
            {
                // Field row 0 is read from file column 2 and row 1 from column 1, to match lines
                // with the time first; the 17:30 line for PIN 1 is already stored, so only 1 is
                // written.
                DataGridView fields = F<GridControl>(w, "gridControl2");
                fields.Rows[0].Cells[1].Value = 2;
                fields.Rows[1].Cells[1].Value = 1;
            }));

            // xls, PIN as a number.
            string xls = Path.Combine(dir, "p.xls");
            HSSFWorkbook book = new HSSFWorkbook();
            IRow row = book.CreateSheet("S").CreateRow(0);
            // The PIN cell holds the number 1, which the import still matches to employee 1.
            row.CreateCell(0).SetCellValue(1);
            row.CreateCell(1).SetCellValue("2024-01-17 07:55:00");
            using (FileStream stream = File.Create(xls))
                book.Write(stream);
            Assert.Equal(1, Import(0, xls, "0", w => Click(w, "btnAutoFill")));

            // Opened from the employee import, the wizard writes no punches.
            MenuBLL.CurrentMenu = new SysMenu { MenuFlag = "Import_Employee" };
            Assert.Equal(0, Import(2, csv, "1", w => Click(w, "btnAutoFill")));

            // Rows appear in insertion order as PIN, day and time, type, work code and work state;
            // the first row is the punch added at the start of the test.
            Assert.Equal("1,15 08:00,0,0,0;1,15 17:30,1,5,1;2,15 09:00,0,7,3;2,16 08:05,0,0,0;1,17 07:55,0,0,0",
                Exec("select e.emp_pin, p.punch_time, p.punch_type, p.workcode, p.workstate from att_punches p join hr_employee e on p.employee_id=e.id order by p.id"));
            // No message box opened during any of the imports.
            Assert.Empty(messages);
        }

        /// <summary>
        /// Sets the menu the wizard is opened from and lets the caller fill its inputs, then drives
        /// it: file type, an optional path, Next, optional settings, and a second Next except for
        /// OpLog, where one is enough. The dialog must close with OK.
        /// </summary>
        private void Export(string menu, int fileType, string file, Action<ExportWizard> set, Action<ExportWizard> options = null)
        {
            MenuBLL.CurrentMenu = new SysMenu { MenuFlag = menu };
            ExportWizard wizard = new ExportWizard();
            set(wizard);
            Assert.Equal(DialogResult.OK, Run(wizard, () =>
            {
                F<DevExpress.XtraEditors.RadioGroup>(wizard, "rgFileType").SelectedIndex = fileType;
                if (file != null)
                    F<TextBox>(wizard, "edtSourceFile").Text = file;
                Click(wizard, "btnNext");
                options?.Invoke(wizard);
                if (menu != "OpLog")
                    Click(wizard, "btnNext");
            }));
        }

        /// <summary>
        /// Reads the first sheet of an xls or xlsx file, with cells joined by "," and rows by ";".
        /// </summary>
        private static string Sheet(string file)
        {
            using (FileStream stream = File.OpenRead(file))
            {
                ISheet sheet = WorkbookFactory.Create(stream).GetSheetAt(0);
                return string.Join(";", Enumerable.Range(0, sheet.LastRowNum + 1).Select(r => string.Join(",", sheet.GetRow(r).Cells)));
            }
        }

        /// <summary>
        /// Walks a PDF content stream and collects every string operand in stream order; other
        /// objects give nothing.
        /// </summary>
        private static IEnumerable<string> PdfTexts(CObject content)
        {
            if (content is CString)
                return new[] { ((CString)content).Value };
            if (content is CSequence)
                return ((CSequence)content).SelectMany(PdfTexts);
            if (content is COperator)
                return ((COperator)content).Operands.SelectMany(PdfTexts);
            return new string[0];
        }

        [Fact]
        public void ExportEmployeesPunchesResultsAndLog()
        {
            // Employees, the default fields: csv, then xlsx with the department left out.
            Export("Employee", 2, Path.Combine(dir, "e.csv"), w => w.SelectedEmployees = "2,1");
            // The default fields come in order and the employees are sorted by PIN, even though
            // they were selected as "2,1"; Bob has no hire date, so his last field is empty.
            Assert.Equal(new[] { "PIN,First Name,Last Name,Department,Gender,Hire Date", "1,Ann,Lee,Sales,Female,03/01/2020", "2,Bob,Ray,Sales,Male," },
                File.ReadAllLines(Path.Combine(dir, "e.csv")));
            // Unchecking item 3 of the field list drops Department from the xlsx.
            Export("Employee", 0, Path.Combine(dir, "e.xlsx"), w => w.SelectedEmployees = "1", w => F<CheckedListBox>(w, "checkedListBoxControl1").SetItemChecked(3, false));
            Assert.Equal("PIN,First Name,Last Name,Gender,Hire Date;1,Ann,Lee,Female,03/01/2020", Sheet(Path.Combine(dir, "e.xlsx")));

            // Punches to text (tab), PINs padded to 5 digits.
            DataTable punches = new DataTable();
            foreach (string column in new[] { "emp_pin", "punch_time", "punch_type", "workstate", "workcode", "terminal" })
                punches.Columns.Add(column);
            punches.Rows.Add("1", "2024-01-15 08:00:00", "1", "1", "5", "Door 1");
            // Pin length 5 pads PIN 1 to 00001; punch type "1" is written as Manual, and the time
            // is written without seconds.
            Export("Punches", 1, Path.Combine(dir, "p.txt"), w => w.PunchesTable = punches, w => F<TextBox>(w, "txtPinLength").Text = "5");
            Assert.Equal(new[] { "PIN\tPunch Time\tPunch Type\tWork State\tWork Code", "00001\t01/15/2024 08:00\tManual\t1\t5" },
                File.ReadAllLines(Path.Combine(dir, "p.txt")));

            // Calculated results to xls: one row per employee and day, the pay code's export code as
            // header; the PIN length saved by the punches export holds. Absent, listed but not in the
            // database, is left out and Overtime keeps its place after it.
            Paycode late = new Paycode { id = 1, pc_desc = "Late" }, early = new Paycode { id = 2, pc_desc = "Early" };
            ShiftTimetable day = new ShiftTimetable { timetable_info = new Timetable { timetable_name = "Day" } };
            List<DaySummary> results = new List<DaySummary>
            {
                new DaySummary { att_date = new DateTime(2024, 1, 15), employee = new EmployeeBLL().GetEmployeeByPin("1"), paycode = late, pc_results = 30, timetable = day },
                new DaySummary { att_date = new DateTime(2024, 1, 15), employee = new EmployeeBLL().GetEmployeeByPin("1"), paycode = early, pc_results = 90, timetable = day },
                new DaySummary { att_date = new DateTime(2024, 1, 15), employee = new EmployeeBLL().GetEmployeeByPin("2"), paycode = late, pc_results = 5 },
            };
            Export("CalculateResult", 0, Path.Combine(dir, "r.xls"), w => w.daySummaryList = results);
            // 30 and 90 minutes become 00:30 and 01:30; Bob's row has no timetable and only the
            // Late column filled.
            Assert.Equal("Date,PIN,Name,Timetable,L01,Early Leave,Overtime;01/15/2024,00001,Ann Lee,Day,00:30,01:30;01/15/2024,00002,Bob Ray,,00:05",
                Sheet(Path.Combine(dir, "r.xls")));

            // The operation log: the caller's grid view to pdf, at the default place (OpLog.pdf here).
            DataTable log = new DataTable();
            log.Columns.Add("operator");
            log.Columns.Add("action");
            log.Rows.Add("admin", "Sync");
            GridControl grid = new GridControl();
            GridView view = new GridView { GridControl = grid };
            grid.MainView = view;
            grid.DataSource = log;
            // No path is given, so the pdf is written to the current folder, which is the test's
            // own.
            Export("OpLog", 3, null, w => w.GridView = view);
            PdfDocument pdf = PdfReader.Open(Path.Combine(dir, "OpLog.pdf"), PdfDocumentOpenMode.Import);
            // The grid's two column captions and its one row are the only strings on the page.
            Assert.Equal(new[] { "operator", "action", "admin", "Sync" }, PdfTexts(ContentReader.ReadContent(pdf.Pages[0])));
            // Each export shows one success message with its count; for the results the count is
            // the two sheet rows, not the three summaries.
            Assert.Equal(new[] { "2 employees exported.", "1 employees exported.", "1 punches exported.", "2 results exported.", "1 log entries exported." }, messages);
        }

        [Fact]
        public void ExportToABlankOrUnwritablePathReportsNoSuccess()
        {
            // A path made only of blanks counts as no path, and the wizard answers with the
            // "Please set export file" message.
            Export("Employee", 2, "  ", w => w.SelectedEmployees = "1");
            // A file that can't be written is logged and its error shown, with no success message.
            Export("Employee", 2, "/no-such-dir/emp.csv", w => w.SelectedEmployees = "1");
            Assert.Equal("Please set export file", messages[0]);
            Assert.Contains("/no-such-dir/emp.csv", Assert.Single(messages.Skip(1)));
            // Neither attempt leaves a csv file in the test folder.
            Assert.Empty(Directory.GetFiles(dir, "*.csv"));
        }
    }

    /// <summary>
    /// DBHelper.ConnectString and the current directory belong to the whole process: the classes
    /// that set them run alone.
    /// </summary>
    [CollectionDefinition("DBHelper", DisableParallelization = true)]
    public class DBHelperCollection
    {
    }
}
