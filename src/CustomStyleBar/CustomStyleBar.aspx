<%@ Page Language="C#" Inherits="CustomStyleBar.CustomStyleBar" %>
<html>
	<head>
		<title>Custom style bar</title>
	</head>
	<body>
		<form id="Form1" method="post" runat="server">
			<asp:Label id="Label1" runat="server">Custom style bar</asp:Label>
		</form>
	</body>
</html>
