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
        private readonly Excel.ApplicationClass _excel = new Excel.ApplicationClass("Sheet1", "Sheet2");
        private readonly COMAddinModule _addin = new COMAddinModule();
        private readonly TrialXLLModule _xll = new TrialXLLModule();

        public AddinTests()
        {
            _addin.ConnectToHost(_excel);
            _xll.LoadXLL(_excel, _excel.RegisterFunction);
        }

        public void Dispose()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Close();
        }

        private T Component<T>(string caption) where T : ADXControl
        {
            return _addin.GetContainer().Components.OfType<T>().First(c => c.Caption == caption);
        }

        internal static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        private FunctionsDialog OpenFunctions()
        {
            Component<ADXRibbonButton>("Steam Calculator &Functions").PerformClick();
            return Application.OpenForms.OfType<FunctionsDialog>().Last();
        }

        internal static FunctionUC Page(FunctionsDialog dialog, string title)
        {
            TabControl tabs = Find<TabControl>(dialog, "tbFunctions");
            return tabs.TabPages.Cast<TabPage>().Single(p => p.Text == title).Controls.OfType<FunctionUC>().Single();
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
            string[] full = { "P,H", "P,S", "Psat,X" };
            foreach (TabPage tab in tabs.TabPages)
            {
                FunctionUC page = tab.Controls.OfType<FunctionUC>().Single();
                Assert.Equal(!full.Contains(tab.Text), !Find<GroupBox>(page, "gbInput").Enabled);
                Assert.Equal(!full.Contains(tab.Text), !Find<GroupBox>(page, "gbOutput").Enabled);
            }
            tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().Single(p => p.Text == "T,H");
            LinkLabel evalMessage = Find<LinkLabel>(Page(dialog, "T,H"), "lblEvalMessage");
            Assert.True(evalMessage.Visible);
            Assert.StartsWith("Available only in Full version", evalMessage.Text);
        }

        [Fact]
        public void Typed_inputs_fill_the_outputs_and_bad_input_shows_the_errors()
        {
            FunctionUC page = Page(OpenFunctions(), "P,H");
            Find<TextBox>(page, "txtI1Value").Text = "1000";
            Find<TextBox>(page, "txtI2Value").Text = "2000";
            Assert.Equal("4", Find<Label>(page, "lblRegion").Text);
            Assert.Equal(179.8856, double.Parse(Find<TextBox>(page, "txtOutputVal0").Text, System.Globalization.CultureInfo.CurrentCulture), 4);
            Assert.Equal(0.614225, double.Parse(Find<TextBox>(page, "txtOutputVal4").Text), 6);

            Find<TextBox>(page, "txtI2Value").Text = "99999";
            Assert.Equal("#Value", Find<TextBox>(page, "txtOutputVal0").Text);
            Assert.Equal("Undetermined", Find<Label>(page, "lblRegion").Text);
            ErrorProvider errors = (ErrorProvider)typeof(FunctionUC).GetField("errorProvider1", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(page);
            Assert.StartsWith("Enthalpy value must be between", errors.GetError(Find<Label>(page, "lblInput2")));
            Assert.Equal("", errors.GetError(Find<Label>(page, "lblInput1")));

            Find<TextBox>(page, "txtI2Value").Text = "";
            Assert.Equal("#Value", Find<TextBox>(page, "txtOutputVal0").Text);
        }
    }
}
