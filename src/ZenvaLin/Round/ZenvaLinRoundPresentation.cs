/*
 * Three ASP.NET controls (a text box, a drop-down list and a button) read colors and alpha values
 * from view state and pack them, with sizes and for the button its text and font, into a
 * ParamTrasport. That object is serialized into a ZenvaLin_Round.axd URL whose responses become
 * background images in the rendered markup. The text box wraps its input in a one-row table of
 * left, middle and right cells; the list shows a span with the selected text under a see-through
 * select; the button uses one image and moves its background position on hover. Under IE 5.5/6 the
 * images go through AlphaImageLoader filters instead of background-image. RoundTextBox shares pt
 * and url_c between RenderBeginTag, AddAttributesToRender and RenderEndTag, and RoundDropDownList
 * needs gc from CreateChildControls before AddAttributesToRender.
 */
#region Namespaces
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;
using System.Web.UI.HtmlControls;
using System.Xml.Serialization;
using System.ComponentModel.Design;

#endregion

namespace ZenvaLin.Round
{
    #region RoundTextBox

    /// <summary>
    /// A TextBox drawn inside a one-row, three-cell table whose cells take background images from
    /// the handler URL; the input sits in the middle cell with no border and a transparent
    /// background.
    /// </summary>
    [AspNetHostingPermission(System.Security.Permissions.SecurityAction.Demand, 
        Level = AspNetHostingPermissionLevel.Minimal), 
    AspNetHostingPermission(System.Security.Permissions.SecurityAction.InheritanceDemand, 
    Level = AspNetHostingPermissionLevel.Minimal), 
    ToolboxBitmap(typeof(resfinder),"Round.Resources.T.bmp")]
    [Designer(typeof(TextBoxDisainer))]    
    [ToolboxData("<{0}:RoundTextBox runat=\"server\"> </{0}:RoundTextBox>")]
    public class RoundTextBox:TextBox,IRound
    {
        #region Params
        /// <summary>
        /// Built fresh by RenderBeginTag and read by AddAttributesToRender during the same render;
        /// it is null before the first RenderBeginTag.
        /// </summary>
        internal ParamTrasport pt;
        /// <summary>
        /// Side-cell width, half the clamped height rounded up; the right cell adds one pixel to
        /// it.
        /// </summary>
        protected int iWidth;        
        /// <summary>
        /// Handler URL with a {0} slot that String.Format fills with LEFT, MIDDLE or RIGHT for each
        /// cell.
        /// </summary>
        protected string url_c;        
        /// <summary>
        /// True only when the browser reports IE with a Version string of exactly 6.0 or 5.5, so
        /// every other IE version takes the background-image path. It reads HttpContext.Current,
        /// which is null outside a request.
        /// </summary>
        private bool isIE6
        {
            get
            {
                HttpBrowserCapabilities b = HttpContext.Current.Request.Browser;
                if ((b.Version == "6.0" || b.Version == "5.5") && b.Browser == "IE") return true;
                else return false;
            }
        }
        #endregion
        
        #region Propertys
        [Category("Appearance"), Bindable(true),  Localizable(true)]
        
        public virtual Color TopColor
        {
            get
            {
                // Unset view state falls back to white; a stored value is unboxed back to Color.
                if (ViewState["TopColor"] == null) return Color.White;
                else return (Color)this.ViewState["TopColor"];
            }
            set
            {
                this.ViewState["TopColor"] = value;
            }
        } 

        [Category("Appearance"), Bindable(true),  Localizable(true)]
        public virtual Color BottomColor
        {
            get
            {
                if (ViewState["BottomColor"] == null) return Color.White;
                else return (Color)this.ViewState["BottomColor"];
            }
            set
            {
                this.ViewState["BottomColor"] = value;
            }
        }
        
        [Category("Appearance"), Bindable(true),  Localizable(true)]
        public virtual int BottomAlpha
        {
            get
            {
                if (ViewState["BottomAlpha"] == null) return 255;
                else return (int)this.ViewState["BottomAlpha"];
            }
            set
            {
                // Clamped to 0..255 because Color.FromArgb(alpha, color) in RenderBeginTag throws
                // for an alpha outside that range; 300 is stored as 255 and -5 as 0.
                if (value < 0) value = 0;
                if (value > 255) value = 255;
                this.ViewState["BottomAlpha"] = value;
                
            }
        }
        
        [Category("Appearance"), Bindable(true),  Localizable(true)]
        public virtual int TopAlpha
        {
            get
            {
                if (ViewState["TopAlpha"] == null) return 255;
                else return (int)this.ViewState["TopAlpha"];
            }
            set
            {
                if (value < 0) value = 0;
                if (value > 255) value = 255;
                this.ViewState["TopAlpha"] = value;
                
            }
        }
        
        [Category("Appearance"), Bindable(true),  Localizable(true)]
        public virtual int BorderAlpha
        {
            get
            {
                if (ViewState["BorderAlpha"] == null) return 255;
                else return (int)this.ViewState["BorderAlpha"];
            }
            set
            {
                if (value < 0) value = 0;
                if (value > 255) value = 255;
                this.ViewState["BorderAlpha"] = value;
                
            }
        }

        public override Color BorderColor
        {
            get
            {
                // This override keeps the color in its own view-state key and never calls the base
                // property, so it feeds only the image colors and is not written as a CSS border
                // color by the base control.
                if (ViewState["BorderColor"] == null) return Color.Black;
                else return (Color)this.ViewState["BorderColor"];
            }
            set
            {
                this.ViewState["BorderColor"] = value;
            }
        }
        #endregion
        
        #region Render
        /// <summary>
        /// Opens the table, row and left cell, queues the middle cell's style, opens the middle
        /// cell and lets the base write the input; with defaults, 180x24 gives side cells 12px and
        /// 13px wide.
        /// </summary>
        public override void  RenderBeginTag(HtmlTextWriter writer)
        {
            // Zero sizes become 180x24 on the control itself, so the table style below and
            // AddAttributesToRender both see these values.
            if (this.Width.Value == 0) this.Width = new Unit(180);
            if (this.Height.Value == 0) this.Height = new Unit(24);

            this.pt = new ParamTrasport();
            // Only the number of the Unit is taken, so a width of 50% becomes 50; a value beyond
            // 32767 makes Convert.ToInt16 throw OverflowException.
            this.pt.H = Convert.ToInt16(this.Height.Value);
            this.pt.W = Convert.ToInt16(this.Width.Value);
            // FromArgb(alpha, color) keeps the RGB of the property color and swaps in the clamped
            // alpha, e.g. TopAlpha 128 on white gives 0x80FFFFFF.
            this.pt.TopColor = Color.FromArgb(this.TopAlpha, this.TopColor);
            this.pt.BottomColor = Color.FromArgb(this.BottomAlpha, this.BottomColor);
            this.pt.BorderColor = Color.FromArgb(this.BorderAlpha, this.BorderColor);
            // Minimum height 20 and width at least height plus 20: Height 10 and Width 25 become H
            // 20 and W 40.
            if (this.pt.H < 20) this.pt.H = 20; 
            if (this.pt.W < this.pt.H + 20) this.pt.W = this.pt.H + 20;

            // Ceiling of half the height: H 24 gives 12, H 25 gives 13. From the next line on pt.W
            // carries this cell width rather than the control width.
            this.iWidth = (int)Math.Ceiling(Convert.ToDouble(this.pt.H) / 2);
            this.pt.W = this.iWidth;

            // The serialized pt follows the {0} slot, so String.Format later treats any brace in
            // that text as a format item.
            this.url_c = "~/ZenvaLin_Round.axd?t={0}&pt=" + Common.ToBase64(Common.SerializeBinary(this.pt));

            // The outer table takes the control's full size, e.g. 180px by 24px, while the input
            // inside gets the smaller size set in AddAttributesToRender.
            writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "inline");
            writer.AddStyleAttribute(HtmlTextWriterStyle.Width, this.Width.ToString());
            writer.AddStyleAttribute(HtmlTextWriterStyle.Height, this.Height.ToString());

            // Zero padding, spacing and border keep the three cell images edge to edge.
            writer.AddAttribute(HtmlTextWriterAttribute.Cellpadding, "0", false);
            writer.AddAttribute(HtmlTextWriterAttribute.Cellspacing, "0", false);
            writer.AddAttribute(HtmlTextWriterAttribute.Border, "0", false);

            writer.RenderBeginTag(HtmlTextWriterTag.Table);
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            // Style attributes queued on the writer go to the next RenderBeginTag, so these size
            // the left td opened in the branch below.
            writer.AddStyleAttribute(HtmlTextWriterStyle.Width, string.Format("{0}px", this.iWidth));
            writer.AddStyleAttribute(HtmlTextWriterStyle.Height, this.Height.ToString());

            // Under IE 5.5/6 each cell gets an AlphaImageLoader filter instead of a background
            // image; the side cell crops the image and the middle cell scales it. In both branches
            // the MIDDLE style is queued after the left td closes, so it lands on the td opened
            // after the branch.
            if (this.isIE6)
            {
                writer.AddStyleAttribute("filter", " progid:DXImageTransform.Microsoft.AlphaImageLoader(src='" + Common.FixupUrl(String.Format(this.url_c, "LEFT"))+"', sizingMethod='crop')");
                writer.RenderBeginTag(HtmlTextWriterTag.Td);
                writer.RenderEndTag();
                writer.AddStyleAttribute("filter", " progid:DXImageTransform.Microsoft.AlphaImageLoader(src='" + Common.FixupUrl(String.Format(this.url_c, "MIDDLE"))+"', sizingMethod='scale')");
            }
            else
            {
                writer.AddStyleAttribute(HtmlTextWriterStyle.BackgroundImage, Common.FixupUrl(String.Format(this.url_c, "LEFT")));
                writer.RenderBeginTag(HtmlTextWriterTag.Td);
                writer.RenderEndTag();
                writer.AddStyleAttribute(HtmlTextWriterStyle.BackgroundImage, Common.FixupUrl(String.Format(this.url_c, "MIDDLE")));
            }
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            // The middle td stays open here; base.RenderBeginTag calls AddAttributesToRender and
            // writes the input inside it.
            base.RenderBeginTag(writer);
        }

        /// <summary>
        /// Writes the right cell and the closing tags. The RenderEndTag calls here, with the one
        /// the base makes, must match the tags opened in RenderBeginTag and by the base there, or
        /// the markup is left unbalanced.
        /// </summary>
        public override void  RenderEndTag(HtmlTextWriter writer)
        {
            writer.RenderEndTag();
            // The right cell is one pixel wider than the left: 12 becomes 13px.
            writer.AddStyleAttribute(HtmlTextWriterStyle.Width, string.Format("{0}px", this.iWidth + 1));
            if (this.isIE6)
            {
                writer.AddStyleAttribute("filter", " progid:DXImageTransform.Microsoft.AlphaImageLoader(src='" + Common.FixupUrl(String.Format(this.url_c, "RIGHT"))+"', sizingMethod='crop')");
            }
            else
            {
                writer.AddStyleAttribute(HtmlTextWriterStyle.BackgroundImage, Common.FixupUrl(String.Format(this.url_c, "RIGHT")));
            }
            // Set in both branches so the image is drawn once rather than tiled across the cell.
            writer.AddStyleAttribute("background-repeat", "no-repeat");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();
            writer.RenderEndTag();
            writer.RenderEndTag();
            base.RenderEndTag(writer);
        }

        /// <summary>
        /// Runs inside base.RenderBeginTag, after the table has been written, and depends on pt
        /// from that call; outside that path pt is null and the first line throws.
        /// </summary>
        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            // The input is 4px shorter than the clamped height: H 24 gives 20px.
            this.Height = new Unit(this.pt.H - 4, UnitType.Pixel);
            if (this.Width.Value == 0) this.Width = new Unit(180);
            double inputWidth;
            // Leaves room for the two side cells plus 2px: 180 - 24 - 2 = 154px.
            if (this.Width.Value != 0) inputWidth = this.Width.Value - this.pt.H - 2;
            else inputWidth = 20;

            // These assignments change the control's own Width, Height, BackColor and BorderStyle,
            // so code reading them later in this request sees the input's values, not the ones the
            // page set.
            this.Width = new Unit(inputWidth, UnitType.Pixel);
            this.BackColor = Color.Transparent;
            this.BorderStyle = BorderStyle.None;
            // Under IE 5.5/6 the input is lifted above the filtered cells with relative position
            // and z-index 200.
            if (this.isIE6)
            {
                this.Style.Add(HtmlTextWriterStyle.Position, "relative");
                this.Style.Add(HtmlTextWriterStyle.ZIndex, "200");
            }
            base.AddAttributesToRender(writer);
        }
        #endregion
    }
    #endregion

    
    #region RoundDropDownList   
    /// <summary>
    /// A DropDownList whose select is made see-through and written just after a span that shows the
    /// selected text on a handler-URL background; its mouse and change handlers call functions from
    /// the embedded DDLs.js script with the span's client ID.
    /// </summary>
    [ToolboxBitmap(typeof(resfinder),"Round.Resources.S.bmp")]
    [Designer(typeof(DropDownListDesigner))]    
    [AspNetHostingPermission(System.Security.Permissions.SecurityAction.Demand, Level = AspNetHostingPermissionLevel.Minimal),AspNetHostingPermission(System.Security.Permissions.SecurityAction.InheritanceDemand, Level = AspNetHostingPermissionLevel.Minimal)]
    [ToolboxData("<{0}:RoundDropDownList runat=\"server\"><Items></Items></{0}:RoundDropDownList>")]
    public class RoundDropDownList : System.Web.UI.WebControls.DropDownList, IRound
    {
        /// <summary>
        /// Built in CreateChildControls, never added to Controls and rendered by hand in
        /// AddAttributesToRender, so it must exist before that runs.
        /// </summary>
        private HtmlGenericControl gc;

        private bool isIE6
        {
            get
            {
                // Same browser test as the text box: only IE with Version 6.0 or 5.5.
                HttpBrowserCapabilities b = HttpContext.Current.Request.Browser;
                if ((b.Version == "6.0" || b.Version == "5.5") && b.Browser == "IE") return true;
                else return false;
            }
        }

        [Category("Appearance"), Bindable(true), 
        Localizable(true)]
        public virtual Color TopColor
        {
            get
            {
                if (ViewState["TopColor"] == null) return Color.White;
                else return (Color)this.ViewState["TopColor"];
            }
            set
            {
                this.ViewState["TopColor"] = value;
            }
        }

        [Category("Appearance"), Bindable(true),  Localizable(true)]
        public virtual Color BottomColor
        {
            get
            {
                if (ViewState["BottomColor"] == null) return Color.White;
                else return (Color)this.ViewState["BottomColor"];
            }
            set
            {
                this.ViewState["BottomColor"] = value;
            }
        }

        [Category("Appearance"), Bindable(true),  Localizable(true)]
        public virtual int BottomAlpha
        {
            get
            {
                if (ViewState["BottomAlpha"] == null) return 255;
                else return (int)this.ViewState["BottomAlpha"];
            }
            set
            {
                // Same 0..255 clamp as the other alpha setters, which keeps Color.FromArgb in
                // CreateChildControls from throwing.
                if (value < 0) value = 0;
                if (value > 255) value = 255;
                this.ViewState["BottomAlpha"] = value;
                
            }
        }

        [Category("Appearance"), Bindable(true),  Localizable(true)]
        public virtual int TopAlpha
        {
            get
            {
                if (ViewState["TopAlpha"] == null) return 255;
                else return (int)this.ViewState["TopAlpha"];
            }
            set
            {
                if (value < 0) value = 0;
                if (value > 255) value = 255;
                this.ViewState["TopAlpha"] = value;
                
            }
        }

        [Category("Appearance"), Bindable(true),  Localizable(true)]
        public virtual int BorderAlpha
        {
            get
            {
                if (ViewState["BorderAlpha"] == null) return 255;
                else return (int)this.ViewState["BorderAlpha"];
            }
            set
            {
                if (value < 0) value = 0;
                if (value > 255) value = 255;
                this.ViewState["BorderAlpha"] = value;
                
            }
        }

        public override Color BorderColor
        {
            get
            {
                if (ViewState["BorderColor"] == null) return Color.Black;
                else return (Color)this.ViewState["BorderColor"];
            }
            set
            {
                this.ViewState["BorderColor"] = value;
            }
        }

        [Category("Appearance"), Bindable(true),  Localizable(true)]
        public virtual Color TopColorHover
        {
            get
            {
                // Hover colors default to a white top with black bottom and border, while the
                // normal bottom color defaults to white.
                if (ViewState["TopColorHover"] == null) return Color.White;
                else return (Color)this.ViewState["TopColorHover"];
            }
            set
            {
                this.ViewState["TopColorHover"] = value;
            }
        }

        [Category("Appearance"), Bindable(true),  Localizable(true)]
        public virtual Color BottomColorHover
        {
            get
            {
                if (ViewState["BottomColorHover"] == null) return Color.Black;
                else return (Color)this.ViewState["BottomColorHover"];
            }
            set
            {
                this.ViewState["BottomColorHover"] = value;
            }
        }

        [Category("Appearance"), Bindable(true),  Localizable(true)]
        public virtual Color BorderColorHover
        {
            get
            {
                if (ViewState["BorderColorHover"] == null) return Color.Black;
                else return (Color)this.ViewState["BorderColorHover"];
            }
            set
            {
                this.ViewState["BorderColorHover"] = value;
            }
        }

        [Category("AppearanceHover"), Bindable(true),  Localizable(true)]
        public virtual int BottomAlphaHover
        {
            get
            {
                if (ViewState["BottomAlphaHover"] == null) return 255;
                else return (int)this.ViewState["BottomAlphaHover"];
            }
            set
            {
                if (value < 0) value = 0;
                if (value > 255) value = 255;
                this.ViewState["BottomAlphaHover"] = value;
                
            }
        }

        [Category("Appearance"), Bindable(true),  Localizable(true)]
        public virtual int TopAlphaHover
        {
            get
            {
                if (ViewState["TopAlphaHover"] == null) return 255;
                else return (int)this.ViewState["TopAlphaHover"];
            }
            set
            {
                if (value < 0) value = 0;
                if (value > 255) value = 255;
                this.ViewState["TopAlphaHover"] = value;
                
            }
        }

        [Category("Appearance"), Bindable(true),  Localizable(true)]
        public virtual int BorderAlphaHover
        {
            get
            {
                if (ViewState["BorderAlphaHover"] == null) return 255;
                else return (int)this.ViewState["BorderAlphaHover"];
            }
            set
            {
                if (value < 0) value = 0;
                if (value > 255) value = 255;
                this.ViewState["BorderAlphaHover"] = value;
                
            }        
        
        }

        
              
        /// <summary>
        /// Marked as an inner property so the list items persist as child elements of the tag; the
        /// getter only returns the base collection.
        /// </summary>
        [PersistenceMode(PersistenceMode.InnerProperty), 
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public override System.Web.UI.WebControls.ListItemCollection Items
        {
            get
            {
                return base.Items;
            }
        }

        /// <summary>
        /// The script is registered once per type and resource name, but each list adds its own
        /// link tag for the stylesheet, so two lists on a page give two identical links.
        /// Page.Header is null without a server-side head element, and this method then throws.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            this.Page.ClientScript.RegisterClientScriptResource(this.GetType(), "Round.Resources.DDLs.js");

            string str = "<link href='" + Common.FixupUrl(this.Page.ClientScript.GetWebResourceUrl(this.GetType(), "Round.Resources.DDLs_style.css")) + "' rel='stylesheet' type='text/css' />";
           
            LiteralControl lc = new LiteralControl(str);
            this.Page.Header.Controls.Add(lc);
            base.OnPreRender(e);
        }
        
        /// <summary>
        /// Builds the span from the current colors, width and selection; the span text is taken
        /// from the selection at the time this runs.
        /// </summary>
        protected override void CreateChildControls()
        {

            ParamTrasport pt = new ParamTrasport();
            // Height is fixed at 21px and a zero width falls back to 190; the width goes through
            // Convert.ToInt16 as in the text box.
            pt.W = Convert.ToInt16(this.Width.Value);
            pt.H = 21;
            if (pt.W == 0) pt.W = 190;
            pt.TopColor = Color.FromArgb(this.TopAlpha, this.TopColor);
            pt.BottomColor = Color.FromArgb(this.BottomAlpha, this.BottomColor);
            pt.BorderColor = Color.FromArgb(this.BorderAlpha, this.BorderColor);
            pt.TopColorHover = Color.FromArgb(this.TopAlphaHover, this.TopColorHover);
            pt.BottomColorHover = Color.FromArgb(this.BottomAlphaHover, this.BottomColorHover);
            pt.BorderColorHover = Color.FromArgb(this.BorderAlphaHover, this.BorderColorHover);

            // The same URL yields the span's background once {0} is filled with DDL.
            string url = "~/ZenvaLin_Round.axd?t={0}&pt=" + Common.ToBase64(Common.SerializeBinary(pt));
            this.gc = new HtmlGenericControl("span");
            // A list whose ClientID is ddl1 gives the span the ID ddl1_sp; the mouse handlers
            // below pass the span's ClientID to the script.
            this.gc.ID = this.ClientID + "_sp";
            this.gc.Attributes.Add("class", "ZenvaLin_Round_DDL_span");
            this.gc.Style.Add(HtmlTextWriterStyle.Height, "21px");
            // The span is 32px narrower than the list: the default 190 gives 158px.
            this.gc.Style.Add(HtmlTextWriterStyle.Width, (pt.W - 32).ToString() + "px");

            this.Attributes.Add("onMouseOver", string.Format("Round_DDL_Over('{0}')", this.gc.ClientID));
            this.Attributes.Add("onMouseOut", string.Format("Round_DDL_Out('{0}')", this.gc.ClientID));

            // Under IE 5.5/6 the background comes from an AlphaImageLoader filter cropped to the
            // span.
            if (this.isIE6)
            {
                this.gc.Style.Add(HtmlTextWriterStyle.Filter, " progid:DXImageTransform.Microsoft.AlphaImageLoader(src='" + Common.FixupUrl(String.Format(url, "DDL")) + "', sizingMethod='crop')");              
            }
            else
            {
                this.gc.Style.Add(HtmlTextWriterStyle.BackgroundImage, Common.FixupUrl(String.Format(url, "DDL")));
            }
            string selectedText = string.Empty;
            // With no selection the first item's text is shown, as a select shows its first
            // option, and an empty list leaves the span empty; items A and B with SelectedIndex -1
            // show A.
            if (this.SelectedIndex < 0 && this.Items.Count > 0) selectedText = this.Items[0].Text;
            else if (this.SelectedIndex >= 0) selectedText = this.Items[this.SelectedIndex].Text;
            this.gc.InnerText = selectedText;

            base.CreateChildControls();
        }
        /// <summary>
        /// Runs from the base RenderBeginTag before the select's opening tag is written, so the
        /// span's markup lands just before the select.
        /// </summary>
        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {

            this.gc.RenderControl(writer);

            // The select sits above the span with relative position and z-index 200 and is
            // see-through, so clicks reach the select while the span shows. Under IE 5.5/6 it
            // stays half visible at opacity 50; elsewhere both opacity 0 and the alpha filter hide
            // it.
            writer.AddStyleAttribute(HtmlTextWriterStyle.Position, "relative");
            writer.AddStyleAttribute(HtmlTextWriterStyle.ZIndex, "200");

            if (this.isIE6)
            {                
                writer.AddStyleAttribute("filter", "alpha(opacity=50)");
            }
            else
            {                               
                writer.AddStyleAttribute("opacity", "0");
                writer.AddStyleAttribute("filter", "alpha(opacity=0)");
            }

            // The mouse handlers set in CreateChildControls and this change handler all reach the
            // span through the same client ID.
            this.Attributes["onchange"] = string.Format("Round_DDL_select(this,'{0}')",this.gc.ClientID) ;            
            base.AddAttributesToRender(writer);         
        }


    }
    #endregion

    #region RoundButton
    /// <summary>
    /// A Button drawn entirely by one handler image built from its size, colors, text and font;
    /// hover moves the background position to show the lower part of that image.
    /// </summary>
    [ToolboxBitmap(typeof(resfinder),"Round.Resources.B.bmp")]
    [Designer(typeof(ButtonDesigner))]
    [AspNetHostingPermission(System.Security.Permissions.SecurityAction.Demand, Level = AspNetHostingPermissionLevel.Minimal),AspNetHostingPermission(System.Security.Permissions.SecurityAction.InheritanceDemand, Level = AspNetHostingPermissionLevel.Minimal)]
    [ToolboxData("<{0}:RoundButton runat=\"server\" Text=\"RoundButton\"></{0}:RoundButton>")]
    public class RoundButton : System.Web.UI.WebControls.Button, IRound
    {
        #region Propertys
        [Category("Appearance"), Bindable(true),  Localizable(true)]
        public virtual Color TopColor
        {
            get
            {
                if (ViewState["TopColor"] == null) return Color.White;
                else return (Color)this.ViewState["TopColor"];
            }
            set
            {
                this.ViewState["TopColor"] = value;
            }
        }

        [Category("Appearance"), Bindable(true),  Localizable(true)]
        public virtual Color BottomColor
        {
            get
            {
                if (ViewState["BottomColor"] == null) return Color.White;
                else return (Color)this.ViewState["BottomColor"];
            }
            set
            {
                this.ViewState["BottomColor"] = value;
            }
        }

        [Category("Appearance"), Bindable(true),  Localizable(true)]
        public virtual int BottomAlpha
        {
            get
            {
                if (ViewState["BottomAlpha"] == null) return 255;
                else return (int)this.ViewState["BottomAlpha"];
            }
            set
            {
                // Clamped to 0..255 so Color.FromArgb in AddAttributesToRender gets a valid alpha.
                if (value < 0) value = 0;
                if (value > 255) value = 255;
                this.ViewState["BottomAlpha"] = value;
                
            }
        }

        [Category("Appearance"), Bindable(true),  Localizable(true)]
        public virtual int TopAlpha
        {
            get
            {
                if (ViewState["TopAlpha"] == null) return 255;
                else return (int)this.ViewState["TopAlpha"];
            }
            set
            {
                if (value < 0) value = 0;
                if (value > 255) value = 255;
                this.ViewState["TopAlpha"] = value;
                
            }
        }

        [Category("Appearance"), Bindable(true),  Localizable(true)]
        public virtual int BorderAlpha
        {
            get
            {
                if (ViewState["BorderAlpha"] == null) return 255;
                else return (int)this.ViewState["BorderAlpha"];
            }
            set
            {
                if (value < 0) value = 0;
                if (value > 255) value = 255;
                this.ViewState["BorderAlpha"] = value;
                
            }
        }

        public override Color BorderColor
        {
            get
            {
                // Defaults to black; the value only feeds the image, since the rendered button has
                // no border.
                if (ViewState["BorderColor"] == null) return Color.Black;
                else return (Color)this.ViewState["BorderColor"];
            }
            set
            {
                this.ViewState["BorderColor"] = value;
            }
        }

        [Category("Appearance"), Bindable(true),  Localizable(true)]
        public virtual Color TopColorHover
        {
            get
            {
                if (ViewState["TopColorHover"] == null) return Color.White;
                else return (Color)this.ViewState["TopColorHover"];
            }
            set
            {
                this.ViewState["TopColorHover"] = value;
            }
        }

        [Category("Appearance"), Bindable(true),  Localizable(true)]
        public virtual Color BottomColorHover
        {
            get
            {
                // As in the drop-down list, the hover bottom and border default to black.
                if (ViewState["BottomColorHover"] == null) return Color.Black;
                else return (Color)this.ViewState["BottomColorHover"];
            }
            set
            {
                this.ViewState["BottomColorHover"] = value;
            }
        }

        [Category("Appearance"), Bindable(true),  Localizable(true)]
        public virtual Color BorderColorHover
        {
            get
            {
                if (ViewState["BorderColorHover"] == null) return Color.Black;
                else return (Color)this.ViewState["BorderColorHover"];
            }
            set
            {
                this.ViewState["BorderColorHover"] = value;
            }
        }

        [Category("AppearanceHover"), Bindable(true),  Localizable(true)]
        public virtual int BottomAlphaHover
        {
            get
            {
                if (ViewState["BottomAlphaHover"] == null) return 255;
                else return (int)this.ViewState["BottomAlphaHover"];
            }
            set
            {
                // Same 0..255 clamp as the other alpha setters.
                if (value < 0) value = 0;
                if (value > 255) value = 255;
                this.ViewState["BottomAlphaHover"] = value;
                
            }
        }

        [Category("Appearance"), Bindable(true),  Localizable(true)]
        public virtual int TopAlphaHover
        {
            get
            {
                if (ViewState["TopAlphaHover"] == null) return 255;
                else return (int)this.ViewState["TopAlphaHover"];
            }
            set
            {
                if (value < 0) value = 0;
                if (value > 255) value = 255;
                this.ViewState["TopAlphaHover"] = value;
                
            }
        }

        [Category("Appearance"), Bindable(true),  Localizable(true)]
        public virtual int BorderAlphaHover
        {
            get
            {
                if (ViewState["BorderAlphaHover"] == null) return 255;
                else return (int)this.ViewState["BorderAlphaHover"];
            }
            set
            {
                if (value < 0) value = 0;
                if (value > 255) value = 255;
                this.ViewState["BorderAlphaHover"] = value;
                
            }
        }
        #endregion

        #region Render
        /// <summary>
        /// Fills pt from the control, builds the BUTTON URL, then rewrites the control's own size
        /// and colors before the base writes the attributes; with no size set the button is 100x24.
        /// </summary>
        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            ParamTrasport pt = new ParamTrasport();
            pt.T = this.Text;
            // The Unit type is ignored and values beyond Int16 range throw, as in the other
            // controls.
            pt.H = Convert.ToInt16(this.Height.Value);
            pt.W = Convert.ToInt16(this.Width.Value);
            // the sizes that ButtonDesigner previews
            if (pt.H == 0) pt.H = 24;
            if (pt.W == 0) pt.W = 100;
            // Same clamps as the text box: Height 10 and Width 30 become 20 and 40.
            if (pt.H < 20) pt.H = 20;
            if (pt.W < pt.H + 20) pt.W = pt.H + 20;
            pt.TopColor = Color.FromArgb(this.TopAlpha, this.TopColor);
            pt.BottomColor = Color.FromArgb(this.BottomAlpha, this.BottomColor);
            pt.BorderColor = Color.FromArgb(this.BorderAlpha, this.BorderColor);
            pt.TopColorHover = Color.FromArgb(this.TopAlphaHover, this.TopColorHover);
            pt.BottomColorHover = Color.FromArgb(this.BottomAlphaHover, this.BottomColorHover);
            pt.BorderColorHover = Color.FromArgb(this.BorderAlphaHover, this.BorderColorHover);

            // Normal and hover font fields take the same values, so only the colors differ between
            // the two states.
            pt.FB = pt.FHB = this.Font.Bold;
            pt.FI = pt.FHI = this.Font.Italic;
            pt.FO = pt.FHO = this.Font.Overline;
            pt.FS = pt.FHS = this.Font.Strikeout;
            pt.FU = pt.FHU = this.Font.Underline;
            pt.FN = pt.FHN = this.Font.Name;
            // An unset font size leaves the default 10; 12pt and 12px both give 12, since only the
            // number is kept.
            if (!this.Font.Size.Unit.IsEmpty) pt.FSz = pt.FHSz = Convert.ToInt32(this.Font.Size.Unit.Value);
            // An empty ForeColor counts as black. It is read here before the transparent ForeColor
            // below replaces it; moving that assignment above this line would send transparent as
            // the text color.
            pt.FC = pt.FHC = (this.ForeColor.IsEmpty ? Color.Black : this.ForeColor).ToArgb();

            // The type is fixed to BUTTON, so unlike the other controls there is no {0} slot to
            // format.
            string url = "~/ZenvaLin_Round.axd?t=BUTTON&pt=" + Common.ToBase64(Common.SerializeBinary(pt));

            // the image carries the face and the text: the button itself shows neither
            this.Width = new Unit(pt.W, UnitType.Pixel);
            this.Height = new Unit(pt.H, UnitType.Pixel);
            this.BackColor = Color.Transparent;
            this.ForeColor = Color.Transparent;
            this.BorderStyle = BorderStyle.None;
            writer.AddStyleAttribute(HtmlTextWriterStyle.BackgroundImage, Common.FixupUrl(url));
            writer.AddStyleAttribute("background-repeat", "no-repeat");

            // Hover shows the image from pt.H pixels down: a 24px button gets 0px -24px, and
            // mouseout returns to 0px 0px.
            this.Attributes["onmouseover"] = string.Format("this.style.backgroundPosition='0px -{0}px'", pt.H);
            this.Attributes["onmouseout"] = "this.style.backgroundPosition='0px 0px'";
            base.AddAttributesToRender(writer);
        }
        #endregion
    }
    #endregion
}
