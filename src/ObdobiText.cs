/*
 * A server control that holds one month as a six-digit yyyyMM string in view state, optionally
 * bounded by a minimum and maximum, and renders it as a label between two arrow image buttons. On
 * each render it writes the value and both bounds into hidden form fields and registers an
 * embedded script plus a startup call that hands that script the client IDs and values. The arrows
 * call client functions rather than the server. Because OnInit registers the control for postback,
 * LoadPostData reads the hidden field back on every postback and clamps it to the bounds; when the
 * result differs from the stored value, RaisePostDataChangedEvent raises Click. SetDefaultObdobi,
 * SetMaxObdobi and SetMinObdobi set the value and bounds from server code, and each clamps the
 * current value.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
namespace AlriDor.WebControlsAlone
{
    [ToolboxData("<{0}:ObdobiText runat=server></{0}:ObdobiText>")]
    [ControlValueProperty("SelectedValue")]
    public class ObdobiText : CompositeControl, IPostBackDataHandler, INamingContainer
    {
        /// <summary>
        /// The four buttons are created with the instance rather than in CreateChildControls, so
        /// their ClientIDs can be read both when wiring the client clicks and when OnPreRender
        /// builds the startup script. Each direction has a working arrow and a second image that
        /// starts hidden and cancels its own click.
        /// </summary>
        private ImageButton imgMesicZpet = new ImageButton();
        private ImageButton imgMesicVpred = new ImageButton();
        private ImageButton imgZakazZpet = new ImageButton();
        private ImageButton imgZakazVpred = new ImageButton();
        /// <summary>
        /// Backing field for Styl; it stays null until the Styl getter first runs.
        /// </summary>
        private TableItemStyle _style;
        /// <summary>
        /// Metoda vlastní kontroly hodnot z formuláře.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // All three hidden fields that OnPreRender writes are checked, and the first bad one
            // found ends the request with an exception naming that field.
            _kontrolujPole(HelperID_MinObdobi);
            _kontrolujPole(HelperID_MaxObdobi);
            _kontrolujPole(HelperID_Obdobi);
        }
        /// <summary>
        /// A field that is missing or empty passes. Anything else must be exactly six digits, so
        /// "200703" passes while "20073" or "2007-03" throws.
        /// </summary>
        private void _kontrolujPole(string pole)
        {
            string request = this.Page.Request.Form[pole];
            if (!string.IsNullOrEmpty(request))
            {
                System.Text.RegularExpressions.Regex rex = new System.Text.RegularExpressions.Regex("^[0-9]{6,6}$");
                if (!rex.IsMatch(request))
                {
                    throw (new Exception("Nesprávná hodnota pole :" + pole));
                }
            }
        }
        [Description("Styl")]
        [Category("Styles")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [NotifyParentProperty(true)]
        [DefaultValue((string)null)]
        public System.Web.UI.WebControls.TableItemStyle Styl
        {
            get
            {
                // Created on first access and, once view state tracking has begun, put into
                // tracking mode so that later changes to it are saved with the control.
                if (_style == null)
                {
                    _style = new System.Web.UI.WebControls.TableItemStyle();
                    if (IsTrackingViewState)
                    {
                        ((IStateManager)_style).TrackViewState();
                    }
                }
                return _style;
            }
        }
        protected string HelperID_Obdobi
        {
            get
            {
                // Name of the hidden field carrying the current yyyyMM value. Prefixing the
                // ClientID keeps several instances on one page apart, and OnLoad and LoadPostData
                // read the posted form under this same name.
                return "__" + this.ClientID + "_Obdobi";
            }
        }
        protected string HelperID_MinObdobi
        {
            get
            {
                // Hidden field name for the lower bound; its content is empty when no minimum is
                // set.
                return "__" + this.ClientID + "_MinObdobi";
            }
        }
        protected string HelperID_MaxObdobi
        {
            get
            {
                // Hidden field name for the upper bound; its content is empty when no maximum is
                // set.
                return "__" + this.ClientID + "_MaxObdobi";
            }
        }
        /// <summary>
        /// Určuje zda se při stisku šipek měsíce, vyvolá PostBack.
        /// </summary>
        [Description("Povoluje nebo zakazuje PostBack")]
        [DefaultValue(false)]
        public bool EnablePostBack
        {
            get
            {
                // An unset value means false, so the arrows act only on the client until a page
                // turns this on.
                return (ViewState["EnablePostBack"] != null) && (bool)ViewState["EnablePostBack"];
            }
            set
            {
                ViewState["EnablePostBack"] = value;
            }
        }
        protected string NazevObdobiID
        {
            get
            {
                // Used as the id attribute of the middle label and passed to both client
                // functions, so the script receives the label's id.
                return "__" + this.ClientID + "_Nazev";
            }
        }
        /// <summary>
        /// Vrací datum zvoleného období :
        ///   YYYY.MM.1
        /// </summary>
        [Description("Vrací vybranou hodnotu")]
        public System.DateTime SelectedValue
        {
            get
            {
                // The first four characters are the year and the rest the month, so "200703" gives
                // 1 March 2007. A stored value that is not valid yyyyMM text makes Convert or the
                // DateTime constructor throw.
                return new DateTime(Convert.ToInt32(Obdobi.Substring(0, 4)), Convert.ToInt32(Obdobi.Substring(4)), 1);
            }
        }
        /// <summary>
        /// Vrací text zvoleného období :
        ///    MM-YYYY
        /// </summary>
        [Description("Vrací vybranou hodnotu jako text")]
        public string SelectedText
        {
            get
            {
                string Mesic = Obdobi.Substring(4);
                string Rok = Obdobi.Substring(0, 4);
                // For "200703" this returns "03-2007", keeping the month's leading zero.
                return Mesic + "-" + Rok;
            }
        }
        private string DefaultObdobi
        {
            get
            {
                object obj = ViewState["DefaultObdobi"];
                if ((obj == null))
                {
                    // If the key is absent or blank, the value falls back to "190001", which
                    // SelectedValue reads as January 1900. SetDefaultObdobi writes Obdobi, not
                    // this key.
                    return "190001";
                }
                else
                {
                    if (obj.ToString().Trim() == "")
                    {
                        return "190001";
                    }
                    else
                    {
                        return (string)obj;
                    }
                }
            }
            set
            {
                ViewState["DefaultObdobi"] = value;
            }
        }
        private string Obdobi
        {
            get
            {
                object obj = ViewState["Obdobi"];
                if (obj == null)
                {
                    // Absent or blank stored text falls back to DefaultObdobi, so this getter
                    // never returns an empty string. LoadPostData depends on this when it stores
                    // an empty posted field.
                    return DefaultObdobi;
                }
                else
                {
                    if (obj.ToString().Trim() == "")
                    {
                        return DefaultObdobi;
                    }
                    else
                    {
                        return (string)obj;
                    }
                }
            }
            set
            {
                ViewState["Obdobi"] = value;
            }
        }
        private string _maxObdobi
        {
            get
            {
                object obj = ViewState["_maxObdobi"];
                if (obj == null)
                {
                    // An empty string means no upper bound, and every comparison with it first
                    // checks for empty.
                    return "";
                }
                else
                {
                    return obj.ToString().Trim();
                }
            }
            set
            {
                ViewState["_maxObdobi"] = value;
            }
        }
        private string _minObdobi
        {
            get
            {
                object obj = ViewState["_minObdobi"];
                if (obj == null)
                {
                    // An empty string means no lower bound, and every comparison with it first
                    // checks for empty.
                    return "";
                }
                else
                {
                    return obj.ToString().Trim();
                }
            }
            set
            {
                ViewState["_minObdobi"] = value;
            }
        }
        public string Text
        {
            get
            {
                System.Globalization.DateTimeFormatInfo dtfo = System.Threading.Thread.CurrentThread.CurrentCulture.DateTimeFormat;
                // Uses the month name of the current thread's culture, so the same value reads
                // differently per request culture. For example, "200703" gives "March 2007" under
                // en-US.
                string nazevObdobi = dtfo.GetMonthName(this.SelectedValue.Month) + " " + this.SelectedValue.Year.ToString();
                return nazevObdobi;
            }
        }
        public string TextCiselny
        {
            get
            {
                // The month has no leading zero here, so "200703" gives "3 2007".
                string nazevObdobi = SelectedValue.Month.ToString() + " " + this.SelectedValue.Year.ToString();
                return nazevObdobi;
            }
        }
        protected override void OnInit(System.EventArgs e)
        {
            base.OnInit(e);
            if (!(Page == null))
            {
                // Registering makes the page call LoadPostData on every postback, even though no
                // form field is named after this control's UniqueID.
                Page.RegisterRequiresPostBack(this);
            }
        }
        protected override void CreateChildControls()
        {
            base.CreateChildControls();
            Table table1 = new Table();
            table1.Style.Add(HtmlTextWriterStyle.BorderCollapse, "collapse");
            TableRow row1 = new TableRow();

            TableCell cell1 = new TableCell();
            // The second image in each direction starts hidden and cancels its own click, so it
            // never submits the form. Both its ID and the arrow's ID are passed to the client
            // functions.
            imgZakazZpet.ImageUrl = this.Page.ClientScript.GetWebResourceUrl(typeof(ObdobiText), "AlriDor.WebControlsAlone.Obdobi.zakaz.png");
            imgZakazZpet.OnClientClick = "return false;";
            imgZakazVpred.ImageUrl = this.Page.ClientScript.GetWebResourceUrl(typeof(ObdobiText), "AlriDor.WebControlsAlone.Obdobi.zakaz.png");
            imgZakazVpred.OnClientClick = "return false;";
            imgZakazZpet.Style.Add(HtmlTextWriterStyle.Display, "none");
            imgZakazVpred.Style.Add(HtmlTextWriterStyle.Display, "none");
            imgMesicZpet.ImageUrl = this.Page.ClientScript.GetWebResourceUrl(typeof(ObdobiText), "AlriDor.WebControlsAlone.Obdobi.mesiczpet.png");
            cell1.Controls.Add(imgMesicZpet);
            // Only outside design mode; the designer shows just the two arrows.
            if (!DesignMode)
            {
                cell1.Controls.Add(imgZakazZpet);
            }
            row1.Cells.Add(cell1);

            TableCell cell2 = new TableCell();
            cell2.Attributes.Add("width", "95px");
            cell2.Attributes.Add("align", "center");

            Label txt1 = new Label();
            // Fixed text rendered on the server. The startup call to ObdobiText_Popisek receives
            // the label's id together with the hidden field name.
            txt1.Text = "leden 2007";
            txt1.Attributes.Add("id", this.NazevObdobiID);

            cell2.Controls.Add(txt1);
            row1.Cells.Add(cell2);

            TableCell cell3 = new TableCell();
            imgMesicVpred.ImageUrl = this.Page.ClientScript.GetWebResourceUrl(typeof(ObdobiText), "AlriDor.WebControlsAlone.Obdobi.mesicvpred.png");
            cell3.Controls.Add(imgMesicVpred);
            if (!DesignMode)
            {
                cell3.Controls.Add(imgZakazVpred);
            }
            row1.Cells.Add(cell3);
            table1.Rows.Add(row1);

            Controls.Add(table1);
            table1.ApplyStyle(_style);

            if (!DesignMode)
            {
                // Both arrows call the same client function with all four button IDs, the three
                // hidden field names and the label id; the calls differ only in the final "-" or
                // "+" argument.
                imgMesicZpet.OnClientClick = "javascript:ObdobiText_ObdobiZmena(\"" + imgZakazZpet.ClientID + "\",\"" + imgZakazVpred.ClientID + "\",\"" + imgMesicZpet.ClientID + "\",\"" + imgMesicVpred.ClientID + "\",\"" + HelperID_Obdobi + "\",\"" + HelperID_MaxObdobi + "\",\"" + HelperID_MinObdobi + "\",\"" + NazevObdobiID + "\",\"-\");";
                imgMesicVpred.OnClientClick = "javascript:ObdobiText_ObdobiZmena(\"" + imgZakazZpet.ClientID + "\",\"" + imgZakazVpred.ClientID + "\",\"" + imgMesicZpet.ClientID + "\",\"" + imgMesicVpred.ClientID + "\",\"" + HelperID_Obdobi + "\",\"" + HelperID_MaxObdobi + "\",\"" + HelperID_MinObdobi + "\",\"" + NazevObdobiID + "\",\"+\");";
                // Without EnablePostBack, the appended return false cancels the ImageButton's
                // submit, so a click stays on the client. With it, the form submits and
                // LoadPostData reads whatever the hidden field holds at that moment.
                if (!EnablePostBack)
                {
                    imgMesicZpet.OnClientClick = imgMesicZpet.OnClientClick + " return false;";
                }

                if (!EnablePostBack)
                {
                    imgMesicVpred.OnClientClick = imgMesicVpred.OnClientClick + " return false;";
                }
            }
        }
        /// <summary>
        /// Metoda nastaví text a hodnotu k zobrazení.
        /// </summary>
        protected override void OnPreRender(System.EventArgs e)
        {
            base.OnPreRender(e);
            if (!(this.Page == null))
            {
                // The startup script first passes the hidden field name and label id to
                // ObdobiText_Popisek. It then passes the button IDs with the current value and
                // both bounds to ObdobiText_NastavTlacitka, so the client starts from the server's
                // values on every render.
                string jsStart = "ObdobiText_Popisek(\"" + HelperID_Obdobi + "\", \"" + NazevObdobiID + "\");";

                jsStart = jsStart + "ObdobiText_NastavTlacitka(\"" + imgMesicZpet.ClientID + "\", \"" + imgZakazZpet.ClientID + "\", \"" + imgMesicVpred.ClientID + "\", \"" + imgZakazVpred.ClientID + "\", \"" + Obdobi + "\", \"" + _maxObdobi + "\", \"" + _minObdobi + "\");";
                // Inicializace javascriptu
                // Pokud běží v master stránce s ajaxmi, pak to teď zavolám, aby se to zavolalo hned po javascriptech
                if (this.Page.MasterPageFile != null && this.Page.MasterPageFile.Contains("ksprtl.master"))
                {
                    // On pages using that master, the script is registered against this control
                    // and runs directly. Elsewhere it is wrapped in Sys.Application.add_load and
                    // registered against the page. Both branches use the same per-instance key, so
                    // each instance registers once.
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "ObdobiPopisek_" + this.ClientID, jsStart, true);
                }
                else
                {
                    // Pokud není ksprtl.master, pak to nechám zavolat aplikaci :)
                    string jsEnd = "Sys.Application.add_load(function(){{" + jsStart + "}});";
                    ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "ObdobiPopisek_" + this.ClientID, jsEnd, true);
                }
                // These fields carry the value and bounds to the client and back. OnLoad validates
                // them and LoadPostData reads them under the same names.
                Page.ClientScript.RegisterHiddenField(HelperID_Obdobi, this.Obdobi);
                Page.ClientScript.RegisterHiddenField(HelperID_MinObdobi, _minObdobi);
                Page.ClientScript.RegisterHiddenField(HelperID_MaxObdobi, _maxObdobi);
                // The embedded script is included once per page however many instances exist,
                // because all instances use the key "ObdobiText".
                if (!Page.ClientScript.IsClientScriptIncludeRegistered("ObdobiText"))
                {
                    Page.ClientScript.RegisterClientScriptInclude("ObdobiText", Page.ClientScript.GetWebResourceUrl(this.GetType(), "AlriDor.WebControlsAlone.Obdobi.ObdobiText.js"));
                }
            }
        }
        /// <summary>
        /// Nastavuje defaultní hodnotu pole ve tvaru :
        ///   DateTime : YYYY.MM.1
        /// </summary>
        public void SetDefaultObdobi(DateTime obd)
        {
            // The value is stored first and then clamped, upper bound before lower. With max
            // "200712", 2008-03 becomes "200803" and is cut to "200712". If the minimum exceeds
            // the maximum, the minimum wins.
            this.Obdobi = obd.ToString("yyyyMM");
            if (!string.IsNullOrEmpty(_maxObdobi) && (Convert.ToInt32(Obdobi) > Convert.ToInt32(_maxObdobi)))
            {
                Obdobi = _maxObdobi;
            }

            if (!string.IsNullOrEmpty(_minObdobi) && (Convert.ToInt32(Obdobi) < Convert.ToInt32(_minObdobi)))
            {
                Obdobi = _minObdobi;
            }
        }
        /// <summary>
        /// Nastavuje maximální hodnotu pole ve tvaru :
        ///   DateTime : YYYY.MM.1
        /// </summary>
        public void SetMaxObdobi(DateTime obd)
        {
            // Setting a bound pulls an already stored value inside it: with value "200805" and a
            // new maximum of 2008-01, the value becomes "200801". Obdobi never reads empty, so
            // with nothing stored the check runs against the default.
            _maxObdobi = obd.ToString("yyyyMM");
            if (!string.IsNullOrEmpty(Obdobi) && ((Convert.ToInt32(Obdobi) > Convert.ToInt32(_maxObdobi))))
            {
                Obdobi = _maxObdobi;
            }
        }
        /// <summary>
        /// Nastavuje minimální hodnotu pole ve tvaru :
        ///   DateTime : YYYY.MM.1
        /// </summary>
        public void SetMinObdobi(DateTime obd)
        {
            // Mirrors SetMaxObdobi. With nothing stored, the value reads as "190001", so setting a
            // minimum of 2007-01 raises it to "200701".
            _minObdobi = obd.ToString("yyyyMM");
            if (!string.IsNullOrEmpty(_minObdobi) && (Convert.ToInt32(Obdobi) < Convert.ToInt32(_minObdobi)))
            {
                Obdobi = _minObdobi;
            }
        }
        /// <summary>
        /// Událost kliknutí na tlačítko šipek měsíce.
        /// </summary>
        public event EventHandler Click;

        // Default, jen aby to bylo kompatibilní s "normálním" controlem.
        /// <summary>
        /// Spouští událost kliknutí na tlačítko, pokud je volána.
        /// </summary>
        protected virtual void OnClick(System.EventArgs e)
        {
            // Reached only through RaisePostDataChangedEvent, that is, after a postback where
            // LoadPostData reported a change. SetDefaultObdobi and the bound setters do not raise
            // it.
            if (Click != null)
            {
                Click(this, e);
            }
        }
        public bool LoadPostData(String postDataKey, System.Collections.Specialized.NameValueCollection postCollection)
        {
            // The postDataKey argument is not used; the value comes from the hidden field named by
            // HelperID_Obdobi. A missing field leaves the stored value alone and reports no
            // change.
            string newText = postCollection[HelperID_Obdobi];
            if (newText != null)
            {
                int hodnota;
                // Only numeric text is clamped, to the maximum first and otherwise to the minimum.
                // For example, posted "200901" with max "200812" becomes "200812". Text that does
                // not parse is stored as posted.
                if (int.TryParse(newText, out hodnota))
                {
                    if (!string.IsNullOrEmpty(_maxObdobi) && hodnota > Convert.ToInt32(_maxObdobi))
                    {
                        newText = _maxObdobi;
                    }
                    else if (!string.IsNullOrEmpty(_minObdobi) && hodnota < Convert.ToInt32(_minObdobi))
                    {
                        newText = _minObdobi;
                    }
                }
                // The comparison uses the getter, so with nothing stored it compares against the
                // default. Posted "200704" over stored "200703" returns true and leads to Click.
                // An empty posted field always counts as a change; it is stored as empty and then
                // reads back as the default.
                if (Obdobi!=newText)
                {
                    Obdobi = newText;
                    return true;
                }
                else {
                    Obdobi = newText;
                    return false;
                }
            }
            return false;
        }
        /// <summary>
        /// Metoda vyvolávající událost o změně dat control.
        /// </summary>
        public void RaisePostDataChangedEvent()
        {
            // The page calls this after LoadPostData returns true; it only forwards to OnClick
            // with empty arguments.
            OnClick(EventArgs.Empty);
        }
    }
}
