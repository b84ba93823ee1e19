using System;

namespace Priveren.Web.Client
{
	/// <summary>
	/// A source of rows that the Pager can count, sort and read one page at a time. Row
	/// positions are 1-based and inclusive.
	/// </summary>
	public interface IDataSourceAdapter
	{
		int TotalCount
		{
			get;
		}

		void SortView(int col, string direction);

		object GetPagedData(int start, int end);
	}
}
