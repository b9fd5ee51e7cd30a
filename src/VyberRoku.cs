/*
 * A year picker: a one-row table holding a down arrow, a label with the year and an up arrow.
 * Arrow clicks run a client script that changes the year in a hidden field and in the label. On
 * the next postback LoadPostData reads that hidden field into Rok. Click is raised from the posted
 * value change, or, with EnablePostBack on, from the arrow's bubbled command. OnPreRender writes
 * the hidden fields, includes the embedded script once per page and registers a startup call that
 * sets up the label and arrows.
 */
using System;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Web;
using System.Web.Configuration;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace AlriDor.WebControlsAlone
{
    [
         ToolboxData("<{0}:VyberRoku runat=server></{0}:VyberRoku>"),
         ControlValueProperty("SelectedValue")
    ]
    public class VyberRoku : CompositeControl, INamingContainer, IPostBackDataHandler
    {
        private TableItemStyle _style;
        private Label _text;
        /// <summary>
        /// Defaults used by MaxValue and MinValue when view state holds no value.
        /// </summary>
        private const int _max = 2050;
        private const int _min = 1990;
        private ImageButton _imgDolu;
        private ImageButton _imgNahoru;
        /// <summary>
        /// The _imgZakaz buttons start hidden and cancel their own clicks; their client IDs are
        /// passed to the client functions next to the arrows' IDs.
        /// </summary>
        private ImageButton _imgZakazDolu;
        private ImageButton _imgZakazNahoru;
        
        public event EventHandler Click;

        /// <summary>
        /// Kontroluje vstupní hodnoty
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // All three hidden fields are checked on every load; on a first request the form has
            // none of them, so nothing throws.
            _kontrolujPole(HelperID_Rok);
            _kontrolujPole(HelperID_MinRok);
            _kontrolujPole(HelperID_MaxRok);
        }

        /// <summary>
        /// A missing or empty value passes. Otherwise the value must contain four digits in a row
        /// somewhere, so "2024" passes and "20a4" throws an Exception naming the field.
        /// </summary>
        private void _kontrolujPole(string pole)
        {
            string vstup = this.Page.Request.Form[pole];
            if(!String.IsNullOrEmpty(vstup))
            {
                System.Text.RegularExpressions.Regex regEx = new System.Text.RegularExpressions.Regex("[0-9]{4,4}");
                if(!regEx.IsMatch(vstup))  throw new Exception("Nesprávná hodnota pole :"+pole);
            }
        }


        /// <summary>
        /// Provedení akce při kliknutí
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnClick(EventArgs e)
        {
            if (Click != null)
            {
                Click(this, e);
            }
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // No form field carries this control's UniqueID, so this registration is what makes
            // the page call LoadPostData on postbacks.
            Page.RegisterRequiresPostBack(this);
        }

        /// <summary>
        /// Název pole, ve kterém je uložen rok
        /// </summary>
        protected string HelperID_Rok
        {
            // The names derive from ClientID, so each instance gets its own; ClientID "ctl00_Y1"
            // gives "__ctl00_Y1_Rok". The same names serve as hidden-field names, client script
            // arguments and keys for posted values.
            get
            {
                return "__" + ClientID + "_Rok";
            }
        }

        /// <summary>
        /// Název pole, ve kterém jsou uloženy min.-možné hodnoty roku
        /// </summary>
        protected string HelperID_MinRok
        {
            get
            {
                return "__" + ClientID + "_MinRok";
            }
        }

        /// <summary>
        /// Název pole, ve kterém jsou uloženy max-možné hodnoty roku
        /// </summary>
        protected string HelperID_MaxRok
        {
            get
            {
                return "__" + ClientID + "_MaxRok";
            }
        }

        /// <summary>
        /// Název kontrolky se zobrazovanou hodnotou roku.
        /// </summary>
        protected string NazevRokuID
        {
            get
            {
                return "__" + ClientID + "_Nazev";
            }
        }

        /// <summary>
        /// Nastavení dané hodnoty editoru
        /// </summary>
        public int Rok
        {
            get
            {
                // An unset or blank entry gives 0, so a fresh control shows "0" until Rok is set
                // or posted.
                object rok = ViewState["Rok"];
                if (rok != null)
                {
                    if (rok.ToString().Trim() == "")
                    {
                        return 0;
                    }
                    return (int)rok;
                }
                return 0;
            }
            set
            {
                ViewState["Rok"] = value;
            }
        }

        public bool EnablePostBack
        {
            // False when never set, so by default arrow clicks stay on the client.
            get { return ViewState["EnablePostBack"] != null && (bool)ViewState["EnablePostBack"]; }
            set { ViewState["EnablePostBack"] = value; }
        }

        public int SelectedValue
        {
            get { return this.Rok; }
        }

        /// <summary>
        /// Max možná hodnota roku. Upozornění -> nastavit stejné jako v JS + posunout datum
        /// </summary>
        public int MaxValue
        {
            // Falls back to _max (2050) when unset; the value reaches the client through the
            // HelperID_MaxRok hidden field and the startup script.
            get { return (ViewState["MaxValue"] == null) ? _max : (int)ViewState["MaxValue"]; }
            set { ViewState["MaxValue"] = value; }
        }

        /// <summary>
        /// Min možná hodnota roku. Upozornění -> nastavit stejné jako v JS + posunout datum
        /// </summary>
        public int MinValue
        {
            get { return (ViewState["MinValue"] == null) ? _min : (int)ViewState["MinValue"]; }
            set { ViewState["MinValue"] = value; }
        }

        [
          Description("Styl"),
          Category("Styles"),
          DefaultValue(null),
          DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
          PersistenceMode(PersistenceMode.InnerProperty),
          NotifyParentProperty(true)
        ]
        public TableItemStyle Styl
        {
            get
            {
                // Created on first access; if view state tracking has already begun, the new style
                // starts tracking too, so later changes are recorded.
                if (_style == null)
                {
                    _style = new TableItemStyle();
                    if (IsTrackingViewState)
                        ((IStateManager)_style).TrackViewState();
                }
                return _style;
            }
        }

        /// <summary>
        /// Vytvoření obsahu kontrolky
        /// </summary>
        protected override void CreateChildControls()
        {
            base.CreateChildControls();

            _imgZakazDolu = new ImageButton();
            // GetWebResourceUrl looks the image up in the assembly of the type passed, here
            // ObdobiText.
            _imgZakazDolu.ImageUrl = this.Page.ClientScript.GetWebResourceUrl(typeof(ObdobiText), "AlriDor.WebControlsAlone.VyberRoku.zakaz.png");
            _imgZakazDolu.OnClientClick = "return false;";
            _imgZakazDolu.Style.Add(HtmlTextWriterStyle.Display, "none");
            _imgZakazNahoru = new ImageButton();
            _imgZakazNahoru.ImageUrl = this.Page.ClientScript.GetWebResourceUrl(typeof(ObdobiText), "AlriDor.WebControlsAlone.VyberRoku.zakaz.png");
            _imgZakazNahoru.OnClientClick = "return false;";
            _imgZakazNahoru.Style.Add(HtmlTextWriterStyle.Display, "none");

            //vnější tabulka
            Table tab = new Table();
            tab.Style.Add(HtmlTextWriterStyle.BorderCollapse, "collapse");

            TableRow tr = new TableRow();
            
            //dolů
            _imgDolu = new ImageButton();
            _imgDolu.ID = "ImageDolu";
            _imgDolu.CommandName = "Click";
            _imgDolu.ImageUrl = this.Page.ClientScript.GetWebResourceUrl(typeof(VyberRoku), "AlriDor.WebControlsAlone.VyberRoku.mesiczpet.png");

            TableCell c = new TableCell();
            c.Controls.Add(_imgDolu);
            // At design time the _imgZakaz buttons are left out, and the script wiring that uses
            // their ClientID also runs only outside DesignMode.
            if (!DesignMode) c.Controls.Add(_imgZakazDolu);
            tr.Cells.Add(c);

            //rok
            _text = new Label();
            // The explicit id attribute lets the client functions find the label; NazevRokuID is
            // passed to both VyberRoku_RokZmena and VyberRoku_Popisek.
            _text.Attributes.Add("id", this.NazevRokuID);
            _text.Width = 33;

            _text.Style.Add(HtmlTextWriterStyle.BorderStyle, "none");
            // Text is set only on the first request. On each render the startup VyberRoku_Popisek
            // call receives the hidden year field and the label id.
            if (!Page.IsPostBack)
                _text.Text = this.Rok.ToString();
            c = new TableCell();
            c.Controls.Add(_text);
            tr.Cells.Add(c);

            //nahoru
            _imgNahoru = new ImageButton();
            _imgNahoru.ID = "ImageNahoru";
            _imgNahoru.CommandName = "Click";
            _imgNahoru.ImageUrl = this.Page.ClientScript.GetWebResourceUrl(typeof(VyberRoku), "AlriDor.WebControlsAlone.VyberRoku.mesicvpred.png");
            c = new TableCell();
            c.Controls.Add(_imgNahoru);
            if (!DesignMode) c.Controls.Add(_imgZakazNahoru);
            tr.Cells.Add(c);

            tab.Rows.Add(tr);

            Controls.Add(tab);

            if (!DesignMode)
            {
                // Each arrow calls VyberRoku_RokZmena with all four button IDs, the three
                // hidden-field names, the label id and a direction: "+" for _imgNahoru, "-" for
                // _imgDolu.
                _imgNahoru.OnClientClick = "javascript:VyberRoku_RokZmena(\"" + _imgZakazDolu.ClientID + "\",\"" + _imgZakazNahoru.ClientID + "\",\"" + _imgDolu.ClientID + "\",\"" + _imgNahoru.ClientID + "\",\""
                                                                                    + this.HelperID_Rok + "\",\"" + this.HelperID_MaxRok + "\",\"" + this.HelperID_MinRok + "\",\"" + this.NazevRokuID + "\",\"+\");";
                _imgDolu.OnClientClick = "javascript:VyberRoku_RokZmena(\"" + _imgZakazDolu.ClientID + "\",\"" + _imgZakazNahoru.ClientID + "\",\"" + _imgDolu.ClientID + "\",\"" + _imgNahoru.ClientID + "\",\""
                                                                                    + this.HelperID_Rok + "\",\"" + this.HelperID_MaxRok + "\",\"" + this.HelperID_MinRok + "\",\"" + this.NazevRokuID + "\",\"-\");";
                // Without EnablePostBack the appended "return false;" stops the submit, and the
                // change travels only in the hidden field until another postback. With it, the
                // button posts and its "Click" command bubbles to OnBubbleEvent.
                if(!EnablePostBack)
                    _imgNahoru.OnClientClick += " return false;";
                if(!EnablePostBack)
                    _imgDolu.OnClientClick += " return false;";
            }

            tab.ApplyStyle(_style);
        }

        
        /// <summary>
        /// The image buttons bubble their "Click" command up here, and it becomes the Click event.
        /// With postback on, this is the only place that raises Click for an arrow click.
        /// </summary>
        protected override bool OnBubbleEvent(object source, EventArgs args)
        {
            bool handled = false;
            if (args is CommandEventArgs)
            {
                CommandEventArgs e = (CommandEventArgs)args;

                if (e.CommandName == "Click")
                {
                    OnClick(e);
                    handled = true;
                }
            }
            return handled;
        }

        /// <summary>
        /// Events raised during the rendering phase of the setup.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            // The startup script calls VyberRoku_Popisek with the hidden year field and label id.
            // It then calls VyberRoku_NastavTlacitka with the four button IDs and the current Rok,
            // MaxValue and MinValue as strings.
            string popisek =  "VyberRoku_Popisek(\"" + this.HelperID_Rok + "\", \"" + this.NazevRokuID + "\");";
            popisek += "VyberRoku_NastavTlacitka(\"" + this._imgDolu.ClientID + "\", \"" + this._imgZakazDolu.ClientID + "\", \"" + this._imgNahoru.ClientID + "\", \"" + this._imgZakazNahoru.ClientID + "\", \"" + this.Rok.ToString() + "\", \"" + this.MaxValue.ToString() + "\", \"" + this.MinValue.ToString() + "\");";
            // When the master page path contains "ksprtl.master", the script is registered against
            // this control as a plain startup block. Otherwise it is wrapped in
            // Sys.Application.add_load and registered against the page. Both keys include
            // ClientID, so each instance registers its own script.
            if (this.Page.MasterPageFile != null && this.Page.MasterPageFile.Contains("ksprtl.master"))
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "VyberRokuPopisek_" + this.ClientID, popisek, true);
            }
            else
            {
                string skript = "Sys.Application.add_load(function(){{" + popisek + "}});";
                ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "VyberRokuPopisek_" + this.ClientID, skript, true);
            }

            // These hidden fields are what the client script edits and what LoadPostData and
            // _kontrolujPole read back on the next postback.
            this.Page.ClientScript.RegisterHiddenField(this.HelperID_Rok, this.Rok.ToString());
            this.Page.ClientScript.RegisterHiddenField(this.HelperID_MinRok, this.MinValue.ToString());
            this.Page.ClientScript.RegisterHiddenField(this.HelperID_MaxRok, this.MaxValue.ToString());
            // The include is keyed "VyberRoku", so several pickers on one page load the script
            // once.
            if (!Page.ClientScript.IsClientScriptIncludeRegistered("VyberRoku"))
            {
                Page.ClientScript.RegisterClientScriptInclude("VyberRoku", Page.ClientScript.GetWebResourceUrl(this.GetType(), "AlriDor.WebControlsAlone.VyberRoku.VyberRoku.js"));
            }
        }

        /// <summary>
        /// Nastavení hodnoty
        /// </summary>
        /// <param name="postDataKey"></param>
        /// <param name="postCollection"></param>
        /// <returns></returns>
        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            // The value comes from the HelperID_Rok hidden field, not from postDataKey, and a
            // missing field returns false. Change is judged by comparing strings: with Rok 2023
            // and "2024" posted, Rok becomes 2024 and true is returned, so the page then calls
            // RaisePostDataChangedEvent. Convert.ToInt32 throws FormatException on a value that is
            // not an integer.
            string rok = postCollection[HelperID_Rok];
            if (rok != null)
            {
                string oldValue = this.Rok.ToString();

                this.Rok = Convert.ToInt32(rok);
                return oldValue != rok;
            }
            return false;
        }

        /// <summary>
        /// Pokud se hodnota změní, nastane tato událost
        /// </summary>
        public void RaisePostDataChangedEvent()
        {
            // With postback on, the arrow's bubbled command raises Click instead.
            if (!EnablePostBack)
                this.OnClick(EventArgs.Empty);
        }
    }
}
