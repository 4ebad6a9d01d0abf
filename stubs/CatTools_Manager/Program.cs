// Stand-in for the CatTools program (CatTools_Manager.exe): a small window that says what it is, so
// that the Licensor's Restart CatTools has a program to close and start again.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CatToolsManager
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            var form = new Form { Text = "CatTools Manager (stand-in)", ClientSize = new Size(360, 80) };
            form.Controls.Add(new Label
            {
                Text = "This stands in for CatTools, started at " + DateTime.Now.ToString("T") + ".",
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleCenter,
            });
            Application.Run(form);
        }
    }
}
