/*
 * Carries the page number a pager moves to and, optionally, the PagedEventInvoker value saying
 * what triggered the change; EventInvoker is null after the one-argument constructor.
 */
using System;


namespace Priveren.Web.Client
{

	public class PageChangedEventArgs : EventArgs
	{
		int newpage;
		Enum invoker;

		public PageChangedEventArgs(int newpage)
		{
			this.newpage = newpage;
		}
		public PageChangedEventArgs(int newpage,PagedEventInvoker invoker)
		{
			this.newpage = newpage;
			this.invoker = invoker;

		}
		public int NewPage
		{
			get
			{
				return newpage;
			}
		}

		public Enum EventInvoker
		{
			get
			{
				return invoker;
			}
		}
	}
}
