/*
 * Holds one set of lever settings as plain strings, plus a row number and two flags, with no
 * behaviour of its own.
 */
namespace TS2017_Raildriver_And_Joystick_Interface
{
    internal class LeverDataChanges
    {
        /// <summary>
        /// Every string field starts as an empty string rather than null.
        /// </summary>
        internal string ControlGroup = string.Empty;
        internal string OldControlName = string.Empty;
        internal string ControlName = string.Empty;
        internal string AssignedTo = string.Empty;
        internal string UseControl = string.Empty;
        internal string Direction = string.Empty;
        internal string RangeValues = string.Empty;
        internal string NotchValues = string.Empty;
        internal string NotchNames = string.Empty;
        internal string UseNotches = string.Empty;
        /// <summary>
        /// Defaults to -1 until a row number is set.
        /// </summary>
        internal int rowNumber = -1;
        internal bool deleteRow = false;
        internal bool newRow = false;
    }
}
