/*
 * Entry point: enables visual styles and runs the main window on a single-threaded apartment
 * thread.
 */
using System;
using System.Windows.Forms;

namespace Home.Editors.RepertoireEditor;

static class Program
{
    [STAThread]
    static void Main()
    {
        Application.EnableVisualStyles();
        Application.Run(new MainForm());
    }
}
