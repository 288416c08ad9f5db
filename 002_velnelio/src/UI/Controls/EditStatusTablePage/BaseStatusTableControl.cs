namespace velnelio.UI.Controls.EditStatusTablePage {
  #region Using directives

  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.Web;
  using System.Web.UI;
  using System.Web.UI.WebControls;
  using System.Web.UI.HtmlControls;
  using System.Text.RegularExpressions;

  using velnelio;
  using velnelio.Business;
  using velnelio.Data;

  using BaseClasses;
  using BaseClasses.Utils;
  using BaseClasses.Data;
  using BaseClasses.Web.UI.WebControls;
  
  #endregion

  
  
  
  
  /// <summary>
  ///   Base class for StatusTableControl. Do not put custom code or override methods in this class.
  ///   Any custom code should be added to the StatusTableControl class.
  /// </summary>
  public class BaseStatusTableControl : BaseApplicationTableControl {

    private string _DeletedRecordIds;
    private int _PageSize;
    private int _PageIndex;
    private int _TotalRecords;
    private int _TotalPages;
    private bool _DisplayLastPage;
    private bool _DataChanged;
    private bool _ResetData;
    private int _AddNewRecord;
    private OrderBy _CurrentSortOrder;
    private StatusRecord[] _DataSource;
        
    #region Constructor
    
    public BaseStatusTableControl()  {
      this.Init += new EventHandler(Control_Init);
      this.Load += new EventHandler(Control_Load);
      this.PreRender += new EventHandler(Control_PreRender);
    }
    
    protected virtual void Control_Init(object sender, System.EventArgs e) {

      // Setup default pagination settings.
      if (this.InSession(this, "Order_By")) {
        this.CurrentSortOrder = OrderBy.FromXmlString(this.GetFromSession(this, "Order_By", null));
      } else {
        this.CurrentSortOrder = new OrderBy(true, true);
      }
      this.PageSize = Convert.ToInt32(this.GetFromSession(this, "Page_Size", "10"));
      this.PageIndex = Convert.ToInt32(this.GetFromSession(this, "Page_Index", "0"));
      
      this.ClearControlsFromSession();
    }

    protected virtual void Control_Load(object sender, System.EventArgs e) {
      this.SaveControlsToSession_Ajax();
    }
    
    
    #endregion
    
    #region Event Handlers
    
    
    

    public virtual void LoadData() {
      try {
        WhereClause wc = this.CreateWhereClause();
        if (wc != null && !wc.RunQuery) {
          // Initialize an empty array of records
          ArrayList alist = new ArrayList(0);
          this.DataSource = (StatusRecord[]) alist.ToArray(Type.GetType("velnelio.Business.StatusRecord"));

          this.AddNewRecords();
          return;
        }

        OrderBy orderBy = CreateOrderBy();

        
      this.GetPageSize();

        int recordCount =BaseStatusTable.GetRecordCount(wc);

      this.TotalRecords = recordCount;

      if (this.TotalPages <= 0 || this.PageIndex < 0) {
        this.PageIndex = 0;
      } else if (this.DisplayLastPage || this.PageIndex >= this.TotalPages) {
        this.PageIndex = this.TotalPages - 1;
      }


        if (recordCount <= 0) {
          // Initialize an empty array of records
          ArrayList alist = new ArrayList(0);
          this.DataSource = (StatusRecord[]) alist.ToArray(Type.GetType("velnelio.Business.StatusRecord"));
        } else if (this.AddNewRecord > 0) {
          // Save the new record information so that it isn't reset by the Datasource call below.
          ArrayList recs = new ArrayList(0);
          StatusTableControlRow[] rows = this.GetRecordControls();
          for(int i = 0; i < rows.Length; i++) {
            if (!rows[i].IsNewRecord) {
              rows[i].DataSource = rows[i].GetRecord();
              rows[i].GetUIData();
              recs.Add(rows[i].DataSource);
            }
          }
          this.DataSource = (StatusRecord[]) recs.ToArray(Type.GetType("velnelio.Business.StatusRecord"));

        } else {
          this.DataSource = BaseStatusTable.GetRecords(wc, orderBy, this.PageIndex, this.PageSize);
        }

        this.AddNewRecords();
      } catch (Exception ex) {
        throw ex;
      }
    }

    public override void DataBind() {
      base.DataBind();

      // Make sure that the DataSource is initialized.
      if (this.DataSource == null) {
        return;
      }

      this.BindPaginationControls();

      // Bind the repeater with the list of records to expand the UI.
      System.Web.UI.WebControls.Repeater rep = (System.Web.UI.WebControls.Repeater)(this.FindControl("StatusTableControlRepeater"));
      rep.DataSource = this.DataSource;
      rep.DataBind();

      int index = 0;
      foreach (System.Web.UI.WebControls.RepeaterItem itemTemplate in rep.Items)
      {
        // Loop through all rows in the table, set its DataSource and call DataBind().
        StatusTableControlRow recControl = (StatusTableControlRow)(itemTemplate.FindControl("StatusTableControlRow"));
        recControl.DataSource = this.DataSource[index];
        recControl.DataBind();
        recControl.Visible = !this.InDeletedRecordIds(recControl);
        index++;
      }

      
    }


    protected virtual void BindPaginationControls() {

    }

    public virtual void SaveData() {
      foreach (StatusTableControlRow recCtl in this.GetRecordControls())
      {
        if (this.InDeletedRecordIds(recCtl)) 
        {
          recCtl.Delete();
        }
        else {
          if (recCtl.Visible)
          {
            recCtl.SaveData();
          }
        }
      }

      this.DataChanged = true;
      this.ResetData = true;
    }

    public virtual OrderBy CreateOrderBy() {
      return CurrentSortOrder;
    }

    
    public virtual WhereClause CreateWhereClause() {
      
      velnelio.Business.StatusTable.Instance.InnerFilter = null;
      WhereClause wc = new WhereClause();
      // CreateWhereClause() Compose the WHERE clause consiting of:
      // 1. Static clauses defined at design time.
      // 2. User selected search criteria.
      
      return wc;
    }

    public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators) {
      
      velnelio.Business.StatusTable.Instance.InnerFilter = null;
      WhereClause wc = new WhereClause();
      // CreateWhereClause(searchText, fromSearchControl, AutoTypeAheadSearch, CreateWordSeparators) Compose the WHERE clause consiting of:
      // 1. Static clauses defined at design time.
      // 2. User selected search criteria.
      
      string appVitualPath = (string)HttpContext.Current.Session["AppRelatvieVirtualPath"];
      return wc;
    }

    public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList){
      int foundtext = StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText));
      bool addItem = false;
      bool addItemToList = false;
      string resultString = null;
      
      // find the right position to extract the resultitem to be displayed    
      if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && foundtext != 0)
      {
        Regex rg = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
        if (rg.IsMatch(resultItem))
        {
           foundtext = rg.Match(resultItem).Index;  
           addItem = true; 
        }
        
        if(foundtext >= 0 && resultItem[foundtext].ToString() != " ")
        {
          Regex rgCheck = new Regex("\\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
          if (rgCheck.IsMatch(resultItem))
          {
            foundtext = rgCheck.Match(resultItem).Index;  
            addItem = true; 
          }
        }
      }

      if (foundtext == 0 || addItem || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
      {
        if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
        {
          Regex rg = new Regex("\\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
          if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring") ) 
          {
            if (rg.IsMatch(resultItem))
            {
              foundtext = rg.Match(resultItem).Index; 
              addItem = true; 
            }
          }
          if ((resultItem.Length - foundtext) <= columnLength)
          {
             if (foundtext == 0)
             {
               resultString = resultItem;
             }
             else
             {
               resultString = "..." + resultItem.Substring(foundtext, (resultItem.Length - foundtext));  
             }
          }
          else
          {
            if (foundtext == 0)
            {
              resultString = resultItem.Substring(foundtext,(columnLength - 3)) + "...";
            }
            else
            {
              resultString = "..." + resultItem.Substring(foundtext, (columnLength - 6)) + "...";
            }
           }
        }
        else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
        {
          int middle = columnLength/2;
          if (resultItem.Length <= columnLength)
            resultString = resultItem;
          else if (foundtext + prefixText.Length == columnLength)
            resultString = resultItem.Substring(0, columnLength) + "...";
          else if ((resultItem.Length - foundtext) < (columnLength - middle))
            resultString = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);
          else if ( foundtext <= middle)
            resultString = resultItem.Substring(0, columnLength) + "...";
          else
            resultString = "..." + resultItem.Substring((foundtext - middle), columnLength) + "...";
        }
        else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
        {
          Regex rg = new Regex ("\\s", RegexOptions.IgnoreCase);
          if (rg.IsMatch(resultItem, (foundtext + 1)))
            foundtext = rg.Match(resultItem, (foundtext + 1)).Index;
          else
            foundtext = resultItem.Length;
          
          if (foundtext > resultItem.Length)  
            foundtext = resultItem.Length;
          
          if (foundtext <= columnLength)
          {
            if (foundtext == resultItem.Length)
              resultString = resultItem.Substring(0, foundtext);
            else
              resultString = resultItem.Substring(0, foundtext) + "...";
          }
          else
          {
            if (foundtext == resultItem.Length)
              resultString = "..." + resultItem.Substring(foundtext - (columnLength - 3), columnLength - 3);
            else
              resultString = "..." + resultItem.Substring(foundtext - (columnLength - 6), columnLength - 6) + "...";
          }
        }
        int foundIndex = resultString.IndexOf(prefixText, StringComparison.InvariantCultureIgnoreCase);
        if (foundIndex < 0) foundIndex = 0;
        Regex r = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase );
        int enterInd = -1;
        if (r.IsMatch(resultString, foundIndex))
          enterInd = r.Match(resultString, foundIndex).Index;
        if (enterInd > -1)
        {
          if (resultString.EndsWith("..."))
            resultString = resultString.Substring(0, enterInd) + "...";
          else
            resultString = resultString.Substring(0, enterInd);
        }

        Regex newlineBefore = new Regex("(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft ); 
        int newlineBeforeIndex = -1;
        if (newlineBefore.IsMatch(resultString, foundIndex)){
          newlineBeforeIndex = newlineBefore.Match(resultString, foundIndex).Index;
        }
        if (newlineBeforeIndex > -1) {
            if (resultString.StartsWith("...")){
                resultString = "..." + resultString.Substring(newlineBeforeIndex + newlineBefore.Match(resultString, foundIndex).Length);
            } else {
                resultString = resultString.Substring(newlineBeforeIndex + newlineBefore.Match(resultString, foundIndex).Length);
            }
        }

        if (resultString != null && !resultList.Contains(resultString))
        {
          resultList.Add(resultString);
          addItemToList = true;
        }
      }
      return addItemToList;
    }

    protected virtual void GetPageSize() {
      
    }
    
    protected virtual void AddNewRecords() {
      ArrayList newRecordList = new ArrayList();

      // loop thru all the records in the grid
      if (!this.ResetData) {
        System.Web.UI.WebControls.Repeater repItem = (System.Web.UI.WebControls.Repeater)(this.FindControl("StatusTableControlRepeater"));
        foreach (System.Web.UI.WebControls.RepeaterItem itemTemplate in repItem.Items)
        {
          // Loop through all rows in the table, set its DataSource and call DataBind().
          StatusTableControlRow recControl = (StatusTableControlRow)(itemTemplate.FindControl("StatusTableControlRow"));
          if (recControl.Visible && recControl.IsNewRecord) {
            StatusRecord rec = new StatusRecord();
          if ((recControl.Status.Text != "") 
) {
          #if (!StatusTableControlRow_Status_IsReadOnly)
            rec.Parse(recControl.Status.Text, StatusTable.Status);
          #endif
          }
          newRecordList.Add(rec);
          }
        }
      }
      // add the new records to the array list that will be used as the data source.
      for (int i = 1; i <= this.AddNewRecord; i++) {
        newRecordList.Insert(0, new StatusRecord());
      }

      this.AddNewRecord = 0;
      // now add any existing records to the array list;
      if (newRecordList.Count > 0) {
        ArrayList finalRecordList = new ArrayList((ICollection) this.DataSource);
        finalRecordList.InsertRange(0, newRecordList);
        this.DataSource = (StatusRecord[]) finalRecordList.ToArray(Type.GetType("velnelio.Business.StatusRecord"));
      }

    }
    
    public void AddToDeletedRecordIds(StatusTableControlRow rec)
    {
      if (rec.IsNewRecord)
      {
        return;
      }

      if (this.DeletedRecordIds != null && this.DeletedRecordIds.Length > 0)
      {
        this.DeletedRecordIds += ",";
      }
      
      this.DeletedRecordIds += "[" + rec.RecordUniqueId + "]";
    }

    private bool InDeletedRecordIds(StatusTableControlRow rec)
    {
      if (this.DeletedRecordIds == null || this.DeletedRecordIds.Length == 0)
      {
        return false;
      }
      
      return (this.DeletedRecordIds.IndexOf("[" + rec.RecordUniqueId + "]") >= 0);
    }

    public string DeletedRecordIds
    {
      get {
        return this._DeletedRecordIds;
      }
      set {
        this._DeletedRecordIds = value;
      }
    }
      
    #endregion

    #region Page_ methods
    
    //Control Prerender
    private void Control_PreRender(object sender, System.EventArgs e) {
      try { 
        DbUtils.StartTransaction();

        if (!this.Page.ErrorOnPage && (this.Page.IsPageRefresh || 
                                       this.DataChanged || 
                                       this.ResetData)) {
          this.LoadData();
          this.DataBind();
        }
      } catch (Exception ex) {
        BaseClasses.Utils.MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
      } finally {
        DbUtils.EndTransaction();
      }
    }

    protected override void SaveControlsToSession() {
      base.SaveControlsToSession();
      
      // Save table control properties to the session.
      if (this.CurrentSortOrder != null) {
        this.SaveToSession(this, "Order_By", this.CurrentSortOrder.ToXmlString());
      }
      this.SaveToSession(this, "Page_Index", this.PageIndex.ToString());
      this.SaveToSession(this, "Page_Size", this.PageSize.ToString());

      this.SaveToSession(this, "DeletedRecordIds", this.DeletedRecordIds);
    }

    protected void SaveControlsToSession_Ajax() {
      HttpContext.Current.Session["AppRelatvieVirtualPath"] = this.Page.AppRelativeVirtualPath;
    }

    protected override void ClearControlsFromSession() {
      base.ClearControlsFromSession();
      
      // Clear table control properties from the session.
      this.RemoveFromSession(this, "Order_By");
      this.RemoveFromSession(this, "Page_Index");
      this.RemoveFromSession(this, "Page_Size");

      this.RemoveFromSession(this, "DeletedRecordIds");
    }

    //'  Load control properties from ViewState;
    protected override void LoadViewState(Object savedState) {
      base.LoadViewState(savedState);
      
      string orderByStr = (string)ViewState["StatusTableControl_OrderBy"];
      if (orderByStr != null && orderByStr.Length > 0) {
        this.CurrentSortOrder = OrderBy.FromXmlString(orderByStr);
      } else {
        this.CurrentSortOrder = new OrderBy(true, true);
      }
      
      if (ViewState["Page_Index"] != null)
        this.PageIndex = (int)ViewState["Page_Index"];
      if (ViewState["Page_Size"] != null)
        this.PageSize = (int)ViewState["Page_Size"];

      this.DeletedRecordIds = (string)this.ViewState["DeletedRecordIds"];
    }

    //'  Save control properties into ViewState
    protected override Object SaveViewState()  {
      if (this.CurrentSortOrder != null) {
        this.ViewState["StatusTableControl_OrderBy"] = this.CurrentSortOrder.ToXmlString();
      }
      
      ViewState["Page_Index"] = this.PageIndex;
      ViewState["Page_Size"] = this.PageSize;
      this.ViewState["DeletedRecordIds"] = this.DeletedRecordIds;
      return (base.SaveViewState());
    }

    #endregion

    #region Properties

    public  int PageSize  {
      get {
        return this._PageSize;
      }
      set {
        this._PageSize = value;
      }
    }

  
    public  int PageIndex {
      get {
        return this._PageIndex;
      }
      set {
        this._PageIndex = value;
      }
    }
  
    public  int TotalRecords  {
      get {
        return this._TotalRecords;
      }
      set {
        if (this.PageSize > 0)
          this.TotalPages = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(value) / Convert.ToDouble(this.PageSize)));
        this._TotalRecords = value;
      }
    }
  
    public  int TotalPages  {
      get {
        return this._TotalPages;
      }
      set {
        this._TotalPages = value;
      }
    }
  
    public bool DisplayLastPage   {
      get {
        return this._DisplayLastPage;
      }
      set {
        this._DisplayLastPage = value;
      }
    }

    public bool DataChanged   {
      get {
        return this._DataChanged;
      }
      set {
        this._DataChanged = value;
      }
    }

    public bool ResetData   {
      get {
        return this._ResetData;
      }
      set {
        this._ResetData = value;
      }
    }

    public int AddNewRecord   {
      get {
        return this._AddNewRecord;
      }
      set {
        this._AddNewRecord = value;
      }
    }
  
    public OrderBy CurrentSortOrder  {
      get {
        return this._CurrentSortOrder;
      }
      set {
        this._CurrentSortOrder = value;
      }
    }
  
    public StatusRecord[] DataSource  {
      get {
        return this._DataSource;
      }
      set {
        this._DataSource = value;
      }
    }

    
    public System.Web.UI.WebControls.Literal StatusLabel1 {	
      get { 
        return (System.Web.UI.WebControls.Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "StatusLabel1"); 
      } 
    } 
    

    
    public System.Web.UI.WebControls.Literal StatusTitle {	
      get { 
        return (System.Web.UI.WebControls.Literal)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "StatusTitle"); 
      } 
    } 
    

    
    public System.Web.UI.WebControls.CheckBox StatusToggleAll {	
      get { 
        return (System.Web.UI.WebControls.CheckBox)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "StatusToggleAll"); 
      } 
    } 
    

    
    public System.Web.UI.WebControls.Label StatusTotalItems {	
      get { 
        return (System.Web.UI.WebControls.Label)BaseClasses.Utils.MiscUtils.FindControlRecursively(this, "StatusTotalItems"); 
      } 
    } 
    

    #endregion

    #region Helper Functions

    public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt) {
      bool needToProcess = AreAnyUrlParametersForMe(url, arg);
      if (needToProcess) {
        StatusTableControlRow recCtl = this.GetSelectedRecordControl();
        if(recCtl == null && url.IndexOf("{") >= 0) {
          // No record is selected, and we need one.
          throw new Exception(this.Page.GetResourceValue("Err:NoRecSelected", "velnelio"));
        }

        StatusRecord rec = null;
        if(recCtl != null) {
          rec = recCtl.GetRecord();
        }
        return ModifyRedirectUrl(url, arg, rec, bEncrypt);
      }
      return url;
    }

    /// <Summary>
    /// Returns the index of the checked row in the grid.
    /// </Summary>
    /// <Returns>
    /// Index of the checked row in the grid.
    /// </Returns>
    public int GetSelectedRecordIndex()
    {
      int counter = 0;
      foreach (StatusTableControlRow recControl in this.GetRecordControls()) {
        if (recControl.StatusRecordRowSelection.Checked) {
          return counter;
        }
        counter += 1;
      }
      return -1;
    }
    
    /// <Summary>
    /// Returns the StatusTableControlRow that is currently checked.
    /// Returns null if none of the rows are selected
    /// </Summary>
    /// <Returns>
    /// StatusTableControlRow.
    /// </Returns>
    public StatusTableControlRow GetSelectedRecordControl()
    {
      StatusTableControlRow[] selectedList = this.GetSelectedRecordControls();
      if(selectedList.Length == 0) {
        return null;
      }
      return selectedList[0];
    }

    /// <Summary>
    /// Returns an array of StatusTableControlRow objects that are currently checked.
    /// </Summary>
    /// <Returns>
    /// Array of StatusTableControlRow objects.
    /// </Returns>
    public StatusTableControlRow[] GetSelectedRecordControls()
    {
      ArrayList selectedList = new ArrayList(25);
      foreach (StatusTableControlRow recControl in this.GetRecordControls()) {
        if (recControl.StatusRecordRowSelection.Checked) {
          selectedList.Add(recControl);
        }
      }
      return (StatusTableControlRow[]) selectedList.ToArray(Type.GetType("velnelio.UI.Controls.EditStatusTablePage.StatusTableControlRow"));
    }
    
    
    
    
    public virtual void DeleteSelectedRecords(bool deferDeletion)
    {
      StatusTableControlRow[] recList = this.GetSelectedRecordControls();
      if (recList.Length == 0) {
        throw new Exception(this.Page.GetResourceValue("Err:NoRecSelected", "velnelio"));
      }
      
      foreach (StatusTableControlRow recCtl in recList)
      {
       
        if (deferDeletion) {
          
          if (!recCtl.IsNewRecord) {
            this.AddToDeletedRecordIds(recCtl); 
          }

          recCtl.Visible = false;

          recCtl.StatusRecordRowSelection.Checked = false;
          
        } else {
          
          //Perform Delete on Record
          recCtl.Delete();
        
          this.DataChanged = true;
          this.ResetData = true;
        }
      }
    }

    /// <summary>
    /// Returns an array of all StatusTableControlRow
    /// </summary>
    /// <returns> Array of StatusTableControlRow objects.</returns>
    public StatusTableControlRow[] GetRecordControls()
    {
      ArrayList recList = new ArrayList();
      System.Web.UI.WebControls.Repeater repItem = (System.Web.UI.WebControls.Repeater)(this.FindControl("StatusTableControlRepeater"));

      foreach (System.Web.UI.WebControls.RepeaterItem itemTemplate in repItem.Items)
      {
        StatusTableControlRow recControl = (StatusTableControlRow)(itemTemplate.FindControl("StatusTableControlRow"));
          recList.Add(recControl);
      }

      return (StatusTableControlRow[])recList.ToArray(Type.GetType("velnelio.UI.Controls.EditStatusTablePage.StatusTableControlRow"));
    }
    #endregion

    //Return a reference to the Page
    public new BaseApplicationPage Page {
      get {
        return ((BaseApplicationPage)base.Page);
      }
    }

  }

}
