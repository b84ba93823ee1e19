/*
 * Exposes DataSets, DataTables and DataViews through IDataSourceAdapter for sorting and paging.
 * Each builder wraps its Source in a DataViewAdapter on the first read of Adapter and reuses that
 * adapter afterwards. DataViewAdapter sorts by setting the view's Sort expression, and pages by
 * copying rows from the view into an empty clone of the table's schema.
 */
using System;
using System.Data;

namespace Priveren.Web.Client
{

	public class DataViewAdapter : IDataSourceAdapter
	{
		DataView _view;

		public DataViewAdapter(DataView view)
		{
			_view = view;
		}

		#region IDataSourceAdapter Members

		public int TotalCount
		{
			get
			{
				// Counts the rows the view shows, so a view filter or deleted rows reduce this
				// number, as GetPagedData reads the view.
				if (_view != null)
					return _view.Count;
				return 0;		
			}
		}

		/// <summary>
		/// col is a zero-based index into the table's columns. Any direction other than "Ascending"
		/// (compared ignoring case) sorts descending, so col 2 named "Date" with "ascending" gives
		/// "Date ASC".
		/// </summary>
		public void SortView(int col, string direction)
		{
			string sortorder = "DESC";
			if (string.Compare(direction, "Ascending", true) == 0)
			{
				sortorder = "ASC";
			}
	
			string sortexp = string.Format("{0} {1}", _view.Table.Columns[col].ColumnName, sortorder);
			_view.Sort = sortexp;
		}

	
		/// <summary>
		/// start and end are one-based, inclusive positions in the view, and end is clamped to
		/// TotalCount. With 15 rows, a start of 11 and an end of 20 import view rows 10 to 14,
		/// which is five rows. An empty view yields an empty clone.
		/// </summary>
		public object GetPagedData(int start, int end)
		{
			DataTable dtret = _view.Table.Clone();

			if (TotalCount > 0)
			{
				for(int i=start; i <= end && i <= TotalCount; i++)
				{
					dtret.ImportRow(_view[i-1].Row);
				}			
			}
			return dtret;
		}

		#endregion
	}
	
	public abstract class AdapterBuilder
    {
		private object _source;

		private void CheckForNull()
        {
			if (_source == null)
            {
				throw new NullReferenceException("You must provide a valid source");
			}
		}

		public abstract IDataSourceAdapter Adapter
        {
			get;
		}

		/// <summary>
		/// The setter stores the value before checking it, so assigning null leaves _source null
		/// and throws, and later reads throw too.
		/// </summary>
		public virtual object Source
        {
			get
            {
				CheckForNull();
				return _source;
			}
			set
            {
				_source = value;
				CheckForNull();
			}
		}
	}

	public class DataSetAdapterBuilder : AdapterBuilder
    {
		/// <summary>
		/// The adapter is cached, so a Source set after the first read of Adapter is not picked up.
		/// </summary>
		private DataViewAdapter _adapter;

		private DataViewAdapter ViewAdapter
        {
			get
            {
				if (_adapter == null )
                {
					// The cast throws InvalidCastException when Source is not a DataSet.
					DataSet ds = (DataSet)Source;

					// For now always takes the first table from the dataset.
					_adapter = new DataViewAdapter(ds.Tables[0].DefaultView);
				}
				return _adapter;
			}
		}

		#region implemented abstract members
		public override Priveren.Web.Client.IDataSourceAdapter Adapter
        {
			get
            {
				return ViewAdapter;
			}
		}
		#endregion
	}

	public class DataTableAdapterBuilder : AdapterBuilder
    {
		private DataViewAdapter _adapter;

		private DataViewAdapter ViewAdapter
        {
			get
            {
				if (_adapter == null )
                {
					DataTable dt = (DataTable) Source;
					_adapter = new DataViewAdapter(dt.DefaultView);
				}
				return _adapter;
			}
		}


		#region implemented abstract members
		public override Priveren.Web.Client.IDataSourceAdapter Adapter
        {
			get
            {
				return ViewAdapter;
			}
		}
		#endregion
	}

	public class DataViewAdapterBuilder : AdapterBuilder
    {
		private DataViewAdapter _adapter;

		private DataViewAdapter ViewAdapter
        {
			get
            {
				if (_adapter == null )
                {
					_adapter = new DataViewAdapter((DataView)Source);
				}
				return _adapter;
			}
		}


		#region implemented abstract members
		public override Priveren.Web.Client.IDataSourceAdapter Adapter
        {
			get
            {
				return ViewAdapter;
			}
		}
		#endregion
	}
}
