/*
 * Design-time support for the rounded drop-down list. DropDownListDesigner shows the control as a
 * bare input box. On each render it checks the site's web configuration for the ZenvaLin_Round.axd
 * handler entry; while that entry is absent and the user has not opted out, it asks through
 * RegHandler and writes the entry on Yes. Its smart-tag panel adds two lists. ActionList edits the
 * normal colour and alpha properties, and ActionListDDL edits the same names ending in Hover. Both
 * reach the properties through TypeDescriptor on a component that must implement IRound.
 */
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
        /// <summary>
        /// Created on the first render and kept for the designer's lifetime, so whatever
        /// StopPrompting holds carries across renders.
        /// </summary>
        internal RegHandler RegH = null;
        
        /// <summary>
        /// Opens the configuration writable, since the OpenWebConfiguration argument is isReadOnly.
        /// It creates the system.web group and the httpHandlers section when they are missing,
        /// appends the handler and saves only modified settings. Nothing happens when the host
        /// offers no IWebApplication or no configuration.
        /// </summary>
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
        /// <summary>
        /// Reads the configuration read-only. Returns true only when an httpHandlers section exists
        /// and contains an entry matching Action. A missing web application, configuration or
        /// section counts as not registered, which leads to the prompt.
        /// </summary>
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

        /// <summary>
        /// Builds a new element on every read: path ZenvaLin_Round.axd, every HTTP verb ("*"),
        /// served by ZenvaLin.Round.ImageHandler from assembly Round. Both the check and the
        /// registration use it, so editing it changes what counts as registered.
        /// </summary>
        private static HttpHandlerAction Action {
            get {
                return new HttpHandlerAction("ZenvaLin_Round.axd",
                    "ZenvaLin.Round.ImageHandler,Round", "*");
            }
        }
     

        /// <summary>
        /// The registration check runs first, so the modal dialog appears only when the entry is
        /// missing and StopPrompting is false. It then reappears on every render until one of those
        /// changes. The regions argument is ignored, and the result is always the parameterless
        /// overload's output.
        /// </summary>
        public override string GetDesignTimeHtml(DesignerRegionCollection regions) {
            if (RegH == null) RegH = new RegHandler();
            if (!IsHttpHandlerRegistered() && !RegH.StopPrompting
                && RegH.ShowDialog() == DialogResult.Yes) {
                RegisterImageHttpHandler();
            }
            return GetDesignTimeHtml();
        }
        
        private DesignerActionListCollection _actionLists = null;
        /// <summary>
        /// Built once and cached. The base list-control actions come first, then the normal colour
        /// list, then the hover list, which is the order the smart-tag panel shows them in.
        /// </summary>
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
            // Debug.Fail only acts in builds with DEBUG defined; the placeholder text is returned
            // either way.
            Debug.Fail(e.ToString());

            return this.CreatePlaceHolderDesignTimeHtml(
                "There was an error rendering the control.<br>" +
                "Make sure all properties are valid.");
        }

        
        public override string GetDesignTimeHtml() {
            return "<input/>";
        }


    }
    /// <summary>
    /// Smart-tag list for one IRound component whose properties are found by name at run time. The
    /// component must expose TopColor, BottomColor, BorderColor, TopAlpha, BottomAlpha and
    /// BorderAlpha, each with Suffix appended and typed Color or int as the casts require.
    /// </summary>
    class ActionListDDL : DesignerActionList
    {
        private DesignerActionItemCollection _items;

        private ControlDesigner _parent;
        // The property names read are the normal ones with this suffix; item labels start with Label.
        protected string Suffix = "Hover";
        protected string Label = "Hover ";
        public ActionListDDL(ControlDesigner parent)
            : base(parent.Component)
        {
            _parent = parent;
        }

        /// <summary>
        /// Each accessor looks the property up again. With Suffix "Hover" it reads TopColorHover;
        /// with an empty Suffix it reads TopColor. A missing property leaves the descriptor null,
        /// and the call throws. Setting through the PropertyDescriptor, not the property itself,
        /// raises the designer's component-change notifications.
        /// </summary>
        public System.Drawing.Color Top_Color
        {
            get
            {
                IRound ctrl = (IRound)_parent.Component;
                PropertyDescriptor TopColor = TypeDescriptor.GetProperties(ctrl)["TopColor" + Suffix];
                return (System.Drawing.Color)TopColor.GetValue(ctrl);
            }
            set
            {
                IRound ctrl = (IRound)_parent.Component;
                PropertyDescriptor TopColor = TypeDescriptor.GetProperties(ctrl)["TopColor" + Suffix];
                TopColor.SetValue(ctrl, value);
            }
        }

        public System.Drawing.Color Bottom_Color
        {
            get
            {
                IRound ctrl = (IRound)_parent.Component;
                PropertyDescriptor BottomColor = TypeDescriptor.GetProperties(ctrl)["BottomColor" + Suffix];
                return (System.Drawing.Color)BottomColor.GetValue(ctrl);
            }
            set
            {
                IRound ctrl = (IRound)_parent.Component;
                PropertyDescriptor BottomColor = TypeDescriptor.GetProperties(ctrl)["BottomColor" + Suffix];
                BottomColor.SetValue(ctrl, value);
            }
        }

        public System.Drawing.Color Border_Color
        {
            get
            {
                IRound ctrl = (IRound)_parent.Component;
                PropertyDescriptor BorderColor = TypeDescriptor.GetProperties(ctrl)["BorderColor" + Suffix];
                return (System.Drawing.Color)BorderColor.GetValue(ctrl);
            }
            set
            {
                IRound ctrl = (IRound)_parent.Component;
                PropertyDescriptor BorderColor = TypeDescriptor.GetProperties(ctrl)["BorderColor" + Suffix];
                BorderColor.SetValue(ctrl, value);
            }
        }

        /// <summary>
        /// The getter unboxes straight to int, so the underlying property must be exactly int.
        /// </summary>
        public int Top_Alpha
        {
            get
            {
                IRound ctrl = (IRound)_parent.Component;
                PropertyDescriptor TopAlpha = TypeDescriptor.GetProperties(ctrl)["TopAlpha" + Suffix];
                return (int)TopAlpha.GetValue(ctrl);
            }
            set
            {
                IRound ctrl = (IRound)_parent.Component;
                PropertyDescriptor TopAlpha = TypeDescriptor.GetProperties(ctrl)["TopAlpha" + Suffix];
                TopAlpha.SetValue(ctrl, value);
            }
        }
        public int Bottom_Alpha
        {
            get
            {
                IRound ctrl = (IRound)_parent.Component;
                PropertyDescriptor BottomAlpha = TypeDescriptor.GetProperties(ctrl)["BottomAlpha" + Suffix];
                return (int)BottomAlpha.GetValue(ctrl);
            }
            set
            {
                IRound ctrl = (IRound)_parent.Component;
                PropertyDescriptor BottomAlpha = TypeDescriptor.GetProperties(ctrl)["BottomAlpha" + Suffix];
                BottomAlpha.SetValue(ctrl, value);
            }
        }
        public int Border_Alpha
        {
            get
            {
                IRound ctrl = (IRound)_parent.Component;
                PropertyDescriptor BorderAlpha = TypeDescriptor.GetProperties(ctrl)["BorderAlpha" + Suffix];
                return (int)BorderAlpha.GetValue(ctrl);
            }
            set
            {
                IRound ctrl = (IRound)_parent.Component;
                PropertyDescriptor BorderAlpha = TypeDescriptor.GetProperties(ctrl)["BorderAlpha" + Suffix];
                BorderAlpha.SetValue(ctrl, value);
            }
        }

        /// <summary>
        /// Copies the six current values into the dialog. Only on OK are all six written back, each
        /// as its own property set; Cancel leaves the component untouched. The dialog is disposed
        /// in both cases. GetSortedActionItems names this method as "AutoFormat", so renaming it
        /// breaks that entry.
        /// </summary>
        internal virtual void AutoFormat()
        {
            AutoFormatForm af = new AutoFormatForm();

            af.TopColor = Top_Color;
            af.BottomColor = Bottom_Color;
            af.BorderColor = Border_Color;
            af.TopAlpha = Top_Alpha;
            af.BottomAlpha = Bottom_Alpha;
            af.BorderAlpha = Border_Alpha;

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
                
        /// <summary>
        /// Built once per list and reused. Label prefixes texts and categories. The hover list
        /// therefore shows "Hover Colors" and groups its alphas under category "Hover Alpha" with
        /// the header "Hover Transparency". The normal list gets "Colors", "Alpha" and
        /// "Transparency" instead. The method item's last argument also offers Auto Format as a
        /// designer verb. Each property item names a member above and must match it exactly.
        /// </summary>
        public override DesignerActionItemCollection GetSortedActionItems()
        {
            if (_items == null)
            {
                _items = new DesignerActionItemCollection();
                _items.Add(new DesignerActionMethodItem(this, "AutoFormat", Label + "Auto Format...", true));

                _items.Add(new DesignerActionHeaderItem(Label + "Colors", Label + "Colors"));
                _items.Add(new DesignerActionPropertyItem("Top_Color", "Top Color", Label + "Colors"));
                _items.Add(new DesignerActionPropertyItem("Bottom_Color", "Bottom Color", Label + "Colors"));
                _items.Add(new DesignerActionPropertyItem("Border_Color", "Border Color", Label + "Colors"));
                _items.Add(new DesignerActionHeaderItem(Label + "Transparency", Label + "Alpha"));
                _items.Add(new DesignerActionPropertyItem("Top_Alpha", "Top", Label + "Alpha"));
                _items.Add(new DesignerActionPropertyItem("Bottom_Alpha", "Bottom", Label + "Alpha"));
                _items.Add(new DesignerActionPropertyItem("Border_Alpha", "Border", Label + "Alpha"));
                
                

            }
            return _items;
        }
    }

    // The smart-tag list of the normal colours and alphas: ActionListDDL's items read without the hover suffix.
    class ActionList : ActionListDDL
    {
        public ActionList(ControlDesigner parent)
            : base(parent)
        {
            // Overwriting after the base constructor is enough, because ActionListDDL reads Suffix
            // and Label only later, in its accessors and GetSortedActionItems.
            Suffix = string.Empty;
            Label = string.Empty;
        }
    }
}
