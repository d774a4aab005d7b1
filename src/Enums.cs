namespace Octopus
{
    /// <summary>
    /// CopyPaste copies the values; DeepCopy also copies what the values hold, such as a button's
    /// four action slots.
    /// </summary>
    public enum CopyPasteType { CopyPaste, DeepCopy }

    /// <summary>
    /// What a CreateDialog names: the name is checked against the folder of that kind.
    /// </summary>
    public enum SaveType { OCTOPUS_PRESET, OCTOPUS_LAYOUT, CHRONOS_MACRO }

    /// <summary>
    /// What a DeleteDialog deletes; NULL only asks and deletes nothing.
    /// </summary>
    public enum DeleteType { NULL, OCTOPUS_PRESET, OCTOPUS_LAYOUT, CHRONOS_MACRO }

    /// <summary>
    /// Even action slots are plain clicks, odd ones spinners.
    /// </summary>
    public enum ActionDataType { SINGLE, SPINNER }

    /// <summary>
    /// How a pie menu was opened: by its macro, from inside another menu, or by a friend shift.
    /// </summary>
    public enum StartState { DEFAULT, NEST, SHIFT }

    /// <summary>
    /// CLOSE ends the menu; CLOSE_NEST hides it for a nested menu that replaces it.
    /// </summary>
    public enum CloseState { CLOSE, CLOSE_NEST }

    /// <summary>
    /// Which mouse button is pressed, and whether it acts as a click or a spinner.
    /// </summary>
    public enum ButtonState { NONE, LC_SINGLE, RC_SINGLE, LC_SPINNER, RC_SPINNER }

    /// <summary>
    /// Whether a pie menu is on screen.
    /// </summary>
    public enum SessionState { NONE, OPEN }

    /// <summary>
    /// Whether a spinner's hold is still open (OPEN) or was accepted or cancelled (COMMITTED).
    /// </summary>
    public enum CommitState { COMMITTED, OPEN }

    /// <summary>
    /// Implemented by everything the manager's copy and paste menus hold.
    /// </summary>
    public interface ICopyPaste
    {
        string CopyPasteName { get; }
    }

    /// <summary>
    /// Imported by Chronos; holds no values.
    /// </summary>
    public static class ListValues
    {
    }
}
