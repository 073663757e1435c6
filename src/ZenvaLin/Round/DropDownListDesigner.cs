using System;
using System.Collections.Generic;
using System.Web.UI.Design;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Web.Configuration;
using System.Configuration;

using System.Web.UI.Design.WebControls;
using System.Windows.Forms;
using System.ComponentModel;


namespace ZenvaLin.Round
{
    class DropDownListDesigner : ListControlDesigner
    {
        internal RegHandler RegH = null;
        
        private void RegisterImageHttpHandler() {
            IWebApplication webApplication = (IWebApplication)GetService(typeof(IWebApplication));
            if (webApplication != null){
                Configuration config = webApplication.OpenWebConfiguration(false);
                if (config != null) {
                    HttpHandlersSection httpHandlers = (HttpHandlersSection)config.GetSection("system.web/httpHandlers");
                    if (httpHandlers == null) {
                        httpHandlers = new HttpHandlersSection();
                        ConfigurationSectionGroup systemWeb = config.GetSectionGroup("system.web");
                        if (systemWeb == null) {
                            systemWeb = new ConfigurationSectionGroup();
                            config.SectionGroups.Add("system.web", systemWeb);
                        }
                        systemWeb.Sections.Add("httpHandlers", httpHandlers);
                    }
                    httpHandlers.Handlers.Add(Action);
                    config.Save(ConfigurationSaveMode.Minimal);
                }
            }
        }
        private bool IsHttpHandlerRegistered() {
            IWebApplication webApplication = (IWebApplication)GetService(typeof(IWebApplication));
            if (webApplication != null) {
                Configuration config = webApplication.OpenWebConfiguration(true);
                if (config != null) {
                    HttpHandlersSection httpHandlers = (HttpHandlersSection)config.GetSection("system.web/httpHandlers");
                    if (httpHandlers != null && httpHandlers.Handlers.IndexOf(Action) >= 0) return true;
                }
            }
            return false;
        }

        private static HttpHandlerAction Action {
            get {
                return new HttpHandlerAction("ZenvaLin_Round.axd",
                    "ZenvaLin.Round.ImageHandler,Round", "*");
            }
        }
     

        public override string GetDesignTimeHtml(DesignerRegionCollection regions) {
            if (RegH == null) RegH = new RegHandler();
            if (!IsHttpHandlerRegistered() && !RegH.StopPrompting
                && RegH.ShowDialog() == DialogResult.Yes) {
                RegisterImageHttpHandler();
            }
            return GetDesignTimeHtml();
        }
        
        private DesignerActionListCollection _actionLists = null;
        public override DesignerActionListCollection ActionLists
        {
            get
            {
                if (_actionLists == null)
                {
                    _actionLists = new DesignerActionListCollection();
                    _actionLists.AddRange(base.ActionLists);
                    _actionLists.Add(new ActionList(this));
                    _actionLists.Add(new ActionListDDL(this));
                }
                return _actionLists;
            }
        }

        protected override string GetErrorDesignTimeHtml(Exception e)
        {
            Debug.Fail(e.ToString());

            return this.CreatePlaceHolderDesignTimeHtml(
                "There was an error rendering the control.<br>" +
                "Make sure all properties are valid.");
        }

        
        public override string GetDesignTimeHtml() {
            return "<input/>";
        }


    }
    class ActionListDDL : DesignerActionList
    {
        private DesignerActionItemCollection _items;

        private DropDownListDesigner _parent;
        public ActionListDDL(DropDownListDesigner parent)
            : base(parent.Component)
        {
            _parent = parent;
        }

        public System.Drawing.Color Top_Color
        {
            get
            {
                IRound ctrl = (IRound)_parent.Component;
                PropertyDescriptor TopColor = TypeDescriptor.GetProperties(ctrl)["TopColorHover"];
                return (System.Drawing.Color)TopColor.GetValue(ctrl);
            }
            set
            {
                IRound ctrl = (IRound)_parent.Component;
                PropertyDescriptor TopColor = TypeDescriptor.GetProperties(ctrl)["TopColorHover"];
                TopColor.SetValue(ctrl, value);
            }
        }

        public System.Drawing.Color Bottom_Color
        {
            get
            {
                IRound ctrl = (IRound)_parent.Component;
                PropertyDescriptor BottomColor = TypeDescriptor.GetProperties(ctrl)["BottomColorHover"];
                return (System.Drawing.Color)BottomColor.GetValue(ctrl);
            }
            set
            {
                IRound ctrl = (IRound)_parent.Component;
                PropertyDescriptor BottomColor = TypeDescriptor.GetProperties(ctrl)["BottomColorHover"];
                BottomColor.SetValue(ctrl, value);
            }
        }

        public System.Drawing.Color Border_Color
        {
            get
            {
                IRound ctrl = (IRound)_parent.Component;
                PropertyDescriptor BorderColor = TypeDescriptor.GetProperties(ctrl)["BorderColorHover"];
                return (System.Drawing.Color)BorderColor.GetValue(ctrl);
            }
            set
            {
                IRound ctrl = (IRound)_parent.Component;
                PropertyDescriptor BorderColor = TypeDescriptor.GetProperties(ctrl)["BorderColorHover"];
                BorderColor.SetValue(ctrl, value);
            }
        }

        public int Top_Alpha
        {
            get
            {
                IRound ctrl = (IRound)_parent.Component;
                PropertyDescriptor TopAlpha = TypeDescriptor.GetProperties(ctrl)["TopAlphaHover"];
                return (int)TopAlpha.GetValue(ctrl);
            }
            set
            {
                IRound ctrl = (IRound)_parent.Component;
                PropertyDescriptor TopAlpha = TypeDescriptor.GetProperties(ctrl)["TopAlphaHover"];
                TopAlpha.SetValue(ctrl, value);
            }
        }
        public int Bottom_Alpha
        {
            get
            {
                IRound ctrl = (IRound)_parent.Component;
                PropertyDescriptor BottomAlpha = TypeDescriptor.GetProperties(ctrl)["BottomAlphaHover"];
                return (int)BottomAlpha.GetValue(ctrl);
            }
            set
            {
                IRound ctrl = (IRound)_parent.Component;
                PropertyDescriptor BottomAlpha = TypeDescriptor.GetProperties(ctrl)["BottomAlphaHover"];
                BottomAlpha.SetValue(ctrl, value);
            }
        }
        public int Border_Alpha
        {
            get
            {
                IRound ctrl = (IRound)_parent.Component;
                PropertyDescriptor BorderAlpha = TypeDescriptor.GetProperties(ctrl)["BorderAlphaHover"];
                return (int)BorderAlpha.GetValue(ctrl);
            }
            set
            {
                IRound ctrl = (IRound)_parent.Component;
                PropertyDescriptor BorderAlpha = TypeDescriptor.GetProperties(ctrl)["BorderAlphaHover"];
                BorderAlpha.SetValue(ctrl, value);
            }
        }

        internal virtual void AutoFormat()
        {
            RoundDropDownList ctrl = (RoundDropDownList)_parent.Component;
            
            AutoFormatForm af = new AutoFormatForm();

            af.TopColor = ctrl.TopColorHover;
            af.BottomColor = ctrl.BottomColorHover;
            af.BorderColor = ctrl.BorderColorHover;
            af.TopAlpha = ctrl.TopAlphaHover;
            af.BottomAlpha = ctrl.BottomAlphaHover;
            af.BorderAlpha = ctrl.BorderAlphaHover;

            af.Redraw();
            if (af.ShowDialog() == DialogResult.OK)
            {
                Top_Color = af.TopColor;
                Bottom_Color = af.BottomColor;
                Border_Color = af.BorderColor;
                Top_Alpha = af.TopAlpha;
                Bottom_Alpha =  af.BottomAlpha;
                Border_Alpha = af.BorderAlpha;
             }
            af.Dispose();

        }
                
        public override DesignerActionItemCollection GetSortedActionItems()
        {
            if (_items == null)
            {
                _items = new DesignerActionItemCollection();
                _items.Add(new DesignerActionMethodItem(this, "AutoFormat", "Hover Auto Format...", true));

                _items.Add(new DesignerActionHeaderItem("Hover Colors", "Hover Colors"));
                _items.Add(new DesignerActionPropertyItem("Top_Color", "Top Color", "Hover Colors"));
                _items.Add(new DesignerActionPropertyItem("Bottom_Color", "Bottom Color", "Hover Colors"));
                _items.Add(new DesignerActionPropertyItem("Border_Color", "Border Color", "Hover Colors"));
                _items.Add(new DesignerActionHeaderItem("Hover Transparency", "Hover Alpha"));
                _items.Add(new DesignerActionPropertyItem("Top_Alpha", "Top", "Hover Alpha"));
                _items.Add(new DesignerActionPropertyItem("Bottom_Alpha", "Bottom", "Hover Alpha"));
                _items.Add(new DesignerActionPropertyItem("Border_Alpha", "Border", "Hover Alpha"));
                
                

            }
            return _items;
        }
    }
}
