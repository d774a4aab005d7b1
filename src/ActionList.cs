/*
 * Reads the 3ds Max action tables through the Autodesk.Max core interface and builds a browsable
 * model of them. ActionManager walks every table by index, creates a TableItem for each and lets
 * it read its own actions, then sorts the tables by name. Each TableItem turns every action into
 * an ActionItem, groups it into a CategoryItem by its category text and also appends it to the
 * shared Common.fullActionList. Macro-script actions and plain actions fill different fields, so
 * the isMacro flag tells the two kinds apart.
 */
using Autodesk.Max;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Octopus
{
    /// <summary>
    /// One action from a table. Each public field and its property read and write the same storage;
    /// WPF bindings resolve the properties, not the fields.
    /// </summary>
    public class ActionItem
    {
        public string _category;
        /// <summary>
        /// Context id of the owning table for plain actions; stays 0 for macro-script actions.
        /// </summary>
        public uint _table;
        /// <summary>
        /// Decimal text of the action id for plain actions, e.g. id 123 gives "123"; stays null for
        /// macro-script actions.
        /// </summary>
        public string _action;
        public string _actionName;
        public string _desc;
        public bool _isMacro;
        public string _menuText;
        public string _metaData;
        public string _buttonText;

        public uint table { get { return _table; } set { _table = value; } }
        public string action { get {  return _action; } set { _action = value; } }
        public string category { get { return _category; } set { _category = value; } }

        public bool isMacro { get { return _isMacro; } set { _isMacro = value; } }
        public string actionName { get {  return _actionName; } set { _actionName = value; } }
        public string desc { get { return _desc; } set { _desc = value; } }
        public string menuText { get { return _menuText; } set { _menuText = value; } } 
        public string metaData { get { return _metaData; } set { _metaData = value; } } 
        public string buttonText { get { return _buttonText; }  set { _buttonText = value; } }

       
    }

    /// <summary>
    /// Starts reading all tables as soon as it is constructed, so the 3ds Max core interface must
    /// already be reachable.
    /// </summary>
    public class ActionManager
    {
        /// <summary>
        /// Replaced by a sorted copy at the end of getTableList, so a reference taken earlier
        /// points at the unsorted collection.
        /// </summary>
        public ObservableCollection<TableItem> tables = new ObservableCollection<TableItem>();
        public Dictionary<string,TableItem> tablesDictionary = new Dictionary<string,TableItem>();

        public ActionManager()
        {
            getTableList();
        }
     
        /// <summary>
        /// A further call adds every table to the existing list again and appends every action to
        /// Common.fullActionList again.
        /// </summary>
        public void  getTableList()
        {
            
            
            IIActionManager am = GlobalInterface.Instance.COREInterface13.ActionManager;

            int tableCount = am.NumActionTables;

            for (int i = 0; i < tableCount; i++)
            {
                
                // Only the name and context id are read here; TableItem fetches the same table
                // again by the index i.
                IActionTable table = am.GetTable(i);
                string name = table.Name;
                uint id = table.ContextId;
                TableItem tableItem = new TableItem();
                tableItem.getActionList(i, name, id);
                tables.Add(tableItem);
            }

            // OrderBy keeps the original order for tables with equal names.
            tables = new ObservableCollection<TableItem>(tables.OrderBy(o => o.ATName));
        }
    }

    public class TableItem
    {
        public string _ATName;
        public uint _ATCID;
        public int _ATIndex;

        public Dictionary<string,CategoryItem> _categoryDictionary;
        public ObservableCollection<CategoryItem> _categoryList;

        public uint ATCID { get { return _ATCID; } set { _ATCID = value; } }
        public int ATIndex { get { return _ATIndex; } set { _ATIndex = value; } }
        public string ATName { get { return _ATName; } set { _ATName = value; } }

        public Dictionary<string, CategoryItem> categoryDictionary { get { return _categoryDictionary; }  set { _categoryDictionary = value; } }
        public ObservableCollection<CategoryItem> categoryList { get { return _categoryList; } set { _categoryList = value; } }
       
       
        /// <summary>
        /// Each call replaces both category collections, so a second call on one instance drops the
        /// earlier grouping, while the actions it appended to Common.fullActionList remain.
        /// </summary>
        public void getActionList(int index, string atName, uint atcid)
        {
            ATName = atName;
            ATCID = atcid;
            ATIndex = index;

            categoryDictionary = new Dictionary<string,CategoryItem>();
            categoryList = new ObservableCollection<CategoryItem>();

            IActionTable table = GlobalInterface.Instance.COREInterface13.ActionManager.GetTable(index);
           
            
            int actionCount = table.Count;
           
            for (int j = 0; j < actionCount; j++)
            {
                // An action with no macro script entry is read from the action item itself;
                // otherwise name and category come from the macro entry.
                IActionItem actionByIndex = table.GetActionByIndex(j);
                
                IMacroEntry entry = actionByIndex.MacroScript;
                string name = null;
                string category = null;
                string desc = null;
                string buttonText = null;
                string menuText = null;
                string metaData = null;
                if (entry == null)
                {
                    int id_ = actionByIndex.Id_;
                    name = actionByIndex.ButtonText;
                    desc = actionByIndex.DescriptionText;
                    category = actionByIndex.CategoryText;
                    buttonText = actionByIndex.ButtonText;
                    ActionItem item = new ActionItem();
                    // Plain actions take their name from the button text, and menuText and
                    // metaData are still null at this point.
                    item.action = id_+"";
                    item.actionName = name;
                    item.desc = desc;
                    item.menuText = menuText;
                    item.metaData = metaData;
                    item.buttonText = buttonText;
                    item.table = ATCID;
                    item.category = category;
                    item.isMacro = false;

                    // An action with a null category is in no category, only in the full list.
                    if (category != null && !categoryDictionary.ContainsKey(category))
                    {
                        CategoryItem row = new CategoryItem(category);
                        categoryDictionary.Add(category, row);
                        categoryList.Add(row);
                    }
                    // The block above guarantees the key exists, so this lookup cannot miss.
                    if (category != null) categoryDictionary[category].actionList.Add(item);
                    // The full list collects actions from every table, including those with no
                    // category.
                    Common.fullActionList.Add(item);   
                }
                else
                {
                    // The description still comes from the action item, not from the macro entry.
                    name = entry.Name;
                    category = entry.Category;
                    desc = actionByIndex.DescriptionText;
                    // Macro scripts with empty button text fall back to the macro name.
                    if (entry.ButtonText != "")
                    {
                        buttonText = entry.ButtonText;
                    }
                    else
                    {
                        buttonText = entry.Name;
                    }

                    // Macro items leave action, table, menuText and metaData unset.
                    ActionItem item = new ActionItem();
                    item.actionName = name;
                    item.category = category;
                    item.buttonText = buttonText;
                    item.desc = desc;
                    item.isMacro = true;

                    if (category != null && !categoryDictionary.ContainsKey(category))
                    {
                        CategoryItem row = new CategoryItem(category);
                        categoryDictionary.Add(category, row);
                        categoryList.Add(row);
                    }
                    if (category != null) categoryDictionary[category].actionList.Add(item);
                    Common.fullActionList.Add(item);
                    
                }
               
            }

            // Categories were added in the order first met; e.g. "Views", "Edit" becomes "Edit",
            // "Views", as a new collection object.
            categoryList = new ObservableCollection<CategoryItem>(categoryList.OrderBy(o =>o.categoryName));
        }
    }

    public class CategoryItem
    {
        public string _categoryName;
        public ObservableCollection<ActionItem> _actionList;

        public string categoryName                              { get { return _categoryName; } set { _categoryName = value; } }
        public ObservableCollection<ActionItem> actionList      { get { return _actionList; }   set { _actionList = value; } }

        /// <summary>
        /// Starts with an empty action list that getActionList fills.
        /// </summary>
        public CategoryItem(string name)
        {
            categoryName = name;
            actionList = new ObservableCollection<ActionItem>();
        }
    }
}
