using Xunit;

namespace TS2017_Raildriver_And_Joystick_Interface.Tests
{
    /// <summary>
    /// Every test shares the program's folder and its static state, so they run one at a time.
    /// </summary>
    [CollectionDefinition("Program", DisableParallelization = true)]
    public class ProgramCollection
    {
    }
}
