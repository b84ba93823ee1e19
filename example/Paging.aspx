<%@ Page Language="C#" %>
<%@ Import Namespace="System.Data" %>
<%@ Register TagPrefix="priveren" Namespace="Priveren.Web.Client" Assembly="Priveren.Web.Client" %>
<script runat="server">
	// The example for the Pager: a grid over ?rows=N generated rows, paged by the Pager and sorted
	// by a click on a column header.
	private DataSet _rows;

	private void Page_Load(object sender, EventArgs e)
	{
		int rows = int.Parse(Request.QueryString["rows"]);
		DataTable table = new DataTable("Rows");
		table.Columns.Add("Number", typeof(int));
		table.Columns.Add("Name", typeof(string));
		for (int i = 1; i <= rows; i++)
		{
			table.Rows.Add(i, "Row " + i);
		}
		_rows = new DataSet();
		_rows.Tables.Add(table);
		Pager1.SetupDataSource(Grid1, _rows, true);
	}

	private void Grid1_SortCommand(object source, DataGridSortCommandEventArgs e)
	{
		string direction = (string)ViewState["SortDirection"] == "Ascending" ? "Descending" : "Ascending";
		ViewState["SortDirection"] = direction;
		Pager1.SortData(_rows.Tables[0].Columns[e.SortExpression].Ordinal, direction);
		Pager1.SetupDataSource(Grid1, _rows, true);
	}
</script>
<html>
	<head>
		<title>Paging example</title>
	</head>
	<body>
		<form id="Form1" method="post" runat="server">
			<priveren:RetainScrollPos id="RetainScrollPos1" runat="server" />
			<asp:DataGrid id="Grid1" runat="server" AllowSorting="true" OnSortCommand="Grid1_SortCommand" />
			<priveren:Pager id="Pager1" runat="server" BindToControl="Grid1" />
		</form>
	</body>
</html>
