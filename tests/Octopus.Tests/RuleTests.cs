/*
 * Checks the rules shared by the XML readers and validators and the --SKIP preprocessor of command
 * blocks. It also covers copying between a button's action slots and the index-driven slot of the
 * command editor. Last, it checks how AxisHelper maps the active viewport's transform to scene
 * axes and directions; Camera builds that transform from a camera's world axes.
 */
using System;
using System.IO;
using System.Xml.Linq;
using Autodesk.Max;
using Xunit;

namespace Octopus.Tests
{
    public class RuleTests : MaxRoot
    {
        [Fact]
        public void XmlReaders_DefaultsAndParseRules()
        {
            XElement e = XElement.Parse("<A i='12' d='1,5' f='2.25' b='yes' t='True' by='300' s='text'/>");

            Assert.Equal(12, Xml.GetIValue(e, "i"));
            Assert.Equal(3, Xml.GetIValue(e, "missing", 3));
            // '1,5' reads as 1.5, so a comma is taken as the decimal point.
            Assert.Equal(1.5, Xml.GetDValue(e, "d"));
            Assert.Equal(2.25f, Xml.GetFValue(e, "f"));
            Assert.True(Xml.GetBValue(e, "b", true));
            Assert.True(Xml.GetBValue(e, "t"));
            Assert.True(Xml.GetBValue(e, "missing", true));
            // 300 lies outside the byte range of 0 to 255, and the reader throws OverflowException
            // instead of falling back to a default.
            Assert.Throws<OverflowException>(() => Xml.GetByteValue(e, "by"));
            Assert.Equal("", Xml.GetSValue(e, "missing"));
            // With the flag set, a missing value reads as None rather than empty; a value that is
            // present comes back unchanged.
            Assert.Equal("None", Xml.GetSValue(e, "missing", true));
            Assert.Equal("text", Xml.GetSValue(e, "s", true));
        }

        [Fact]
        public void XmlValidators_CheckTheRootName()
        {
            string dir = Folder(Root);
            File.WriteAllText(dir + "/p.octopus", "<Octopus/>");
            File.WriteAllText(dir + "/l.layout", "<DisplayTemplate/>");
            File.WriteAllText(dir + "/bad.xml", "<Octopus>");

            Assert.True(Xml.IsValidOctopus(dir + "/p.octopus"));
            Assert.False(Xml.IsValidLayout(dir + "/p.octopus"));
            Assert.True(Xml.IsValidLayout(dir + "/l.layout"));
            // The unclosed root makes the file invalid XML.
            Assert.False(Xml.IsValidXml(dir + "/bad.xml"));
            // A missing file gives false rather than throwing.
            Assert.False(Xml.IsValidOctopus(dir + "/none.octopus"));
        }

        [Fact]
        public void ExecutePreprocessor_DropsSkipLinesInEveryBlock()
        {
            var single = new SingleCommand { ActionBlock = "a\n--SKIP b\nc" };
            // Any line containing --SKIP is dropped, wherever the marker sits, and every kept line
            // ends with a newline.
            single.ExecutePreprocessor();
            Assert.Equal("a\nc\n", single.ActionBlock);

            var spinner = new SpinnerCommand { PreActionBlock = "p --SKIP\nq", ActionBlock = "m", PostActionBlock = "x\r\ny" };
            spinner.ExecutePreprocessor();
            Assert.Equal("q\n", spinner.PreActionBlock);
            Assert.Equal("m\n", spinner.ActionBlock);
            // x\r\ny splits at both \r and \n and keeps the empty line between them, so it comes
            // back as x, an empty line and y.
            Assert.Equal("x\n\ny\n", spinner.PostActionBlock);
        }

        [Fact]
        public void CopyToTarget_KeepsTheTargetsIdentityUnlessDeep()
        {
            var buttons = new ButtonActionData();
            // Index 1 is the left-click spinner slot and index 2 the right-click single slot, as
            // the names after the copies show.
            ActionData source = buttons.actionDataList[1];
            source.command = "move $ [{0},0,0]";
            source.XMax = 50;
            source.PreviewMode = true;
            source.active = true;
            ActionData target = buttons.actionDataList[2];

            // A plain copy takes the command and settings but leaves the target's ActionType and
            // name as they were.
            source.CopyToTarget(target);
            Assert.Equal("move $ [{0},0,0]", target.command);
            Assert.Equal(50, target.XMax);
            Assert.True(target.PreviewMode);
            Assert.Equal(ActionDataType.SINGLE, target.ActionType);
            Assert.Equal("Right Click", target.name);

            // DeepCopy also takes the action type, its number and the name.
            source.CopyToTarget(target, CopyPasteType.DeepCopy);
            Assert.Equal(ActionDataType.SPINNER, target.ActionType);
            Assert.Equal(1, target.type);
            Assert.Equal("Left Click [SPINNER]", target.name);
        }

        [Fact]
        public void CommandEditorSlot_IsTheItemAtTheIndex()
        {
            var buttons = new ButtonActionData();

            buttons.currentActionData_Index = 2;
            Assert.Same(buttons.actionDataList[2], buttons.currentActionData_Item);

            // An index of -1 selects nothing, and the item reads as null.
            buttons.currentActionData_Index = -1;
            Assert.Null(buttons.currentActionData_Item);
        }

        [Fact]
        public void AxisHelper_MapsScreenAxesToSceneAxes()
        {
            // Identity: the top view, screen right X, up Y, depth Z.
            var top = new AxisHelper();
            // MaxRoot resets ViewTM to identity, so a fresh helper reads the top view.
            Assert.Equal((1, 2, 3, 1, 1, 1), (top.Axis_H, top.Axis_V, top.Axis_D, top.Dir_H, top.Dir_V, top.Dir_D));

            // Looking 30 degrees down from the front: right X, up Z, depth Y.
            Max.Core.ViewTM = Camera(new Point3(1, 0, 0), new Point3(0, 0.5f, 0.866f), new Point3(0, -0.866f, 0.5f));
            // Each AxisHelper reads ViewTM when it is built, so ViewTM is set first.
            var front = new AxisHelper();
            Assert.Equal((1, 3, 2, 1, 1, 1), (front.Axis_H, front.Axis_V, front.Axis_D, front.Dir_H, front.Dir_V, front.Dir_D));

            // The same from the back: right is -X.
            Max.Core.ViewTM = Camera(new Point3(-1, 0, 0), new Point3(0, -0.5f, 0.866f), new Point3(0, 0.866f, 0.5f));
            var back = new AxisHelper();
            // From behind, right points along -X, so Dir_H is -1, and the view direction has
            // flipped along Y, so Dir_D is -1 too.
            Assert.Equal((1, 3, 2, -1, 1, -1), (back.Axis_H, back.Axis_V, back.Axis_D, back.Dir_H, back.Dir_V, back.Dir_D));

            // Looking 46 degrees down along +X, the view just inside 135 degrees from +Z and up
            // just past 45: right -Y, up Z, depth X.
            Max.Core.ViewTM = Camera(new Point3(0, -1, 0), new Point3(0.7193f, 0, 0.6946f), new Point3(-0.6947f, 0, 0.7193f));
            var down = new AxisHelper();
            Assert.Equal((2, 3, 1, -1, 1, 1), (down.Axis_H, down.Axis_V, down.Axis_D, down.Dir_H, down.Dir_V, down.Dir_D));
        }

        /// <summary>The view transform of a camera with these world axes, at some distance.</summary>
        private static Matrix3 Camera(IPoint3 right, IPoint3 up, IPoint3 back)
        {
            // Rows 0 to 2 are the camera's axes in world space and row 3 its position 100 units
            // along back; Inverse turns this camera-to-world transform into the world-to-view
            // transform that ViewTM stands for.
            return new Matrix3(right, up, back, back.MultiplyBy(100)).Inverse();
        }
    }
}
