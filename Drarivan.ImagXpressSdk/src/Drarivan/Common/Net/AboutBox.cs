using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Drarivan.Common.Net
{
    /// <summary>
    /// The about box of an SDK assembly: its name and version.
    /// </summary>
    internal class AboutBox : Form
    {
        public AboutBox()
        {
            AssemblyName assembly = Assembly.GetExecutingAssembly().GetName();
            Text = "About " + assembly.Name;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(320, 80);
            Controls.Add(new Label { Text = assembly.Name + "\nVersion " + assembly.Version, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
        }
    }
}
