/*
 * Tests the error dialog shown for a failed start and how executable names split into words. The
 * dialog test works on an STA thread from Sta.Run. It reads the dialog's title, message and link
 * into captured locals, then closes the dialog so ShowModal returns. The assertions run on the
 * test thread after Sta.Run has joined that thread.
 */
using AlnoZa.DialogForms;
using AlnoZa.Utils;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace FreeScreenVideoRecorder.Tests
{
    public class FailedStartTests
    {
        [Fact]
        public void ErrorDialogNamesProgramGivesMessageAndLinksToPage()
        {
            string exeName = typeof(Main).Assembly.GetName().Name;
            string title = null, link = null;
            bool hasMessage = false;
            Sta.Run(() =>
            {
                // Built as AppBootstrap.StartApplication builds it.
                ShowRetCodeForm form = new ShowRetCodeForm(Programs.GetHumanName(exeName), "Capture failed.", ShowRetCodeForm.Mode.InternalError);
                form.ProgramPageUrlSubstring = Programs.GetProgramPageUrlSubstring(exeName);
                form.Icon = Properties.Resources.FormIcon;
                // The poll is armed before ShowModal because ShowModal blocks in its own message
                // loop until the dialog closes, and the timer ticks inside that loop.
                Sta.Poll(() =>
                {
                    if (!form.Visible)
                        return false;
                    title = form.Text;
                    hasMessage = Sta.Descendants(form).OfType<Label>().Any(label => label.Text == "Capture failed.");
                    // The link text is set only inside ShowModal, so it can be read only once the
                    // dialog is visible.
                    link = Sta.Descendants(form).OfType<LinkLabel>().Single().Text;
                    form.Close();
                    return true;
                });
                form.ShowModal(null);
            });
            Assert.Equal(Programs.GetHumanName(exeName), title);
            Assert.True(hasMessage);
            Assert.Equal(ShowRetCodeForm.SiteAddress + Programs.GetProgramPageUrlSubstring(exeName), link);
        }

        /// <summary>
        /// A split needs a capital right after a lowercase letter. In "HTMLViewer", V follows the
        /// capital L, and in "Tool2Go", G follows the digit 2, so neither name splits.
        /// </summary>
        [Theory]
        [InlineData("MyScreenTool", "My Screen Tool", "My-Screen-Tool")]
        [InlineData("HTMLViewer", "HTMLViewer", "HTMLViewer")]
        [InlineData("Tool2Go", "Tool2Go", "Tool2Go")]
        public void NamesSplitBeforeCapitalAfterSmallLetter(string exeName, string humanName, string urlSubstring)
        {
            Assert.Equal(humanName, Programs.GetHumanName(exeName));
            Assert.Equal(urlSubstring, Programs.GetProgramPageUrlSubstring(exeName));
        }
    }
}
