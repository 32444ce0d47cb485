/*
 * Starts the WPF application with a MainWindow opened on the project file named by the first
 * command-line argument.
 */
using System;
using System.Windows;

namespace DraroBex
{
    /// <summary>The start: DraroBex.exe project.xml</summary>
    public class App : Application
    {
        /// <summary>
        /// WPF windows need a single-threaded apartment thread.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            new App().Run(new MainWindow(args[0]));
        }
    }
}
