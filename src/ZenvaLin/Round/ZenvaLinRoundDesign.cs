/*
 * Designers for the round controls: one adds nothing to ControlDesigner, the other adds an
 * ActionList of its own to the smart-tag lists.
 */
using System.ComponentModel.Design ;
using System.Resources;
using System.Web.UI.Design;

namespace ZenvaLin.Round
{
    #region Designers
    public  class TextBoxDisainer:ControlDesigner
    {
    }

    public class BaseDesigner:ControlDesigner
    {
        private DesignerActionListCollection _actionLists = null;
        public override DesignerActionListCollection ActionLists
        {
            get
            {
                // Built on first read and then reused, so the base lists and the ActionList are
                // never added twice.
                if (_actionLists == null)
                {
                    _actionLists = new DesignerActionListCollection();
                    _actionLists.AddRange(base.ActionLists);
                    _actionLists.Add(new ActionList(this));
                }
                return _actionLists;
            }
        }
    }
    #endregion
}
