/*
 * Defines the parameter bag that the round controls fill and serialize into a handler URL, and the
 * IRound interface they implement. ParamTrasport keeps each color as an int ARGB field behind a
 * Color property, so the fields hold all of its state. The controls set the Color properties and
 * serialize the object whole.
 */
#region Namespaces

using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing.Design;
using System.Drawing;
using ZenvaLin.Round;
using System.Xml.Serialization;
using System.Security.Cryptography;
#endregion

namespace ZenvaLin.Round
{
    #region paramtrasport

    /// <summary>
    /// Marked serializable so the whole object can be binary-serialized; the public fields carry
    /// everything, since the properties store nothing of their own.
    /// </summary>
    [Serializable]
    [XmlRoot("S")]
    class ParamTrasport
    {
       /// <summary>
       /// The button sets T to its Text; the other controls leave it empty.
       /// </summary>
       public string T=string.Empty;

        public int C_Top = 0;
        public int C_Bottom = 0;
        public int C_Border = 0;
        public bool FB = false;
        public bool FI = false;
        public bool FO = false;
        public bool FS = false;
        public bool FU = false;
        public string FN = string.Empty;
        public int FC = 0;
        /// <summary>
        /// Stays 10 unless the button finds a non-empty font size unit; FHSz is set alongside it.
        /// </summary>
        public int FSz = 10;
        public int CH_Top = 0;
        public int CH_Bottom = 0;
        public int CH_Border = 0;
        public bool FHB = false;
        public bool FHI = false;
        public bool FHO = false;
        public bool FHS = false;
        public bool FHU = false;
        public string FHN = string.Empty;
        public int FHC = 0;
        public int FHSz = 10;
        public int H = 0;
        public int W = 0;         

        public Color TopColor
        {
            // FromArgb(int) returns an unnamed color, so a stored Color.Red reads back with the
            // same ARGB value but does not compare equal to Color.Red.
            get
            {
                return Color.FromArgb(this.C_Top);
            }
            set
            {
                // ToArgb packs alpha into the top byte: opaque red is 0xFFFF0000, stored as
                // -65536.
                this.C_Top = value.ToArgb();
            }
        }
        public Color BottomColor
        {
            get
            {
                return Color.FromArgb(this.C_Bottom);
            }
            set
            {
                this.C_Bottom = value.ToArgb();
            }
        }
        public Color BorderColor
        {
            get
            {
                return Color.FromArgb(this.C_Border);
            }
            set
            {
                this.C_Border = value.ToArgb();
            }
        }
        public Color TopColorHover
        {
            get
            {
                return Color.FromArgb(this.CH_Top);
            }
            set
            {
                this.CH_Top = value.ToArgb();
            }
        }
        public Color BottomColorHover
        {
            get
            {
                return Color.FromArgb(this.CH_Bottom);
            }
            set
            {
                this.CH_Bottom = value.ToArgb();
            }
        }
        public Color BorderColorHover
        {
            get
            {
                return Color.FromArgb(this.CH_Border);
            }
            set
            {
                this.CH_Border = value.ToArgb();
            }
        }

    }
    #endregion

    #region IRoundInterface
    /// <summary>
    /// Shared by the three round controls so each exposes the same colors, alphas and sizes.
    /// </summary>
    interface IRound
    {
        int BorderAlpha { get; set; }
        int BottomAlpha { get; set; }
        int TopAlpha { get; set; }
        Color BottomColor { get; set; }
        Color TopColor { get; set; }
        Color BorderColor { get; set; }
        Unit Width { get; set; }
        Unit Height { get; set; }
    }
    #endregion
}
