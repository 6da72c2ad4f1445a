using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace SteamCalculator.UI
{
    /// <summary>
    /// Lists the cells of the active workbook whose formulas call the Steam Calculator functions.
    /// </summary>
    public class FindFormulaUC : UserControl
    {
        /// <summary>
        /// The word boundary and the required "(" let only a call match, so "SCTPX(" or a bare
        /// "SCTP" does not. Whitespace before the parenthesis and any letter case are accepted.
        /// </summary>
        private static readonly Regex SteamCalculatorCall = new Regex(@"\b(SCTP|SCTX|SCPX|SCPS|SCTH|SCPH|SCTS|SCHS|SCTU|SCTV|SCPU|SCPV)\s*\(", RegexOptions.IgnoreCase);
        private Excel.Application _xlApp;
        private ListView lvFound;

        public event EventHandler FoundChanged;

        public FindFormulaUC()
        {
            lvFound = new ListView();
            lvFound.Dock = DockStyle.Fill;
            lvFound.View = View.Details;
            lvFound.FullRowSelect = true;
            lvFound.Columns.Add("Sheet", 100);
            lvFound.Columns.Add("Cell", 70);
            lvFound.Columns.Add("Formula", 380);
            Controls.Add(lvFound);
        }

        public int CellsFoundCount
        {
            get { return lvFound.Items.Count; }
        }

        public void Init(Excel.Application xlApp)
        {
            _xlApp = xlApp;
        }

        /// <summary>
        /// Searches every sheet of the active workbook.
        /// </summary>
        public void FindAll()
        {
            lvFound.Items.Clear();
            if (_xlApp != null && _xlApp.ActiveWorkbook != null)
            {
                foreach (Excel.Worksheet ws in ((Excel._Workbook)_xlApp.ActiveWorkbook).Worksheets)
                {
                    // Only each sheet's used area is scanned, and every cell in it is read once.
                    foreach (Excel.Range cell in ws.UsedRange.Cells)
                    {
                        string formula = cell.Formula.ToString();
                        // HasFormula is checked because Formula also returns the text of plain
                        // constants, and a text cell holding such a call would otherwise be
                        // listed.
                        if ((bool)cell.HasFormula && SteamCalculatorCall.IsMatch(formula))
                            lvFound.Items.Add(new ListViewItem(new string[] { ws.Name, cell.get_AddressLocal(Type.Missing, Type.Missing, Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing), formula }));
                    }
                }
            }
            // Raised on every run, even with no active workbook, so listeners always see the
            // current count, including zero.
            if (FoundChanged != null) FoundChanged(this, EventArgs.Empty);
        }
    }
}
