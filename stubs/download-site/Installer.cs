// Stand-in for a Windows installer, which only a Windows host runs: prints the arguments it was
// started with and exits 0, so that a run here can serve it under an installer's name.
using System;

internal static class Installer
{
    private static int Main(string[] args)
    {
        Console.WriteLine("Stand-in installer started with: " + string.Join(" ", args));
        return 0;
    }
}
