// Stand-in for the CRT unit of the PascalABC.NET runtime, which no package serves: only the
// members that Program.cs calls. Drawing goes to Console.Out as ANSI escape sequences; keys come
// from the terminal, or from Console.In when standard input or output is redirected (as in tests).
// On a terminal KeyPressed takes about 25 microseconds, like the console the game was made for:
// its main loop never waits and counts its passes as its clock, so this sets the field's pace.
using System;
using System.Diagnostics;
using System.Threading;

namespace CRT
{
    public static class CRT
    {
        // CRT colour number -> ANSI colour number
        static readonly int[] ansi = { 30, 34, 32, 36, 31, 35, 33, 37, 90, 94, 92, 96, 91, 95, 93, 97 };

        public static void GotoXY(int x, int y)
        {
            Console.Out.Write("\x1b[" + y + ";" + x + "H");
        }

        public static void TextColor(int c)
        {
            Console.Out.Write("\x1b[" + ansi[c & 15] + "m");
        }

        public static void TextBackground(int c)
        {
            Console.Out.Write("\x1b[" + (ansi[c & 15] + 10) + "m");
        }

        public static void ClrScr()
        {
            Console.Out.Write("\x1b[2J\x1b[1;1H");
        }

        static bool term => !Console.IsInputRedirected && !Console.IsOutputRedirected;

        public static bool KeyPressed()
        {
            if (term)
            {
                var t = Stopwatch.GetTimestamp();
                while (Stopwatch.GetElapsedTime(t).TotalMicroseconds < 25)
                {
                }
                return Console.KeyAvailable;
            }
            return Console.In.Peek() != -1;
        }

        public static char ReadKey()
        {
            if (term)
                return Console.ReadKey(true).KeyChar;
            var k = Console.In.Read();
            if (k == '\n')
                return '\r';
            return (char)k;
        }

        public static void Delay(int ms)
        {
            Thread.Sleep(ms);
        }
    }
}
