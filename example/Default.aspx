<%@ Page Language="C#" %>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            Obdobi1.SetMinObdobi(new DateTime(2007, 1, 1));
            Obdobi1.SetMaxObdobi(new DateTime(2007, 6, 1));
            Obdobi1.SetDefaultObdobi(new DateTime(2007, 3, 1));
            Rok1.Rok = 2007;
        }
    }

    protected void Obdobi1_Click(object sender, EventArgs e)
    {
        Vysledek.Text += "Období: " + Obdobi1.SelectedText + ", " + Obdobi1.Text + ", " + Obdobi1.TextCiselny + ". ";
    }

    protected void Rok1_Click(object sender, EventArgs e)
    {
        Vysledek.Text += "Rok: " + Rok1.SelectedValue + ". ";
    }

    protected void Odeslat_Click(object sender, EventArgs e)
    {
        Vysledek.Text += "Vybrané klíče: " + Seznam1.GetSelectedValuesCarka + ". ";
    }

    protected void Menu1_ItemCommand(object sender, CommandEventArgs e)
    {
        Vysledek.Text += "Příkaz menu: " + e.CommandName + ". ";
    }
</script>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>AlriDor.WebControlsAlone</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <ad:TitledPanel ID="Panel1" runat="server" TitleText="Ukázka controlů" Width="400px">
            <ContentTemplate>Obsah panelu: controly knihovny AlriDor.WebControlsAlone.</ContentTemplate>
        </ad:TitledPanel>
        <ad:ObdobiText ID="Obdobi1" runat="server" OnClick="Obdobi1_Click" />
        <ad:VyberRoku ID="Rok1" runat="server" EnablePostBack="true" MinValue="2005" MaxValue="2009" OnClick="Rok1_Click" />
        <ad:TDropDownList ID="Seznam1" runat="server" SelectionMode="Multiple" Width="200px">
            <asp:ListItem Value="1">Jablko</asp:ListItem>
            <asp:ListItem Value="2">Hruška</asp:ListItem>
            <asp:ListItem Value="3">Švestka</asp:ListItem>
        </ad:TDropDownList>
        <ad:ContextMenu ID="Menu1" runat="server" RolloverColor="LightBlue" BackColor="White" BorderStyle="Solid" BorderWidth="1px" OnItemCommand="Menu1_ItemCommand">
            <ContextMenuItems>
                <ad:ContextMenuItem Text="Otevřít" CommandName="open" />
                <ad:ContextMenuItem Text="Uložit" CommandName="save" />
            </ContextMenuItems>
        </ad:ContextMenu>
        <asp:Button ID="Odeslat" runat="server" Text="Odeslat" OnClick="Odeslat_Click" />
        <asp:Label ID="Vysledek" runat="server" />
    </form>
</body>
</html>
