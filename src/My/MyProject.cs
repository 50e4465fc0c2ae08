using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace SelloutBits.My
{
    /// <summary>
    /// The parts of Visual Basic's My namespace that the converted code still calls.
    /// </summary>
    internal static class MyProject
    {
        internal static class Application
        {
            /// <summary>
            /// The program's command-line arguments, without the program's own path.
            /// </summary>
            public static ReadOnlyCollection<string> CommandLineArgs
            {
                get
                {
                    return new ReadOnlyCollection<string>(Environment.GetCommandLineArgs().Skip(1).ToArray());
                }
            }
        }
    }
}
