// Stand-in for the native share plugin's binding (tells the native share sheet whether the game runs in Chinese): the call is printed. Part of stubs/, see README.md.
using System;

public static class SharingBinding
{
    public static void IsCN(bool isCN)
    {
        Console.WriteLine("[Sharing] IsCN(" + (isCN ? "true" : "false") + ")");
    }
}
