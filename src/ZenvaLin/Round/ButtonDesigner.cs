/*
 * Builds the design-time preview of a RoundButton as an HTML span with a background image from
 * embedded resources, and adds a button action list to the designer's smart-tag actions.
 * GetDesignTimeHtml reads the component's size and clamps it before writing the markup.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web.UI.WebControls;
using System.ComponentModel.Design;
using System.Drawing;
using System.Web.UI.Design;

namespace ZenvaLin.Round
{
    class ButtonDesigner : BaseDesigner 
    {
        public override string GetDesignTimeHtml()
        {
            RoundButton button =(RoundButton)Component;

            Unit width = button.Width;
            Unit height = button.Height;
            // A zero value counts as unset and gets a default of 24 high or 100 wide; then height
            // is raised to at least 20 and width to at least height plus 20, so width 30 and
            // height 15 become 40 and 20.
            if (height.Value == 0) height = new Unit(24);
            if (width.Value == 0) width = new Unit(100);
            if (height.Value < 20) height = new Unit(20);
            if (width.Value < height.Value+20) width = new Unit(height.Value+20);
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("<Span style=\"font-size: 12px;  Height:{0}; Width:{1};background-color:#D3EDFA;color:{2};display:inline-block;background-Image:url('{3}'); background-repeat: no-repeat\">",
                    height,width,ColorTranslator.ToHtml(Color.LightSlateGray), button.Page.ClientScript.GetWebResourceUrl(typeof(resfinder), "Round.Resources.Round_B_D.jpg"));
            sb.Append("</Span>");
            return sb.ToString();
        }
        DesignerActionListCollection _actionLists = null;
        public override DesignerActionListCollection ActionLists
        {
            get
            {
                // The collection is built once and cached, with the base actions first and the
                // button list after them.
                if (_actionLists == null)
                {

                    _actionLists = new DesignerActionListCollection();
                    _actionLists.AddRange(base.ActionLists);
                    _actionLists.Add(new ActionListButton(this));
                }
                return _actionLists;
            }
        }
    }

    // The hover colours and alphas of RoundButton, as ActionListDDL gives them for RoundDropDownList.
    class ActionListButton : ActionListDDL
    {
        public ActionListButton(ControlDesigner parent)
            : base(parent)
        {
        }
    }
}
