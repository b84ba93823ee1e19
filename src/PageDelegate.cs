using System;

namespace Priveren.Web.Client
{
	public delegate void PageDelegate(object sender, PageChangedEventArgs e);

	/// <summary>
	/// What raised a page change.
	/// </summary>
	public enum PagedEventInvoker
	{
		Pager
	}
}
