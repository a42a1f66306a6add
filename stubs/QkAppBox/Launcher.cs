// Stand-in for the outside menu launcher, which this project starts but does not ship. It takes
// what ThinkBoardMenu passes (/open /xmlfile="<file>" /mode=EDITABLE), shows the menu file's
// text, lets it be edited only in EDITABLE mode, and writes it back on close if it was edited.
// It does not parse the menu or start its entries.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace QkAppBox
{
    static class Launcher
    {
        [STAThread]
        static void Main(string[] args)
        {
            string xmlFile = null;
            bool editable = false;
            foreach (string arg in args)
            {
                if (arg.StartsWith("/xmlfile=", StringComparison.OrdinalIgnoreCase))
                {
                    xmlFile = arg.Substring("/xmlfile=".Length).Trim('"');
                }
                else if (arg.Equals("/mode=EDITABLE", StringComparison.OrdinalIgnoreCase))
                {
                    editable = true;
                }
            }
            TextBox text = new TextBox();
            text.Multiline = true;
            text.ScrollBars = ScrollBars.Both;
            text.Dock = DockStyle.Fill;
            text.Text = File.ReadAllText(xmlFile);
            text.ReadOnly = !editable;
            text.Modified = false;

            Form form = new Form();
            form.Text = "QkAppBox - " + xmlFile;
            form.ClientSize = new Size(480, 320);
            form.Controls.Add(text);
            form.FormClosed += delegate
            {
                if (text.Modified)
                {
                    File.WriteAllText(xmlFile, text.Text);
                }
            };
            Application.Run(form);
        }
    }
}
