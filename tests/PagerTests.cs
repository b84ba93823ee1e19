/*
 * Exercises the adapters, the adapter collection and the builders in-process. NumberView builds a
 * one-column table holding 1 to n, and Numbers turns a returned page back into a comma list.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web.UI.WebControls;
using Xunit;

namespace Priveren.Web.Client.Tests
{
	/// <summary>
	/// The Pager's adapters, their collection and its builders, in-process.
	/// </summary>
	public class PagerTests
	{
		private static DataView NumberView(int rows)
		{
			DataTable table = new DataTable();
			table.Columns.Add("Number", typeof(int));
			for (int i = 1; i <= rows; i++)
				table.Rows.Add(i);
			return table.DefaultView;
		}

		private static string Numbers(object data)
		{
			DataTable table = (DataTable)data;
			string[] numbers = new string[table.Rows.Count];
			for (int i = 0; i < numbers.Length; i++)
				numbers[i] = table.Rows[i][0].ToString();
			return string.Join(",", numbers);
		}

		[Fact]
		public void DataViewAdapterPagesSortsAndCounts()
		{
			DataView view = NumberView(23);
			DataViewAdapter adapter = new DataViewAdapter(view);
			// Positions are 1-based and inclusive, and an end past the last row is cut to it: 21
			// to 30 over 23 rows gives three rows.
			Assert.Equal("11,12,13", Numbers(adapter.GetPagedData(11, 13)));
			Assert.Equal("21,22,23", Numbers(adapter.GetPagedData(21, 30)));

			adapter.SortView(0, "Descending");
			Assert.Equal("23,22", Numbers(adapter.GetPagedData(1, 2)));
			// The direction string is matched regardless of case.
			adapter.SortView(0, "ascending");
			Assert.Equal("1,2", Numbers(adapter.GetPagedData(1, 2)));

			// The adapter reads the view as it currently stands, so a filter set after
			// construction changes both TotalCount and paging.
			view.RowFilter = "Number > 20";
			Assert.Equal(3, adapter.TotalCount);
			Assert.Equal("21,22,23", Numbers(adapter.GetPagedData(1, 10)));
		}

		[Fact]
		public void AdapterCollectionKeysByFullTypeName()
		{
			AdapterCollection adapters = new AdapterCollection();
			AdapterBuilder first = new DataTableAdapterBuilder();
			AdapterBuilder second = new DataViewAdapterBuilder();
			adapters.Add(typeof(DataTable), first);
			// Keys are full type names, so a Type loaded by name finds the entry. Add refuses a
			// second builder for the same type, while the indexer replaces it.
			Assert.True(adapters.Contains(Type.GetType("System.Data.DataTable, System.Data")));
			Assert.Throws<ArgumentException>(() => adapters.Add(typeof(DataTable), second));
			adapters[typeof(DataTable)] = second;
			Assert.Same(second, adapters[typeof(DataTable)]);
		}

		[Fact]
		public void AdapterBuilderRefusesANullSource()
		{
			AdapterBuilder builder = new DataSetAdapterBuilder();
			Assert.Throws<NullReferenceException>(() => builder.Source);
			Assert.Throws<NullReferenceException>(() => builder.Source = null);
		}

		[Fact]
		public void SetupDataSourceThrowsForASourceWithNoAdapter()
		{
			// A fresh Pager has no adapter for DataTable, and the failure's message names that
			// type.
			Exception e = Assert.Throws<NullReferenceException>(() => new Pager().SetupDataSource(new DataGrid(), new DataTable(), true));
			Assert.Contains("System.Data.DataTable", e.Message);
		}

		[Fact]
		public void ImageLinkButtonIsRegisteredWithItsDesigner()
		{
			DesignerAttribute designer = (DesignerAttribute)TypeDescriptor.GetAttributes(typeof(ImageLinkButton))[typeof(DesignerAttribute)];
			// DesignerTypeName may carry an assembly part after the type name, hence the prefix
			// check.
			Assert.StartsWith(typeof(ImageLinkButtonDesigner).FullName, designer.DesignerTypeName);
		}
	}
}
