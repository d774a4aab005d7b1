using System.IO;
using Xunit;

namespace Octopus.Tests
{
    public class CommandTests : MaxRoot
    {
        [Fact]
        public void SingleCommand_RunsItsBlock()
        {
            new Command(new SingleCommand { ActionBlock = "box()" }).Eval();

            Assert.Equal(new[] { "box()" }, Max.Scripts);
        }

        [Fact]
        public void SpinnerCommand_RunsPreFormattedMainPostInOrder()
        {
            // The ten placeholders take DistH, DistV and Wheel, then the three axes, the three
            // directions and the sub-selection level, as the expected text at the end shows.
            var spinner = new SpinnerCommand
            {
                PreActionBlock = "pre()",
                ActionBlock = "move $ [{0},{1},{2}] axis:{3}{4}{5} dir:{6}{7}{8} sub:{9}",
                PostActionBlock = "post()",
                DistH = 2.5f, DistV = -1, Wheel = 3,
                AxisH = 1, AxisV = 3, AxisD = 2, DirH = 1, DirV = -1, DirD = 1, SubSelectionLevel = 4
            };
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // German culture would write 2.5 as 2,5; the expected text shows the numbers are
            // formatted with a dot regardless, and the finally restores the thread's culture for
            // later tests.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                new Command(spinner).Eval();
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }

            Assert.Equal(new[] { "pre()", "move $ [2.5,-1,3] axis:132 dir:1-11 sub:4", "post()" }, Max.Scripts);
        }

        [Fact]
        public void Macro_RunsItsStepsInsideOneHold()
        {
            var macro = new Macro();
            macro.CommandStack.Add(new Command(new SingleCommand { ActionBlock = "a()" }));
            macro.CommandStack.Add(new Command(new SingleCommand { ActionBlock = "b()" }));
            // One hold is opened before Eval; the depth of 0 afterward shows Eval leaves no hold
            // open, this one included.
            Max.Hold.Begin();

            macro.Eval();

            Assert.Equal(new[] { "a()", "b()" }, Max.Scripts);
            Assert.Equal(0, Max.Hold.BeginDepth);
        }

        [Fact]
        public void Holds_BulkAcceptAndCancelCloseEveryOpenHold()
        {
            TheHold.BeginSuperHold();
            TheHold.BeginHold();
            TheHold.BeginHold();
            // A single BulkHoldCancel closes both nested holds and the super hold.
            TheHold.BulkHoldCancel();
            Assert.Equal((0, 0), (Max.Hold.BeginDepth, Max.Hold.SuperBeginDepth));

            TheHold.BeginSuperHold();
            TheHold.BeginHold();
            TheHold.BulkHoldAccept();
            Assert.Equal((0, 0), (Max.Hold.BeginDepth, Max.Hold.SuperBeginDepth));
        }

        [Fact]
        public void SpinnerTrack_ScalesStepsThenClamps()
        {
            var spinner = new SpinnerCommand { XIntensity = 2, XStepping = 5, YStepping = 5, YMin = -10, isYAdaptive = true };

            // 18.6 times XIntensity 2 is 37.2, kept to a multiple of XStepping 5 as 35, so the
            // third argument does not scale DistH; the vertical value is held at YMin -10.
            spinner.Track(18.6f, -37, 0.5f);
            Assert.Equal(35, spinner.DistH);
            Assert.Equal(-10, spinner.DistV);

            // -7 times 2 is -14, which ends at -10; 30 comes out as 60, a multiple of YStepping 5.
            spinner.Track(-7, 30, 2);
            Assert.Equal(-10, spinner.DistH);
            Assert.Equal(60, spinner.DistV);
        }

        [Fact]
        public void SpinnerWheel_StepsByNotchesWithinItsRange()
        {
            var spinner = new SpinnerCommand { Wheel = 1, WheelMin = -2, WheelMax = 2 };

            // A delta of 100 leaves Wheel at 1; the later deltas run past WheelMax and WheelMin
            // and stop at 2 and -2.
            spinner.TrackWheel(100);
            Assert.Equal(1, spinner.Wheel);
            spinner.TrackWheel(240);
            Assert.Equal(2, spinner.Wheel);
            spinner.TrackWheel(-600);
            Assert.Equal(-2, spinner.Wheel);
        }

        [Fact]
        public void PressStates_MapToActionSlots()
        {
            // Left and right presses each have a single slot and a spinner slot; NONE has no slot
            // and gives -1.
            Assert.Equal(0, ActionStates.GetActionSlot(ButtonState.LC_SINGLE));
            Assert.Equal(1, ActionStates.GetActionSlot(ButtonState.LC_SPINNER));
            Assert.Equal(2, ActionStates.GetActionSlot(ButtonState.RC_SINGLE));
            Assert.Equal(3, ActionStates.GetActionSlot(ButtonState.RC_SPINNER));
            Assert.Equal(-1, ActionStates.GetActionSlot(ButtonState.NONE));
        }

        [Fact]
        public void HotZones_FollowTheButtonPlacement()
        {
            // The points match eight 45-degree sectors centred on each multiple of 45 degrees,
            // counted counterclockwise from +X with Y up. (50,-15) at about -17 degrees stays in
            // zone 0, (50,-30) at about -31 falls in zone 7, and (-50,10) at about 169 falls in
            // zone 4.
            Assert.Equal(0, ActionStates.GetHotZone(50, 0, 1, 1, 10));
            Assert.Equal(1, ActionStates.GetHotZone(40, 40, 1, 1, 10));
            Assert.Equal(2, ActionStates.GetHotZone(0, 50, 1, 1, 10));
            Assert.Equal(4, ActionStates.GetHotZone(-50, 10, 1, 1, 10));
            Assert.Equal(6, ActionStates.GetHotZone(0, -50, 1, 1, 10));
            Assert.Equal(0, ActionStates.GetHotZone(50, -15, 1, 1, 10));
            Assert.Equal(7, ActionStates.GetHotZone(50, -30, 1, 1, 10));
            // (3,4) lies 5 from the centre, inside the last argument 10, and gives no zone.
            Assert.Equal(-1, ActionStates.GetHotZone(3, 4, 1, 1, 10));
            // Button 1's centre in the default layout, whose X is divided by 0.75 and Y by 2.0.
            Assert.Equal(1, ActionStates.GetHotZone(93.3, 35, 0.75, 2.0, 10));
        }

        [Fact]
        public void LayoutFile_SavesAndLoadsItsValues()
        {
            string path = Folder(Dir.getOctopusLayoutTemplateDir()) + "wide.layout";
            var layout = new LayoutCopyObject { ButtonWidth = 180.5, ButtonRadiusMod = 120, CRMod = 0.25 };

            layout.Save(path);
            LayoutCopyObject loaded = LayoutCopyObject.Load(path);

            Assert.True(Xml.IsValidLayout(path));
            Assert.Equal(180.5, loaded.ButtonWidth);
            Assert.Equal(120, loaded.ButtonRadiusMod);
            Assert.Equal(0.25, loaded.CRMod);
            // The raw file is read as well, to check the value is written as an attribute with a
            // dot decimal.
            Assert.Contains("ButtonWidth=\"180.5\"", File.ReadAllText(path));
        }
    }
}
