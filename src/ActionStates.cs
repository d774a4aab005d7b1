using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Octopus
{
    public static class ActionStates
    {
        /// <summary>
        /// Reads the mouse state at the moment of the call, and returns NONE when neither button is
        /// pressed.
        /// </summary>
        public static ButtonState GetSingleActionState()
        {
            ButtonState buttonState = ButtonState.NONE;
            if (Mouse.LeftButton == MouseButtonState.Pressed)
            {
                buttonState = ButtonState.LC_SINGLE;
            }
            // The right button is checked last, so when both buttons are down the right-button
            // state wins.
            if (Mouse.RightButton == MouseButtonState.Pressed)
            {
                buttonState = ButtonState.RC_SINGLE;
            }
            return buttonState;
        }

        public static ButtonState GetSpinnerActionState()
        {
            ButtonState buttonState = ButtonState.NONE;
            if (Mouse.LeftButton == MouseButtonState.Pressed)
            {
                buttonState = ButtonState.LC_SPINNER;
            }
            // As above, the right button overrides the left when both are pressed.
            if (Mouse.RightButton == MouseButtonState.Pressed)
            {
                buttonState = ButtonState.RC_SPINNER;
            }
            return buttonState;
        }

        /// <summary>
        /// The action slot a press state runs: 0 left click, 1 left spinner, 2 right click,
        /// 3 right spinner; -1 for NONE.
        /// </summary>
        public static int GetActionSlot(ButtonState state)
        {
            switch (state)
            {
                case ButtonState.LC_SINGLE: return 0;
                case ButtonState.LC_SPINNER: return 1;
                case ButtonState.RC_SINGLE: return 2;
                case ButtonState.RC_SPINNER: return 3;
                default: return -1;
            }
        }

        /// <summary>
        /// The button whose 45 degree sector around the origin holds a point dx right and dy down
        /// of it, in the order GlobalButtonData.RecalcPosition places them: 0 right, 2 below,
        /// 4 left, 6 above. The sector is measured with the layout's squash (xMod, yMod) taken
        /// out, as RecalcPosition divides by them. -1 within deadZone of the origin.
        /// </summary>
        public static int GetHotZone(double dx, double dy, double xMod, double yMod, double deadZone)
        {
            if (dx * dx + dy * dy <= deadZone * deadZone)
            {
                return -1;
            }
            int sector = (int)System.Math.Round(Common.radToDeg(System.Math.Atan2(dy * yMod, dx * xMod)) / 45);
            return (sector + 8) % 8;
        }
    }
}
