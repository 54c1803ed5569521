using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Xunit;
using P = ProgramSpace.Program;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs Program.Main as a user would: the keys come from this reader when the test decides, and
// what the game draws goes to Out.
public class Game : TextReader
{
    public const string Esc = "\u001b";
    public readonly StringWriter Out = new StringWriter();
    public readonly List<int> Notes = new List<int>();
    public int Step;
    public bool Stuck;
    public int Shot, Left, Ammo;
    int row, aim;
    readonly Queue<char> keys = new Queue<char>();
    readonly Func<Game, string> steer;
    readonly string key, name;
    int stage;
    long scroll = -1;
    (int x, int y) target;
    Exception error;
    Thread thread;

    public Game(string name, Func<Game, string> steer, string key = "QWERTY")
    {
        this.name = name;
        this.steer = steer;
        this.key = key;
    }

    public static Game Run(string name, Func<Game, string> steer, string key = "QWERTY")
    {
        var g = new Game(name, steer, key);
        g.Start(P.Main);
        if (!g.thread.Join(TimeSpan.FromSeconds(120)))
        {
            g.Stuck = true;
            Assert.Fail($"the game did not end: chapter {P.CHAPTER}, step {g.Step}, notes {string.Join(' ', g.Notes)}");
        }
        Assert.Null(g.error);
        Assert.False(g.Stuck);
        return g;
    }

    public Thread Start(ThreadStart run)
    {
        Console.SetIn(this);
        Console.SetOut(Out);
        thread = new Thread(() =>
        {
            try
            {
                run();
            }
            catch (Exception e)
            {
                error = e;
            }
        });
        thread.IsBackground = true;
        thread.Start();
        return thread;
    }

    public override int Peek()
    {
        if (keys.Count == 0)
            foreach (var c in Next() ?? "")
                keys.Enqueue(c);
        return keys.Count == 0 ? -1 : keys.Peek();
    }

    public override int Read()
    {
        var c = Peek();
        if (c != -1)
            keys.Dequeue();
        return c;
    }

    public override string ReadLine()
    {
        var s = new StringBuilder();
        for (var c = Read(); c != -1 && c != '\n'; c = Read())
            s.Append((char)c);
        return s.ToString();
    }

    // The title takes q and Enter, the prompts their lines, and then the test steers.
    string Next()
    {
        if (steer == null)
            return null;
        if (Stuck)
            return Esc;
        if (stage == 3)
            return steer(this);
        if (stage == 0 && !Seen("Please, enter the license key"))
            return Seen("(C)") ? "\r" : "q";
        return new[] { key + "\n", "\r", name + "\n" }[stage++];
    }

    bool Seen(string s)
    {
        return Out.ToString().Contains(s);
    }

    // The screen as a user sees it after the first `end` chars of output; text in the colour of
    // its background is not seen.
    public string[] Screen(int end = -1)
    {
        var o = Out.ToString();
        if (end >= 0)
            o = o.Substring(0, end);
        var s = new char[63, 171];
        int x = 1, y = 1, fg = 37, bg = 40;
        for (var i = 0; i < o.Length; i++)
        {
            if (o[i] == '\u001b')
            {
                var e = o.IndexOfAny(new[] { 'H', 'm', 'J' }, i);
                var a = o.Substring(i + 2, e - i - 2).Split(';').Select(int.Parse).ToArray();
                if (o[e] == 'H')
                    (y, x) = (a[0], a[1]);
                else if (o[e] == 'J')
                    s = new char[63, 171];
                else if (a[0] % 60 >= 40)
                    bg = a[0] - 10;
                else
                    fg = a[0];
                i = e;
            }
            else if (o[i] == '\n')
            {
                x = 1;
                y++;
            }
            else
            {
                if (x <= 170 && y <= 62)
                    s[y, x] = fg == bg ? ' ' : o[i];
                x++;
            }
        }
        var rows = new string[63];
        for (y = 0; y <= 62; y++)
        {
            var r = new StringBuilder();
            for (x = 0; x <= 170; x++)
                r.Append(s[y, x] == '\0' ? ' ' : s[y, x]);
            rows[y] = r.ToString();
        }
        return rows;
    }

    // One key that moves the ship toward (x, y), or none when it stands there.
    public static string Toward(int x, int y)
    {
        if (P.x < x)
            return "d";
        if (P.x > x)
            return "a";
        if (P.y < y)
            return "s";
        if (P.y > y)
            return "w";
        return null;
    }

    // The places from which the ship's front touches cell (i, j).
    static IEnumerable<(int x, int y)> Fronts(int i, int j)
    {
        var all = new[] { (i - 8, j - 1), (i - 8, j - 2), (i - 8, j - 3), (i - 4, j), (i - 4, j - 4) };
        foreach (var (x, y) in all)
            if (x >= 26 && x <= 131 && y >= 6 && y <= 38)
                yield return (x, y);
    }

    // Chapters 1 and 2: flies to the next cube or box that is left.
    public string Cubes()
    {
        foreach (var (i, j) in new[] { (P.x1, P.y1), (P.x2, P.y2), (P.x3, P.y3) })
            if (i != 0)
                foreach (var (x, y) in Fronts(i, j))
                    return Toward(x, y) ?? "";
        Stuck = true;
        return Esc;
    }

    // Chapters 3 and 5: at the next scroll the ship stands where its front meets one cell that
    // `want` picks, and else where no damage cube (a remainder 1 by `harm`) meets it.
    public string Field(Func<int, bool> want, int harm)
    {
        if (P.count / P.speedofgame != scroll)
        {
            scroll = P.count / P.speedofgame;
            var best = int.MaxValue;
            for (var x = 26; x <= 127; x++)
                for (var y = 6; y <= 38; y++)
                {
                    var cost = Math.Abs(x - P.x) + Math.Abs(y - P.y);
                    var got = 0;
                    foreach (var (i, j) in new[] { (x + 8, y + 1), (x + 8, y + 2), (x + 8, y + 3), (x + 4, y), (x + 4, y + 4) })
                    {
                        var v = P.ac[i, j - 1];
                        if (want(v))
                            got++;
                        else if (v % harm == 1)
                            cost += 1000000;
                    }
                    // one picked cell at a time
                    cost += 10000 * Math.Abs(got - 1);
                    if (cost < best)
                    {
                        best = cost;
                        target = (x, y);
                    }
                }
        }
        return Toward(target.x, target.y);
    }

    // Shoots from column 26 the first thing in a row, when `want` picks it. Shot is 1 while the
    // ship goes there, 2 while the shot flies and 3 when it is over: Left counts the cells of that
    // row that still hold the thing, and Ammo what the shot took.
    public string Shoot(Func<int, bool> want, int harm, int money)
    {
        if (Shot == 0 && P.count % P.speedofgame == 0)
            for (var j = 8; j <= 40 && Shot == 0; j++)
                for (var i = 27; i <= 135; i++)
                {
                    var v = P.ac[i, j - 1];
                    if (v % harm == 1 || v % 6028 == 1 || v % 5888 == 673 || v % money == 1)
                    {
                        if (want(v) && i > 35)
                        {
                            Shot = 1;
                            (row, aim, Ammo) = (j, v, P.am);
                        }
                        break;
                    }
                }
        if (Shot == 1)
        {
            if (Toward(26, row - 2) != null)
                return Toward(26, row - 2);
            Shot = 2;
            return " ";
        }
        if (Shot == 2 && P.sx == -1)
        {
            Shot = 3;
            Left = Enumerable.Range(0, 138).Count(i => P.ac[i, row - 1] == aim);
            Ammo -= P.am;
        }
        return Field(v => false, harm);
    }
}
