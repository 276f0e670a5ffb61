/*
 * Appends each message to a read-only log box as one line, prefixed with the time as HH:mm:ss and
 * drawn in the given color; the static field keeps the last constructed log so other code can
 * write to it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZenviNo
{
    /// <summary>The output log of the main window.</summary>
    public partial class UI_Out : UserControl
    {
        public static UI_Out M_instance;

        public UI_Out()
        {
            InitializeComponent();
            M_instance = this;
        }

        public void Output(string msg, Color color)
        {
            richTextBox1.SelectionStart = richTextBox1.TextLength;
            richTextBox1.SelectionColor = color;
            richTextBox1.AppendText(DateTime.Now.ToString("HH:mm:ss ") + msg + Environment.NewLine);
        }
    }
}
