using System;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using P = ProgramSpace.Program;

// One test a job of ../shared/JOBS.md, each through Program.Main.
public class JobTests
{
    [Fact]
    public void TitleShowsStarsPictureLoadingBarLogoAndTheTitleThatEnterSkips()
    {
        var time = Stopwatch.StartNew();
        var g = Game.Run("pilot", g => Game.Esc);
        // with q pressed the bar's steps take at most 500 ms, else up to 1500 ms
        Assert.InRange(time.Elapsed.TotalSeconds, 0, 17);
        var o = g.Out.ToString();
        Assert.StartsWith("\u001b[47mq\u001b[2J", o);
        var s = g.Screen("(C)");
        Assert.InRange(string.Concat(s).Count(c => c == '*'), 40, 90);
        Assert.Contains("▐▓▓h` ,▓▀`", s[20]);
        Assert.Equal("▓▓▓▓██", s[2].Substring(50, 6));
        var steps = Regex.Matches(o, @"\x1b\[36m\x1b\[31;72H(\d+) %").Select(m => int.Parse(m.Groups[1].Value));
        Assert.Equal(Enumerable.Range(0, 26).Select(a => a * 4), steps);
        Assert.Equal(26, Regex.Matches(o, @"\x1b\[36;55H\.\.\./").Count);
        // Enter skips the title after its first frame
        Assert.Equal(2, Regex.Matches(o, @"\(C\)").Count);
        Assert.Contains("Please, enter the license key", o);
    }

    [Fact]
    public void NewGameDrawsHudTutorialFrameShipAndDialogue()
    {
        var g = Game.Run("dalbetro", g =>
        {
            g.Notes.AddRange(new[] { P.mo, P.am, P.he, P.ar });
            return Game.Esc;
        });
        Assert.Equal(new[] { 99999, 100, 100, 99 }, g.Notes);
        var s = g.Screen();
        Assert.Matches("^HEALTH +AMMO +MONEY +ARMOR", s[1].Trim());
        Assert.Contains("99999", s[3]);
        Assert.Equal("Tutorial", s[5].Substring(4, 8));
        Assert.Contains("ПРОБЕЛ - fire", s[11]);
        Assert.Equal("├ g └───┐", s[6].Substring(25, 9));
        Assert.EndsWith("═╗", s[5].TrimEnd());
        Assert.Contains("dalbetro", s[45]);
        Assert.Contains("нужно отремонтировать его", s[47]);
        // the dialogue box has its four corners
        Assert.Equal("┌┐└┘", "" + s[44][15] + s[44][135] + s[50][15] + s[50][135]);
        // a health of 100 keeps its bar inside its frame
        Assert.Equal("██ │", s[3].Substring(26, 4));
    }

    [Fact]
    public void LicenseKeyFromItsListLetsTheGameGoOn()
    {
        var g = Game.Run("pilot", g => Game.Esc, "89000000000");
        var o = g.Out.ToString();
        Assert.True(o.IndexOf("Succes!") > o.IndexOf("Please, enter the license key"));
        Assert.True(o.IndexOf("Press ENTER to start game") > o.IndexOf("Succes!"));
        Assert.Contains("HEALTH", o);
    }

    [Fact]
    public void ShipFliesWithinItsBoundsAndFiresWhileItHasAmmo()
    {
        var g = Game.Run("pilot", g =>
        {
            switch (g.Step)
            {
                case 0:
                    g.Step = 1;
                    return "aaaaawwwww";
                case 1:
                    g.Step = 2;
                    g.Notes.AddRange(new[] { P.x, P.y });
                    return new string('d', 120) + new string('s', 40);
                case 2:
                    g.Step = 3;
                    g.Notes.AddRange(new[] { P.x, P.y });
                    return null;
                case 3:
                    if (Game.Toward(100, 20) != null)
                        return Game.Toward(100, 20);
                    g.Step = 4;
                    return " ";
                case 4:
                    g.Step = 5;
                    g.Notes.AddRange(new[] { P.am, P.sy, P.sx });
                    return null;
                case 5:
                    if (P.sx != g.Notes[^1])
                        g.Notes.Add(P.sx);
                    if (P.sx != -1)
                        return null;
                    g.Step = 6;
                    return new string(' ', 17);
                default:
                    g.Notes.Add(P.am);
                    return Game.Esc;
            }
        });
        Assert.Equal(new[] { 26, 6, 131, 38, 16, 22 }, g.Notes.Take(6));
        var shot = g.Notes.Skip(6).SkipLast(1).ToList();
        Assert.InRange(shot[0], 108, 109);
        Assert.Equal(Enumerable.Range(shot[0], 138 - shot[0]).Append(-1), shot);
        Assert.Contains("\u001b[22;110H\u001b[91m>", g.Out.ToString());
        // the shot is erased at column 138
        Assert.Contains("\u001b[22;138H\u001b[91m>\u001b[22;138H\u001b[30mq", g.Out.ToString());
        // the last of 17 ammo is fired, and space fires no more
        Assert.Equal(0, g.Notes[^1]);
    }

    [Fact]
    public void ChapterOneGivesTwoHealthAHealthCube()
    {
        var g = Game.Run("pilot", g =>
        {
            if (g.Step++ == 0)
                g.Notes.AddRange(new[] { P.mo, P.am, P.ar });
            if (g.Notes.Count == 3 || P.he != g.Notes[^1])
                g.Notes.Add(P.he);
            return P.CHAPTER == P.CH1 ? g.Cubes() : Game.Esc;
        });
        Assert.Equal(new[] { 100, 17, 0 }, g.Notes.Take(3));
        var he = g.Notes[3];
        Assert.InRange(he, 2, 12);
        Assert.Equal(new[] { he, he + 2, he + 4, he + 6 }, g.Notes.Skip(3));
        Assert.Equal(P.CH2, P.CHAPTER);
    }

    [Fact]
    public void ChapterTwoGivesOneAmmoAnAmmoBox()
    {
        var g = Game.Run("pilot", g =>
        {
            if (P.CHAPTER != P.CH1 && (g.Notes.Count == 0 || P.am != g.Notes[^1]))
                g.Notes.Add(P.am);
            return P.CHAPTER < P.CH3 ? g.Cubes() : Game.Esc;
        });
        Assert.Equal(new[] { 17, 18, 19, 20 }, g.Notes);
        Assert.Equal(P.CH3, P.CHAPTER);
        Assert.Contains("Теперь бы найти немношко боеприпасов...", g.Out.ToString());
    }
}
