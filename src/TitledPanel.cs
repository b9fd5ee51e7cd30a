using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Web;
using System.Web.UI.Design;
using System.Web.UI.Design.WebControls;

namespace AlriDor.WebControlsAlone
{
    /// <summary>
    /// Control, který vytvoří hlavičku a panel.
    /// </summary>
    [ToolboxData("<{0}:TitledPanel runat=\"server\"></{0}:TitledPanel>"),
    Designer(typeof(TitledPanelControlDesigner))]
    public class TitledPanel : CompositeControl
    {
        #region Private
        /// <summary>
        /// Templates are not kept in ViewState. They must be assigned from markup or code on every
        /// request before CreateChildControls runs.
        /// </summary>
        private ITemplate _hlavicka = null;
        private ITemplate _obsah = null;

        private TableItemStyle _titleStyle;

        private TableItemStyle _contentStyle;

        private TableItemStyle _controlStyle;

        /// <summary>
        /// Class private
        /// Creates a generic template for child controls
        /// </summary>
        private class TitledPanelTemplate : System.Web.UI.ITemplate, System.Web.UI.INamingContainer
        {
            private string _text = "";

            public TitledPanelTemplate(string text)
            {
                this._text = text;
            }

            void System.Web.UI.ITemplate.InstantiateIn(System.Web.UI.Control container)
            {
                LiteralControl txt = new LiteralControl();
                txt.Text = this._text;
                txt.ID = "TitleTextBox";
                container.Controls.Add(txt);
            }

        }
        #endregion

        #region Public
        /// <summary>
        /// Styl hlavičky
        /// </summary>
        [
         Category("Style"),
         Description("Styl hlavičky"),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
         NotifyParentProperty(true),
         PersistenceMode(PersistenceMode.InnerProperty)
        ]
        public TableItemStyle TitleStyle
        {
            get
            {
                if (this._titleStyle == null)
                {
                    this._titleStyle = new TableItemStyle();
                    // A style created after tracking has started must begin tracking itself.
                    // Otherwise changes made to it during this request would not be saved to
                    // ViewState.
                    if (IsTrackingViewState)
                        ((IStateManager)this._titleStyle).TrackViewState();
                }
                return this._titleStyle;
            }
        }
        /// <summary>
        /// Styl obsahu
        /// </summary>
        [
         Category("Style"),
         Description("Styl obsahu"),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
         NotifyParentProperty(true),
         PersistenceMode(PersistenceMode.InnerProperty)
        ]
        public TableItemStyle ContentStyle
        {
            get
            {
                if (this._contentStyle == null)
                {
                    this._contentStyle = new TableItemStyle();
                    if (IsTrackingViewState)
                        ((IStateManager)this._contentStyle).TrackViewState();
                }
                return this._contentStyle;
            }
        }
        /// <summary>
        /// Styl celého controlu
        /// </summary>
        [
         Category("Style"),
         Description("Styl celého controlu"),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
         NotifyParentProperty(true),
         PersistenceMode(PersistenceMode.InnerProperty)
        ]
        public TableItemStyle CtrlStyle
        {
            get
            {
                if (this._controlStyle == null)
                {
                    this._controlStyle = new TableItemStyle();
                    if (IsTrackingViewState)
                        ((IStateManager)this._controlStyle).TrackViewState();
                }
                return this._controlStyle;
            }
        }
        /// <summary>
        /// Flag if show header.
        /// </summary>
        [
         Category("Appearance"),
         DefaultValue(true)
        ]
        public virtual bool ShowTitle
        {
            get
            {
                // A missing entry counts as true, matching DefaultValue(true). Only an explicit
                // false hides the header row.
                return (ViewState["ShowTitle"] == null || (bool)(ViewState["ShowTitle"]));
            }
            set
            {
                ViewState["ShowTitle"] = value;
            }
        }

        /// <summary>
        /// Header text
        /// </summary>
        [
         Category("Appearance"),
         DefaultValue("")
        ]
        public virtual string TitleText
        {
            get
            {
                if (ViewState["TitleText"] != null)
                    return (string)ViewState["TitleText"];
                else
                    return "";
            }
            set
            {
                ViewState["TitleText"] = value;
            }
        }

        /// <summary>
        /// Header Image.
        /// </summary>
        [
         Category("Appearance"),
         DefaultValue(""),
         Bindable(true),
         Editor("System.Web.UI.Design.ImageUrlEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor)),
         UrlProperty
        ]
        public virtual string TitleImage
        {
            get
            {
                if (ViewState["TitleImage"] != null)
                    return (string)ViewState["TitleImage"];
                else
                    return "";
            }
            set
            {
                ViewState["TitleImage"] = value;
            }
        }

        /// <summary>
        /// Template pro hlavičku
        /// </summary>
        [
         PersistenceMode(PersistenceMode.InnerProperty),
         DefaultValue((String)null),
         Category("Templates"),
        ]
        public virtual ITemplate TitleTemplate
        {
            get
            {
                return this._hlavicka;
            }
            set
            {
                _hlavicka = value;
            }
        }

        /// <summary>
        /// Template pro obsah
        /// </summary>
        [
         PersistenceMode(PersistenceMode.InnerProperty),
         DefaultValue((String)null),
         Category("Templates"),
        ]
        public virtual ITemplate ContentTemplate
        {
            get
            {
                return _obsah;
            }
            set
            {
                _obsah = value;
            }
        }
        #endregion Public

        #region public override void RenderBeginTag(HtmlTextWriter writer)
        /// <summary>
        /// Renders a div tag as this controls starting tag
        /// </summary>
        /// <param name="writer">HtmlTextWriter</param>
        public override void RenderBeginTag(HtmlTextWriter writer)
        {
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
        }
        #endregion


        #region public override void RenderEndTag(HtmlTextWriter writer)
        /// <summary>
        /// Renders a /div tag as this controls ending tag
        /// </summary>
        /// <param name="writer">HtmlTextWriter</param>
        public override void RenderEndTag(HtmlTextWriter writer)
        {
            writer.RenderEndTag();
        }
        #endregion

        #region protected override void CreateChildControls()
        /// <summary>
        /// Creates a table and panel with its templates and child controls
        /// </summary>
        protected override void CreateChildControls()
        {
            this.Controls.Clear();

            //Create a table
            Table tbl = new Table();

            tbl.Style.Add(HtmlTextWriterStyle.BorderCollapse, "collapse");
            tbl.Style.Add(HtmlTextWriterStyle.Width, this.Width.ToString());
            tbl.Style.Add(HtmlTextWriterStyle.Height, this.Height.ToString());

            //create the first row, header
            TableRow tr = null;
            TableCell tc = null;

            //Create the header if needed
            if (ShowTitle)
            {
                tr = new TableRow();
                tbl.Rows.Add(tr);

                tc = new TableCell();
                tr.Cells.Add(tc);

                Panel pan = new Panel();
                pan.CssClass = "rgCaption";
                pan.Style.Add(HtmlTextWriterStyle.Height, "100%");
                // An empty TitleImage leaves BackImageUrl unset, so no background image is
                // rendered.
                if (TitleImage != "")
                    pan.BackImageUrl = TitleImage;

                //Add the panel to the first row cell
                tc.Controls.Add(pan);

                //If the TitleText is passed in, it takes the place of the panel's title template
                ITemplate hlavicka = TitleTemplate;
                if (false == String.IsNullOrEmpty(this.TitleText))
                    hlavicka = null;

                //If the panel's TitleTemplate is assigned, instanciate it
                if (null != hlavicka)
                {
                    //Instanciate our template
                    hlavicka.InstantiateIn(pan);
                }
                else
                {
                    //Instanciate our default template with the TitleText
                    hlavicka = new TitledPanelTemplate(TitleText);
                    // The text template is used here only and leaves TitleTemplate as assigned. It
                    // adds a single literal with the fixed ID "TitleTextBox" to the header panel.
                    hlavicka.InstantiateIn(pan);
                }
                // ApplyStyle ignores a null style, so styles that were never read through their
                // property simply add nothing.
                tc.ApplyStyle(_titleStyle);
            }

            // The content row is always created. The table therefore has one row without a title
            // and two rows with one, which the designer relies on when it tags cells.
            tr = new TableRow();
            tbl.Rows.Add(tr);

            tc = new TableCell();
            tr.Cells.Add(tc);

            if (null != ContentTemplate)
            {
                //Instanciate our template
                ContentTemplate.InstantiateIn(tc);
            }

            tc.ApplyStyle(_contentStyle);

            this.Controls.Add(tbl);
            // The whole-control style is applied to the table after it is added, on top of the
            // inline width and height set at its creation.
            tbl.ApplyStyle(_controlStyle);
        }
        #endregion
    }

    #region Designer
    /// <summary>
    /// Desingner pro control TitledPanel.
    /// </summary>
    public class TitledPanelControlDesigner : CompositeControlDesigner
    {
        private TitledPanel _titlePanel;

        /// <summary>
        /// The current displayed view.
        /// </summary>
        protected int _currentView = 0;

        /// <summary>
        /// Inicializace
        /// </summary>
        /// <param name="component">Komponenta, obvykle panel</param>
        public override void Initialize(IComponent component)
        {
            base.Initialize(component);
            _titlePanel = (TitledPanel)component;
        }

        /// <summary>
        /// Whether or not the control can be resized in the design environment.
        /// </summary>
        public override bool AllowResize { get { return true; } }

        /// <summary>
        /// Gets the design-time markup text that represents the user interface (UI) for the control.
        /// </summary>
        /// <returns>The HTML markup that represents the UI for the control.</returns>
        public override string GetDesignTimeHtml(DesignerRegionCollection regions)
        {
            BuildRegions(regions);

            return BuildDesignTimeHtml();
        }

        private void BuildRegions(DesignerRegionCollection regions)
        {
            EditableDesignerRegion hlava = new EditableDesignerRegion(this, "Hlava");
            hlava.Description = "Titulek";
            hlava.Highlight = true;
            EditableDesignerRegion obsah = new EditableDesignerRegion(this, "Obsah");
            obsah.Description = "Obsah";

            regions.Add(hlava);
            regions.Add(obsah);
        }

        /// <summary>
        /// Actually creates all child controls
        /// </summary>
        protected override void CreateChildControls()
        {
            base.CreateChildControls();

            // The panel's first child control is always the table created in its
            // CreateChildControls, so the cast and the row indexes below follow that layout.
            Table tbl = (Table)_titlePanel.Controls[0];

            if (null != tbl)
            {
                if (_titlePanel.ShowTitle)
                {
                    // The attribute values are indexes into the region collection built in
                    // BuildRegions: "0" is the title region and "1" is the content region. Without
                    // a title row, the only row is the content row and so gets "1".
                    tbl.Rows[0].Cells[0].Attributes[DesignerRegion.DesignerRegionAttributeName] = "0";
                    tbl.Rows[1].Cells[0].Attributes[DesignerRegion.DesignerRegionAttributeName] = "1";
                }
                else
                {
                    tbl.Rows[0].Cells[0].Attributes[DesignerRegion.DesignerRegionAttributeName] = "1";
                }
            }
        }

        /// <summary>
        /// Creates the HTML text to be displayed at design time
        /// </summary>
        /// <returns></returns>
        protected virtual string BuildDesignTimeHtml()
        {
            return base.GetDesignTimeHtml();
        }

        /// <summary>
        /// Returns inner text of editable designer region
        /// </summary>
        /// <param name="region">Editable Region</param>
        /// <returns>Inner Text</returns>
        public override string GetEditableDesignerRegionContent(EditableDesignerRegion region)
        {
            IDesignerHost host = (IDesignerHost)this.Component.Site.GetService(typeof(IDesignerHost));
            if (host != null)
            {
                ITemplate template = null;

                if (region.Name == "Hlava")
                {
                    template = _titlePanel.TitleTemplate;
                }
                else if (region.Name == "Obsah")
                {
                    template = _titlePanel.ContentTemplate;
                }

                if (template != null)
                {
                    // The region's current template is serialized back to markup for in-place
                    // editing. An empty string is returned when no template is set or no designer
                    // host is available.
                    return ControlPersister.PersistTemplate(template, host);
                }
            }
            return String.Empty;
        }

        /// <summary>
        /// Sets inner text of editable designer region
        /// </summary>
        /// <param name="region">Editable Region</param>
        /// <param name="content">Inner Text</param>
        public override void SetEditableDesignerRegionContent(EditableDesignerRegion region, string content)
        {
            // A null content leaves the template unchanged, while an empty string is parsed and
            // assigned.
            if (content == null)
            {
                return;
            }

            IDesignerHost host = (IDesignerHost)this.Component.Site.GetService(typeof(IDesignerHost));

            if (host != null)
            {
                ITemplate template = ControlParser.ParseTemplate(host, content);
                // The region names must match those created in BuildRegions. Any other name is
                // ignored.
                if (region.Name == "Obsah")
                {
                    _titlePanel.ContentTemplate = template;
                }
                else  if (region.Name == "Hlava")
                {
                    _titlePanel.TitleTemplate = template;
                }
            }
        }

    }
    #endregion
}
