/*
 * Stand-in for MahApps.Metro's NumericUpDown, which no registry serves: a text box that holds a
 * number. Value is the number typed (null while the text is not one), and setting Value shows it.
 */
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://metro.mahapps.com/winfx/xaml/controls", "MahApps.Metro.Controls")]

namespace MahApps.Metro.Controls
{
    public class NumericUpDown : TextBox
    {
        public double? Value
        {
            get
            {
                double value;
                return double.TryParse(Text, NumberStyles.Float, CultureInfo.CurrentCulture, out value) ? value : (double?)null;
            }
            set { Text = value?.ToString(CultureInfo.CurrentCulture) ?? ""; }
        }
    }
}
