// Stand-in for Visual Basic's input box, which is a Windows Forms dialog and does not exist on Linux.
// It takes the place of the runtime's Microsoft.VisualBasic.Interaction (so the compiler warns CS0436
// where Game1 calls it): the prompt is written to the console and the answer is the line typed there.
using System;

namespace Microsoft.VisualBasic
{
    public static class Interaction
    {
        /// <summary>
        /// Writes the prompt and returns the line typed on standard input, or DefaultResponse at the
        /// end of input, as the dialog returns its default when it is cancelled.
        /// </summary>
        public static string InputBox(string Prompt, string Title, string DefaultResponse)
        {
            Console.WriteLine(Prompt);
            return Console.ReadLine() ?? DefaultResponse;
        }
    }
}
