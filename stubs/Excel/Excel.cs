// STAND-IN for Excel's object model (Microsoft.Office.Interop.Excel). Excel is the host program and
// is not to be had here: this plain replacement keeps a workbook's cells in memory, raises
// SheetChange when a cell's value or formula is set, computes formulas that call registered
// worksheet functions, and shows InputBox (Type 8) as a small prompt for a cell address.
// It holds only what the add-in and the example host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlReferenceStyle { xlA1 = 1 }

    public delegate void AppEvents_SheetChangeEventHandler(object Sh, Range Target);

    public interface _Application
    {
        Workbook ActiveWorkbook { get; }
        object InputBox(string Prompt, object Title, object Default, object Left, object Top, object HelpFile, object HelpContextID, object Type);
        Range get_Range(object Cell1, object Cell2);
    }

    public interface Application : _Application
    {
        event AppEvents_SheetChangeEventHandler SheetChange;
    }

    public interface _Workbook
    {
        object ActiveSheet { get; }
        Sheets Worksheets { get; }
    }

    public interface _Worksheet
    {
        string Name { get; }
        Range UsedRange { get; }
        Range get_Range(object Cell1, object Cell2);
    }

    public class ApplicationClass : Application
    {
        private readonly Dictionary<string, MethodInfo> _functions = new Dictionary<string, MethodInfo>(StringComparer.OrdinalIgnoreCase);

        public event AppEvents_SheetChangeEventHandler SheetChange;

        /// <summary>
        /// Answers InputBox: prompt, title and default in, the address typed (or null on Cancel) out.
        /// </summary>
        public Func<string, string, string, string> InputBoxPrompt = ShowPrompt;

        public ApplicationClass(params string[] sheetNames)
        {
            ActiveWorkbook = new Workbook(this, sheetNames);
        }

        public Workbook ActiveWorkbook { get; private set; }

        /// <summary>
        /// Makes a public static method callable from cell formulas under the given name.
        /// </summary>
        public void RegisterFunction(string name, MethodInfo method)
        {
            _functions[name] = method;
            ActiveWorkbook.Calculate();
        }

        public object InputBox(string Prompt, object Title, object Default, object Left, object Top, object HelpFile, object HelpContextID, object Type)
        {
            string address = InputBoxPrompt(Prompt, Title as string ?? "", Default as string ?? "");
            if (address == null) return false;
            try { return get_Range(address, System.Type.Missing); }
            catch (ArgumentException) { return false; }
        }

        /// <summary>
        /// A1 reference on the active sheet, or Sheet2!A14 on the sheet it names.
        /// </summary>
        public Range get_Range(object Cell1, object Cell2)
        {
            string reference = Cell1.ToString();
            int bang = reference.LastIndexOf('!');
            Worksheet sheet = bang < 0 ? (Worksheet)ActiveWorkbook.ActiveSheet : ActiveWorkbook.Worksheets[reference.Substring(0, bang).Trim('\'')];
            return sheet.get_Range(reference.Substring(bang + 1), Cell2);
        }

        internal void RaiseSheetChange(Worksheet sheet, Range target)
        {
            ActiveWorkbook.Calculate();
            if (SheetChange != null) SheetChange(sheet, target);
        }

        internal object Call(string name, string[] args, Worksheet sheet)
        {
            MethodInfo method;
            if (!_functions.TryGetValue(name, out method)) return "#NAME?";
            ParameterInfo[] parameters = method.GetParameters();
            if (parameters.Length != args.Length) return "#VALUE!";
            object[] values = new object[args.Length];
            try
            {
                for (int i = 0; i < args.Length; i++)
                {
                    string arg = args[i].Trim();
                    object value;
                    double number;
                    if (double.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out number)) value = number;
                    else value = (arg.Contains("!") ? get_Range(arg, null) : sheet.get_Range(arg, null)).Value;
                    values[i] = Convert.ChangeType(value, parameters[i].ParameterType, CultureInfo.InvariantCulture);
                }
            }
            catch (Exception)
            {
                return "#VALUE!";
            }
            return method.Invoke(null, values);
        }

        private static string ShowPrompt(string prompt, string title, string def)
        {
            using (Form form = new Form())
            {
                Label label = new Label { Text = prompt, Left = 8, Top = 8, Width = 360, Height = 32 };
                TextBox box = new TextBox { Text = def, Left = 8, Top = 44, Width = 360, Name = "txtAddress" };
                Button ok = new Button { Text = "OK", Left = 212, Top = 74, DialogResult = DialogResult.OK };
                Button cancel = new Button { Text = "Cancel", Left = 293, Top = 74, DialogResult = DialogResult.Cancel };
                form.Text = title;
                form.ClientSize = new System.Drawing.Size(376, 106);
                form.Controls.AddRange(new Control[] { label, box, ok, cancel });
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                form.StartPosition = FormStartPosition.CenterScreen;
                return form.ShowDialog() == DialogResult.OK ? box.Text : null;
            }
        }
    }

    public class Workbook : _Workbook
    {
        internal readonly ApplicationClass Application;

        internal Workbook(ApplicationClass application, string[] sheetNames)
        {
            Application = application;
            Worksheets = new Sheets();
            foreach (string name in sheetNames.Length > 0 ? sheetNames : new[] { "Sheet1" })
                Worksheets.Add(new Worksheet(this, name));
            ActiveSheet = Worksheets[1];
        }

        /// <summary>
        /// The sheet that references without a sheet name go to; the host switches it.
        /// </summary>
        public object ActiveSheet { get; set; }

        public Sheets Worksheets { get; private set; }

        internal void Calculate()
        {
            foreach (Worksheet sheet in Worksheets) sheet.Calculate();
        }
    }

    public class Sheets : IEnumerable
    {
        private readonly List<Worksheet> _sheets = new List<Worksheet>();

        internal void Add(Worksheet sheet) { _sheets.Add(sheet); }

        /// <summary>
        /// 1-based index or sheet name, as in Excel.
        /// </summary>
        public Worksheet this[object index]
        {
            get
            {
                if (index is int) return _sheets[(int)index - 1];
                Worksheet sheet = _sheets.Find(s => string.Equals(s.Name, index.ToString(), StringComparison.OrdinalIgnoreCase));
                if (sheet == null) throw new ArgumentException("No sheet named " + index);
                return sheet;
            }
        }

        public IEnumerator GetEnumerator() { return _sheets.GetEnumerator(); }
    }

    public class Worksheet : _Worksheet
    {
        private static readonly Regex Address = new Regex(@"^\$?([A-Za-z]{1,3})\$?([0-9]+)(?::\$?([A-Za-z]{1,3})\$?([0-9]+))?$");
        private static readonly Regex Call = new Regex(@"^=\s*([A-Za-z_][A-Za-z0-9_.]*)\s*\((.*)\)\s*$");
        private readonly Dictionary<long, Cell> _cells = new Dictionary<long, Cell>();

        internal Worksheet(Workbook workbook, string name)
        {
            Workbook = workbook;
            Name = name;
        }

        internal Workbook Workbook { get; private set; }

        public string Name { get; private set; }

        /// <summary>
        /// The rectangle from A1 to the last cell that holds a value or formula.
        /// </summary>
        public Range UsedRange
        {
            get
            {
                int rows = 1, columns = 1;
                foreach (Cell cell in _cells.Values)
                {
                    if (cell.Formula == "") continue;
                    rows = Math.Max(rows, cell.Row);
                    columns = Math.Max(columns, cell.Column);
                }
                return new Range(this, 1, 1, rows, columns);
            }
        }

        public Range get_Range(object Cell1, object Cell2)
        {
            Match m = Address.Match(Cell1.ToString().Trim());
            if (!m.Success) throw new ArgumentException("Not a cell reference: " + Cell1);
            int row = int.Parse(m.Groups[2].Value), column = ColumnNumber(m.Groups[1].Value);
            if (!m.Groups[3].Success) return new Range(this, row, column, row, column);
            return new Range(this, row, column, int.Parse(m.Groups[4].Value), ColumnNumber(m.Groups[3].Value));
        }

        internal Cell GetCell(int row, int column, bool create)
        {
            Cell cell;
            long key = ((long)row << 16) + column;
            if (!_cells.TryGetValue(key, out cell) && create)
                _cells[key] = cell = new Cell { Row = row, Column = column };
            return cell;
        }

        internal void Calculate()
        {
            foreach (Cell cell in _cells.Values)
            {
                Match m = Call.Match(cell.Formula);
                if (!m.Success) continue;
                string args = m.Groups[2].Value;
                cell.Value = Workbook.Application.Call(m.Groups[1].Value, args.Trim() == "" ? new string[0] : args.Split(','), this);
            }
        }

        internal static int ColumnNumber(string letters)
        {
            int n = 0;
            foreach (char c in letters.ToUpperInvariant()) n = n * 26 + (c - 'A' + 1);
            return n;
        }

        internal static string ColumnLetters(int column)
        {
            string s = "";
            for (; column > 0; column = (column - 1) / 26) s = (char)('A' + (column - 1) % 26) + s;
            return s;
        }
    }

    internal class Cell
    {
        public int Row, Column;
        public string Formula = "";
        public object Value;
    }

    public class Range : IEnumerable
    {
        private readonly Worksheet _sheet;
        private readonly int _row, _column, _lastRow, _lastColumn;

        internal Range(Worksheet sheet, int row, int column, int lastRow, int lastColumn)
        {
            _sheet = sheet;
            _row = row;
            _column = column;
            _lastRow = lastRow;
            _lastColumn = lastColumn;
        }

        public Range Cells { get { return this; } }

        /// <summary>
        /// The first cell's value: a number, a text, a worksheet function's result, or null when empty.
        /// </summary>
        public object Value
        {
            get { Cell cell = _sheet.GetCell(_row, _column, false); return cell == null ? null : cell.Value; }
            set { Formula = value == null ? "" : Convert.ToString(value, CultureInfo.InvariantCulture); }
        }

        public object Formula
        {
            get { Cell cell = _sheet.GetCell(_row, _column, false); return cell == null ? "" : cell.Formula; }
            set
            {
                string text = value == null ? "" : value.ToString();
                for (int r = _row; r <= _lastRow; r++)
                    for (int c = _column; c <= _lastColumn; c++)
                    {
                        Cell cell = _sheet.GetCell(r, c, true);
                        cell.Formula = text;
                        double number;
                        if (text.StartsWith("=")) cell.Value = null;
                        else if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number)) cell.Value = number;
                        else cell.Value = text == "" ? null : text;
                    }
                _sheet.Workbook.Application.RaiseSheetChange(_sheet, this);
            }
        }

        public object HasFormula { get { return Formula.ToString().StartsWith("="); } }

        public string get_AddressLocal(object RowAbsolute, object ColumnAbsolute, XlReferenceStyle ReferenceStyle, object External, object RelativeTo)
        {
            string first = (External is bool && (bool)External ? _sheet.Name + "!" : "") + "$" + Worksheet.ColumnLetters(_column) + "$" + _row;
            if (_row == _lastRow && _column == _lastColumn) return first;
            return first + ":$" + Worksheet.ColumnLetters(_lastColumn) + "$" + _lastRow;
        }

        public IEnumerator GetEnumerator()
        {
            for (int r = _row; r <= _lastRow; r++)
                for (int c = _column; c <= _lastColumn; c++)
                    yield return new Range(_sheet, r, c, r, c);
        }
    }
}
