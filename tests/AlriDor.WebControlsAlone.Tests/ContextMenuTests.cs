/*
 * Checks that ContextMenu rebuilds its table from the current items on every render, so items
 * inserted or removed between renders show up as rows, each with its own postback script.
 */
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;
using Xunit;

namespace AlriDor.WebControlsAlone.Tests
{
    public class ContextMenuTests
    {
        private static Table Vykresli(ContextMenu menu)
        {
            // Render calls RecreateChildControls, so the table read afterwards matches the items
            // as they are now. The HTML output itself is thrown away.
            menu.RenderControl(new HtmlTextWriter(new StringWriter()));
            // Controls[0] is the menu panel and its first child is the table, the layout that
            // CreateChildControls builds.
            return (Table)menu.Controls[0].Controls[0];
        }

        [Fact]
        public void RenderedTableFollowsTheItems()
        {
            Page page = new Page();
            ContextMenu menu = new ContextMenu { ID = "Menu" };
            // The menu goes on a page before rendering because CreateChildControls asks
            // Page.ClientScript for each row's postback reference.
            page.Controls.Add(menu);
            menu.ContextMenuItems.Add(new ContextMenuItem("Otevřít", "open"));
            menu.ContextMenuItems.Add(new ContextMenuItem("Uložit", "save"));
            Table tab = Vykresli(menu);
            Assert.Equal(new[] { "Otevřít", "Uložit" }, new[] { tab.Rows[0].Cells[0].Text, tab.Rows[1].Cells[0].Text });

            menu.ContextMenuItems.AddAt(1, new ContextMenuItem("Smazat", "delete"));
            tab = Vykresli(menu);
            Assert.Equal(3, tab.Rows.Count);
            Assert.Equal("Smazat", tab.Rows[1].Cells[0].Text);
            // The quoted CommandName is the postback argument that RaisePostBackEvent later passes
            // on to ItemCommand.
            Assert.Contains("'delete'", tab.Rows[1].Attributes["onclick"]);

            menu.ContextMenuItems.RemoveAt(1);
            Assert.Equal(2, Vykresli(menu).Rows.Count);
        }
    }
}
