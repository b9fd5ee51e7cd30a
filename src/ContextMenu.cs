using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AlriDor.WebControlsAlone
{
    /// <summary>
    /// Kontextové menu, které se zobrazí po pravém kliknutí na stránku.
    /// </summary>
    [ToolboxData("<{0}:ContextMenu runat=server></{0}:ContextMenu>"),
    Designer(typeof(Design.ContextMenuDesign))]
    public class ContextMenu : CompositeControl, IPostBackEventHandler
    {
        #region Private
        private ContextMenuItemCollection _polozky;
        #endregion

        #region Public
        /// <summary>
        /// Událost kliknutí na položku menu, nese CommandName položky.
        /// </summary>
        public event CommandEventHandler ItemCommand;

        /// <summary>
        /// Položky menu
        /// </summary>
        [
         Category("Behavior"),
         Description("Položky menu"),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
         PersistenceMode(PersistenceMode.InnerProperty)
        ]
        public ContextMenuItemCollection ContextMenuItems
        {
            get
            {
                if (_polozky == null)
                    _polozky = new ContextMenuItemCollection();
                return _polozky;
            }
        }

        /// <summary>
        /// Barva řádku položky pod myší
        /// </summary>
        [
         Category("Appearance"),
         Description("Barva řádku položky pod myší"),
         TypeConverter(typeof(WebColorConverter))
        ]
        public Color RolloverColor
        {
            get { return (ViewState["RolloverColor"] == null) ? Color.Empty : (Color)ViewState["RolloverColor"]; }
            set { ViewState["RolloverColor"] = value; }
        }
        #endregion

        #region protected override void CreateChildControls()
        /// <summary>
        /// Vytvoří kontejner menu a v něm tabulku s řádkem pro každou položku.
        /// </summary>
        protected override void CreateChildControls()
        {
            Controls.Clear();

            // The container is Controls[0] and the table Controls[0].Controls[0], as the designer
            // expects. The menu starts hidden; the startup script shows it on a right-click.
            Panel menu = new Panel();
            menu.ID = "Menu";
            menu.Style.Add(HtmlTextWriterStyle.Position, "absolute");
            if (!DesignMode)
                menu.Style.Add(HtmlTextWriterStyle.Display, "none");

            Table tab = new Table();
            tab.ApplyStyle(ControlStyle);
            string barva = ColorTranslator.ToHtml(RolloverColor);
            foreach (ContextMenuItem polozka in ContextMenuItems)
            {
                TableRow tr = new TableRow();
                TableCell tc = new TableCell();
                tc.Text = polozka.Text;
                tr.Cells.Add(tc);
                if (!DesignMode)
                {
                    tr.Style.Add(HtmlTextWriterStyle.Cursor, "pointer");
                    tr.Attributes.Add("onmouseover", "this.style.backgroundColor='" + barva + "';");
                    tr.Attributes.Add("onmouseout", "this.style.backgroundColor='';");
                    tr.Attributes.Add("onclick", Page.ClientScript.GetPostBackEventReference(this, polozka.CommandName));
                }
                tab.Rows.Add(tr);
            }
            menu.Controls.Add(tab);
            Controls.Add(menu);
        }
        #endregion

        #region protected override void OnPreRender(EventArgs e)
        /// <summary>
        /// Registruje skript, který menu zobrazí po pravém kliknutí a skryje po dalším kliknutí.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            string menuID = ClientID + "_Menu";
            string skript = "document.addEventListener('contextmenu', function(e){var m=document.getElementById('" + menuID + "');"
                          + "m.style.left=e.pageX+'px';m.style.top=e.pageY+'px';m.style.display='block';e.preventDefault();});"
                          + "document.addEventListener('click', function(){document.getElementById('" + menuID + "').style.display='none';});";
            Page.ClientScript.RegisterStartupScript(this.GetType(), "ContextMenu_" + ClientID, skript, true);
        }
        #endregion

        #region protected override void Render(HtmlTextWriter writer)
        /// <summary>
        /// Před každým vykreslením sestaví menu z položek, jak jsou právě teď.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            RecreateChildControls();
            RenderContents(writer);
        }
        #endregion

        #region IPostBackEventHandler
        /// <summary>
        /// Kliknutí na položku, argumentem je CommandName položky.
        /// </summary>
        public void RaisePostBackEvent(string eventArgument)
        {
            OnItemCommand(new CommandEventArgs(eventArgument, null));
        }

        /// <summary>
        /// Spouští událost ItemCommand.
        /// </summary>
        protected virtual void OnItemCommand(CommandEventArgs e)
        {
            if (ItemCommand != null)
            {
                ItemCommand(this, e);
            }
        }
        #endregion
    }

    /// <summary>
    /// Položka kontextového menu.
    /// </summary>
    public class ContextMenuItem
    {
        /// <summary>
        /// Konstruktor pro položky zapsané ve stránce
        /// </summary>
        public ContextMenuItem()
            : this("", "")
        {
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="text">Zobrazený text</param>
        /// <param name="commandName">Název příkazu předaný v ItemCommand</param>
        public ContextMenuItem(string text, string commandName)
        {
            Text = text;
            CommandName = commandName;
        }

        /// <summary>
        /// Zobrazený text
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Název příkazu
        /// </summary>
        public string CommandName { get; set; }
    }

    /// <summary>
    /// Kolekce položek kontextového menu.
    /// </summary>
    public class ContextMenuItemCollection : CollectionBase
    {
        /// <summary>
        /// Položka na daném místě
        /// </summary>
        public ContextMenuItem this[int index]
        {
            get { return (ContextMenuItem)List[index]; }
        }

        /// <summary>
        /// Přidá položku na konec.
        /// </summary>
        public void Add(ContextMenuItem item)
        {
            List.Add(item);
        }

        /// <summary>
        /// Vloží položku na dané místo.
        /// </summary>
        public void AddAt(int index, ContextMenuItem item)
        {
            List.Insert(index, item);
        }
    }
}
