using System;
using System.Drawing;
using System.Web.UI;

[assembly: WebResource("Round.Resources.DDLs.js", "text/javascript")]
[assembly: WebResource("Round.Resources.DDLs_style.css", "text/css")]
[assembly: WebResource("Round.Resources.Round_B_D.jpg", "image/jpeg")]

namespace ZenvaLin.Round
{
    #region Resources
    // The images embedded in the assembly that the drawing code uses.
    class Resources
    {
        // The drop-down arrow, 16 x 42: the normal and the hover half of RoundDropDownList's image.
        internal static Image DDL_arrow
        {
            get
            {
                return Image.FromStream(typeof(Resources).Assembly.GetManifestResourceStream("Round.Resources.DDL_arrow.png"));
            }
        }
    }
    #endregion
}
