using System.ComponentModel.Design ;
using System.Resources;
using System.Web.UI.Design;

namespace ZenvaLin.Round
{
    #region Designers
    public  class TextBoxDisainer:ControlDesigner
    {
    }

    public class DropDownListDesigner:ControlDesigner
    {
    }
    #endregion
}
