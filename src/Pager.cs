using System;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using System.Web;
using System.Web.SessionState;
using System.Web.Security;
using System.Security.Principal;
using Priveren.Web.Common;
using Priveren.Web.Resources;

namespace Priveren.Web.Client
{
	/// <summary>
	/// Composite pager that fetches one page of rows from an adapter chosen by the data source's
	/// type and sets them on the bound control. The current page and total count are kept in view
	/// state, so they survive postbacks.
	/// </summary>
	public class Pager : System.Web.UI.WebControls.WebControl, System.Web.UI.INamingContainer 
	{
	
		protected ImageLinkButton First;
		protected ImageLinkButton Last;
		protected ImageLinkButton Next;
		protected ImageLinkButton Previous;

		protected System.Web.UI.WebControls.Style UnselectedPager; 
		protected System.Web.UI.WebControls.Style SelectedPager;
		protected System.Web.UI.WebControls.Label PageNum;
	
		protected System.Web.UI.WebControls.Panel Holder;
		protected System.Web.UI.WebControls.Label PageCountHolder;
		protected System.Web.UI.WebControls.Label PageForeTextHolder;
		protected System.Web.UI.WebControls.Label PageMiddleTextHolder;
		protected System.Web.UI.WebControls.DropDownList PageSelectorHolder;

		public event PageDelegate PageChanged;
		public event EventHandler  DataUpdate;
		
		private System.Web.UI.Control _boundcontrol;
		private string _bindcontrol;
		private int _pagerstoshow = 10;
		private int _resultsperpage = 10;
		private System.Reflection.PropertyInfo _datasourceproperty;
		private bool _isdatasensitive = true;
		private System.Web.UI.ITemplate _layout;
		private LayoutContainer _container;
		private AdapterCollection _adapters;

		public Pager()
		{
			SelectedPager			= new System.Web.UI.WebControls.Style();
			UnselectedPager			= new System.Web.UI.WebControls.Style();
	
			_adapters				= new AdapterCollection();
			// Only DataSet sources get an adapter here. SetupDataSource throws for any other
			// source type unless another builder is added to Adapters first.
			_adapters.Add(typeof(System.Data.DataSet),new DataSetAdapterBuilder());
		}
	
		protected override void OnInit(EventArgs e)
		{
			//Need to duplicate the logic from the BoundControl here so we can find it.
			_boundcontrol				= this.Parent.FindControl(this.BindToControl);
			// BindToControl must be set, and must name a control in the parent's naming scope,
			// before Init. FindControl gives null for an unknown name, and this line then throws.
			this.BoundControl.DataBinding += new EventHandler(BoundControl_DataBound);
			
			//Do the template
			this.InstantiateTemplate();
			// The template is built and added during Init so the buttons and numbered links are in
			// the tree with their Click handlers wired before postback events are raised.
			this.Controls.Add(_container);

			base.OnInit (e);
		}

		//Start Impl
	
		//Utilizes the Template Control (System.Web.UI.ITemplateControl) polumorphism to rely on users
		//of our control to supply a layout of any kind that fits their particular needs
		//You can follow the same pattern when you want to create a composite control as 
		//illustrated in the Pager Control
		[ System.Web.UI.TemplateContainer( typeof( LayoutContainer ) ) ]
		public System.Web.UI.ITemplate Layout
		{
			get
			{
				//If no template is supplied supply the default one for you
				if( _layout != null )
				{
					return _layout;
				}
				else
					return new DefaultPagerLayout();
			}
			set
			{
				_layout = value;
			}
		}

		public AdapterCollection Adapters
		{
			get {return _adapters;}
		}

		public bool IsDataSensitive
		{
			get {return _isdatasensitive;}
			set {_isdatasensitive = value;}
		}

		//The current page
		public int CurrentPage
		{
			get
			{
				// Stored as a string. A missing value reads as page 1.
				string sCurPage = (string)this.ViewState["CurrentPage"];
				if( sCurPage == string.Empty || sCurPage == null )
					return 1;
				else
					return int.Parse(sCurPage);
			}
			set
			{
				this.ViewState["CurrentPage"] = value.ToString();
			}

		}
	
		//This is the name  of the control we want to bind our results to
		//(There's probably a better way to do this using databinding container)
		public string BindToControl
		{
			get
			{
				if(_bindcontrol == null)
				{
					throw( new System.NullReferenceException("You must bind to a control through the BindToControl" +
						" property before you use the pager"));
				}
				return _bindcontrol;
			}
			set
			{_bindcontrol = value;}
		}

		//Value used to determine if more builders will be necessary
		private AdapterBuilder _builder;
		private AdapterBuilder Builder
		{
			get {return _builder;}
		}

		//The layout buttons that we get back from the template
		//Place them in the usual order. . . :|
		private ImageLinkButton FirstButton {get {return First;}}
		private ImageLinkButton LastButton {get {return Last;}}
		private ImageLinkButton PreviousButton {get {return Previous;}}
		private ImageLinkButton NextButton {get {return Next;}}
	
		//The styles that we'll be putting on the pager
		public System.Web.UI.WebControls.Style UnSelectedPagerStyle
		{
			get {return UnselectedPager;}
		}
		public System.Web.UI.WebControls.Style SelectedPagerStyle
		{
			get {return SelectedPager;}
		}
	
		//The label that stores the current page number for every pagination
		public System.Web.UI.WebControls.Label PageNumberLabel
		{
			get {return PageNum;}
		}
	
		//Instead of ImageLinks, now allocating pagers as shown in yahoo
		//and google.
		public int PagersToShow
		{
			get {return this._pagerstoshow;}
			set {this._pagerstoshow = value;}
		}
		public int TotalResults
		{
			get 
			{
				string sTotalResults = (string)this.ViewState["TotalResults"];
				// A missing total reads as 1, so a pager that has no data shows a single page.
				if(sTotalResults == string.Empty || sTotalResults == null)			
					return 1;
				else
					return int.Parse(sTotalResults);
			}
			set 
			{
				this.ViewState["TotalResults"] = value.ToString();
			}
		}

		//New
		public int ResultsToShow
		{
			get {return _resultsperpage;}
			set {_resultsperpage = value;}
		}

		//New
		private int TotalPagesToShow
		{
			// ResultsToShow must be positive. Example: 23 results at 10 per page gives
			// ceiling(2.3) = 3 pages.
			get {return System.Convert.ToInt32(System.Math.Ceiling((double)TotalResults / (double)_resultsperpage));}
		}	
	
		//New
		private int StartRow
		{
			// Row numbers start at 1. Example: page 3 at 10 per page starts at row 21.
			get {return ResultsToShow * (CurrentPage-1) + 1;}
		}
	
		//You can find this property in other overriden controls e.g. HyperLink and Label
		//The control to bind to is the BoundControl
		//The BoundControl must be one of:
		//a) Some collection control
		//b) Some collection control inside a PlaceHolder
		public System.Web.UI.Control BoundControl
		{
			get {return _boundcontrol;}
			set {_boundcontrol = value;}
		}

		private void GeneratePageSelector()
		{			
			//Got to get the Total COunt
			//Were at page 1
			//Need to paginate TotalResults / Results To Show We're good
		
			if(this.PageSelectorHolder != null)
			{
				// Rebuilt on every call so the list matches the current total. The item text
				// "1".."N" is parsed back as the page number when the selection changes.
				this.PageSelectorHolder.Items.Clear();
				for(int i = 0; i < TotalPagesToShow; i++)
				{					
					this.PageSelectorHolder.Items.Add(string.Format("{0}",i + 1));					
				}
				this.PageSelectorHolder.SelectedIndex = this.CurrentPage - 1;
			}
		}

		private void GeneratePageCount()
		{
			if(PageCountHolder != null)
			{
				PageCountHolder.Visible = this.IsPageCountVisible;
				PageCountHolder.Text = string.Format("{0}",this.TotalPagesToShow);
			}
		}

		//Instead of ImageLinks, now allocating pagers as shown in yahoo
		//and google.
		private void GeneratePagers()
		{	
			if(this.Holder != null)
			{
				this.GeneratePagers(this.Holder);	
			}
		}

		private int PagerSequence 
		{
			// Which block of PagersToShow links holds the current page. Example: page 14 with 10
			// links per block is block 2, which shows links 11 to 20.
			get {return System.Convert.ToInt32(System.Math.Ceiling((double)CurrentPage / (double)PagersToShow));}
		}

		private int NumberOfPagersToGenerate
		{
			get {return PagerSequence * PagersToShow;}
		}

		//The page selector (dropdownlist), count and normal pager visible?
		private bool IsPageSelectorVisible
		{
			// In data-sensitive mode the selector, count and links are hidden only when there is
			// exactly one page. With IsDataSensitive false they always show.
			get {return !this.IsDataSensitive 
					|| !(TotalPagesToShow == 1);}
		}

		private bool IsPageCountVisible
		{
			get {return !this.IsDataSensitive 
					 || !(this.TotalPagesToShow == 1) ;}
		}

		private bool IsPagerVisible
		{
			get {return !IsDataSensitive 
					 || !(this.TotalPagesToShow == 1);}
		}


		//Next/Last/Previous/First visible?



		//Instead of ImageLinks, now allocating pagers as shown in yahoo
		//and google.
		private bool IsPreviousVisible
		{			
			// First and Previous are hidden on page 1 only in data-sensitive mode. Otherwise they
			// stay visible and are just disabled.
			get {return !IsDataSensitive 
					 || !( CurrentPage == 1 );}
		}
	
		//Instead of ImageLinks, now allocating pagers as shown in yahoo
		//and google.
		private bool IsNextVisible
		{			
			get {return !IsDataSensitive 
					 || !( CurrentPage == this.TotalPagesToShow );}
		}

		private void ApplyDataSensitivityRules()
		{
			// Pulls the page back if the total shrank, but not below page 1. Example: page 5 with
			// only 3 pages left becomes page 3. This clamp happens before BindParent reads
			// CurrentPage.
			if(this.TotalPagesToShow < this.CurrentPage)
			{
				this.CurrentPage = System.Math.Max(this.TotalPagesToShow, 1);
			}

			if (FirstButton != null)
			{
				// Disabling the button and making the client onclick return false both keep page 1
				// from posting back to itself.
				FirstButton.Enabled  = !( CurrentPage == 1 );
				if ( CurrentPage == 1 || TotalPagesToShow < 1 )
				{
					FirstButton.Attributes.Add("onclick","return false;");
				}
				else
				{
					FirstButton.Attributes.Add("onclick","return true;");
				}

				//Enabled is less jarring than visible
				FirstButton.Visible = this.IsPreviousVisible;
			}


			if (PreviousButton != null)
			{
				PreviousButton.Enabled  = !( CurrentPage == 1 );
				if ( CurrentPage == 1 || TotalPagesToShow < 1 )
				{
					PreviousButton.Attributes.Add("onclick","return false;");
				}
				else
				{
					PreviousButton.Attributes.Add("onclick","return true;");
				}

				//Enabled is less jarring than visible
				PreviousButton.Visible = this.IsPreviousVisible;
			}


			if (LastButton != null)
			{
				// Last and Next are disabled on the last page, and also when there is at most one
				// page.
				LastButton.Enabled  = !( CurrentPage == TotalPagesToShow || TotalPagesToShow <= 1 );
				if ( CurrentPage == TotalPagesToShow || TotalPagesToShow < 1 )
				{
					LastButton.Attributes.Add("onclick","return false;");
				}
				else
				{
					LastButton.Attributes.Add("onclick","return true;");
				}
			
				//Enabled is less jarring than visible
				LastButton.Visible = this.IsNextVisible;
			}


			if (NextButton != null)
			{
				NextButton.Enabled  = !( CurrentPage == TotalPagesToShow || TotalPagesToShow <= 1 );
				if ( CurrentPage == TotalPagesToShow || TotalPagesToShow < 1 )
				{
					NextButton.Attributes.Add("onclick","return false;");
				}
				else
				{
					NextButton.Attributes.Add("onclick","return true;");
				}

				//Enabled is less jarring than visible
				NextButton.Visible = this.IsNextVisible;
			}
		
			if(PageSelectorHolder != null)
			{				
				// The selector is rebuilt only while it is shown.
				PageSelectorHolder.Visible = this.IsPageSelectorVisible;
				if(this.IsPageSelectorVisible)
				{
					this.GeneratePageSelector();	
				}
			}

			//Page count, hidden by GeneratePageCount when not visible
			this.GeneratePageCount();	
			//Pagers visible
			if(this.IsPagerVisible)
			{
				this.GeneratePagers();	
			}
		}


		
		private void GeneratePageCount(System.Web.UI.WebControls.WebControl control)
		{
		}
		/// <summary>
		/// Draws the links of the current block and stops at the last page. Example: 23 pages, page
		/// 22 and 10 per block gives links 21 to 23. It is cleared first because it runs again on
		/// every page change. Each link's ID is its page number, which Pager_Click parses back.
		/// </summary>
		private void GeneratePagers(System.Web.UI.WebControls.WebControl control)
		{
			control.Controls.Clear();
			//Start at (PagerSequence-1) * ItemsPerPager + 1 ... NumberOfPagersToGenerate

			for (int i = (PagerSequence-1) * PagersToShow + 1; i <= NumberOfPagersToGenerate && i <= TotalPagesToShow; i ++)
			{
				ImageLinkButton aPager = new ImageLinkButton();
				aPager.ImageLinkButtonMode = ImageLinkButtonMode.Text;
				aPager.Text = i.ToString();
				aPager.ID = i.ToString();
				aPager.Click +=	new EventHandler(Pager_Click);
				if (aPager.ID.Equals(this.CurrentPage.ToString()))
				{				
					aPager.MergeStyle(SelectedPagerStyle);
				}
				else
				{
					aPager.MergeStyle(UnSelectedPagerStyle);
				}
				control.Controls.Add(aPager);
				control.Controls.Add(new System.Web.UI.LiteralControl("&nbsp;"));
			}
		}
	
		private void RaiseEvent(EventHandler e, object sender)
		{
			// The sender given is not passed on: this pager is always the sender, with null args.
			this.RaiseEvent(e,this,null);
		}
	
		private void RaiseEvent(EventHandler e, object sender, PageChangedEventArgs args)
		{
			if(e != null)
			{
				e(sender,args);
			}
		}

		private void RaiseEvent(PageDelegate e, object sender)
		{
			this.RaiseEvent(e,this,null);
		}
		private void RaiseEvent(PageDelegate e, object sender, PageChangedEventArgs args)
		{
			if(e != null)
			{
				e(sender, args);
			}
		}

		private void BindParent()
		{
			//use reflection to set the data of our property
			System.Reflection.MethodInfo mfSetDataSource = _datasourceproperty.GetSetMethod();
			// DataSource is set through the setter found in SetupDataSource, using the rows
			// StartRow to ResultsToShow*CurrentPage. Example: page 2 at 10 per page asks for rows
			// 11 to 20.
			mfSetDataSource.Invoke(this.BoundControl,new object[]{Builder.Adapter.GetPagedData(StartRow,(ResultsToShow*CurrentPage))});
		}

		public void SortData(int col, string dir)
		{
			if(this.Builder != null)
			{
				this.Builder.Adapter.SortView(col,dir);
			}
		}

		//$1000000 Question. Does the end user (e.g. page) want to call DataBind
		//Or does the Pager want to do it. This prevents the end user from mucking
		//up the PageDown when binding. We should be able to run with this
		private bool HasParentControlCalledDataBinding
		{
			// Builder is set only by SetupDataSource, so a non-null Builder means data has been
			// supplied.
			get {return !(Builder == null);}
		}

		/// <summary>
		/// The control must expose a public DataSource property, and the source's exact type must
		/// have a registered adapter; otherwise this throws. With bBind false it only records the
		/// total and binds nothing.
		/// </summary>
		public void SetupDataSource(object control, object datasource, bool bBind)
		{
			//Figure out who called us
			Type pType			= control.GetType();
			//is the type registered?
			this._datasourceproperty		= pType.GetProperty("DataSource");
			if(_datasourceproperty == null)
			{
				throw( new System.NotSupportedException("The Pager control"
					+ " doesn't support controls that don't contain a datasource"));
			}
			
			//What about the dataSOURCE?
			//Figure out the source
			this._builder				= Adapters[datasource.GetType()];			
			if(this._builder == null)
			{
				throw(new System.NullReferenceException("There is no adapter installed to handle" +
					" a datasource of type " + datasource.GetType()));
			}
			
			//Patch - Earlier version of this didn't work for XML but now does!
			//Need to do this in this function before we calculate TotalPages
			this._builder.Source			= datasource;

			TotalResults					= this._builder.Adapter.TotalCount;

			// The rules run before BindParent because they may clamp CurrentPage, and CurrentPage
			// decides which rows are fetched.
			if(bBind)
			{
				//Do the pagin
				this.ApplyDataSensitivityRules();
				//IMAP4 distinction is key.
				this.BindParent();
				//Databind funtion call done here for both XML and SQL
				this._boundcontrol.DataBind();
				RaiseEvent(DataUpdate,this);
			}
		
		}

		private void BoundControl_DataBound(object sender, EventArgs e)
		{
		}	

		private void InstantiateTemplate()
		{	
			_container					= new LayoutContainer();

			Layout.InstantiateIn(_container);

			// The layout must supply First, Previous, Next, Last, lblPage and lblOf, because their
			// Text is set below without null checks. Pager, PageCount and PageSelector are
			// optional.
			First						= (ImageLinkButton)_container.FindControl("First");	
			Previous					= (ImageLinkButton)_container.FindControl("Previous");	
			Next						= (ImageLinkButton)_container.FindControl("Next");	
			Last						= (ImageLinkButton)_container.FindControl("Last");	
			
			//Replaced Holder with a panel so we can have an el-cheapo
			//pager for The login dialog
			Holder						= (System.Web.UI.WebControls.Panel)_container.FindControl("Pager");	
			
			PageCountHolder				= (System.Web.UI.WebControls.Label)_container.FindControl("PageCount");	
			
			PageForeTextHolder			= (System.Web.UI.WebControls.Label)_container.FindControl("lblPage");	
			PageForeTextHolder.Text		= ResourceText.GetString("lblPage");
			PageMiddleTextHolder		= (System.Web.UI.WebControls.Label)_container.FindControl("lblOf");	
			PageMiddleTextHolder.Text	= ResourceText.GetString("lblOf");

			PageSelectorHolder			= (System.Web.UI.WebControls.DropDownList)_container.FindControl("PageSelector");	

			First.Text					= ResourceText.GetString("PagingFirst");
			Previous.Text				= ResourceText.GetString("PagingPrevious");
			Next.Text					= ResourceText.GetString("PagingNext");
			Last.Text					= ResourceText.GetString("PagingLast");
					
			//Now we wire the control fairly straightforward

			//These buttons may not exist
			if(First != null)
				First.Click					+= new EventHandler(First_Click);
			if(Last != null)
				Last.Click					+= new EventHandler(Last_Click);
			if(Next != null)
				Next.Click					+= new EventHandler(Next_Click);
			if(Previous != null)
				Previous.Click				+= new EventHandler(Previous_Click);

			if(PageSelectorHolder != null)
				this.PageSelectorHolder.SelectedIndexChanged += new EventHandler(this.PageSelectorHolder_SelectedIndexChanged);
		}



	
		private void Update()
		{
			//Check that we're calling this logic after the DataBind
			if(!this.HasParentControlCalledDataBinding)
			{
				// Before SetupDataSource there is no adapter, so a page change only records
				// CurrentPage.
				return;
			}

			//Do Data Sensitivity Rules get the pagination right for us
			this.ApplyDataSensitivityRules();
			
			//set the value of the bound controls datasource 
			//pass it the results
			//IMAP4 & XML & Other sources
			this.BindParent();
			//DataBind() for all cases
			this._boundcontrol.DataBind();
			

			RaiseEvent(this.DataUpdate,this);
		}
	
		public void GoToPage(int pageNumber)
		{
			//Let the layout change the current pages appearance
			this.CurrentPage = pageNumber;
			// PageChanged is raised before the rebind, so handlers see the new page number while
			// the bound control still holds the old rows.
			RaiseEvent(this.PageChanged,this,new PageChangedEventArgs(this.CurrentPage,PagedEventInvoker.Pager));
			this.Update();
		}
	
		private void Pager_Click(object sender, EventArgs e)
		{
			ImageLinkButton pClicked = (ImageLinkButton)sender;
			GoToPage(int.Parse(pClicked.ID));
		}
	
		private void Next_Click(object sender, EventArgs e)
		{
			// On the last page the page stays the same, but GoToPage still rebinds and raises both
			// events.
			if(CurrentPage < TotalPagesToShow)
				CurrentPage++;

			//call the default pager_Click functionality
			GoToPage(CurrentPage);
		}
	
		private void Previous_Click(object sender, EventArgs e)
		{
			if(CurrentPage > 1)
				CurrentPage--;
			
			//call the default pager_Click functionality
			GoToPage(CurrentPage);
		}
	
		private void First_Click(object sender, EventArgs e)
		{				
			GoToPage(1);
		}
	
		private void Last_Click(object sender, EventArgs e)
		{				
			GoToPage(TotalPagesToShow);
		}

		private void PageSelectorHolder_SelectedIndexChanged(object sender, EventArgs e)
		{
			System.Web.UI.WebControls.DropDownList thisDrop = (System.Web.UI.WebControls.DropDownList)sender;
			if(thisDrop != null)
			{
				// The posted value is the 1-based page number text written by
				// GeneratePageSelector. SelectedValue is not read, since a rebuild of the list
				// during Load resets it to the current page.
				this.GoToPage(int.Parse(Page.Request.Form[thisDrop.UniqueID]));
			}
		}
		//End Impl
	}
}
