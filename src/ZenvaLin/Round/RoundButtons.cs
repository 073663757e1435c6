/*
 * Draws rounded button artwork with GDI+ and returns each picture as PNG bytes. Left, Right and
 * Middle draw a gradient end cap or strip from the public size and colour fields. Their
 * ParamTrasport overloads first copy W, H and the colours into those fields, so the instance keeps
 * the last request's values. Button and DDL build a double-height image: the top half is the
 * normal look and the bottom half the hover look. Both halves are drawn by draw_round, with the
 * colour fields switched between the two calls. Button adds centred text in each half, and DDL
 * adds one arrow bitmap.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Web.UI;

namespace ZenvaLin.Round
{
    class RoundButtons
    {
        public int Width;
        public int Height;
        public Color FromColor;
        public Color ToColor;
        public Color BorderColor;

        /// <summary>
        /// The defaults give an 11 by 21 piece: a gray-to-seashell gradient at alpha 50 to 100,
        /// edged in orange at alpha 200.
        /// </summary>
        public RoundButtons()
        {
            Width = 11;
            Height = 21;
            FromColor = Color.FromArgb(50, Color.Gray);
            ToColor = Color.FromArgb(100, Color.SeaShell);
            BorderColor = Color.FromArgb(200, Color.DarkOrange);
        }
        /// <summary>
        /// The ellipse is twice the bitmap width and starts at x 0, so only its left half lands
        /// inside. For 11 by 21 it is 22 by 21, and the pie from 90° sweeping 180° clockwise covers
        /// bottom, left and top. The border ellipse is inset one pixel and shrunk so the 2-pixel
        /// pen stays inside.
        /// </summary>
        public byte[] Left()
        {
            //create an image with specified width and height and 32 bit color
            Image Button = new Bitmap(Width, Height, PixelFormat.Format32bppArgb);

            //create a graphics from the bitmap
            Graphics GFX = Graphics.FromImage(Button);
            GFX.SmoothingMode = SmoothingMode.AntiAlias;

            //The Rectangle filling the pie
            Rectangle FullEllipse = new Rectangle(0, 0, Width * 2, Height);

            //The Gradient from top to bottom
            LinearGradientBrush bGrBrush = new LinearGradientBrush(FullEllipse, FromColor, ToColor,
                LinearGradientMode.Vertical);

            //Do the filling wiith the gradient brush
            GFX.FillPie(bGrBrush, FullEllipse, 90.0f, 180.0f);

            //create pen
            Pen bPen = new Pen(BorderColor, 2.0f);

            //Draw border
            GFX.DrawEllipse(bPen, new Rectangle(1, 0, FullEllipse.Width - 2, FullEllipse.Height - 1));
            

            // The drawing objects are disposed after saving. The MemoryStream stays open, and
            // ToArray copies its bytes whatever the position.
            MemoryStream Temp = new MemoryStream();
            Button.Save(Temp, ImageFormat.Png);
            bPen.Dispose();
            bGrBrush.Dispose();
            GFX.Dispose();
            Button.Dispose();

            return Temp.ToArray();
        }
        /// <summary>
        /// Mirror of Left. The ellipse starts at -Width-1 (-12 for width 11), so only its right
        /// half falls inside, and the pie runs from -90° through 0° to 90°. The border starts at
        /// -Width, one pixel right of the fill.
        /// </summary>
        public byte[] Right()
        {
            //create an image with specified width and height and 32 bit color
            Image Button = new Bitmap(Width, Height, PixelFormat.Format32bppArgb);

            //create a graphics from the bitmap
            Graphics GFX = Graphics.FromImage(Button);
            GFX.SmoothingMode = SmoothingMode.AntiAlias;

            //The Rectangle filling the pie
            Rectangle FullEllipse = new Rectangle(-Width - 1, 0, Width * 2, Height);

            //The Gradient from top to bottom
            LinearGradientBrush bGrBrush = new LinearGradientBrush(FullEllipse, FromColor, ToColor,
                LinearGradientMode.Vertical);

            //Do the filling wiith the gradient brush
            GFX.FillPie(bGrBrush, FullEllipse, -90.0f, 180.0f);

            //create pen
            Pen bPen = new Pen(BorderColor, 2.0f);

            //Draw border
            GFX.DrawEllipse(bPen, new Rectangle(-Width, 0, FullEllipse.Width - 2, FullEllipse.Height - 1));



            MemoryStream Temp = new MemoryStream();
            Button.Save(Temp, ImageFormat.Png);
            bPen.Dispose();
            bGrBrush.Dispose();
            GFX.Dispose();
            Button.Dispose();

            return Temp.ToArray();
        }
        /// <summary>
        /// The fill rectangle from x -1 covers the whole bitmap. There are no side edges, only top
        /// and bottom lines at rows 0 and Height-1, drawn from -1 to Width+2 so they run past both
        /// edges.
        /// </summary>
        public byte[] Middle()
        {
            //create an image with specified width and height and 32 bit color
            Image Button = new Bitmap(Width, Height, PixelFormat.Format32bppArgb);

            //create a graphics from the bitmap
            Graphics GFX = Graphics.FromImage(Button);
            GFX.SmoothingMode = SmoothingMode.AntiAlias;

            //The Rectangle to fill
            Rectangle FullEllipse = new Rectangle(-1, 0, Width + 1, Height);

            //The Gradient from top to bottom
            LinearGradientBrush bGrBrush = new LinearGradientBrush(FullEllipse, FromColor, ToColor,
                LinearGradientMode.Vertical);

            //Do the filling wiith the gradient brush
            GFX.FillRectangle(bGrBrush, FullEllipse);

            //create pen
            Pen bPen = new Pen(BorderColor, 2.0f);

            //Draw border
            GFX.DrawLine(bPen, -1, 0, Width + 2, 0);
            GFX.DrawLine(bPen, -1, Height - 1, Width + 2, Height - 1);
           
            MemoryStream Temp = new MemoryStream();
            Button.Save(Temp, ImageFormat.Png);
            bPen.Dispose();
            bGrBrush.Dispose();
            GFX.Dispose();
            Button.Dispose();

            return Temp.ToArray();
        }
        /// <summary>
        /// Overwrites the instance's Width, Height and colours, then draws. Unlike Button and DDL,
        /// no default replaces a zero or negative W or H here.
        /// </summary>
        internal byte[] Left(ParamTrasport pt)
        {
            Width = pt.W;
            Height = pt.H;
            FromColor = pt.TopColor;
            ToColor = pt.BottomColor;
            BorderColor = pt.BorderColor;
            return Left();
        }
        internal byte[] Right(ParamTrasport pt)
        {
            Width = pt.W;
            Height = pt.H;
            FromColor = pt.TopColor;
            ToColor = pt.BottomColor;
            BorderColor = pt.BorderColor;
            return Right();
        }
        internal byte[] Middle(ParamTrasport pt)
        {
            Width = pt.W;
            Height = pt.H;
            FromColor = pt.TopColor;
            ToColor = pt.BottomColor;
            BorderColor = pt.BorderColor;
            return Middle();
        }
        /// <summary>
        /// Non-positive sizes fall back to 100 by 24, and the corrected values are written back
        /// into pt. The bitmap is twice the height: with the defaults it is 100 by 48, with the
        /// normal button in rows 0–23 and the hover button in rows 24–47.
        /// </summary>
        internal byte[] Button(ParamTrasport pt)
        {
            if (pt.H <= 0) pt.H = 24;
            if (pt.W <= 0) pt.W = 100;

            Width = pt.W;
            Height = pt.H;
            FromColor = pt.TopColor;
            ToColor = pt.BottomColor;
            BorderColor = pt.BorderColor;
            Image Button = new Bitmap(Width, Height * 2, PixelFormat.Format32bppArgb);

            //create a graphics from normal image
            Graphics GFX = Graphics.FromImage(Button);
            GFX.SmoothingMode = SmoothingMode.AntiAlias;
            // Style flags combine, so FB and FU together give bold underlined text. The size is in
            // pixels, not points.
            FontStyle fStyle = FontStyle.Regular;
            if (pt.FB) fStyle |= FontStyle.Bold;
            if (pt.FI) fStyle |= FontStyle.Italic;
            if (pt.FU) fStyle |= FontStyle.Underline;
            if (pt.FS) fStyle |= FontStyle.Strikeout;

            Font TempFont = new Font(pt.FN, pt.FSz, fStyle, GraphicsUnit.Pixel);
            // FC is a packed 32-bit ARGB value including its alpha byte, so a zero alpha byte
            // draws no visible text.
            Color TempColor = Color.FromArgb(pt.FC);
            StringFormat frm = new StringFormat();
            frm.Alignment = StringAlignment.Center;
            frm.LineAlignment = StringAlignment.Center;
            // The text is centred both ways on a single line, and NoClip lets text longer than its
            // box spill past it.
            frm.FormatFlags = StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoWrap | StringFormatFlags.NoClip;

            draw_round(new Rectangle(0, 0, Width, Height), GFX);

            SolidBrush TempBrush = new SolidBrush(TempColor);
            // The text box is inset 5 pixels at the sides and 3 at top and bottom; for 100 by 24
            // it is (5, 3, 90, 18).
            GFX.DrawString(pt.T, TempFont, TempBrush, new Rectangle(5, 3, pt.W - 10, pt.H - 6), frm);
            TempBrush.Dispose();
            TempFont.Dispose();
            frm.Dispose();

            //hover
            FromColor = pt.TopColorHover;
            ToColor = pt.BottomColorHover;
            BorderColor = pt.BorderColorHover;

            fStyle = FontStyle.Regular;

            if (pt.FHB) fStyle |= FontStyle.Bold;
            if (pt.FHI) fStyle |= FontStyle.Italic;
            if (pt.FHU) fStyle |= FontStyle.Underline;
            if (pt.FHS) fStyle |= FontStyle.Strikeout;

            TempFont = new Font(pt.FHN, pt.FHSz, fStyle, GraphicsUnit.Pixel);
            TempColor = Color.FromArgb(pt.FHC);
            frm = new StringFormat();
            frm.Alignment = StringAlignment.Center;
            frm.LineAlignment = StringAlignment.Center;
            frm.FormatFlags = StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoWrap | StringFormatFlags.NoClip;

            // Same shape one button-height lower; the hover text box below is offset by Height the
            // same way.
            draw_round(new Rectangle(0, Height, Width, Height), GFX);

            TempBrush = new SolidBrush(TempColor);
            GFX.DrawString(pt.T, TempFont, TempBrush, new Rectangle(5, Height + 3, Width - 10, Height - 6), frm);
            TempBrush.Dispose();
            TempFont.Dispose();
            frm.Dispose();


            MemoryStream Temp = new MemoryStream();
            Button.Save(Temp, ImageFormat.Png);
            GFX.Dispose();
            Button.Dispose();

            return Temp.ToArray();

        }
        /// <summary>
        /// Same two-half layout and size defaults as Button, but with no text.
        /// </summary>
        internal byte[] DDL(ParamTrasport pt)
        {
            if (pt.H <= 0) pt.H = 24;
            if (pt.W <= 0) pt.W = 100;

            Width = pt.W;
            Height = pt.H;
            FromColor = pt.TopColor;
            ToColor = pt.BottomColor;
            BorderColor = pt.BorderColor;
            Image DdlImage = new Bitmap(Width, Height * 2, PixelFormat.Format32bppArgb);

            //create a graphics from normal image
            Graphics GFX = Graphics.FromImage(DdlImage);
            GFX.SmoothingMode = SmoothingMode.AntiAlias;
            //draw normal
            draw_round(new Rectangle(0, 0, Width, Height), GFX);
            // draw hover
            FromColor = pt.TopColorHover;
            ToColor = pt.BottomColorHover;
            BorderColor = pt.BorderColorHover;
            draw_round(new Rectangle(0, Height, Width, Height), GFX);




            Image Arrow = Resources.DDL_arrow;
            // The arrow is drawn only once: 16 wide and 42 tall from the top, with its left edge
            // 21 pixels in from the right.
            GFX.DrawImage(Arrow, new Rectangle(Width - 21, 0, 16, 42));
            Arrow.Dispose();
            MemoryStream Temp = new MemoryStream();
            DdlImage.Save(Temp, ImageFormat.Png);
            GFX.Dispose();
            DdlImage.Dispose();

            return Temp.ToArray();

        }

        /// <summary>
        /// sizeX is half the height rounded up and serves as the cap radius. For rect 100 by 24,
        /// sizeX is 12: the left cap box is 24 wide, the middle runs from x 12 to 87, and the right
        /// cap box starts at x 75. Horizontal positions start at 0 whatever rect.X is, so only
        /// rect.Y moves the shape. The gradient spans this rect alone, so each half gets its own
        /// full fade.
        /// </summary>
        private void draw_round(Rectangle rect, Graphics g)
        {
            int sizeX = (int)Math.Ceiling(Convert.ToDouble(rect.Height) / 2.0);
            GraphicsPath outline = new GraphicsPath();

            Rectangle fillrect = new Rectangle(0, rect.Y, sizeX * 2, rect.Height);
            Rectangle RectMiddle = new Rectangle(sizeX, rect.Y, rect.Width - sizeX * 2 - 1, rect.Height);
            Rectangle fillrectSec = new Rectangle(rect.Width - sizeX * 2 - 1,
                rect.Y, sizeX * 2, rect.Height);

            LinearGradientBrush brush = new LinearGradientBrush(new Rectangle(0, rect.Y,
                rect.Width, rect.Height), FromColor, ToColor, LinearGradientMode.Vertical);
            Pen bPen = new Pen(BorderColor, 2.0f);


            // The outline is one figure: the left arc from bottom up to top, the top line, then
            // the right arc from top down to bottom. FillPath closes it with a straight line back
            // to the start, and that line forms the bottom edge.
            outline.AddArc(new Rectangle(1, rect.Y, fillrect.Width - 2, fillrect.Height - 1), 90.0f, 180.0f);
             
            outline.AddLine(RectMiddle.X, rect.Y, RectMiddle.Right, rect.Y);
            outline.AddArc(new Rectangle(fillrectSec.X, rect.Y, fillrectSec.Width - 1,
                fillrectSec.Height - 1), -90.0f, 180.0f);
            g.FillPath(brush, outline);
                
            // The border repeats the arcs and adds both horizontal lines. The bottom line sits at
            // rect.Y + Height - 1, so it stays inside this half. Stroking after the fill puts the
            // pen over the gradient's edge.
            g.DrawArc(bPen, new Rectangle(1, rect.Y, fillrect.Width - 2, fillrect.Height - 1), 90.0f, 180.0f);
            g.DrawLine(bPen, RectMiddle.X, rect.Y, RectMiddle.Right, rect.Y);
            g.DrawLine(bPen, RectMiddle.X, rect.Y + rect.Height - 1, RectMiddle.Right, rect.Y + rect.Height - 1);
            g.DrawArc(bPen,
                new Rectangle(fillrectSec.X, rect.Y, fillrectSec.Width - 1, fillrectSec.Height - 1), -90.0f, 180.0f);
            bPen.Dispose();
            brush.Dispose();
            outline.Dispose();
        }
    }
}
