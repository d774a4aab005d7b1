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
    }
}
