<%@ Page Language="C#" %>
<html>
	<head>
		<title>Error</title>
	</head>
	<body>
		<h3>An error occurred</h3>
		<% Exception lastException = Session["LastException"] as Exception; %>
		<% if (lastException != null) Response.Write(lastException.Message); %>
	</body>
</html>
