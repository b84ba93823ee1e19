/*
 * Builds the design-time HTML for an ImageLinkButton by rendering the control into a string and
 * returning that markup.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;
using System.IO;

namespace Priveren.Web.Client
{
	/// <summary>
	/// Summary description for ImageLinkButtonDesigner.
	/// </summary>
	public class ImageLinkButtonDesigner : ControlDesigner
	{
		public override string GetDesignTimeHtml()
		{
			ImageLinkButton button = (ImageLinkButton)Component;

			// A button with no child controls gets its UniqueID as its text before rendering.
			if (button.Controls.Count == 0)
				button.Text = button.UniqueID;

			StringWriter sw = new StringWriter();
			HtmlTextWriter tw = new HtmlTextWriter(sw);
			button.RenderBeginTag(tw);
			button.RenderControl(tw);
			button.RenderEndTag(tw);
			return sw.ToString();
		}
	}
}
