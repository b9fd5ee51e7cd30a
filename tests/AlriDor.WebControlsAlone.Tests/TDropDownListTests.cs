/*
 * Checks TDropDownList's helpers for selected values under multiple selection. Also checks that
 * the rendered text of the selected item is HTML-encoded.
 */
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;
using Xunit;

namespace AlriDor.WebControlsAlone.Tests
{
    public class TDropDownListTests
    {
        [Fact]
        public void SelectedValuesKeepTheListOrder()
        {
            TDropDownList seznam = new TDropDownList { SelectionMode = ListSelectionMode.Multiple };
            seznam.Items.Add(new ListItem("Jablko", "1"));
            seznam.Items.Add(new ListItem("Hruška", "2"));
            seznam.Items.Add(new ListItem("Švestka", "3"));
            seznam.Items[2].Selected = true;
            // The items are selected out of order, yet the values come back in list order, 1 then
            // 3. They are joined by the given separator, or by a comma for GetSelectedValuesCarka.
            seznam.Items[0].Selected = true;
            Assert.Equal(new[] { "1", "3" }, seznam.GetSelectedValues());
            Assert.Equal("1;3", seznam.GetSelectedValues(";"));
            Assert.Equal("1,3", seznam.GetSelectedValuesCarka);
        }

        [Fact]
        public void SummaryEncodesTheSelectedItemText()
        {
            Page page = new Page { EnableEventValidation = false };
            TDropDownList seznam = new TDropDownList { ID = "Seznam" };
            page.Controls.Add(seznam);
            seznam.Items.Add(new ListItem("<b>Jablko</b>", "1") { Selected = true });
            StringWriter html = new StringWriter();
            seznam.RenderControl(new HtmlTextWriter(html));
            Assert.DoesNotContain("<b>", html.ToString());
            // The item text appears entity-encoded just before a closing span, and the raw bold
            // tag never appears in the output.
            Assert.Contains("&lt;b&gt;Jablko&lt;/b&gt;</span>", html.ToString());
        }
    }
}
