<%@ Page Language="C#" Inherits="Priveren.Web.Client.SpellCheck" %>
<html>
	<head>
		<title>Spell check</title>
	</head>
	<body>
		<form id="Form1" method="post" runat="server">
		</form>
	</body>
</html>
