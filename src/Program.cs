/*
 * Runs the main form and shows any exception's message in a box, whether it comes from a UI event
 * handler or escapes construction or the message loop.
 */
using System;
using System.Windows.Forms;

namespace Jotter
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.ThreadException += (Sender, E) => MessageBox.Show(E.Exception.Message);
            try
            {
                Application.Run(new MainForm());
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message);
            }
        }
    }
}
