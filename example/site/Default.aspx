<%@ Page Language="C#" %>
<script runat="server">
    protected void Send_Click(object sender, EventArgs e)
    {
        this.Result.Text = this.Name.Text + " likes " + this.Fruit.SelectedItem.Text;
    }
</script>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>ZenvaLin Round example</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>Name: <zr:RoundTextBox ID="Name" runat="server" TopColor="LightYellow" BottomColor="LightYellow" BorderColor="Goldenrod" /></p>
        <p>Fruit:
            <zr:RoundDropDownList ID="Fruit" runat="server" Width="160" TopColor="LightBlue" BottomColor="LightBlue"
                TopColorHover="LightGreen" BottomColorHover="LightGreen">
                <asp:ListItem>Apple</asp:ListItem>
                <asp:ListItem>Banana</asp:ListItem>
                <asp:ListItem>Cherry</asp:ListItem>
            </zr:RoundDropDownList></p>
        <p><zr:RoundButton ID="Send" runat="server" Text="Send" Width="120" Height="30" OnClick="Send_Click"
            TopColor="Orange" BottomColor="Orange" TopColorHover="Gold" BottomColorHover="Gold" /></p>
        <p><asp:Label ID="Result" runat="server" /></p>
    </form>
</body>
</html>
