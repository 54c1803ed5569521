// Stand-in for the system unit of the PascalABC.NET runtime, which no package serves: only the
// members that Program.cs calls, writing to Console.Out and reading from Console.In.
using System;

namespace PABCSystem
{
    public static class PABCSystem
    {
        static Random rnd = new Random();
        static bool eol;//Read left the end of the line

        public static void Write(params object[] a)
        {
            foreach (var o in a)
                Console.Out.Write(o);
        }

        public static void writeln(params object[] a)
        {
            Write(a);
            Console.Out.WriteLine();
        }

        public static int Random(int n)//0..n-1
        {
            return rnd.Next(n);
        }

        public static int Random(int a, int b)//a..b-1
        {
            return rnd.Next(a, b);
        }

        public static void Randomize()
        {
            rnd = new Random();
        }

        public static void Read(ref string s)
        {
            s = Console.In.ReadLine() ?? "";
            eol = true;
        }

        public static void Readln()
        {
            if (!eol)
                Console.In.ReadLine();
            eol = false;
        }
    }
}
