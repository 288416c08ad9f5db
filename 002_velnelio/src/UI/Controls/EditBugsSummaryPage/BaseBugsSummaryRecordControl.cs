/*
 * Drives an ASP.NET record form that edits one BugsSummary row through text boxes, a rich-text
 * editor, a file upload and seven drop-down lists filled from lookup tables. At PreRender the
 * control loads the row and binds it whenever the page is refreshed or the DataChanged or
 * ResetData flags are set. It loads the row by the key kept in view state, or by the "BugsSummary"
 * query-string value, or it starts a new record. SaveData reloads the row and compares its
 * checksum with the one captured at the first bind, then copies the posted values into it, saves
 * it and sets the flags so the next PreRender rebinds. IsNewRecord, CheckSum and RecordUniqueId
 * survive postbacks through view state, while DataSource is rebuilt on each request.
 * FormatSuggestions is a separate helper that trims a matching item into a short type-ahead
 * display string.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Serialization;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;

using velnelio.Business;

namespace velnelio.UI.Controls.EditBugsSummaryPage
{
// Esto define el registro enlazado a datos y otros controles en esta página.
// Se comprueba la clase BaseBugsSummaryRecordControl para las definiciones.

public  class BaseBugsSummaryRecordControl : BaseApplicationRecordControl
{
        /// <summary>
        /// Only subscribes the Init, Load and PreRender handlers; all wiring and data work happens
        /// later in the page life cycle, inside those handlers.
        /// </summary>
        public BaseBugsSummaryRecordControl()
        {
            this.Init += Control_Init;
            this.Load += Control_Load;
            this.PreRender += Control_PreRender;
        }

        /// <summary>
        /// For each add-record image button, adds two query parameters to the button's RedirectUrl
        /// attribute: Target, set to the UniqueID of the matching drop-down, and DFKA, set to the
        /// lookup column that the drop-down displays. For the Assigned pair, a RedirectUrl of "X"
        /// becomes "X?Target=&lt;Assigned.UniqueID&gt;&amp;DFKA=UserName". The button then gets an
        /// onClick script that opens that URL. The same steps repeat for all seven pairs, and the
        /// handlers for the buttons' clicks and the drop-downs' selection changes are attached.
        /// </summary>
        protected virtual void Control_Init(object sender, System.EventArgs e)
        {
      
            // Elementos WebControl

            // Establecer los atributos de AssignedAddRecordLink
            this.AssignedAddRecordLink.Attributes["RedirectUrl"] = this.AssignedAddRecordLink.Attributes["RedirectUrl"] + "?Target=" + this.Assigned.UniqueID + "&DFKA=UserName";
            // The script opens the target page in a new 900x700 window and returns false, so the
            // browser does not submit the form when it runs. The server Click handler attached
            // next runs only when the button does post back.
            this.AssignedAddRecordLink.Attributes["onClick"] = "window.open('" + this.AssignedAddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
            this.AssignedAddRecordLink.Click  += new ImageClickEventHandler(this.AssignedAddRecordLink_Click);

            // Establecer los atributos de FixedByAddRecordLink
            this.FixedByAddRecordLink.Attributes["RedirectUrl"] = this.FixedByAddRecordLink.Attributes["RedirectUrl"] + "?Target=" + this.FixedBy.UniqueID + "&DFKA=UserName";
            this.FixedByAddRecordLink.Attributes["onClick"] = "window.open('" + this.FixedByAddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
            this.FixedByAddRecordLink.Click  += new ImageClickEventHandler(this.FixedByAddRecordLink_Click);

            // Establecer los atributos de PriorityIDAddRecordLink
            this.PriorityIDAddRecordLink.Attributes["RedirectUrl"] = this.PriorityIDAddRecordLink.Attributes["RedirectUrl"] + "?Target=" + this.PriorityID.UniqueID + "&DFKA=PriorityLevel";
            this.PriorityIDAddRecordLink.Attributes["onClick"] = "window.open('" + this.PriorityIDAddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
            this.PriorityIDAddRecordLink.Click  += new ImageClickEventHandler(this.PriorityIDAddRecordLink_Click);

            // Establecer los atributos de StatusIDAddRecordLink
            this.StatusIDAddRecordLink.Attributes["RedirectUrl"] = this.StatusIDAddRecordLink.Attributes["RedirectUrl"] + "?Target=" + this.StatusID.UniqueID + "&DFKA=Status";
            this.StatusIDAddRecordLink.Attributes["onClick"] = "window.open('" + this.StatusIDAddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
            this.StatusIDAddRecordLink.Click  += new ImageClickEventHandler(this.StatusIDAddRecordLink_Click);

            // Establecer los atributos de TaskIDAddRecordLink
            this.TaskIDAddRecordLink.Attributes["RedirectUrl"] = this.TaskIDAddRecordLink.Attributes["RedirectUrl"] + "?Target=" + this.TaskID.UniqueID + "&DFKA=TaskID";
            this.TaskIDAddRecordLink.Attributes["onClick"] = "window.open('" + this.TaskIDAddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
            this.TaskIDAddRecordLink.Click  += new ImageClickEventHandler(this.TaskIDAddRecordLink_Click);

            // Establecer los atributos de TestCaseIDAddRecordLink
            this.TestCaseIDAddRecordLink.Attributes["RedirectUrl"] = this.TestCaseIDAddRecordLink.Attributes["RedirectUrl"] + "?Target=" + this.TestCaseID.UniqueID + "&DFKA=TestCaseName";
            this.TestCaseIDAddRecordLink.Attributes["onClick"] = "window.open('" + this.TestCaseIDAddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
            this.TestCaseIDAddRecordLink.Click  += new ImageClickEventHandler(this.TestCaseIDAddRecordLink_Click);

            // Establecer los atributos de UserId1AddRecordLink
            this.UserId1AddRecordLink.Attributes["RedirectUrl"] = this.UserId1AddRecordLink.Attributes["RedirectUrl"] + "?Target=" + this.UserId1.UniqueID + "&DFKA=UserName";
            this.UserId1AddRecordLink.Attributes["onClick"] = "window.open('" + this.UserId1AddRecordLink.Attributes["RedirectUrl"] + "','_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;";
            this.UserId1AddRecordLink.Click  += new ImageClickEventHandler(this.UserId1AddRecordLink_Click);

            // Establecer los eventos de selección de cambio de elementos de control de la lista
            this.Assigned.SelectedIndexChanged += new System.EventHandler(this.Assigned_SelectedIndexChanged);
            this.FixedBy.SelectedIndexChanged += new System.EventHandler(this.FixedBy_SelectedIndexChanged);
            this.PriorityID.SelectedIndexChanged += new System.EventHandler(this.PriorityID_SelectedIndexChanged);
            this.StatusID.SelectedIndexChanged += new System.EventHandler(this.StatusID_SelectedIndexChanged);
            this.TaskID.SelectedIndexChanged += new System.EventHandler(this.TaskID_SelectedIndexChanged);
            this.TestCaseID.SelectedIndexChanged += new System.EventHandler(this.TestCaseID_SelectedIndexChanged);
            this.UserId1.SelectedIndexChanged += new System.EventHandler(this.UserId1_SelectedIndexChanged);
        }

        /// <summary>
        /// Intentionally empty; loading and binding are deferred to Control_PreRender so that they
        /// run after postback events such as SaveData have set DataChanged or ResetData.
        /// </summary>
        protected virtual void Control_Load(object sender, EventArgs e)
        {
        
        }

        /// <summary>
        /// Chooses DataSource by one of three paths. If a key is held in view state, the row is
        /// fetched by it. If the where clause is null or not meant to run, a blank new record is
        /// used. Otherwise the first row matching the clause is fetched. The key path takes
        /// priority, so after the first bind a postback never consults the query string again.
        /// </summary>
        public virtual void LoadData()
        {
          
            if (this.RecordUniqueId != null && this.RecordUniqueId.Length > 0) {
                this.DataSource = BugsSummaryTable.GetRecord(this.RecordUniqueId, true);
                return;
            }

            // Formar el WHERE de la clausula SQL con el fin de recuperar los datos para este control.
            WhereClause wc = this.CreateWhereClause();
            
            // CreateWhereClause in this class either throws or returns a runnable clause, so this
            // branch only applies when an override returns null or a clause with RunQuery false.
            if (wc == null || ! wc.RunQuery) {
                // Sin filtro que ejecutar; se crea un registro nuevo
                this.DataSource = new BugsSummaryRecord();
                return;
            }
                // Recuperar el registro.
            BugsSummaryRecord[] recList = BugsSummaryTable.GetRecords(wc, null, 0, 2);
            if (recList.Length == 0) {
                throw new Exception(Page.GetResourceValue("Err:NoRecRetrieved", "velnelio"));
            }
            // The found row is fetched again by its XML key. This key form is the one DataBind
            // stores in RecordUniqueId, so later requests take the key path above.
            this.DataSource = BugsSummaryTable.GetRecord(recList[0].GetID().ToXmlString(), true);
        }

        /// <summary>
        /// Copies DataSource into the controls after base.DataBind runs; with no DataSource it
        /// stops and leaves the controls as they are. Text fields show the record's formatted value
        /// or, when it has none, the column's formatted default. Drop-downs make a three-way
        /// choice: the record's value, the column default for a record not yet created, or no
        /// selection for a stored record whose value is empty. Every list is capped at 100 lookup
        /// rows.
        /// </summary>
        public override void DataBind()
        {
            base.DataBind();

            // Asegúrese de que la fuente de datos está inicializada.
            if (this.DataSource == null) {
                return;
            }

            // The checksum is captured only when CheckSum is blank. The value from the first bind
            // therefore survives later rebinds through view state and is what SaveData compares
            // against. SaveData clears it to "" after a save so that the next bind captures the
            // saved row's checksum.
            if (this.DataSource.GetCheckSumValue() != null) {
                if (this.CheckSum == null || this.CheckSum.Trim().Length == 0) {
                    this.CheckSum = this.DataSource.GetCheckSumValue().Value;
                }
            }
            // With no value on a created record, null is passed, so no item is selected and the
            // leading please-select item is what the list shows.
            if (this.DataSource.AssignedSpecified) {
                this.PopulateAssignedDropDownList(this.DataSource.Assigned.ToString(), 100);
            } else if (! this.DataSource.IsCreated){
                this.PopulateAssignedDropDownList(BugsSummaryTable.Assigned.DefaultValue, 100);
            } else {
                this.PopulateAssignedDropDownList(null, 100);
            }
            
            // The Date0 column is bound to the Date1 text box. Unlike the drop-downs, text fields
            // fall back to the column default even for stored records that have no value.
            if (this.DataSource.Date0Specified) {
                string formattedValue = this.DataSource.Format(BugsSummaryTable.Date0);
                this.Date1.Text = formattedValue;
            } else {
                this.Date1.Text = BugsSummaryTable.Date0.Format(BugsSummaryTable.Date0.DefaultValue);
            }

            if (this.DataSource.DescriptionSpecified) {
                string formattedValue = this.DataSource.Format(BugsSummaryTable.Description);
                this.Description.Text = formattedValue;
            } else {
                this.Description.Text = BugsSummaryTable.Description.Format(BugsSummaryTable.Description.DefaultValue);
            }
                        // le da formato a la fecha
            
            this.Date1.Attributes.Add("onfocus", "toggleEnableDisableDateFormatter(this, '" + CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.Replace("'", "").ToLower() + "');");
            // Both client scripts receive the current culture's short date pattern with
            // apostrophes removed and lowercased, for example "M/d/yyyy" becomes "m/d/yyyy".
            // Removing apostrophes keeps the pattern from ending the single-quoted JavaScript
            // string it is embedded in.
            this.Date1.Attributes.Add("onblur", "presubmitDateValidation(this, '" + CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.Replace("'", "").ToLower() + "');");
            if (this.DataSource.EnvironmentSpecified) {
                string formattedValue = this.DataSource.Format(BugsSummaryTable.Environment);
                this.Environment.Text = formattedValue;
            } else {
                this.Environment.Text = BugsSummaryTable.Environment.Format(BugsSummaryTable.Environment.DefaultValue);
            }
            if (this.DataSource.FixedBySpecified) {
                this.PopulateFixedByDropDownList(this.DataSource.FixedBy.ToString(), 100);
            } else if (! this.DataSource.IsCreated){
                this.PopulateFixedByDropDownList(BugsSummaryTable.FixedBy.DefaultValue, 100);
            } else {
                this.PopulateFixedByDropDownList(null, 100);
            }
            // Note is a rich-text editor whose content is set through Value rather than Text. Both
            // branches set its DefaultLanguage to the current UI culture name, for example
            // "es-ES".
            if (this.DataSource.NoteSpecified) {
                string formattedValue = this.DataSource.Format(BugsSummaryTable.Note);
                this.Note.Value = formattedValue;
                this.Note.DefaultLanguage = Thread.CurrentThread.CurrentUICulture.Name;
            } else {
                this.Note.DefaultLanguage = Thread.CurrentThread.CurrentUICulture.Name;
                this.Note.Value = BugsSummaryTable.Note.Format(BugsSummaryTable.Note.DefaultValue);
            }
            if (this.DataSource.PriorityIDSpecified) {
                this.PopulatePriorityIDDropDownList(this.DataSource.PriorityID.ToString(), 100);
            } else if (! this.DataSource.IsCreated){
                this.PopulatePriorityIDDropDownList(BugsSummaryTable.PriorityID.DefaultValue, 100);
            } else {
                this.PopulatePriorityIDDropDownList(null, 100);
            }
            if (this.DataSource.StatusIDSpecified) {
                this.PopulateStatusIDDropDownList(this.DataSource.StatusID.ToString(), 100);
            } else if (! this.DataSource.IsCreated){
                this.PopulateStatusIDDropDownList(BugsSummaryTable.StatusID.DefaultValue, 100);
            } else {
                this.PopulateStatusIDDropDownList(null, 100);
            }
            if (this.DataSource.StepsToReproduceSpecified) {
                string formattedValue = this.DataSource.Format(BugsSummaryTable.StepsToReproduce);
                this.StepsToReproduce.Text = formattedValue;
            } else {
                this.StepsToReproduce.Text = BugsSummaryTable.StepsToReproduce.Format(BugsSummaryTable.StepsToReproduce.DefaultValue);
            }
            if (this.DataSource.TaskIDSpecified) {
                this.PopulateTaskIDDropDownList(this.DataSource.TaskID.ToString(), 100);
            } else if (! this.DataSource.IsCreated){
                this.PopulateTaskIDDropDownList(BugsSummaryTable.TaskID.DefaultValue, 100);
            } else {
                this.PopulateTaskIDDropDownList(null, 100);
            }
            if (this.DataSource.TestCaseIDSpecified) {
                this.PopulateTestCaseIDDropDownList(this.DataSource.TestCaseID.ToString(), 100);
            } else if (! this.DataSource.IsCreated){
                this.PopulateTestCaseIDDropDownList(BugsSummaryTable.TestCaseID.DefaultValue, 100);
            } else {
                this.PopulateTestCaseIDDropDownList(null, 100);
            }
            // The UserId0 column of the record is bound to the drop-down named UserId1. The same
            // pairing is used in GetUIData and in the UserId1 populate and change handlers.
            if (this.DataSource.UserId0Specified) {
                this.PopulateUserId1DropDownList(this.DataSource.UserId0.ToString(), 100);
            } else if (! this.DataSource.IsCreated){
                this.PopulateUserId1DropDownList(BugsSummaryTable.UserId0.DefaultValue, 100);
            } else {
                this.PopulateUserId1DropDownList(null, 100);
            }
          
            // IsNewRecord is reset on every bind and is only false once the record exists in the
            // table. The key stored here is what LoadData, GetRecord and Delete rely on in later
            // requests.
            IsNewRecord = true;
            if (this.DataSource.IsCreated) {
                IsNewRecord = false;
                RecordUniqueId = this.DataSource.GetID().ToXmlString();
            }
        }

        /// <summary>
        /// The three steps are order-dependent. LoadData first re-reads the row so the checksum
        /// comparison sees the database's current state. GetUIData then overwrites fields with
        /// posted values, so the change tracking that IsAnyValueChanged reports reflects only what
        /// the user altered.
        /// </summary>
        public virtual void SaveData()
        {
            // 1. Cargar los valores de la actual UI en el origen de datos.
            // 2. Validar los datos.  
            // 3. Guardar el origen de datos

            // Antes se leyeron los datos, establezca los bits correctos según los valores cambiados.
            LoadData();

            // Comprobar Concurrencia optimista
            if (this.DataSource.GetCheckSumValue() != null && this.CheckSum != null && this.CheckSum != this.DataSource.GetCheckSumValue().Value) {
                // Thrown only when both checksums exist and differ, meaning the row changed after
                // this form first bound it. Nothing is saved in that case.
                throw new Exception(Page.GetResourceValue("Err:RecChangedByOtherUser", "velnelio"));
            }
            // Validate runs before GetUIData, so at this point DataSource still holds the freshly
            // loaded values and not yet the posted ones.
            this.Validate();
            this.GetUIData();
            // When the posted values leave every field unchanged, Save is skipped.
            if (this.DataSource.IsAnyValueChanged) {
                this.DataSource.Save();
            }
            
            // These flags make Control_PreRender reload and rebind the saved row. Clearing
            // CheckSum lets that bind capture the new checksum.
            this.DataChanged = true;
            this.ResetData = true;
            this.CheckSum = "";
        }

        /// <summary>
        /// Parses every editable control into DataSource using each column's own Parse rules.
        /// Drop-down values are read through MiscUtils.GetValueSelectedPageRequest, so the
        /// "--PLEASE_SELECT--" value is handed to Parse like any other posted value.
        /// </summary>
        public virtual void GetUIData() {
          
            this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.Assigned), BugsSummaryTable.Assigned);
            this.DataSource.Parse(Date1.Text, BugsSummaryTable.Date0);
            this.DataSource.Parse(Description.Text, BugsSummaryTable.Description);
            this.DataSource.Parse(Environment.Text, BugsSummaryTable.Environment);
            this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.FixedBy), BugsSummaryTable.FixedBy);
            // The attachment is parsed only when a file with a non-empty name and a length above
            // zero was posted. With no new upload the record's existing ImageAttachment value is
            // left as loaded.
            if (this.ImageAttachment.PostedFile != null && this.ImageAttachment.PostedFile.FileName.Length > 0 && this.ImageAttachment.PostedFile.ContentLength > 0) {
                this.DataSource.Parse(MiscUtils.GetFileContent(this.ImageAttachment.PostedFile), BugsSummaryTable.ImageAttachment);
            }
            this.DataSource.Parse(Note.Value, BugsSummaryTable.Note);
            this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.PriorityID), BugsSummaryTable.PriorityID);
            this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.StatusID), BugsSummaryTable.StatusID);
            this.DataSource.Parse(StepsToReproduce.Text, BugsSummaryTable.StepsToReproduce);
            this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.TaskID), BugsSummaryTable.TaskID);
            this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.TestCaseID), BugsSummaryTable.TestCaseID);
            this.DataSource.Parse(MiscUtils.GetValueSelectedPageRequest(this.UserId1), BugsSummaryTable.UserId0);
        }

        /// <summary>
        /// Builds the single-row filter from the "BugsSummary" query-string value and throws if the
        /// value is absent or empty. An XML-encoded key has its BugId column extracted; any other
        /// value is compared to BugId as given. The result is a BugId-equals clause that can match
        /// one row or none.
        /// </summary>
        public virtual WhereClause CreateWhereClause()
        {
        
            // Clears any inner filter left on the shared table instance before this clause is
            // built.
            BugsSummaryTable.Instance.InnerFilter = null;
            WhereClause wc = new WhereClause();
            // Cree el WHERE de la clausula SQL para establecer el SELECT sobre la tabla
            // que se utiliza para llenar este registro.
            // Asegúrese de especificar solamente filtros que devolverán un registro único o
            // un conjunto vacío de registros. 
            // De lo contrario, ocurrirán fallas.
            
                // Recuperar los datos BugsSummaryTable

            string looKupValue = this.Page.Request.QueryString["BugsSummary"];
            if (looKupValue == null || looKupValue.Length == 0) {
                // The resource message contains a "{URL}" placeholder, which is replaced with the
                // missing parameter's name.
                throw new Exception(Page.GetResourceValue("Err:UrlParamMissing", "velnelio").Replace("{URL}", "BugsSummary"));
            }
            // guarde el valor buscable en una variable de sesión para los filtros internos.
            System.Web.HttpContext.Current.Session["SelectedID"] = looKupValue;            if (KeyValue.IsXmlKey(looKupValue)) {
                KeyValue pkValue = KeyValue.XmlToKey(looKupValue);
                // For an XML key only the BugId column value is taken, converted to text, and used
                // in the equality test.
                wc.iAND(BugsSummaryTable.BugId, BaseFilter.ComparisonOperator.EqualsTo, pkValue.GetColumnValue(BugsSummaryTable.BugId).ToString());
            } else {
                wc.iAND(BugsSummaryTable.BugId, BaseFilter.ComparisonOperator.EqualsTo, looKupValue);
            }
            return wc;
        }

        /// <summary>
        /// Returns a clause with no conditions whatever search arguments are passed, so any caller
        /// using it applies no search filter.
        /// </summary>
        public virtual WhereClause CreateWhereClause(string searchText, string fromSearchControl, string AutoTypeAheadSearch, string AutoTypeAheadWordSeparators)
        {
        
            BugsSummaryTable.Instance.InnerFilter = null;
            WhereClause wc = new WhereClause();

            string application_relative_virtual_path = (string)HttpContext.Current.Session["AppRelatvieVirtualPath"];

            return wc;
        }

        /// <summary>
        /// Decides whether resultItem matches prefixText under the autoTypeAheadSearch mode, and if
        /// so shortens it to about columnLength characters. The mode is one of
        /// "wordsstartingwithsearchstring" or "anywhereinstring" (any other value only admits
        /// matches at position 0). Display is positioned according to
        /// AutoTypeAheadDisplayFoundText. Mode names are compared case-insensitively. Returns true
        /// only when a new, non-duplicate string was added to resultList.
        /// </summary>
        public virtual bool FormatSuggestions(string prefixText, string resultItem, int columnLength, string AutoTypeAheadDisplayFoundText, 
                                              string autoTypeAheadSearch, string AutoTypeAheadWordSeparators, ArrayList resultList)
        {
            // found is the case-insensitive position of the prefix: 0 means the item starts with
            // it, -1 means it is absent.
            int found = StringUtils.InvariantLCase(resultItem).IndexOf(StringUtils.InvariantLCase(prefixText));
            string resultListElement = null;
            bool found_foundTextAfterWordSeparator = false;
            bool bFound = false;

            // In word mode a match that is not at position 0 is looked for again as
            // separator-plus-prefix. For "Login page crash" with prefix "page" and separator " ",
            // " page" matches at 5, so found becomes 5, the index of the space.
            if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("wordsstartingwithsearchstring") && found != 0)
            {
                // The separators and the escaped prefix are joined as regex pattern text. The
                // separators value must therefore be a valid pattern fragment, and the typed
                // prefix is read as literal text.
                Regex r = new Regex(AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                if (r.IsMatch(resultItem))
                {
                    found = r.Match(resultItem).Index;
                    found_foundTextAfterWordSeparator = true;
                }
                // When the matched character is not a space, found is moved back to the start of
                // the whole non-space run. For "log-page" with separator "-" and prefix "page",
                // "\S*-page" first matches at 0, so found becomes 0.
                if (found >= 0 && resultItem[found].ToString() != " ")
                {
                    Regex r_space = new Regex(@"\S*" + AutoTypeAheadWordSeparators + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                    if (r_space.IsMatch(resultItem))
                    {
                        found = r_space.Match(resultItem).Index;
                        found_foundTextAfterWordSeparator = true;
                    }
                }
            }

            // Items pass if the prefix is at position 0, follows a separator, or the mode accepts
            // a match anywhere. All others leave resultList unchanged and return false.
            if (found == 0 || found_foundTextAfterWordSeparator || StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
            {
                if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atbeginningofmatchedstring"))
                    // La cadena con el criterio de búsqueda conincide al comienzo de la cadena encontrada.
                {
                    // In anywhere mode found is moved back to the start of the word containing the
                    // prefix. For "Crash on login" and "gin", "\S*gin" matches "login" at 9.
                    Regex r_spaceAnywhereInString = new Regex(@"\S*" + Regex.Escape(prefixText), RegexOptions.IgnoreCase);
                    if (StringUtils.InvariantLCase(autoTypeAheadSearch).Equals("anywhereinstring"))
                    {
                        if (r_spaceAnywhereInString.IsMatch(resultItem))
                        {
                            found = r_spaceAnywhereInString.Match(resultItem).Index;
                            found_foundTextAfterWordSeparator = true;
                        }
                    }

                    // If the rest of the item from found fits, it is shown whole, prefixed with
                    // "..." when it does not start at 0. Otherwise it is cut. With columnLength 20
                    // and a 30-character item, found 0 gives 17 characters plus "...", and found 5
                    // gives "..." plus 14 characters plus "...", both 20 long.
                    if (resultItem.Length - found <= columnLength)
                    {
                        if (found == 0)
                        {
                            resultListElement = resultItem;
                        } 
                        else
                        {
                            resultListElement = "..." + resultItem.Substring(found, resultItem.Length - found);
                        }
                    }
                    else
                    {
                        if (found == 0)
                            resultListElement = resultItem.Substring(found, columnLength-3) + "...";
                        else
                            resultListElement = "..." + resultItem.Substring(found, columnLength-6) + "...";
                    }
                }
                else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("inmiddleofmatchedstring"))
                    // El criterio de la búsqueda pasó por alto del centro de la cadena encontrada.    
                {
                    // Centres the match in a window of columnLength characters, half before it.
                    // With columnLength 20, a 50-character item and found 25, none of the earlier
                    // cases apply, so the window is characters 15 to 34 with "..." on both sides.
                    int halfColumnLength = columnLength / 2;

                    // The branches are tried in order. If the whole item fits, it is shown as is.
                    // If the prefix ends exactly at columnLength, the head is shown. If the match
                    // lies within the last columnLength minus half characters, the tail is shown.
                    // If the match lies in the first half, the head is shown.
                    if (resultItem.Length <= columnLength)
                        resultListElement = resultItem;

                    else if (found + prefixText.Length == columnLength)
                        resultListElement = resultItem.Substring(0, columnLength) + "...";

                    else if (resultItem.Length - found < (columnLength - halfColumnLength))
                        resultListElement = "..." + resultItem.Substring(resultItem.Length - columnLength, columnLength);

                    else if (found <= halfColumnLength)
                        resultListElement = resultItem.Substring(0, columnLength) + "...";

                    else
                        resultListElement = "..." + resultItem.Substring(found - halfColumnLength, columnLength) + "...";
                } 
                else if (StringUtils.InvariantLCase(AutoTypeAheadDisplayFoundText).Equals("atendofmatchedstring"))
                    // La cadena con el criterio de búsqueda conincide al final de la cadena que se encontró.
                {
                    // Ends the display at the first whitespace after the match start, searching
                    // from found + 1, or at the item's end. For "Crash on login page" with "log",
                    // found moves from 9 to the space at 14, giving "Crash on login..." when
                    // columnLength is at least 14.
                    Regex r_spaceInResultItem = new Regex(@"\s", RegexOptions.IgnoreCase);
                    if (r_spaceInResultItem.IsMatch(resultItem, found + 1))
                    {
                        found = r_spaceInResultItem.Match(resultItem, found + 1).Index;
                    } 
                    else
                    {
                        found = resultItem.Length;
                    } 
                    if (found > resultItem.Length)
                    { 
                        found = resultItem.Length;
                    }

                    // When the end point is beyond columnLength, the text shown is the
                    // columnLength - 3 (or - 6 with both ellipses) characters that end there, so
                    // the visible part always finishes at the word containing the match.
                    if (found <= columnLength)
                    {
                        if (found == resultItem.Length)
                        { 
                            resultListElement = resultItem.Substring(0, found);
                        } 
                        else
                        {
                            resultListElement = resultItem.Substring(0, found) + "...";
                        }
                    }
                    else
                    {
                        if (found == resultItem.Length)
                        { 
                            resultListElement = "..." + resultItem.Substring(found - (columnLength - 3), columnLength - 3);
                        } 
                        else
                        {
                            resultListElement = "..." + resultItem.Substring(found - (columnLength - 6), columnLength - 6) + "...";
                        }
                    }
                }

                // Eliminar líneas intermedias
                int i = resultListElement.IndexOf(prefixText, StringComparison.InvariantCultureIgnoreCase);
                // i is where the prefix sits in the display string, or 0 when trimming cut it off.
                // The newline passes below keep only the line containing the match.
                if (i < 0) i = 0;
                Regex r_newline = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase);

                // The first newline at or after i cuts the string there, and a trailing "..." is
                // kept. "...abc\nfoo bar\nxyz..." with prefix "foo" (i = 7) becomes "...abc\nfoo
                // bar...".
                int iReplace1 = -1;
                if (r_newline.IsMatch(resultListElement, i))
                {
                    iReplace1 = r_newline.Match(resultListElement, i).Index;
                }

                if (iReplace1 > -1)
                {
                    if (resultListElement.EndsWith("..."))
                        resultListElement = resultListElement.Substring(0, iReplace1 ) + "...";
                    else
                        resultListElement = resultListElement.Substring(0, iReplace1);
                }

                // Searching right to left from i finds the last newline before the match, and
                // everything up to and including it is dropped while any leading "..." is kept.
                // The example above ends as "...foo bar...".
                Regex r_newline_right_to_left = new Regex(@"(\r\n|\n)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
                int iReplace2 = -1;
                if (r_newline_right_to_left.IsMatch(resultListElement, i))
                {
                    iReplace2 = r_newline_right_to_left.Match(resultListElement, i).Index;
                }
                if (iReplace2 > -1)
                {
                    if (resultListElement.StartsWith("..."))
                        resultListElement = "..." + resultListElement.Substring(iReplace2 + r_newline_right_to_left.Match(resultListElement, i).Length);
                    else
                        resultListElement = resultListElement.Substring(iReplace2 + r_newline_right_to_left.Match(resultListElement, i).Length);
                }



                // Duplicate display strings are not added again, so two items that shorten to the
                // same text appear once and the second returns false.
                if (resultListElement != null && !resultList.Contains(resultListElement))
                {
                    resultList.Add(resultListElement);
                    bFound = true;
                }
            }
            return bFound;
        }

        /// <summary>
        /// Empty hook called by SaveData before posted values are parsed; an override can throw to
        /// stop the save.
        /// </summary>
        public virtual void Validate()
        {
        }
        
        /// <summary>
        /// Does nothing for a record not yet stored. Otherwise it decodes the XML key that DataBind
        /// placed in RecordUniqueId and deletes that row, so it depends on a bind having happened
        /// in this or an earlier request.
        /// </summary>
        public virtual void Delete()
        {
            // Delete only works on saved records
            if (this.IsNewRecord) {
                return ;
            }

            // Decode the encoded key.
            KeyValue pk = KeyValue.XmlToKey(this.RecordUniqueId);
            BugsSummaryTable.DeleteRecord(pk);
        }

        /// <summary>
        /// The reload and bind run inside a database transaction that is always ended in finally.
        /// Any exception from loading or binding is shown to the user as a client alert instead of
        /// propagating, leaving the controls as they were.
        /// </summary>
        private void Control_PreRender(object sender, System.EventArgs e)
        {
          
          
            try {
                DbUtils.StartTransaction();
                // ErrorOnPage, set by the add-record handlers when they fail, suppresses the
                // rebind so the user's posted values stay in the controls. Without a refresh,
                // DataChanged or ResetData, the controls also keep their posted values.
                if (!this.Page.ErrorOnPage  && (this.Page.IsPageRefresh || this.DataChanged || this.ResetData)) {
                                LoadData();
                    this.DataBind();
                }
            } catch (Exception ex) {
                MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
            } finally {
                DbUtils.EndTransaction();
            }
        }

        /// <summary>
        /// Restores the flags written by SaveViewState after the base state is loaded. Empty
        /// entries are skipped, so the defaults stay: IsNewRecord true and CheckSum "".
        /// Boolean.Parse reads the "True" or "False" text that bool.ToString wrote.
        /// </summary>
        protected override void LoadViewState(object savedState)
        {
          
            base.LoadViewState(savedState);
            string isNewRecord = (string)ViewState["IsNewRecord"];
            if (isNewRecord != null && isNewRecord.Length > 0) {
                this.IsNewRecord = Boolean.Parse(isNewRecord);
            }

            string orgChecksum = (string)ViewState["CheckSum"];
            if (orgChecksum != null && orgChecksum.Length > 0) {
                this.CheckSum = orgChecksum;
            }
        }

        /// <summary>
        /// The entries go into ViewState before base.SaveViewState is called, so they are included
        /// in the state it returns.
        /// </summary>
        protected override object SaveViewState()
        {
            ViewState["IsNewRecord"] = this.IsNewRecord.ToString();
            ViewState["CheckSum"] = this.CheckSum;
            return (base.SaveViewState());
        }

        
// Método [CreateWhereClause_AssignedDropDownList] propiedad detalla el WHERE clasula SQL de select para
        // registrar el catálogo que se utiliza para llenar la [Link Assigned] desplegable de la lista.
        public virtual WhereClause CreateWhereClause_AssignedDropDownList()
        {
          // Returns a clause with no conditions, so the Assigned list takes the first rows of
          // UsersTable up to its maxItems limit. The six sibling methods below behave the same for
          // their own lists, and overriding one narrows only that list.
          WhereClause wc = new WhereClause();
          // Crear el WHERE de la clausula SQL para establecer el SELECT sobre la tabla
          // que se utiliza para llenar este control. 
          // Compruebe que sólo se incluyen los campos necesarios en el filtro, ya que
          // esto afecta al rendimiento; NO incluir campos innecesarios. 
          // Asegúrese de utilizar aliases explícitos para sus expresiones.
          // No cree un where que produzca un problema de restricción de referencia circular.
          
          return wc;
        }
      
      // Método [CreateWhereClause_FixedByDropDownList] propiedad detalla el WHERE clasula SQL de select para
      // registrar el catálogo que se utiliza para llenar la [Link FixedBy] desplegable de la lista.
      public virtual WhereClause CreateWhereClause_FixedByDropDownList()
      {
        WhereClause wc = new WhereClause();
        // Crear el WHERE de la clausula SQL para establecer el SELECT sobre la tabla
        // que se utiliza para llenar este control. 
        // Compruebe que sólo se incluyen los campos necesarios en el filtro, ya que
        // esto afecta al rendimiento; NO incluir campos innecesarios. 
        // Asegúrese de utilizar aliases explícitos para sus expresiones.
        // No cree un where que produzca un problema de restricción de referencia circular.
        
        return wc;
      }
      
      // Método [CreateWhereClause_PriorityIDDropDownList] propiedad detalla el WHERE clasula SQL de select para
      // registrar el catálogo que se utiliza para llenar la [Link PriorityID] desplegable de la lista.
      public virtual WhereClause CreateWhereClause_PriorityIDDropDownList()
      {
        WhereClause wc = new WhereClause();
        // Crear el WHERE de la clausula SQL para establecer el SELECT sobre la tabla
        // que se utiliza para llenar este control. 
        // Compruebe que sólo se incluyen los campos necesarios en el filtro, ya que
        // esto afecta al rendimiento; NO incluir campos innecesarios. 
        // Asegúrese de utilizar aliases explícitos para sus expresiones.
        // No cree un where que produzca un problema de restricción de referencia circular.
        
        return wc;
      }
      
      // Método [CreateWhereClause_StatusIDDropDownList] propiedad detalla el WHERE clasula SQL de select para
      // registrar el catálogo que se utiliza para llenar la [Link StatusID] desplegable de la lista.
      public virtual WhereClause CreateWhereClause_StatusIDDropDownList()
      {
        WhereClause wc = new WhereClause();
        // Crear el WHERE de la clausula SQL para establecer el SELECT sobre la tabla
        // que se utiliza para llenar este control. 
        // Compruebe que sólo se incluyen los campos necesarios en el filtro, ya que
        // esto afecta al rendimiento; NO incluir campos innecesarios. 
        // Asegúrese de utilizar aliases explícitos para sus expresiones.
        // No cree un where que produzca un problema de restricción de referencia circular.
        
        return wc;
      }
      
      // Método [CreateWhereClause_TaskIDDropDownList] propiedad detalla el WHERE clasula SQL de select para
      // registrar el catálogo que se utiliza para llenar la [Link TaskID] desplegable de la lista.
      public virtual WhereClause CreateWhereClause_TaskIDDropDownList()
      {
        WhereClause wc = new WhereClause();
        // Crear el WHERE de la clausula SQL para establecer el SELECT sobre la tabla
        // que se utiliza para llenar este control. 
        // Compruebe que sólo se incluyen los campos necesarios en el filtro, ya que
        // esto afecta al rendimiento; NO incluir campos innecesarios. 
        // Asegúrese de utilizar aliases explícitos para sus expresiones.
        // No cree un where que produzca un problema de restricción de referencia circular.
        
        return wc;
      }
      
      // Método [CreateWhereClause_TestCaseIDDropDownList] propiedad detalla el WHERE clasula SQL de select para
      // registrar el catálogo que se utiliza para llenar la [Link TestCaseID] desplegable de la lista.
      public virtual WhereClause CreateWhereClause_TestCaseIDDropDownList()
      {
        WhereClause wc = new WhereClause();
        // Crear el WHERE de la clausula SQL para establecer el SELECT sobre la tabla
        // que se utiliza para llenar este control. 
        // Compruebe que sólo se incluyen los campos necesarios en el filtro, ya que
        // esto afecta al rendimiento; NO incluir campos innecesarios. 
        // Asegúrese de utilizar aliases explícitos para sus expresiones.
        // No cree un where que produzca un problema de restricción de referencia circular.
        
        return wc;
      }
      
      // Método [CreateWhereClause_UserId1DropDownList] propiedad detalla el WHERE clasula SQL de select para
      // registrar el catálogo que se utiliza para llenar la [Link UserId1] desplegable de la lista.
      public virtual WhereClause CreateWhereClause_UserId1DropDownList()
      {
        WhereClause wc = new WhereClause();
        // Crear el WHERE de la clausula SQL para establecer el SELECT sobre la tabla
        // que se utiliza para llenar este control. 
        // Compruebe que sólo se incluyen los campos necesarios en el filtro, ya que
        // esto afecta al rendimiento; NO incluir campos innecesarios. 
        // Asegúrese de utilizar aliases explícitos para sus expresiones.
        // No cree un where que produzca un problema de restricción de referencia circular.
        
        return wc;
      }
      
      /// <summary>
      /// Rebuilds the Assigned list from UsersTable: key as item value, formatted UserName0 as
      /// text, in ascending name order, at most maxItems rows. It then selects selectedValue. If
      /// that value is not among the loaded rows, it is added as an extra selected item. A
      /// please-select entry is always placed first.
      /// </summary>
      protected virtual void PopulateAssignedDropDownList(string selectedValue, int maxItems)
      {
          
            WhereClause wc = this.CreateWhereClause_AssignedDropDownList();
            // Ascending order by UserName0; the two constructor flags are passed unchanged from
            // the other populate methods.
            OrderBy orderBy = new OrderBy(false, true);
            orderBy.Add(UsersTable.UserName0, OrderByItem.OrderDir.Asc);

            this.Assigned.Items.Clear();
            foreach (UsersRecord itemValue in UsersTable.GetRecords(wc, orderBy, 0, maxItems)) {
                // Crear el elemento de la lista
                string fkValue = null;
                string fkDisplay = null;
                if (itemValue.UserId0Specified) {
                    fkValue = itemValue.UserId0.ToString();
                    fkDisplay = itemValue.Format(UsersTable.UserName0);
                }
                // A row without a UserId0 value still yields an item, with null text and value.
                ListItem newItem = new ListItem(fkDisplay, fkValue);
                this.Assigned.Items.Add(newItem);
            }
            // Selection is tried first with the raw value, then with the value formatted by the
            // BugsSummary column, in case item values were written in formatted form.
            if (selectedValue != null && selectedValue.Length > 0) {
                if (! MiscUtils.SetSelectedValue(this.Assigned, selectedValue)) {
                    if (! MiscUtils.SetSelectedValue(this.Assigned, BugsSummaryTable.Assigned.Format(selectedValue))) {
                        string display = BugsSummaryTable.Assigned.Format(selectedValue);
                        ListItem extraItem = new ListItem(display, selectedValue);
                        extraItem.Selected = true;
                        // The extra item keeps a stored value selectable even when it falls
                        // outside the first maxItems rows. For example, with 100 users loaded and
                        // a stored 250 not among them, the list becomes please-select, "250"
                        // (selected), then the users.
                        this.Assigned.Items.Insert(0, extraItem);
                    }
                }
            }

            // Inserted last, at index 0, so it comes before any extra item. Its value
            // "--PLEASE_SELECT--" is what GetUIData parses when the user leaves the list unset.
            this.Assigned.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "velnelio"), "--PLEASE_SELECT--"));
        }
      
      /// <summary>
      /// Same process as the Assigned list, again drawing from UsersTable ordered by UserName0, but
      /// formatting a missing selection with the FixedBy column of BugsSummary.
      /// </summary>
      protected virtual void PopulateFixedByDropDownList(string selectedValue, int maxItems)
      {
          
            WhereClause wc = this.CreateWhereClause_FixedByDropDownList();
            OrderBy orderBy = new OrderBy(false, true);
            orderBy.Add(UsersTable.UserName0, OrderByItem.OrderDir.Asc);

            this.FixedBy.Items.Clear();
            foreach (UsersRecord itemValue in UsersTable.GetRecords(wc, orderBy, 0, maxItems)) {
                // Crear el elemento de la lista
                string fkValue = null;
                string fkDisplay = null;
                if (itemValue.UserId0Specified) {
                    fkValue = itemValue.UserId0.ToString();
                    fkDisplay = itemValue.Format(UsersTable.UserName0);
                }
                ListItem newItem = new ListItem(fkDisplay, fkValue);
                this.FixedBy.Items.Add(newItem);
            }
            if (selectedValue != null && selectedValue.Length > 0) {
                if (! MiscUtils.SetSelectedValue(this.FixedBy, selectedValue)) {
                    if (! MiscUtils.SetSelectedValue(this.FixedBy, BugsSummaryTable.FixedBy.Format(selectedValue))) {
                        string display = BugsSummaryTable.FixedBy.Format(selectedValue);
                        ListItem extraItem = new ListItem(display, selectedValue);
                        extraItem.Selected = true;
                        this.FixedBy.Items.Insert(0, extraItem);
                    }
                }
            }

            this.FixedBy.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "velnelio"), "--PLEASE_SELECT--"));
        }
      
      /// <summary>
      /// Fills the priority list from PriorityLevelTable, keyed by PriorityID and showing and
      /// ordering by PriorityLevel.
      /// </summary>
      protected virtual void PopulatePriorityIDDropDownList(string selectedValue, int maxItems)
      {
          
            WhereClause wc = this.CreateWhereClause_PriorityIDDropDownList();
            OrderBy orderBy = new OrderBy(false, true);
            orderBy.Add(PriorityLevelTable.PriorityLevel, OrderByItem.OrderDir.Asc);

            this.PriorityID.Items.Clear();
            foreach (PriorityLevelRecord itemValue in PriorityLevelTable.GetRecords(wc, orderBy, 0, maxItems)) {
                // Crear el elemento de la lista
                string fkValue = null;
                string fkDisplay = null;
                if (itemValue.PriorityIDSpecified) {
                    fkValue = itemValue.PriorityID.ToString();
                    fkDisplay = itemValue.Format(PriorityLevelTable.PriorityLevel);
                }
                ListItem newItem = new ListItem(fkDisplay, fkValue);
                this.PriorityID.Items.Add(newItem);
            }
            if (selectedValue != null && selectedValue.Length > 0) {
                if (! MiscUtils.SetSelectedValue(this.PriorityID, selectedValue)) {
                    if (! MiscUtils.SetSelectedValue(this.PriorityID, BugsSummaryTable.PriorityID.Format(selectedValue))) {
                        string display = BugsSummaryTable.PriorityID.Format(selectedValue);
                        ListItem extraItem = new ListItem(display, selectedValue);
                        extraItem.Selected = true;
                        this.PriorityID.Items.Insert(0, extraItem);
                    }
                }
            }

            this.PriorityID.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "velnelio"), "--PLEASE_SELECT--"));
        }
      
      /// <summary>
      /// Fills the status list from StatusTable, keyed by StatusID and showing and ordering by
      /// Status.
      /// </summary>
      protected virtual void PopulateStatusIDDropDownList(string selectedValue, int maxItems)
      {
          
            WhereClause wc = this.CreateWhereClause_StatusIDDropDownList();
            OrderBy orderBy = new OrderBy(false, true);
            orderBy.Add(StatusTable.Status, OrderByItem.OrderDir.Asc);

            this.StatusID.Items.Clear();
            foreach (StatusRecord itemValue in StatusTable.GetRecords(wc, orderBy, 0, maxItems)) {
                // Crear el elemento de la lista
                string fkValue = null;
                string fkDisplay = null;
                if (itemValue.StatusIDSpecified) {
                    fkValue = itemValue.StatusID.ToString();
                    fkDisplay = itemValue.Format(StatusTable.Status);
                }
                ListItem newItem = new ListItem(fkDisplay, fkValue);
                this.StatusID.Items.Add(newItem);
            }
            if (selectedValue != null && selectedValue.Length > 0) {
                if (! MiscUtils.SetSelectedValue(this.StatusID, selectedValue)) {
                    if (! MiscUtils.SetSelectedValue(this.StatusID, BugsSummaryTable.StatusID.Format(selectedValue))) {
                        string display = BugsSummaryTable.StatusID.Format(selectedValue);
                        ListItem extraItem = new ListItem(display, selectedValue);
                        extraItem.Selected = true;
                        this.StatusID.Items.Insert(0, extraItem);
                    }
                }
            }

            this.StatusID.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "velnelio"), "--PLEASE_SELECT--"));
        }
      
      /// <summary>
      /// Fills the task list from TaskTable; the TaskID key is used as the value, the displayed
      /// text and the sort column alike.
      /// </summary>
      protected virtual void PopulateTaskIDDropDownList(string selectedValue, int maxItems)
      {
          
            WhereClause wc = this.CreateWhereClause_TaskIDDropDownList();
            OrderBy orderBy = new OrderBy(false, true);
            orderBy.Add(TaskTable.TaskID, OrderByItem.OrderDir.Asc);

            this.TaskID.Items.Clear();
            foreach (TaskRecord itemValue in TaskTable.GetRecords(wc, orderBy, 0, maxItems)) {
                // Crear el elemento de la lista
                string fkValue = null;
                string fkDisplay = null;
                if (itemValue.TaskIDSpecified) {
                    fkValue = itemValue.TaskID.ToString();
                    fkDisplay = itemValue.Format(TaskTable.TaskID);
                }
                ListItem newItem = new ListItem(fkDisplay, fkValue);
                this.TaskID.Items.Add(newItem);
            }
            if (selectedValue != null && selectedValue.Length > 0) {
                if (! MiscUtils.SetSelectedValue(this.TaskID, selectedValue)) {
                    if (! MiscUtils.SetSelectedValue(this.TaskID, BugsSummaryTable.TaskID.Format(selectedValue))) {
                        string display = BugsSummaryTable.TaskID.Format(selectedValue);
                        ListItem extraItem = new ListItem(display, selectedValue);
                        extraItem.Selected = true;
                        this.TaskID.Items.Insert(0, extraItem);
                    }
                }
            }

            this.TaskID.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "velnelio"), "--PLEASE_SELECT--"));
        }
      
      /// <summary>
      /// Fills the test-case list from TestCasesTable, keyed by TestCaseID and showing and ordering
      /// by TestCaseName.
      /// </summary>
      protected virtual void PopulateTestCaseIDDropDownList(string selectedValue, int maxItems)
      {
          
            WhereClause wc = this.CreateWhereClause_TestCaseIDDropDownList();
            OrderBy orderBy = new OrderBy(false, true);
            orderBy.Add(TestCasesTable.TestCaseName, OrderByItem.OrderDir.Asc);

            this.TestCaseID.Items.Clear();
            foreach (TestCasesRecord itemValue in TestCasesTable.GetRecords(wc, orderBy, 0, maxItems)) {
                // Crear el elemento de la lista
                string fkValue = null;
                string fkDisplay = null;
                if (itemValue.TestCaseIDSpecified) {
                    fkValue = itemValue.TestCaseID.ToString();
                    fkDisplay = itemValue.Format(TestCasesTable.TestCaseName);
                }
                ListItem newItem = new ListItem(fkDisplay, fkValue);
                this.TestCaseID.Items.Add(newItem);
            }
            if (selectedValue != null && selectedValue.Length > 0) {
                if (! MiscUtils.SetSelectedValue(this.TestCaseID, selectedValue)) {
                    if (! MiscUtils.SetSelectedValue(this.TestCaseID, BugsSummaryTable.TestCaseID.Format(selectedValue))) {
                        string display = BugsSummaryTable.TestCaseID.Format(selectedValue);
                        ListItem extraItem = new ListItem(display, selectedValue);
                        extraItem.Selected = true;
                        this.TestCaseID.Items.Insert(0, extraItem);
                    }
                }
            }

            this.TestCaseID.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "velnelio"), "--PLEASE_SELECT--"));
        }
      
      /// <summary>
      /// Fills the UserId1 list from UsersTable by UserName0, but selects and formats against the
      /// record's UserId0 column, matching the binding in DataBind and GetUIData.
      /// </summary>
      protected virtual void PopulateUserId1DropDownList(string selectedValue, int maxItems)
      {
          
            WhereClause wc = this.CreateWhereClause_UserId1DropDownList();
            OrderBy orderBy = new OrderBy(false, true);
            orderBy.Add(UsersTable.UserName0, OrderByItem.OrderDir.Asc);

            this.UserId1.Items.Clear();
            foreach (UsersRecord itemValue in UsersTable.GetRecords(wc, orderBy, 0, maxItems)) {
                // Crear el elemento de la lista
                string fkValue = null;
                string fkDisplay = null;
                if (itemValue.UserId0Specified) {
                    fkValue = itemValue.UserId0.ToString();
                    fkDisplay = itemValue.Format(UsersTable.UserName0);
                }
                ListItem newItem = new ListItem(fkDisplay, fkValue);
                this.UserId1.Items.Add(newItem);
            }
            if (selectedValue != null && selectedValue.Length > 0) {
                if (! MiscUtils.SetSelectedValue(this.UserId1, selectedValue)) {
                    if (! MiscUtils.SetSelectedValue(this.UserId1, BugsSummaryTable.UserId0.Format(selectedValue))) {
                        string display = BugsSummaryTable.UserId0.Format(selectedValue);
                        ListItem extraItem = new ListItem(display, selectedValue);
                        extraItem.Selected = true;
                        this.UserId1.Items.Insert(0, extraItem);
                    }
                }
            }

            this.UserId1.Items.Insert(0, new ListItem(Page.GetResourceValue("Txt:PleaseSelect", "velnelio"), "--PLEASE_SELECT--"));
        }
      
        /// <summary>
        /// Server handler for the Assigned add-record button when it posts back. It passes
        /// "../Users/AddUsersPage.aspx" through the control's and then the page's ModifyRedirectUrl
        /// inside a transaction. On success it redirects; on failure it rolls back, marks the page
        /// as in error and shows the message as an alert. This URL carries no Target or DFKA
        /// parameters, unlike the client-side script built in Control_Init.
        /// </summary>
        public virtual void AssignedAddRecordLink_Click(object sender, ImageClickEventArgs args)
        {
          string destUrl = "../Users/AddUsersPage.aspx";
          bool shouldRedirect = true;
          string errorMessage = null;
          
          try {
            DbUtils.StartTransaction();
            
            // The URL has no "{" placeholder, so a missing record does not make ModifyRedirectUrl
            // throw here.
            destUrl = ModifyRedirectUrl(destUrl, "", false);
            destUrl = Page.ModifyRedirectUrl(destUrl, "" , false);
            
            Page.CommitTransaction(sender);
          } catch (Exception ex) {
            Page.RollBackTransaction(sender);
            shouldRedirect = false;
            this.Page.ErrorOnPage = true;
            
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          } finally {
            DbUtils.EndTransaction();
          }
          
            // The redirect is issued after the try block. Response.Redirect(url) ends the request
            // with a ThreadAbortException, and that exception must not be caught above and turned
            // into an alert with a rollback.
            if (shouldRedirect)
            {
                this.Page.ShouldSaveControlsToSession = true;
                this.Page.Response.Redirect(destUrl);
            }
            else if (errorMessage != null)
            {
                this.Page.ShouldSaveControlsToSession = true;
                Page.CloseWindow(true);
            }
        }
      
        /// <summary>
        /// Same flow as the Assigned handler, sending the user to the users add page for the
        /// FixedBy list.
        /// </summary>
        public virtual void FixedByAddRecordLink_Click(object sender, ImageClickEventArgs args)
        {
          string destUrl = "../Users/AddUsersPage.aspx";
          bool shouldRedirect = true;
          string errorMessage = null;
          
          try {
            DbUtils.StartTransaction();
            
            destUrl = ModifyRedirectUrl(destUrl, "", false);
            destUrl = Page.ModifyRedirectUrl(destUrl, "" , false);
            
            Page.CommitTransaction(sender);
          } catch (Exception ex) {
            Page.RollBackTransaction(sender);
            shouldRedirect = false;
            this.Page.ErrorOnPage = true;
            
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          } finally {
            DbUtils.EndTransaction();
          }
          
            if (shouldRedirect)
            {
                this.Page.ShouldSaveControlsToSession = true;
                this.Page.Response.Redirect(destUrl);
            }
            else if (errorMessage != null)
            {
                this.Page.ShouldSaveControlsToSession = true;
                Page.CloseWindow(true);
            }
        }
      
        /// <summary>
        /// Same flow, sending the user to the priority-level add page.
        /// </summary>
        public virtual void PriorityIDAddRecordLink_Click(object sender, ImageClickEventArgs args)
        {
          string destUrl = "../PriorityLevel/AddPriorityLevelPage.aspx";
          bool shouldRedirect = true;
          string errorMessage = null;
          
          try {
            DbUtils.StartTransaction();
            
            destUrl = ModifyRedirectUrl(destUrl, "", false);
            destUrl = Page.ModifyRedirectUrl(destUrl, "" , false);
            
            Page.CommitTransaction(sender);
          } catch (Exception ex) {
            Page.RollBackTransaction(sender);
            shouldRedirect = false;
            this.Page.ErrorOnPage = true;
            
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          } finally {
            DbUtils.EndTransaction();
          }
          
            if (shouldRedirect)
            {
                this.Page.ShouldSaveControlsToSession = true;
                this.Page.Response.Redirect(destUrl);
            }
            else if (errorMessage != null)
            {
                this.Page.ShouldSaveControlsToSession = true;
                Page.CloseWindow(true);
            }
        }
      
        /// <summary>
        /// Same flow, sending the user to the status add page.
        /// </summary>
        public virtual void StatusIDAddRecordLink_Click(object sender, ImageClickEventArgs args)
        {
          string destUrl = "../Status/AddStatusPage.aspx";
          bool shouldRedirect = true;
          string errorMessage = null;
          
          try {
            DbUtils.StartTransaction();
            
            destUrl = ModifyRedirectUrl(destUrl, "", false);
            destUrl = Page.ModifyRedirectUrl(destUrl, "" , false);
            
            Page.CommitTransaction(sender);
          } catch (Exception ex) {
            Page.RollBackTransaction(sender);
            shouldRedirect = false;
            this.Page.ErrorOnPage = true;
            
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          } finally {
            DbUtils.EndTransaction();
          }
          
            if (shouldRedirect)
            {
                this.Page.ShouldSaveControlsToSession = true;
                this.Page.Response.Redirect(destUrl);
            }
            else if (errorMessage != null)
            {
                this.Page.ShouldSaveControlsToSession = true;
                Page.CloseWindow(true);
            }
        }
      
        /// <summary>
        /// Same flow, sending the user to the task add page.
        /// </summary>
        public virtual void TaskIDAddRecordLink_Click(object sender, ImageClickEventArgs args)
        {
          string destUrl = "../Task/AddTaskPage.aspx";
          bool shouldRedirect = true;
          string errorMessage = null;
          
          try {
            DbUtils.StartTransaction();
            
            destUrl = ModifyRedirectUrl(destUrl, "", false);
            destUrl = Page.ModifyRedirectUrl(destUrl, "" , false);
            
            Page.CommitTransaction(sender);
          } catch (Exception ex) {
            Page.RollBackTransaction(sender);
            shouldRedirect = false;
            this.Page.ErrorOnPage = true;
            
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          } finally {
            DbUtils.EndTransaction();
          }
          
            if (shouldRedirect)
            {
                this.Page.ShouldSaveControlsToSession = true;
                this.Page.Response.Redirect(destUrl);
            }
            else if (errorMessage != null)
            {
                this.Page.ShouldSaveControlsToSession = true;
                Page.CloseWindow(true);
            }
        }
      
        /// <summary>
        /// Same flow, sending the user to the test-case add page.
        /// </summary>
        public virtual void TestCaseIDAddRecordLink_Click(object sender, ImageClickEventArgs args)
        {
          string destUrl = "../TestCases/AddTestCasesPage.aspx";
          bool shouldRedirect = true;
          string errorMessage = null;
          
          try {
            DbUtils.StartTransaction();
            
            destUrl = ModifyRedirectUrl(destUrl, "", false);
            destUrl = Page.ModifyRedirectUrl(destUrl, "" , false);
            
            Page.CommitTransaction(sender);
          } catch (Exception ex) {
            Page.RollBackTransaction(sender);
            shouldRedirect = false;
            this.Page.ErrorOnPage = true;
            
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          } finally {
            DbUtils.EndTransaction();
          }
          
            if (shouldRedirect)
            {
                this.Page.ShouldSaveControlsToSession = true;
                this.Page.Response.Redirect(destUrl);
            }
            else if (errorMessage != null)
            {
                this.Page.ShouldSaveControlsToSession = true;
                Page.CloseWindow(true);
            }
        }
      
        /// <summary>
        /// Same flow, sending the user to the users add page for the UserId1 list.
        /// </summary>
        public virtual void UserId1AddRecordLink_Click(object sender, ImageClickEventArgs args)
        {
          string destUrl = "../Users/AddUsersPage.aspx";
          bool shouldRedirect = true;
          string errorMessage = null;
          
          try {
            DbUtils.StartTransaction();
            
            destUrl = ModifyRedirectUrl(destUrl, "", false);
            destUrl = Page.ModifyRedirectUrl(destUrl, "" , false);
            
            Page.CommitTransaction(sender);
          } catch (Exception ex) {
            Page.RollBackTransaction(sender);
            shouldRedirect = false;
            this.Page.ErrorOnPage = true;
            
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
          } finally {
            DbUtils.EndTransaction();
          }
          
            if (shouldRedirect)
            {
                this.Page.ShouldSaveControlsToSession = true;
                this.Page.Response.Redirect(destUrl);
            }
            else if (errorMessage != null)
            {
                this.Page.ShouldSaveControlsToSession = true;
                Page.CloseWindow(true);
            }
        }
      
        // Los controladores sólo bloquean y no cambian nada, puesto que la lista 
        // valor se recupera del DataSource (origen de datos) en el tiempo de carga, ya que este control
        // no es compatible con las devoluciones de llamada.
        protected virtual void Assigned_SelectedIndexChanged(object sender, EventArgs args)
        {
            // Reselects the value posted for this list using the same fallback as the populate
            // method: raw value, then formatted value, then an extra selected item at the top. An
            // empty posted value leaves the list untouched.
            string formattedValue = MiscUtils.GetValueSelectedPageRequest(this.Assigned);
            if (formattedValue != null && formattedValue.Length > 0) {
                if (! MiscUtils.SetSelectedValue(this.Assigned, formattedValue)) {
                    if (! MiscUtils.SetSelectedValue(this.Assigned, BugsSummaryTable.Assigned.Format(formattedValue))) {
                        string display = BugsSummaryTable.Assigned.Format(formattedValue);
                        ListItem extraItem = new ListItem(display, formattedValue);
                        extraItem.Selected = true;
                        this.Assigned.Items.Insert(0, extraItem);
                    }
                }
            }
        }
      
        // Los controladores sólo bloquean y no cambian nada, puesto que la lista 
        // valor se recupera del DataSource (origen de datos) en el tiempo de carga, ya que este control
        // no es compatible con las devoluciones de llamada.
        protected virtual void FixedBy_SelectedIndexChanged(object sender, EventArgs args)
        {
            string formattedValue = MiscUtils.GetValueSelectedPageRequest(this.FixedBy);
            if (formattedValue != null && formattedValue.Length > 0) {
                if (! MiscUtils.SetSelectedValue(this.FixedBy, formattedValue)) {
                    if (! MiscUtils.SetSelectedValue(this.FixedBy, BugsSummaryTable.FixedBy.Format(formattedValue))) {
                        string display = BugsSummaryTable.FixedBy.Format(formattedValue);
                        ListItem extraItem = new ListItem(display, formattedValue);
                        extraItem.Selected = true;
                        this.FixedBy.Items.Insert(0, extraItem);
                    }
                }
            }
        }
      
        // Los controladores sólo bloquean y no cambian nada, puesto que la lista 
        // valor se recupera del DataSource (origen de datos) en el tiempo de carga, ya que este control
        // no es compatible con las devoluciones de llamada.
        protected virtual void PriorityID_SelectedIndexChanged(object sender, EventArgs args)
        {
            // Same reselection for the priority list, formatting through the PriorityID column.
            string formattedValue = MiscUtils.GetValueSelectedPageRequest(this.PriorityID);
            if (formattedValue != null && formattedValue.Length > 0) {
                if (! MiscUtils.SetSelectedValue(this.PriorityID, formattedValue)) {
                    if (! MiscUtils.SetSelectedValue(this.PriorityID, BugsSummaryTable.PriorityID.Format(formattedValue))) {
                        string display = BugsSummaryTable.PriorityID.Format(formattedValue);
                        ListItem extraItem = new ListItem(display, formattedValue);
                        extraItem.Selected = true;
                        this.PriorityID.Items.Insert(0, extraItem);
                    }
                }
            }
        }
      
        // Los controladores sólo bloquean y no cambian nada, puesto que la lista 
        // valor se recupera del DataSource (origen de datos) en el tiempo de carga, ya que este control
        // no es compatible con las devoluciones de llamada.
        protected virtual void StatusID_SelectedIndexChanged(object sender, EventArgs args)
        {
            // Same reselection for the status list, formatting through the StatusID column.
            string formattedValue = MiscUtils.GetValueSelectedPageRequest(this.StatusID);
            if (formattedValue != null && formattedValue.Length > 0) {
                if (! MiscUtils.SetSelectedValue(this.StatusID, formattedValue)) {
                    if (! MiscUtils.SetSelectedValue(this.StatusID, BugsSummaryTable.StatusID.Format(formattedValue))) {
                        string display = BugsSummaryTable.StatusID.Format(formattedValue);
                        ListItem extraItem = new ListItem(display, formattedValue);
                        extraItem.Selected = true;
                        this.StatusID.Items.Insert(0, extraItem);
                    }
                }
            }
        }
      
        // Los controladores sólo bloquean y no cambian nada, puesto que la lista 
        // valor se recupera del DataSource (origen de datos) en el tiempo de carga, ya que este control
        // no es compatible con las devoluciones de llamada.
        protected virtual void TaskID_SelectedIndexChanged(object sender, EventArgs args)
        {
            // Same reselection for the task list, formatting through the TaskID column.
            string formattedValue = MiscUtils.GetValueSelectedPageRequest(this.TaskID);
            if (formattedValue != null && formattedValue.Length > 0) {
                if (! MiscUtils.SetSelectedValue(this.TaskID, formattedValue)) {
                    if (! MiscUtils.SetSelectedValue(this.TaskID, BugsSummaryTable.TaskID.Format(formattedValue))) {
                        string display = BugsSummaryTable.TaskID.Format(formattedValue);
                        ListItem extraItem = new ListItem(display, formattedValue);
                        extraItem.Selected = true;
                        this.TaskID.Items.Insert(0, extraItem);
                    }
                }
            }
        }
      
        // Los controladores sólo bloquean y no cambian nada, puesto que la lista 
        // valor se recupera del DataSource (origen de datos) en el tiempo de carga, ya que este control
        // no es compatible con las devoluciones de llamada.
        protected virtual void TestCaseID_SelectedIndexChanged(object sender, EventArgs args)
        {
            // Same reselection for the test-case list, formatting through the TestCaseID column.
            string formattedValue = MiscUtils.GetValueSelectedPageRequest(this.TestCaseID);
            if (formattedValue != null && formattedValue.Length > 0) {
                if (! MiscUtils.SetSelectedValue(this.TestCaseID, formattedValue)) {
                    if (! MiscUtils.SetSelectedValue(this.TestCaseID, BugsSummaryTable.TestCaseID.Format(formattedValue))) {
                        string display = BugsSummaryTable.TestCaseID.Format(formattedValue);
                        ListItem extraItem = new ListItem(display, formattedValue);
                        extraItem.Selected = true;
                        this.TestCaseID.Items.Insert(0, extraItem);
                    }
                }
            }
        }
      
        // Los controladores sólo bloquean y no cambian nada, puesto que la lista 
        // valor se recupera del DataSource (origen de datos) en el tiempo de carga, ya que este control
        // no es compatible con las devoluciones de llamada.
        protected virtual void UserId1_SelectedIndexChanged(object sender, EventArgs args)
        {
            // Same reselection for the UserId1 list, formatting through the record's UserId0
            // column.
            string formattedValue = MiscUtils.GetValueSelectedPageRequest(this.UserId1);
            if (formattedValue != null && formattedValue.Length > 0) {
                if (! MiscUtils.SetSelectedValue(this.UserId1, formattedValue)) {
                    if (! MiscUtils.SetSelectedValue(this.UserId1, BugsSummaryTable.UserId0.Format(formattedValue))) {
                        string display = BugsSummaryTable.UserId0.Format(formattedValue);
                        ListItem extraItem = new ListItem(display, formattedValue);
                        extraItem.Selected = true;
                        this.UserId1.Items.Insert(0, extraItem);
                    }
                }
            }
        }
      
        
        /// <summary>
        /// Starts true and is set by DataBind. It is carried across postbacks by SaveViewState and
        /// LoadViewState, and Delete refuses to act while it is true.
        /// </summary>
        public virtual bool IsNewRecord {
            get {
                return this._IsNewRecord;
            }
            set {
                this._IsNewRecord = value;
            }
        }
        private bool _IsNewRecord = true;

        /// <summary>
        /// Per-request flag, not stored in view state. SaveData sets it so Control_PreRender
        /// reloads and rebinds in the same request.
        /// </summary>
        public virtual bool DataChanged {
            get {
              return _DataChanged;
            }
            set {
              _DataChanged = value;
            }
        }
        private bool _DataChanged = false;

        /// <summary>
        /// Per-request flag with the same effect on Control_PreRender as DataChanged; SaveData sets
        /// both.
        /// </summary>
        public virtual bool ResetData {
            get {
              return _ResetData;
            }
            set {
              _ResetData = value;
            }
        }
        private bool _ResetData = false;

        /// <summary>
        /// Stored directly in ViewState, so the key written by DataBind returns on every postback.
        /// LoadData and GetRecord prefer it over the query string.
        /// </summary>
        public string RecordUniqueId {
            get {
              return (string)ViewState["BaseBugsSummaryRecordControl_Rec"];
            }
            set {
              ViewState["BaseBugsSummaryRecordControl_Rec"] = value;
            }
        }

        /// <summary>
        /// Held only in a field, so it is null at the start of each request until LoadData or a
        /// caller assigns it.
        /// </summary>
        public BugsSummaryRecord DataSource {
            get {
              return (BugsSummaryRecord)this._DataSource;
            }
            set {
              this._DataSource = value;
            }
        }
        private BugsSummaryRecord _DataSource = null;

        
        /// <summary>
        /// Holds the checksum captured at the first bind, round-tripped through view state.
        /// SaveData compares it with the current row to detect changes made by someone else.
        /// </summary>
        public virtual string CheckSum {
            get {
                return this._checkSum;
            }
            set {
                this._checkSum = value;
            }
        }
        private string _checkSum = "";

        // Propiedades que controlan las páginas grid
        public virtual int TotalPages {
            get {
                return this._TotalPages;
            }
            set {
                this._TotalPages = value;
            }
        }
        private int _TotalPages = 1;


        public virtual int PageIndex {
            get {
                return this._PageIndex;
            }
            set {
                this._PageIndex = value;
            }
        }
        private int _PageIndex = 0;


        public virtual bool DisplayLastPage {
            get {
              return _DisplayLastPage;
            }
            set {
              _DisplayLastPage = value;
            }
        }
        private bool _DisplayLastPage = false;

        

        /// <summary>
        /// Each child accessor searches the control subtree by ID on every call without caching,
        /// and casts the result to the expected control type.
        /// </summary>
        public DropDownList Assigned {
            get {
                return (DropDownList)MiscUtils.FindControlRecursively(this, "Assigned");
            }
        }
      
        public ImageButton AssignedAddRecordLink {
            get {
                return (ImageButton)MiscUtils.FindControlRecursively(this, "AssignedAddRecordLink");
            }
        }
      
        public Literal AssignedLabel {
            get {
                return (Literal)MiscUtils.FindControlRecursively(this, "AssignedLabel");
            }
        }
      
        public Literal BugsSummaryTitle {
            get {
                return (Literal)MiscUtils.FindControlRecursively(this, "BugsSummaryTitle");
            }
        }
      
        public TextBox Date1 {
            get {
                return (TextBox)MiscUtils.FindControlRecursively(this, "Date1");
            }
        }
      
        public Literal DateLabel {
            get {
                return (Literal)MiscUtils.FindControlRecursively(this, "DateLabel");
            }
        }
      
        public TextBox Description {
            get {
                return (TextBox)MiscUtils.FindControlRecursively(this, "Description");
            }
        }
      
        public Literal DescriptionLabel {
            get {
                return (Literal)MiscUtils.FindControlRecursively(this, "DescriptionLabel");
            }
        }
      
        public TextBox Environment {
            get {
                return (TextBox)MiscUtils.FindControlRecursively(this, "Environment");
            }
        }
      
        public Literal EnvironmentLabel {
            get {
                return (Literal)MiscUtils.FindControlRecursively(this, "EnvironmentLabel");
            }
        }
      
        public DropDownList FixedBy {
            get {
                return (DropDownList)MiscUtils.FindControlRecursively(this, "FixedBy");
            }
        }
      
        public ImageButton FixedByAddRecordLink {
            get {
                return (ImageButton)MiscUtils.FindControlRecursively(this, "FixedByAddRecordLink");
            }
        }
      
        public Literal FixedByLabel {
            get {
                return (Literal)MiscUtils.FindControlRecursively(this, "FixedByLabel");
            }
        }
      
        public FileUpload ImageAttachment {
            get {
                return (FileUpload)MiscUtils.FindControlRecursively(this, "ImageAttachment");
            }
        }
      
        public Literal ImageAttachmentLabel {
            get {
                return (Literal)MiscUtils.FindControlRecursively(this, "ImageAttachmentLabel");
            }
        }
      
        /// <summary>
        /// The Note field is an FCKeditor rich-text control; its content is read and written
        /// through Value.
        /// </summary>
        public FredCK.FCKeditorV2.FCKeditor Note {
            get {
                return (FredCK.FCKeditorV2.FCKeditor)MiscUtils.FindControlRecursively(this, "Note");
            }
        }
      
        public Literal NoteLabel {
            get {
                return (Literal)MiscUtils.FindControlRecursively(this, "NoteLabel");
            }
        }
      
        public DropDownList PriorityID {
            get {
                return (DropDownList)MiscUtils.FindControlRecursively(this, "PriorityID");
            }
        }
      
        public ImageButton PriorityIDAddRecordLink {
            get {
                return (ImageButton)MiscUtils.FindControlRecursively(this, "PriorityIDAddRecordLink");
            }
        }
      
        public Literal PriorityIDLabel {
            get {
                return (Literal)MiscUtils.FindControlRecursively(this, "PriorityIDLabel");
            }
        }
      
        public DropDownList StatusID {
            get {
                return (DropDownList)MiscUtils.FindControlRecursively(this, "StatusID");
            }
        }
      
        public ImageButton StatusIDAddRecordLink {
            get {
                return (ImageButton)MiscUtils.FindControlRecursively(this, "StatusIDAddRecordLink");
            }
        }
      
        public Literal StatusIDLabel {
            get {
                return (Literal)MiscUtils.FindControlRecursively(this, "StatusIDLabel");
            }
        }
      
        public TextBox StepsToReproduce {
            get {
                return (TextBox)MiscUtils.FindControlRecursively(this, "StepsToReproduce");
            }
        }
      
        public Literal StepsToReproduceLabel {
            get {
                return (Literal)MiscUtils.FindControlRecursively(this, "StepsToReproduceLabel");
            }
        }
      
        public DropDownList TaskID {
            get {
                return (DropDownList)MiscUtils.FindControlRecursively(this, "TaskID");
            }
        }
      
        public ImageButton TaskIDAddRecordLink {
            get {
                return (ImageButton)MiscUtils.FindControlRecursively(this, "TaskIDAddRecordLink");
            }
        }
      
        public Literal TaskIDLabel {
            get {
                return (Literal)MiscUtils.FindControlRecursively(this, "TaskIDLabel");
            }
        }
      
        public DropDownList TestCaseID {
            get {
                return (DropDownList)MiscUtils.FindControlRecursively(this, "TestCaseID");
            }
        }
      
        public ImageButton TestCaseIDAddRecordLink {
            get {
                return (ImageButton)MiscUtils.FindControlRecursively(this, "TestCaseIDAddRecordLink");
            }
        }
      
        public Literal TestCaseIDLabel {
            get {
                return (Literal)MiscUtils.FindControlRecursively(this, "TestCaseIDLabel");
            }
        }
      
        public DropDownList UserId1 {
            get {
                return (DropDownList)MiscUtils.FindControlRecursively(this, "UserId1");
            }
        }
      
        public ImageButton UserId1AddRecordLink {
            get {
                return (ImageButton)MiscUtils.FindControlRecursively(this, "UserId1AddRecordLink");
            }
        }

        public Literal userIDLabel {
            get {
                return (Literal)MiscUtils.FindControlRecursively(this, "userIDLabel");
            }
        }
      

      
      // Esto redirecciona el URL especificado sobre la base del criterio del filtro
      // especificado
      // en el parámetro "Argument", un control "DropDownList", también
      // se especifican los campos y opcionalmente el "Control Parameter".
      public override string ModifyRedirectUrl(string url, string arg, bool bEncrypt) {
        
        // A failure to get the record is swallowed, because only URLs with "{" placeholders need
        // record values to fill in. Without a record such URLs raise an error, while plain URLs
        // pass through to the four-argument overload.
        BugsSummaryRecord rec = null;
        try {
          rec = this.GetRecord();
        } catch (Exception) {
        }
        if (rec == null && url.IndexOf("{") >= 0) {
          // La fuente de datos no se ha inicializado
          throw new Exception(Page.GetResourceValue("Err:RecDataSrcNotInitialized", "velnelio"));
        }
        return this.ModifyRedirectUrl(url, arg, rec, bEncrypt);
      }

      /// <summary>
      /// Returns the in-memory DataSource when one is loaded, otherwise fetches the row by
      /// RecordUniqueId, and throws when neither is available, for example before any bind has
      /// stored a key.
      /// </summary>
      public BugsSummaryRecord GetRecord()
      {
        
        if (this.DataSource != null) {
          return (BugsSummaryRecord)this.DataSource;
        }
        if (this.RecordUniqueId != null) {
          return BugsSummaryTable.GetRecord(this.RecordUniqueId, true);
        }
        throw new Exception(Page.GetResourceValue("Err:RetrieveRec", "velnelio"));
        
      }

      /// <summary>
      /// Hides the inherited Page with the application page type, so resource lookup, transactions
      /// and ErrorOnPage can be reached without casting at each call.
      /// </summary>
      public new BaseApplicationPage Page {
        get {
          return (BaseApplicationPage)base.Page;
        }
      }
    }
}
