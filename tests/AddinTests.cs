/*
 * Drives the add-in end to end. Each test builds a new Excel application object with sheets Sheet1
 * and Sheet2, connects the COM add-in module and loads the XLL module into it. It then clicks
 * ribbon buttons and sets control properties the way a user would. Controls are found by name
 * through Find, and private members are read through reflection. Results are read back from the
 * dialog's controls or from worksheet cells. Parallel runs are switched off because the tests
 * share process-wide state: Application.OpenForms, the PATH and MONO_HELP_VIEWER variables, and
 * the unit system that a newly opened dialog reads back.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using AddinExpress.MSO;
using SteamCalculator;
using SteamCalculator.UI;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The add-in as Excel runs it: the modules connected to the Excel stand-in, the buttons clicked,
    /// the dialogs driven through their own controls.
    /// </summary>
    public class AddinTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for every test, so each test starts with its own empty
        /// Sheet1 and Sheet2.
        /// </summary>
        private readonly Excel.ApplicationClass _excel = new Excel.ApplicationClass("Sheet1", "Sheet2");
        private readonly COMAddinModule _addin = new COMAddinModule();
        private readonly TrialXLLModule _xll = new TrialXLLModule();

        public AddinTests()
        {
            _addin.ConnectToHost(_excel);
            // The XLL module registers its worksheet functions through the application's
            // RegisterFunction, which is what lets formulas such as =SCPH(...) evaluate in cells
            // in the worksheet, OK and Find All tests.
            _xll.LoadXLL(_excel, _excel.RegisterFunction);
        }

        public void Dispose()
        {
            // OpenForms is copied with ToList first because closing a form removes it from that
            // collection, and changing the collection while enumerating it would throw.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Close();
        }

        private T Component<T>(string caption) where T : ADXControl
        {
            // Captions must match exactly, including the & mnemonic marker; First throws
            // InvalidOperationException when no component of type T has that caption.
            return _addin.GetContainer().Components.OfType<T>().First(c => c.Caption == caption);
        }

        internal static T Find<T>(Control parent, string name) where T : Control
        {
            // The search covers nested controls, and Single throws when the name is missing or
            // used twice, so a renamed control fails the test at once.
            return (T)parent.Controls.Find(name, true).Single();
        }

        private FunctionsDialog OpenFunctions()
        {
            Component<ADXRibbonButton>("Steam Calculator &Functions").PerformClick();
            // Last picks the most recently opened functions dialog in case an earlier one is still
            // open.
            return Application.OpenForms.OfType<FunctionsDialog>().Last();
        }

        private static ToolStripMenuItem MenuItem(FunctionsDialog dialog, string name)
        {
            // A wrong field name makes GetField return null, and the GetValue call then throws
            // NullReferenceException.
            return (ToolStripMenuItem)typeof(FunctionsDialog).GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(dialog);
        }

        internal static FunctionUC Page(FunctionsDialog dialog, string title)
        {
            TabControl tabs = Find<TabControl>(dialog, "tbFunctions");
            // Single requires exactly one tab with this title and exactly one FunctionUC on it.
            tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().Single(p => p.Text == title);
            return tabs.SelectedTab.Controls.OfType<FunctionUC>().Single();
        }

        [Fact]
        public void Loading_the_add_in_marks_the_evaluation_version()
        {
            Assert.EndsWith("(Evaluation)", _addin.GetContainer().Components.OfType<ADXRibbonGroup>().Single().Caption);
            Assert.True(Component<ADXRibbonButton>("&Buy Online").Visible);
            Assert.True(Component<ADXCommandBarButton>("&Buy Online").Visible);
        }

        [Fact]
        public void Functions_dialog_has_twelve_pages_and_nine_are_evaluation_only()
        {
            FunctionsDialog dialog = OpenFunctions();
            Assert.True(dialog.Visible);
            TabControl tabs = Find<TabControl>(dialog, "tbFunctions");
            Assert.Equal(12, tabs.TabPages.Count);
            // Only these three tab titles keep their input and output groups enabled; the paired
            // negations below assert that a group is enabled exactly when its tab title is in this
            // list, so the other nine tabs must be disabled.
            string[] full = { "P,H", "P,S", "Psat,X" };
            foreach (TabPage tab in tabs.TabPages)
            {
                FunctionUC page = tab.Controls.OfType<FunctionUC>().Single();
                Assert.Equal(!full.Contains(tab.Text), !Find<GroupBox>(page, "gbInput").Enabled);
                Assert.Equal(!full.Contains(tab.Text), !Find<GroupBox>(page, "gbOutput").Enabled);
            }
            LinkLabel evalMessage = Find<LinkLabel>(Page(dialog, "T,H"), "lblEvalMessage");
            Assert.True(evalMessage.Visible);
            Assert.StartsWith("Available only in Full version", evalMessage.Text);
        }

        [Fact]
        public void Typed_inputs_fill_the_outputs_and_bad_input_shows_the_errors()
        {
            FunctionUC page = Page(OpenFunctions(), "P,H");
            // No calculate button is pressed: setting the text alone must update the outputs, the
            // region and the error marks.
            Find<TextBox>(page, "txtI1Value").Text = "1000";
            Find<TextBox>(page, "txtI2Value").Text = "2000";
            Assert.Equal("4", Find<Label>(page, "lblRegion").Text);
            // An Assert.Equal with a precision rounds both values to that many decimals, so the
            // field must round to 179.8856 at four places.
            Assert.Equal(179.8856, double.Parse(Find<TextBox>(page, "txtOutputVal0").Text, System.Globalization.CultureInfo.CurrentCulture), 4);
            Assert.Equal(0.614225, double.Parse(Find<TextBox>(page, "txtOutputVal4").Text), 6);

            // An enthalpy of 99999 is out of range, so every output shows "#Value" and no region
            // can be named.
            Find<TextBox>(page, "txtI2Value").Text = "99999";
            Assert.Equal("#Value", Find<TextBox>(page, "txtOutputVal0").Text);
            Assert.Equal("Undetermined", Find<Label>(page, "lblRegion").Text);
            // The error text is attached to each input's label, and only the out-of-range second
            // input carries one.
            ErrorProvider errors = (ErrorProvider)typeof(FunctionUC).GetField("errorProvider1", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(page);
            Assert.StartsWith("Enthalpy value must be between", errors.GetError(Find<Label>(page, "lblInput2")));
            Assert.Equal("", errors.GetError(Find<Label>(page, "lblInput1")));

            Find<TextBox>(page, "txtI2Value").Text = "";
            Assert.Equal("#Value", Find<TextBox>(page, "txtOutputVal0").Text);
        }

        [Fact]
        public void English_units_switch_the_page_and_are_read_back_by_a_new_dialog()
        {
            FunctionsDialog dialog = OpenFunctions();
            FunctionUC page = Page(dialog, "P,H");
            Find<TextBox>(page, "txtI1Value").Text = "1000";
            Find<TextBox>(page, "txtI2Value").Text = "2000";
            // The metric result is kept to show that switching units recomputes the output rather
            // than only relabelling it.
            string metricResult = Find<TextBox>(page, "txtOutputVal0").Text;
            try
            {
                MenuItem(dialog, "itmEnglishUM").PerformClick();
                Assert.Equal("[psia]", Find<Label>(page, "lblInput1UM").Text);
                Assert.StartsWith("Temperature [°F]", Find<TextBox>(page, "txtOutputName0").Text);
                Assert.NotEqual(metricResult, Find<TextBox>(page, "txtOutputVal0").Text);
                // Closing the dialog and opening a new one on another tab shows that the English
                // choice outlives the dialog instance.
                dialog.Close();

                FunctionUC reopened = Page(OpenFunctions(), "P,S");
                Assert.Equal("[psia]", Find<Label>(reopened, "lblInput1UM").Text);
                Assert.Equal("English", Find<Label>(reopened.FindForm(), "lblUMSystem").Text);
            }
            finally
            {
                // Because the unit choice persists, the finally block switches back to metric
                // through a fresh dialog; without this, later tests would read psia and °F values.
                MenuItem(OpenFunctions(), "itmMetricUM").PerformClick();
            }
        }

        [Fact]
        public void OK_writes_a_formula_into_each_chosen_output_cell_and_Cancel_writes_nothing()
        {
            FunctionsDialog dialog = OpenFunctions();
            FunctionUC page = Page(dialog, "P,H");
            Find<TextBox>(page, "txtI1Value").Text = "1000";
            Find<TextBox>(page, "txtI2Value").Text = "2000";
            // The lambda ignores the prompt, title and default and answers the cell-picking input
            // box with a fixed address.
            _excel.InputBoxPrompt = (prompt, title, def) => "C3";
            Find<Button>(page, "btnBrowseCell0").PerformClick();
            Assert.Equal("$C$3", Find<TextBox>(page, "txtRefCell0").Text);
            Find<Button>(dialog, "btnCancel").PerformClick();
            // Cancel must leave the picked cell untouched, so its formula stays empty.
            Assert.Equal("", _excel.get_Range("C3", Type.Missing).Formula);

            dialog = OpenFunctions();
            page = Page(dialog, "P,H");
            Find<TextBox>(page, "txtI1Value").Text = "1000";
            Find<TextBox>(page, "txtI2Value").Text = "2000";
            Find<TextBox>(page, "txtRefCell4").Text = "D4";
            Find<Button>(dialog, "btnOK").PerformClick();
            Excel.Range cell = _excel.get_Range("D4", Type.Missing);
            // The output in row 4 is written as a formula, not as a number: the two inputs, the
            // output's index 4 and a 0 that the engine tests use for metric units. The cell then
            // evaluates to the same 0.614225 the page showed.
            Assert.Equal("=SCPH(1000,2000,4,0)", cell.Formula);
            Assert.Equal(0.614225, (double)cell.Value, 6);
            Assert.False(dialog.Visible);
        }

        [Fact]
        public void An_input_taken_from_a_cell_follows_the_cell()
        {
            _excel.get_Range("A1", Type.Missing).Value = 2000;
            FunctionUC page = Page(OpenFunctions(), "P,H");
            Find<TextBox>(page, "txtI1Value").Text = "1000";
            Find<RadioButton>(page, "rbI2Cell").Checked = true;
            _excel.InputBoxPrompt = (prompt, title, def) => "A1";
            Find<Button>(page, "btnI2Browse").PerformClick();
            Assert.Equal("$A$1", Find<TextBox>(page, "txtI2Cell").Text);
            // Taking the enthalpy 2000 from A1 must give the same output as typing it, and picking
            // the cell must leave the dialog showing.
            Assert.Equal(0.614225, double.Parse(Find<TextBox>(page, "txtOutputVal4").Text), 6);
            Assert.True(page.FindForm().Visible);

            // Writing to the cell after it was picked updates the page without any further click;
            // 3000 moves the point into region "2a".
            _excel.get_Range("A1", Type.Missing).Value = 3000;
            Assert.Equal("3000", Find<Label>(page, "lblI2CellValue").Text);
            Assert.Equal("2a", Find<Label>(page, "lblRegion").Text);

            // A typed reference, relative or naming its sheet, is followed too.
            Find<RadioButton>(page, "rbI1Cell").Checked = true;
            // The lower-case address on the other sheet is typed before that cell has a value, so
            // the page must pick up the later write.
            Find<TextBox>(page, "txtI1Cell").Text = "Sheet2!b2";
            _excel.get_Range("Sheet2!B2", Type.Missing).Value = 1000;
            Assert.Equal("1000", Find<Label>(page, "lblI1CellValue").Text);
        }

        [Fact]
        public void Find_All_lists_the_cells_that_call_the_add_in()
        {
            // Two cells call add-in functions on different sheets, one calls a built-in function
            // and one holds a plain number; only the first two may be found.
            _excel.get_Range("B2", Type.Missing).Formula = "=SCPH(1000,2000,0,0)";
            _excel.get_Range("Sheet2!C5", Type.Missing).Formula = "=SCPX(1000,0.5,0,0)";
            _excel.get_Range("A1", Type.Missing).Formula = "=SUM(1,2)";
            _excel.get_Range("A2", Type.Missing).Value = 5;
            Component<ADXRibbonButton>("F&ind Formulas ...").PerformClick();
            FindFormulas dialog = Application.OpenForms.OfType<FindFormulas>().Single();
            Find<Button>(dialog, "btnFindAll").PerformClick();
            Assert.Equal("2 cell(s) found", Find<Label>(dialog, "lblFoundCount").Text);
            ListView found = Find<FindFormulaUC>(dialog, "findFormulaUC1").Controls.OfType<ListView>().Single();
            // Each row shows the sheet name in its first column and the absolute address in its
            // second, with Sheet1 listed before Sheet2.
            Assert.Equal(new[] { "Sheet1 $B$2", "Sheet2 $C$5" }, found.Items.Cast<ListViewItem>().Select(i => i.SubItems[0].Text + " " + i.SubItems[1].Text));
        }

        [Fact]
        public void Worksheet_functions_give_a_number_or_the_value_error()
        {
            Excel.Range cell = _excel.get_Range("A1", Type.Missing);
            cell.Formula = "=SCPH(1000,2000,0,0)";
            Assert.Equal(179.8856, (double)cell.Value, 4);
            cell.Formula = "=SCPS(100,7.5,0,0)";
            Assert.Equal(126.367097, (double)cell.Value, 5);
            cell.Formula = "=SCPX(10000,0.5,0,0)";
            Assert.Equal(310.999488, (double)cell.Value, 5);
            // Input the engine rejects, such as enthalpy 99999 or a fourth argument of 7, puts the
            // #VALUE error value in the cell instead of raising an exception.
            cell.Formula = "=SCPH(1000,99999,0,0)";
            Assert.Equal(ADXExcelError.xlErrValue, cell.Value);
            cell.Formula = "=SCPX(1000,0.5,0,7)";
            Assert.Equal(ADXExcelError.xlErrValue, cell.Value);
        }

        [Fact]
        public void About_opens_the_about_box()
        {
            HelpAbout about = null;
            // A Windows Forms timer ticks only while a message loop runs on this thread, so about
            // can be non-null after the click only if the click pumps messages while the box is
            // open. Every 50 ms the tick looks for the box; once it finds it, it stops the timer
            // and closes the box.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) => { about = Application.OpenForms.OfType<HelpAbout>().FirstOrDefault(); if (about != null) { timer.Stop(); about.Close(); } };
            timer.Start();
            Component<ADXRibbonButton>("&About Steam Calculator ...").PerformClick();
            Assert.NotNull(about);
            Assert.Contains("Evaluation version", about.Controls.Cast<Control>().Select(c => c.Text));
        }

        /// <summary>Puts first on PATH a command of that name that records its arguments in the returned log.</summary>
        private static string RecordingCommand(string name, out string command)
        {
            string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "cmd" + Guid.NewGuid().ToString("N"));
            string log = System.IO.Path.Combine(dir, "log");
            System.IO.Directory.CreateDirectory(dir);
            command = System.IO.Path.Combine(dir, name);
            // The script appends all of its arguments, joined by spaces, as one line of the log,
            // so each launch adds exactly one line.
            System.IO.File.WriteAllText(command, "#!/bin/sh\necho \"$*\" >> " + log + "\n");
            System.Diagnostics.Process.Start("chmod", "+x " + command).WaitForExit();
            // The directory goes first on PATH, using the Unix ':' separator, so a lookup by the
            // bare name finds this script before any real command.
            Environment.SetEnvironmentVariable("PATH", dir + ":" + Environment.GetEnvironmentVariable("PATH"));
            return log;
        }

        private static string[] WaitForCalls(string log, int count)
        {
            // The command runs as a separate process, so the log is polled up to 50 times, 100 ms
            // apart (about five seconds), until it holds count lines. If the log never appears,
            // ReadAllLines throws FileNotFoundException.
            for (int i = 0; i < 50 && (!System.IO.File.Exists(log) || System.IO.File.ReadAllLines(log).Length < count); i++) System.Threading.Thread.Sleep(100);
            return System.IO.File.ReadAllLines(log);
        }

        [Fact]
        public void Buy_Online_hands_the_purchase_page_to_the_browser()
        {
            // PATH is process-wide, so the original value is restored in finally whether or not
            // the assertions pass.
            string path = Environment.GetEnvironmentVariable("PATH");
            try
            {
                string log = RecordingCommand("xdg-open", out _);
                Component<ADXRibbonButton>("&Buy Online").PerformClick();
                Assert.Equal(new[] { "http://www.DalraNex.example/Purchase.aspx" }, WaitForCalls(log, 1));
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
            }
        }

        [Fact]
        public void Help_reaches_the_viewer_with_the_built_help_file()
        {
            string path = Environment.GetEnvironmentVariable("PATH");
            try
            {
                string log = RecordingCommand("hh.exe", out string viewer);
                Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", viewer);
                Component<ADXRibbonButton>("&Help").PerformClick();
                Find<Button>(OpenFunctions(), "btnHelp").PerformClick();
                // Two launches are expected: the ribbon Help button opens the help file on its
                // own, and the dialog's Help button opens it at a topic appended after "::".
                string[] calls = WaitForCalls(log, 2);
                string chm = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SteamCalculatorHelp.chm");
                Assert.Contains(chm, calls);
                Assert.Contains(chm + "::/HowToUseUserInterface.htm", calls);
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
                Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", null);
            }

            // chmls lists the entries of the help file built in the base directory, and each name
            // below must appear somewhere in that listing.
            System.Diagnostics.Process chmls = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("chmls", "list SteamCalculatorHelp.chm") { UseShellExecute = false, RedirectStandardOutput = true, WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory });
            string listing = chmls.StandardOutput.ReadToEnd();
            foreach (string page in new[] { "/HowToUseUserInterface.htm", "/SCPH.htm", "/SCPS.htm", "/SCPX.htm", "/OutputCodes.htm", "/#IVB" })
                Assert.Contains(page, listing);
        }
    }
}
