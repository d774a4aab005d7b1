using System.Linq;
using Autodesk.Max;
using Xunit;

namespace Octopus.Tests
{
    public class ActionListTests : MaxRoot
    {
        [Fact]
        public void ActionManager_ReadsTablesCategoriesAndItems()
        {
            var tools = new ActionTable { Name = "Tools", ContextId = 7 };
            tools.Actions.Add(new Autodesk.Max.ActionItem { Id_ = 40, ButtonText = "Move", DescriptionText = "Select and Move", CategoryText = "Transform" });
            tools.Actions.Add(new Autodesk.Max.ActionItem { Id_ = 41, ButtonText = "Align", DescriptionText = "Align Selection", CategoryText = "Alignment" });
            tools.Actions.Add(new Autodesk.Max.ActionItem { Id_ = 42, ButtonText = "Loose", DescriptionText = "No category" });
            var macros = new ActionTable { Name = "Macro Scripts", ContextId = 9 };
            macros.Actions.Add(new Autodesk.Max.ActionItem { DescriptionText = "Runs it", MacroScript = new MacroEntry { Name = "MyMacro", Category = "Scripts", ButtonText = "" } });
            macros.Actions.Add(new Autodesk.Max.ActionItem { DescriptionText = "Other", MacroScript = new MacroEntry { Name = "Labelled", Category = "Scripts", ButtonText = "Label" } });
            macros.Actions.Add(new Autodesk.Max.ActionItem { DescriptionText = "Loose", MacroScript = new MacroEntry { Name = "Loose", ButtonText = "" } });
            Max.Core.Tables.Add(tools);
            Max.Core.Tables.Add(macros);
            // Common.fullActionList is static and outlives each test, so it is emptied here for
            // the count of six at the end to hold.
            Common.fullActionList.Clear();

            var manager = new ActionManager();

            // Tools was added first, so this order shows the tables are sorted by name rather than
            // kept in the manager's order.
            Assert.Equal(new[] { "Macro Scripts", "Tools" }, manager.tables.Select(t => t.ATName));
            TableItem toolTable = manager.tables[1];
            // The Loose item has no category and forms none, so only two categories appear.
            Assert.Equal(new[] { "Alignment", "Transform" }, toolTable.categoryList.Select(c => c.categoryName));
            Octopus.ActionItem move = toolTable.categoryDictionary["Transform"].actionList.Single();
            Assert.Equal("40", move.action);
            Assert.Equal("Move", move.buttonText);
            Assert.Equal("Select and Move", move.desc);
            Assert.Equal(7u, move.table);
            Assert.False(move.isMacro);

            var scripts = manager.tables[0].categoryDictionary["Scripts"].actionList;
            Assert.True(scripts[0].isMacro);
            // MyMacro's ButtonText is empty, so the macro's Name stands in; Labelled keeps its own
            // label.
            Assert.Equal("MyMacro", scripts[0].buttonText);
            Assert.Equal("Label", scripts[1].buttonText);
            // Six is every item of both tables, the ones without a category included.
            Assert.Equal(6, Common.fullActionList.Count);
        }
    }
}
