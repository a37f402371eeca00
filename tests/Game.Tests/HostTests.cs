/*
 * Runs Program.Main on a scripted console: RunHost swaps in an input reader and a capturing writer
 * and requires exit code 0, and the test checks that a movie-start call reached PGIOSManager and
 * that an unknown type printed an error line without ending the session.
 */
using System;
using System.IO;
using Xunit;

public class HostTests : GameTest
{
    static string RunHost(string input)
    {
        TextReader oldIn = Console.In;
        TextWriter oldOut = Console.Out;
        StringWriter output = new StringWriter();
        try
        {
            Console.SetIn(new StringReader(input));
            Console.SetOut(output);
            Assert.Equal(0, Program.Main(new string[0]));
        }
        finally
        {
            // The streams are restored in finally, so a failing Main or assertion does not leave
            // later tests using the swapped console.
            Console.SetIn(oldIn);
            Console.SetOut(oldOut);
        }
        return output.ToString();
    }

    [Fact]
    public void TheStartRunsFramesCallsAndEnds()
    {
        UnityEngine.Engine.Reset();
        string output = RunHost("frames 3\ncall PGIOSManager.OnXcodePlayMovie2Unity START\nshow\ncall Nothing.Here\nquit\n");
        Assert.True(PGIOSManager.mIns.isMoviePlaying);
        Assert.Contains("error: ArgumentException: no type Nothing", output);
    }
}
