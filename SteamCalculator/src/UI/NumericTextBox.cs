namespace SteamCalculator.UI
{
    using System;
    using System.Windows.Forms;
    using System.Globalization;

    /// <summary>
    /// Only digits, control keys, a single leading minus at caret position 0, and a single decimal
    /// separator for the current culture get through. Any other key is swallowed.
    /// </summary>
    internal class NumericTextbox : TextBox {        
        
        protected override void OnKeyPress(KeyPressEventArgs e) {
            char decimalSymbol = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator.ToCharArray()[0];

            if (char.IsDigit(e.KeyChar) || char.IsControl(e.KeyChar) || (e.KeyChar == (char)8) ||
                ((e.KeyChar.ToString() == "-") && this.SelectionStart == 0 && (this.SelectionLength > 0 || !this.Text.StartsWith("-"))) ||
                (e.KeyChar == decimalSymbol && this.Text.IndexOf(decimalSymbol) == -1))
                e.Handled = false;
            else
                e.Handled = true;

            base.OnKeyPress(e);
        }

        private void InitializeComponent() {
            this.SuspendLayout();
            this.ResumeLayout(false);
        }
    }
}
