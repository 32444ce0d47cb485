using System.Windows;

namespace DraroBex
{
    public static class Short
    {
        /// <summary>Shows the text to the user.</summary>
        public static void M(string text)
        {
            MessageBox.Show(text);
        }
    }
}
