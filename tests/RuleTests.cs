using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;
using P = ProgramSpace.Program;

// The rules that the jobs rest on, through the game's own methods.
public class RuleTests
{
    [Fact]
    public void PartTypesAndShapesGoRound()
    {
        // a and d: libra, mebius, stabius, shield, and back
        foreach (var c in "│─┌┐└┘ ")
            Assert.Equal("║S", "" + P.nextb(c) + P.prevb(c));
        foreach (var c in "║═╔╗╚╝")
            Assert.Equal("█│", "" + P.nextb(c) + P.prevb(c));
        Assert.Equal("S║", "" + P.nextb('█') + P.prevb('█'));
        Assert.Equal("│█", "" + P.nextb('S') + P.prevb('S'));
        // w and s: the shapes of a type
        Assert.Equal("─┌┐└┘ │", string.Concat("│─┌┐└┘ ".Select(P.nextv)));
        Assert.Equal("═╔╗╚╝║", string.Concat("║═╔╗╚╝".Select(P.nextv)));
        Assert.Equal("█S", "" + P.nextv('█') + P.nextv('S'));
        Assert.Equal("\0\0\0", "" + P.nextb('x') + P.prevb('x') + P.nextv('x'));
    }

    [Fact]
    public void LicenseRefusesAKeyNotInItsListAndGoesNoFurther()
    {
        var g = new Game("", g => null, "PIRATE");
        var t = g.Start(() => P.license(P.h, P.w));
        // a key from the list goes on after 2 seconds
        Thread.Sleep(3000);
        Assert.True(t.IsAlive);
        Assert.Contains("За тобой выехали, жалкий пират", g.Out.ToString());
        Assert.DoesNotContain("Succes!", g.Out.ToString());
    }

    [Fact]
    public void HealthBelowZeroShowsGameOverAndHalts()
    {
        var g = new Game("", null);
        var t = g.Start(() => P.zhealth(-1, 37));
        Thread.Sleep(500);
        Assert.True(t.IsAlive);
        Assert.Equal("g▓▓╛,¿g▄▄▄", g.Screen()[18].Substring(50, 10));
    }

    [Fact]
    public void TitleEndsByItselfAfterThirtyFrames()
    {
        var g = new Game("", null);
        Assert.True(g.Start(() => P.dalbetro(50, 10)).Join(15000));
        Assert.Equal(30, Regex.Matches(g.Out.ToString(), @"\(C\)").Count);
    }
}
