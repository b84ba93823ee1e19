/*
 * Keeps the browser's scroll position across postbacks. Two hidden inputs hold the horizontal and
 * vertical offsets, and a startup script saves the current position into them on scroll, click and
 * keypress, then scrolls back to it on load. Because hidden inputs post back with the form and
 * keep their values, the position restored is the last one recorded before the form was submitted.
 * The control must render inside a server form.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Text;

namespace Priveren.Web.Client
{
	public class RetainScrollPos : Control, INamingContainer
	{
		public RetainScrollPos()
		{
		}

		/// <summary>
		/// The hidden inputs are added to Controls before the script is built, so that their
		/// ClientID includes this container's prefix.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			HtmlInputHidden hdnScrollLeft = new HtmlInputHidden();
			hdnScrollLeft.ID = "scrollLeft";
			HtmlInputHidden hdnScrollTop = new HtmlInputHidden();
			hdnScrollTop.ID = "scrollTop";

			Controls.Add(hdnScrollLeft);
			Controls.Add(hdnScrollTop);
	        
			//now write out the JS.
			StringBuilder sbScroll = new StringBuilder("");
			sbScroll.Append("<script language=\"javascript\">" + Environment.NewLine);
			sbScroll.Append("<!--" + Environment.NewLine);

			sbScroll.Append("function AllBrowsersGetLocation()" + Environment.NewLine);
			sbScroll.Append("{" + Environment.NewLine);
			sbScroll.Append("  var scrollX, scrollY;" + Environment.NewLine);
			// The document.all branch reads documentElement offsets and falls back to the body's
			// offsets when those are zero or missing; other browsers use pageXOffset and
			// pageYOffset.
			sbScroll.Append("  if (document.all)" + Environment.NewLine);
			sbScroll.Append("  {" + Environment.NewLine);
			sbScroll.Append("    if (!document.documentElement.scrollLeft)" + Environment.NewLine);
			sbScroll.Append("      scrollX = document.body.scrollLeft;" + Environment.NewLine);
			sbScroll.Append("    else" + Environment.NewLine);
			sbScroll.Append("      scrollX = document.documentElement.scrollLeft;" + Environment.NewLine);
			sbScroll.Append("    if (!document.documentElement.scrollTop)" + Environment.NewLine);
			sbScroll.Append("      scrollY = document.body.scrollTop;" + Environment.NewLine);
			sbScroll.Append("    else" + Environment.NewLine);
			sbScroll.Append("      scrollY = document.documentElement.scrollTop;" + Environment.NewLine);
			sbScroll.Append("  }" + Environment.NewLine);
			sbScroll.Append("  else" + Environment.NewLine);
			sbScroll.Append("  {" + Environment.NewLine);
			sbScroll.Append("    scrollX = window.pageXOffset;" + Environment.NewLine);
			sbScroll.Append("    scrollY = window.pageYOffset;" + Environment.NewLine);
			sbScroll.Append("  }" + Environment.NewLine);
			// The script reaches the inputs as fields of a form named Form1, so the page's form
			// must have that name.
			sbScroll.Append("  document.Form1." + hdnScrollLeft .ClientID+ ".value = scrollX;" + Environment.NewLine);
			sbScroll.Append("  document.Form1." + hdnScrollTop.ClientID + ".value = scrollY;" + Environment.NewLine);
			sbScroll.Append("}" + Environment.NewLine + Environment.NewLine);
			sbScroll.Append("function AllBrowsersGotoLocation()" + Environment.NewLine);
			sbScroll.Append("{" + Environment.NewLine);
			sbScroll.Append("  var x = document.Form1." + hdnScrollLeft.ClientID +".value;" + Environment.NewLine);
			sbScroll.Append("  var y = document.Form1."+ hdnScrollTop.ClientID +".value;" + Environment.NewLine);
			sbScroll.Append("  window.scrollTo(x, y);" + Environment.NewLine);
			sbScroll.Append("}" + Environment.NewLine + Environment.NewLine);
			// These assignments replace any handlers already set on window.onload, onscroll,
			// onclick and onkeypress.
			sbScroll.Append("window.onload = AllBrowsersGotoLocation;" + Environment.NewLine);
			sbScroll.Append("window.onscroll = AllBrowsersGetLocation;" + Environment.NewLine);
			sbScroll.Append("window.onclick = AllBrowsersGetLocation;" + Environment.NewLine);
			sbScroll.Append("window.onkeypress = AllBrowsersGetLocation;" + Environment.NewLine);
			sbScroll.Append("// -->" + Environment.NewLine);
			sbScroll.Append("</script>" + Environment.NewLine);
			// A startup script is registered only once per key, so with two instances on a page
			// only the first instance's script, bound to its own inputs, is emitted.
			Page.RegisterStartupScript("RetainScrollPosScript", sbScroll.ToString());

			base.OnInit(e);
		}

		protected override void Render(HtmlTextWriter htwWriter)
		{
			// Throws unless the control sits inside a form with runat="server".
			Page.VerifyRenderingInServerForm(this);
			base.Render(htwWriter);
		}
	}
}
