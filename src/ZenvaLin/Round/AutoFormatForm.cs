/*
 * Shows a fixed dialog in which choosing a list entry copies that row of the colour table into the
 * top, bottom and border colours, then repaints the preview through RoundButtons.Button. The three
 * alphas change only through their properties, so a scheme changes hues but keeps transparency.
 * Callers set and read the six properties around showing the form. OK and Cancel only set its
 * DialogResult.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace ZenvaLin.Round
{
    #region AutoFormatForm
    // Lets the designer's user pick a named colour scheme and previews the rounded face it gives.
    class AutoFormatForm : Form
    {
        #region Schemes
        /// <summary>
        /// Entry i of this list picks row i of SchemeColors, so both must keep the same order and
        /// length. For example, choosing "Ocean" (index 1) gives LightCyan, SteelBlue and Navy. A
        /// name without a matching row would throw IndexOutOfRangeException when selected.
        /// </summary>
        private static readonly string[] SchemeNames = { "Silver", "Ocean", "Sunset", "Forest", "Graphite" };
        // top, bottom and border colour of each scheme
        private static readonly Color[,] SchemeColors = {
            { Color.White, Color.Silver, Color.Gray },
            { Color.LightCyan, Color.SteelBlue, Color.Navy },
            { Color.LightYellow, Color.Orange, Color.DarkRed },
            { Color.Honeydew, Color.MediumSeaGreen, Color.DarkGreen },
            { Color.Gainsboro, Color.DimGray, Color.Black } };
        #endregion

        #region Params
        private ListBox lstSchemes;
        private PictureBox picPreview;
        private Button btnOK;
        private Button btnCancel;

        private Color topColor = Color.White;
        private Color bottomColor = Color.White;
        private Color borderColor = Color.Black;
        /// <summary>
        /// Alphas must stay within 0 to 255, because Redraw hands them to Color.FromArgb, which
        /// throws ArgumentException otherwise.
        /// </summary>
        private int topAlpha = 255;
        private int bottomAlpha = 255;
        private int borderAlpha = 255;
        #endregion

        public AutoFormatForm()
        {
            this.InitializeComponent();
        }

        #region Propertys
        public Color TopColor
        {
            get { return this.topColor; }
            set { this.topColor = value; }
        }

        public Color BottomColor
        {
            get { return this.bottomColor; }
            set { this.bottomColor = value; }
        }

        public Color BorderColor
        {
            get { return this.borderColor; }
            set { this.borderColor = value; }
        }

        public int TopAlpha
        {
            get { return this.topAlpha; }
            set { this.topAlpha = value; }
        }

        public int BottomAlpha
        {
            get { return this.bottomAlpha; }
            set { this.bottomAlpha = value; }
        }

        public int BorderAlpha
        {
            get { return this.borderAlpha; }
            set { this.borderAlpha = value; }
        }
        #endregion

        // Paints the preview of the rounded face from the six values; the picture shows only the
        // upper (normal) half of the button image, so the hover colours are left unset.
        public void Redraw()
        {
            ParamTrasport pt = new ParamTrasport();
            pt.T = "Preview";
            pt.W = this.picPreview.Width;
            pt.H = this.picPreview.Height;
            pt.FC = Color.Black.ToArgb();
            // FromArgb(alpha, colour) keeps the colour's RGB and replaces its alpha; for example,
            // TopAlpha 128 with White gives half-transparent white.
            pt.TopColor = Color.FromArgb(this.TopAlpha, this.TopColor);
            pt.BottomColor = Color.FromArgb(this.BottomAlpha, this.BottomColor);
            pt.BorderColor = Color.FromArgb(this.BorderAlpha, this.BorderColor);

            // Each Redraw builds a new image, so the old one is disposed first. The MemoryStream
            // is left open because GDI+ may read from it for the image's whole life.
            if (this.picPreview.Image != null) this.picPreview.Image.Dispose();
            this.picPreview.Image = Image.FromStream(new MemoryStream(new RoundButtons().Button(pt)));
        }

        private void lstSchemes_SelectedIndexChanged(object sender, EventArgs e)
        {
            int i = this.lstSchemes.SelectedIndex;
            // SelectedIndex is -1 when nothing is chosen, which leaves the current colours as they
            // are.
            if (i < 0) return;
            this.TopColor = SchemeColors[i, 0];
            this.BottomColor = SchemeColors[i, 1];
            this.BorderColor = SchemeColors[i, 2];
            this.Redraw();
        }

        private void InitializeComponent()
        {
            this.lstSchemes = new ListBox();
            this.picPreview = new PictureBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();

            this.lstSchemes.Location = new Point(12, 12);
            this.lstSchemes.Size = new Size(120, 95);
            this.lstSchemes.Items.AddRange(SchemeNames);
            this.lstSchemes.SelectedIndexChanged += new EventHandler(this.lstSchemes_SelectedIndexChanged);

            this.picPreview.Location = new Point(144, 40);
            this.picPreview.Size = new Size(120, 24);

            this.btnOK.Location = new Point(108, 118);
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Text = "OK";
            this.btnOK.DialogResult = DialogResult.OK;

            this.btnCancel.Location = new Point(189, 118);
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.DialogResult = DialogResult.Cancel;

            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(276, 153);
            this.Controls.AddRange(new Control[] { this.lstSchemes, this.picPreview, this.btnOK, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Auto Format";
        }
    }
    #endregion
}
