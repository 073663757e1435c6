/*
 * Builds the designers' dialogs and drives them through their controls, which are found by type
 * because the fields are private. Only the RegHandler theory actually shows a form.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ZenvaLin.Round.Tests
{
    // The designers' WinForms dialogs; they need an X display (xvfb-run).
    public class DialogTests
    {
        [Fact]
        public void SchemeSetsTheColoursAndKeepsTheAlphas()
        {
            using (AutoFormatForm af = new AutoFormatForm())
            {
                af.TopColor = af.BottomColor = af.BorderColor = Color.Magenta;
                af.TopAlpha = 10;
                af.BottomAlpha = 20;
                af.BorderAlpha = 30;

                // Setting SelectedIndex raises SelectedIndexChanged at once, so row 1 of the
                // scheme table replaces the magenta before the asserts run.
                af.Controls.OfType<ListBox>().Single().SelectedIndex = 1;

                Assert.NotEqual(Color.Magenta, af.TopColor);
                Assert.NotEqual(Color.Magenta, af.BottomColor);
                Assert.NotEqual(Color.Magenta, af.BorderColor);
                Assert.Equal(new[] { 10, 20, 30 }, new[] { af.TopAlpha, af.BottomAlpha, af.BorderAlpha });
            }
        }

        [Fact]
        public void RedrawPaintsThePreview()
        {
            using (AutoFormatForm af = new AutoFormatForm())
            {
                af.TopColor = af.BottomColor = Color.Red;
                af.Redraw();

                Bitmap preview = (Bitmap)af.Controls.OfType<PictureBox>().Single().Image;
                // Top and bottom are both red with the default alpha of 255. The test therefore
                // expects the middle column, five rows down, to be pure red inside the face.
                Assert.Equal(Color.Red.ToArgb(), preview.GetPixel(preview.Width / 2, 5).ToArgb());
            }
        }

        [Fact]
        public void RegHandlerStopPromptingFollowsTheCheckBox()
        {
            using (RegHandler rh = new RegHandler())
            {
                Assert.False(rh.StopPrompting);
                rh.Controls.OfType<CheckBox>().Single().Checked = true;
                Assert.True(rh.StopPrompting);
            }
        }

        [Theory]
        [InlineData("Yes", DialogResult.Yes)]
        [InlineData("No", DialogResult.No)]
        public void RegHandlerButtonsCloseIt(string button, DialogResult expected)
        {
            using (RegHandler rh = new RegHandler())
            {
                // Shown fires once the modal dialog is visible. Clicking a button whose
                // DialogResult is set ends ShowDialog with that value, so the test never blocks.
                rh.Shown += delegate { rh.Controls.OfType<Button>().Single(b => b.Text == button).PerformClick(); };
                Assert.Equal(expected, rh.ShowDialog());
            }
        }
    }
}
