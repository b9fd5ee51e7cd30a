/*
 * A multi-select list box shown as a collapsible drop-down: the header shows a summary of the
 * selection and expand/collapse arrows, and the list itself sits in a hidden, absolutely
 * positioned panel below. OnPreRender adds the client script once per page, and Render passes ids
 * built from ClientID to its functions TDropDownList_Prepni and TDropDownList_NastavPopis, which
 * toggle the panel and refresh the summary text. GetSelectedValues feeds both the summary from
 * _createText and the comma-joined GetSelectedValuesCarka.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing;
using System.Drawing.Design;
using System.Web;
using System.Web.UI.Design;

namespace AlriDor.WebControlsAlone
{
    /// <summary>
    /// Control, který se rozbaluje a zabaluje a je "na té formě" plained a nikoli Absolute.
    /// </summary>
    public class TDropDownList : ListBox
    {
        #region Constructor
        /// <summary>
        /// Konstruktor
        /// </summary>
        public TDropDownList()
            : base()
        {
        }
        #endregion

        #region override Width
        /// <summary>
        /// Šířka controlu.
        /// </summary>
        public override Unit Width
        {
            // The value is kept under its own ViewState key and never reaches the base style, so
            // the width is written into the markup explicitly by Render.
            get
            {
                // With no value set, the default of 100 converts to a Unit of 100 pixels.
                if (ViewState["Width"] != null)
                    return (Unit)ViewState["Width"];
                else
                    return (Unit)100;
            }
            set
            {
                ViewState["Width"] = value;
            }
        }
        /// <summary>
        /// Výška controlu
        /// </summary>
        public override Unit Height
        {
            get
            {
                // Unlike Width, Height goes to the base style, so base.Render may also put it on
                // the list element itself.
                return base.Height;
            }
            set
            {
                base.Height = value;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Vrací klíče vybrané hodnoty v oddělovači čárka
        /// </summary>
        public string GetSelectedValuesCarka
        {
            // For selected values "1" and "3" this returns "1,3", and an empty string when nothing
            // is selected.
            get { return GetSelectedValues(","); }
        }
        #endregion

        #region protected override void OnPreRender(EventArgs e)
        /// <summary>
        /// Event prerender, registruje potřebný javaScript do stránky
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnPreRender(EventArgs e)
        {
            // Registration happens on every request, because a drop-down without the script could
            // not open or close.
            base.OnPreRender(e);

            //Je vytvořen skript manager?
            ScriptManager sm = ScriptManager.GetCurrent(Page);
            // During a partial (async) postback, scripts registered only through Page.ClientScript
            // do not reach the browser, so the include must go through ScriptManager.
            if (sm != null && sm.IsInAsyncPostBack) //pokud je ajax update, registruj JavaScript do skriptmanageru a nikoliv do stránky.
            {
              // The same type and key "TDropDownList" are used for every instance, so several
              // drop-downs on one page share a single include.
              ScriptManager.RegisterClientScriptInclude(this, this.GetType(), "TDropDownList",
                  Page.ClientScript.GetWebResourceUrl(typeof(TDropDownList), "AlriDor.WebControlsAlone.TDropDownList.TDropDownList.js"));
            }
            else //jinak standardní nastavení
            {
             Page.ClientScript.RegisterClientScriptInclude("TDropDownList",
                 Page.ClientScript.GetWebResourceUrl(typeof(TDropDownList), "AlriDor.WebControlsAlone.TDropDownList.TDropDownList.js"));
            }
        }
        #endregion

        #region private string _createText()
        /// <summary>
        /// Vytvoří popis, který se zobrazuje v horním TextBoxu na základě výběru položek v multi select
        /// </summary>
        /// <returns></returns>
        private string _createText()
        {
            string[] vybranaHodnota = GetSelectedValues();

            // With exactly one selected value, the header shows that item's text; FindByValue
            // returns the first item with that value. Any other count, including zero, shows the
            // count, e.g. "0 [%položek%]".
            if (vybranaHodnota.Length == 1)
                return Items.FindByValue(vybranaHodnota[0]).Text;
            else
                return vybranaHodnota.Length.ToString() + " [%položek%]";
        }
        #endregion


        #region protected override void Render(HtmlTextWriter writer)
        /// <summary>
        /// Funkce, která vykreslí Control
        /// </summary>
        /// <param name="writer">HtmlTextWriter</param>
        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            // The outer table has two rows: the header, with the label and arrow images, and the
            // expand panel that holds the list.
            writer.AddStyleAttribute(HtmlTextWriterStyle.Padding, "0px");
            writer.AddStyleAttribute(HtmlTextWriterStyle.BorderCollapse, "collapse");
            writer.AddStyleAttribute(HtmlTextWriterStyle.BorderWidth, "0px");

            writer.AddStyleAttribute(HtmlTextWriterStyle.Width, Width.ToString());
            writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID + "_table");

            writer.RenderBeginTag(HtmlTextWriterTag.Table); //časť 1 - level 1 tabulky
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);

            writer.AddAttribute(HtmlTextWriterAttribute.Align, "left");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);

            writer.AddStyleAttribute(HtmlTextWriterStyle.Margin, "0px");
            writer.AddStyleAttribute(HtmlTextWriterStyle.BorderStyle, "solid");
            // Solid is the default border style; a style set on the control is added after it.
            if (BorderStyle != BorderStyle.NotSet)
                writer.AddStyleAttribute(HtmlTextWriterStyle.BorderStyle, BorderStyle.ToString());

            writer.AddStyleAttribute(HtmlTextWriterStyle.BorderWidth, "1px");
            if (!BorderWidth.IsEmpty)
                writer.AddStyleAttribute(HtmlTextWriterStyle.BorderWidth, BorderWidth.ToString());

            // An unset border color falls back to LightSteelBlue. Only R, G and B are written, so
            // alpha is dropped; White, for example, becomes rgb(255,255,255).
            Color col = BorderColor;
            if (col.IsEmpty) col = Color.FromName("LightSteelBlue");
            writer.AddStyleAttribute(HtmlTextWriterStyle.BorderColor, "rgb(" + col.R.ToString() + "," + col.G.ToString() + "," + col.B.ToString() + ")");

            writer.AddStyleAttribute(HtmlTextWriterStyle.Width, Width.ToString());
            writer.RenderBeginTag(HtmlTextWriterTag.Div);//DIV začátek

            writer.AddStyleAttribute(HtmlTextWriterStyle.BorderCollapse, "collapse");
            writer.AddStyleAttribute(HtmlTextWriterStyle.Width, "100%");
            writer.RenderBeginTag(HtmlTextWriterTag.Table);//část 2 Label + 2 image

            col = BackColor;
            if (col.IsEmpty) col = Color.White;
            writer.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, "rgb(" + col.R.ToString() + "," + col.G.ToString() + "," + col.B.ToString() + ")");

            col = ForeColor;
            if (col.IsEmpty) col = Color.Black;
            writer.AddStyleAttribute(HtmlTextWriterStyle.Color, "rgb(" + col.R.ToString() + "," + col.G.ToString() + "," + col.B.ToString() + ")");

            writer.RenderBeginTag(HtmlTextWriterTag.Tr);

            writer.AddAttribute(HtmlTextWriterAttribute.Align, "left");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            Label txt = new Label();
            // The skin is applied before rendering and before the properties below, which override it.
            txt.ApplyStyleSheetSkin(Page);
            txt.ID = ClientID + "_text";
            txt.Width = Unit.Percentage(100);
            // Label writes its Text as is, so the item text is encoded like the list's own options.
            txt.Text = HttpUtility.HtmlEncode(_createText());
            txt.Font.CopyFrom(Font);

            txt.RenderControl(writer);

            writer.RenderEndTag();

            writer.AddStyleAttribute(HtmlTextWriterStyle.Width, "15px");
            writer.AddAttribute(HtmlTextWriterAttribute.Align, "right");
            writer.RenderBeginTag(HtmlTextWriterTag.Td); //Td s Imagem zůstávat zobrazen!

            writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID + "_imgExpand");
            writer.AddAttribute(HtmlTextWriterAttribute.Src, Page.ClientScript.GetWebResourceUrl(typeof(TDropDownList), "AlriDor.WebControlsAlone.TDropDownList.sipkadolu.png"));
            // The four ids name the outer table, both arrows and the expand panel, in the same
            // order as the collapse and blur handlers; true means open.
            writer.AddAttribute(HtmlTextWriterAttribute.Onclick, "TDropDownList_Prepni('" + ClientID + "_table','" + ClientID + "_imgExpand','" + ClientID + "_imgCollapse','" + ClientID + "_expandPanel',true);");
            writer.AddStyleAttribute(HtmlTextWriterStyle.Cursor, "pointer");
            // Browsers ignore a cursor value they do not recognise, so pointer stays wherever hand
            // is unknown.
            writer.AddStyleAttribute(HtmlTextWriterStyle.Cursor, "hand");
            writer.RenderBeginTag(HtmlTextWriterTag.Img);
            writer.RenderEndTag(); //End img
            // In design mode neither the collapse arrow nor the expand panel is rendered, so the
            // designer shows only the header.
            if (!DesignMode) //Nevykresluje se při DesignMode
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID + "_imgCollapse");
                writer.AddAttribute(HtmlTextWriterAttribute.Src, Page.ClientScript.GetWebResourceUrl(typeof(TDropDownList), "AlriDor.WebControlsAlone.TDropDownList.sipkanahoru.png"));
                writer.AddAttribute(HtmlTextWriterAttribute.Onclick, "TDropDownList_Prepni('" + ClientID + "_table','" + ClientID + "_imgExpand','" + ClientID + "_imgCollapse','" + ClientID + "_expandPanel',false);");
                // The collapse arrow starts hidden, matching the panel's closed state.
                writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
                writer.AddStyleAttribute(HtmlTextWriterStyle.Cursor, "pointer");
                writer.AddStyleAttribute(HtmlTextWriterStyle.Cursor, "hand");
                writer.RenderBeginTag(HtmlTextWriterTag.Img);
                writer.RenderEndTag(); //End img
            }
            writer.RenderEndTag(); //Td

            writer.RenderEndTag(); //TR
            writer.RenderEndTag(); //Table

            writer.RenderEndTag(); //DIV konec
            writer.RenderEndTag(); //Td
            writer.RenderEndTag(); //TR

            writer.RenderBeginTag(HtmlTextWriterTag.Tr); //TR

            writer.RenderBeginTag(HtmlTextWriterTag.Td);

            if (!DesignMode)
            {
                writer.AddStyleAttribute(HtmlTextWriterStyle.Margin, "0px");
                writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID + "_expandPanel");
                writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none"); //Při začátku je panel Expand skryt
                writer.AddStyleAttribute(HtmlTextWriterStyle.Width, Width.ToString());
                // Absolute positioning lets the open panel overlay the content below instead of
                // pushing it down.
                writer.AddStyleAttribute(HtmlTextWriterStyle.Position, "absolute"); //Vlastní Panel bude uplně navrchu při rozsvícení

                writer.RenderBeginTag(HtmlTextWriterTag.Div); //DIV pro list
                // Attributes added after the div's begin tag are applied to the next tag written,
                // which is the list element that base.Render produces.
                if (Height != Unit.Empty)
                    writer.AddStyleAttribute(HtmlTextWriterStyle.Height, Height.ToString());
                writer.AddStyleAttribute(HtmlTextWriterStyle.Width, "100%");
                // Leaving the list closes the panel, and a click refreshes the header text with
                // TDropDownList_NastavPopis.
                writer.AddAttribute("onBlur", "TDropDownList_Prepni('" + ClientID + "_table','" + ClientID + "_imgExpand','" + ClientID + "_imgCollapse','" + ClientID + "_expandPanel',false);");
                writer.AddAttribute(HtmlTextWriterAttribute.Onclick, "TDropDownList_NastavPopis('" + ClientID + "','" + ClientID + "_text')");
                base.Render(writer);

                writer.RenderEndTag();//DIV pro list
            }

            writer.RenderEndTag(); //TD

            writer.RenderEndTag(); //TR
            writer.RenderEndTag(); // Table
        }
        #endregion

        #region public string[] GetSelectedValues()
        /// <summary>
        /// Vrací klíče vybraných hodnot
        /// </summary>
        /// <returns>Pole klíčů</returns>
        public string[] GetSelectedValues()
        {
            // Values are collected in Items order, so the result follows the list order, not the
            // order of selection; an empty list gives an empty array.
            List<string> vysledek = new List<string>();

            foreach (ListItem li in Items)
            {
                if (li.Selected) vysledek.Add(li.Value);
            }

            return vysledek.ToArray();
        }
        #endregion

        #region public string GetSelectedValues(string oddel)
        /// <summary>
        /// Vrací klíče vybrané hodnoty v oddělovači
        /// </summary>
        /// <param name="oddel">Oddělovač hodnot</param>
        /// <returns>Vrací klíče vybrané hodnoty v oddělovači</returns>
        public string GetSelectedValues(string oddel)
        {
            string[] vysledek = GetSelectedValues();

            // With no selection, Join returns an empty string.
            return String.Join(oddel, vysledek);
        }
        #endregion

    }
}
