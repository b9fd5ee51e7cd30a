/*
 * Verifies the table that TitledPanel lays out: a title row above a content row. TitleText takes
 * precedence over TitleTemplate, and setting ShowTitle to false drops the title row, leaving only
 * the content.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Xunit;

namespace AlriDor.WebControlsAlone.Tests
{
    public class TitledPanelTests
    {
        /// <summary>
        /// A minimal ITemplate that adds one LiteralControl with fixed text, so each test can read
        /// back which template or text ended up in a cell.
        /// </summary>
        private class TextTemplate : ITemplate
        {
            private readonly string _text;
            public TextTemplate(string text) { _text = text; }
            public void InstantiateIn(Control container) { container.Controls.Add(new LiteralControl(_text)); }
        }

        private static Table Tabulka(TitledPanel panel)
        {
            // The panel's first child is expected to be its layout table, and it is reached here
            // without rendering the panel or placing it on a page.
            return (Table)panel.Controls[0];
        }

        private static string Text(Control c)
        {
            // Returns the text of the first child, which must be a LiteralControl or the cast
            // throws.
            return ((LiteralControl)c.Controls[0]).Text;
        }

        [Fact]
        public void HeaderRowShowsTitleTextOverContent()
        {
            TitledPanel panel = new TitledPanel { TitleText = "Titulek", ContentTemplate = new TextTemplate("Obsah") };
            Table tab = Tabulka(panel);
            Assert.Equal(2, tab.Rows.Count);
            // The title literal sits one level deeper, inside the title cell's first child
            // control, while the content literal sits directly in the content cell.
            Assert.Equal("Titulek", Text(tab.Rows[0].Cells[0].Controls[0]));
            Assert.Equal("Obsah", Text(tab.Rows[1].Cells[0]));
        }

        [Fact]
        public void TitleTextWinsOverTitleTemplate()
        {
            TitledPanel panel = new TitledPanel { TitleText = "Titulek", TitleTemplate = new TextTemplate("Šablona") };
            Assert.Equal("Titulek", Text(Tabulka(panel).Rows[0].Cells[0].Controls[0]));

            // Without TitleText, the panel shows the text from the template.
            TitledPanel bezTextu = new TitledPanel { TitleTemplate = new TextTemplate("Šablona") };
            Assert.Equal("Šablona", Text(Tabulka(bezTextu).Rows[0].Cells[0].Controls[0]));
        }

        [Fact]
        public void ShowTitleFalseLeavesOnlyTheContentRow()
        {
            TitledPanel panel = new TitledPanel { ShowTitle = false, TitleText = "Titulek", ContentTemplate = new TextTemplate("Obsah") };
            Table tab = Tabulka(panel);
            Assert.Single(tab.Rows);
            Assert.Equal("Obsah", Text(tab.Rows[0].Cells[0]));
        }
    }
}
