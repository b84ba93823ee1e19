using System;
using System.ComponentModel;
using System.Web.UI.WebControls;

namespace Priveren.Web.Client
{
	public enum ImageLinkButtonMode
	{
		Text
	}

	/// <summary>
	/// A link button for the pager. The designer shows it on the design surface.
	/// </summary>
	[Designer(typeof(ImageLinkButtonDesigner))]
	public class ImageLinkButton : LinkButton
	{
		private ImageLinkButtonMode _mode = ImageLinkButtonMode.Text;

		public ImageLinkButtonMode ImageLinkButtonMode
		{
			get
			{
				return _mode;
			}
			set
			{
				_mode = value;
			}
		}
	}
}
