/*
 * Naming container with the fixed ID "Page", so the client IDs of its children carry that prefix.
 */
using System.Web.UI;

namespace Priveren.Web.Client
{
	public class LayoutContainer : Control , INamingContainer
	{
		public LayoutContainer()
		{
			ID = "Page";
		}
	}
}
