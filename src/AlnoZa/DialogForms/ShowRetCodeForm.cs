using AlnoZa.Utils;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace AlnoZa.DialogForms
{
    /// <summary>
    /// A dialog that reports how a program ended: a heading for the kind of ending, the message,
    /// and a link to the program's page where help can be found.
    /// </summary>
    public class ShowRetCodeForm : Form
    {
        /// <summary>
        /// The kind of ending; the dialog shows it, in words, as its heading.
        /// </summary>
        public enum Mode
        {
            InternalError
        }

        /// <summary>
        /// A placeholder for the site that holds the program pages; the README names it.
        /// </summary>
        public const string SiteAddress = "https://www.example.com/";

        private readonly LinkLabel link = new LinkLabel { AutoSize = true };

        /// <summary>
        /// The path part of the program's page address, which follows SiteAddress in the link.
        /// </summary>
        public string ProgramPageUrlSubstring { get; set; }

        public ShowRetCodeForm(string title, string text, Mode mode)
        {
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Label heading = new Label { AutoSize = true, Text = Programs.GetHumanName(mode.ToString()) };
            heading.Font = new Font(heading.Font, FontStyle.Bold);
            Label message = new Label { AutoSize = true, MaximumSize = new Size(500, 0), Text = text };
            link.LinkClicked += (sender, e) => Process.Start(link.Text);
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            AcceptButton = ok;
            FlowLayoutPanel panel = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.TopDown, Padding = new Padding(10) };
            panel.Controls.AddRange(new Control[] { heading, message, link, ok });
            Controls.Add(panel);
        }

        /// <summary>
        /// Shows the dialog modally over owner, or with no parent when owner is null.
        /// </summary>
        public void ShowModal(IWin32Window owner)
        {
            // Set here because the caller gives the page only after construction.
            link.Text = SiteAddress + ProgramPageUrlSubstring;
            ShowDialog(owner);
        }
    }
}
