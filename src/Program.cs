/*
 * Enables visual styles and runs the main window UI_Tool on an STA thread until that window
 * closes.
 */
using System;
using System.Windows.Forms;

namespace ZenviNo
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new UI_Tool());
        }
    }
}
