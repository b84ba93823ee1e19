/*
 * Creates the pager controls once in the constructor, with fixed IDs and localized texts.
 * InstantiateIn then clears the target control and places these same instances into a one-row,
 * full-width table. The fixed IDs such as "Next" and "PageSelector" give each control a
 * predictable identity inside the naming container it is placed in.
 */
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Priveren.Web.Resources;


namespace Priveren.Web.Client
{
	/// <summary>
	/// Builds the pager as one full-width row: "Page &lt;selector&gt; of &lt;count&gt;" on the left,
	/// the First, Previous, Next and Last buttons in the centre, then a pager panel on the right.
	/// </summary>
	public class DefaultPagerLayout : ITemplate
	{
		/// <summary>
		/// Created once per layout instance and reused by every InstantiateIn call, rather than
		/// being rebuilt each time.
		/// </summary>
		ImageLinkButton Next;
		ImageLinkButton First;
		ImageLinkButton Last;
		ImageLinkButton Previous;
		Panel Pager;
		Label  PageCount;
		Label lblPage;
		Label lblOf;
		DropDownList PageSelector;

		public DefaultPagerLayout()
		{
			 Next = new ImageLinkButton();
            First= new ImageLinkButton  ();
			Last= new ImageLinkButton();
			Previous= new ImageLinkButton  ();
			this.Pager = new Panel();
			PageCount  = new Label  ();
			lblPage = new Label();
			lblOf = new Label();
			PageSelector= new DropDownList();

			Next.ID = "Next";
			Next.Text = ResourceText.GetString("PagingNext");
			// The buttons show only their resource text.
			Next.ImageLinkButtonMode = ImageLinkButtonMode .Text;
			First.ID = "First";
			First.Text = ResourceText.GetString("PagingFirst");
			First.ImageLinkButtonMode = ImageLinkButtonMode.Text;
			Last.ID = "Last";
			Last.Text = ResourceText.GetString("PagingLast");
			Last.ImageLinkButtonMode = ImageLinkButtonMode.Text;
			Previous.ID = "Previous";
            Previous.Text = ResourceText.GetString("PagingPrevious");
			Previous.ImageLinkButtonMode = ImageLinkButtonMode.Text;
			Pager.ID = "Pager";
			PageCount.ID = "PageCount";
			PageSelector.ID = "PageSelector";
			// AutoPostBack makes choosing a page in the selector post the form at once.
			PageSelector.AutoPostBack = true;
			lblPage.ID = "lblPage";
			lblPage.Text = ResourceText.GetString("lblPage");
			lblOf.ID = "lblOf";
			lblOf.Text = ResourceText.GetString("lblOf");
		}

        public void InstantiateIn(Control control) 
		{
			// Clearing first means that instantiating the template again replaces the earlier
			// content instead of adding a second pager.
			control.Controls.Clear();
			Table t = new Table();
			t.BorderWidth = Unit.Pixel(0);
			t.CellSpacing = 1;
			t.CellPadding = 1;
			t.Width = Unit.Percentage(100);
			TableRow r = new TableRow();
			t.Rows.Add(r);
			TableCell c = new TableCell();
			
			c.HorizontalAlign = HorizontalAlign.Left;
			c.Controls.Add(lblPage);
			// Non-breaking spaces keep "Page", the selector, "of" and the count apart on one line.
			c.Controls.Add(new LiteralControl("&nbsp;"));
			c.Controls.Add(PageSelector);
			c.Controls.Add(new LiteralControl("&nbsp;"));
			c.Controls.Add(lblOf);
			c.Controls.Add(new LiteralControl("&nbsp;"));
			c.Controls.Add(PageCount);
			r.Cells.Add(c);

			c = new TableCell();
			c.HorizontalAlign = HorizontalAlign.Center;
			c.Controls.Add(First);
			c.Controls.Add(Previous);
			c.Controls.Add(Next);
			c.Controls.Add(Last);
			r.Cells.Add(c);

			// The Pager panel is added empty; this template puts nothing into it.
			c = new TableCell();
			c.HorizontalAlign = HorizontalAlign.Right;
			c.Controls.Add(Pager);
			r.Cells.Add(c);
			control.Controls.Add(t);
		}
	}
}
