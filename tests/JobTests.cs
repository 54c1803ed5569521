/*
 * Each test runs Program.Main through Game.Run with a steer function that the reader calls
 * whenever its key queue is empty, after the title and prompts are done. The function reads the
 * game's static fields, records values in g.Notes and returns the next keys, null for no key this
 * time, or Esc once it has what it needs. Step is the per-test state machine, and the asserts
 * after Run check Notes, the raw output and screens rebuilt from it.
 */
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
        // Esc is the first steered key; the title's q and Enter and the key and name lines come
        // from Game.Next.
        var g = Game.Run("pilot", g => Game.Esc);
        // with q pressed the bar's steps take at most 500 ms, else up to 1500 ms
        Assert.InRange(time.Elapsed.TotalSeconds, 0, 17);
        var o = g.Out.ToString();
        // The output must open with exactly this sequence, so nothing may be written before it.
        Assert.StartsWith("\u001b[47mq\u001b[2J", o);
        var s = g.Screen(o.IndexOf("(C)"));
        // Counts cursor moves followed at once by a star before the first title frame: 90 of them.
        Assert.Equal(90, Regex.Matches(o.Substring(0, o.IndexOf("(C)")), @"\x1b\[\d+;\d+H\*").Count);
        Assert.Contains("▐▓▓h` ,▓▀`", s[20]);
        Assert.Equal("▓▓▓▓██", s[2].Substring(50, 6));
        // Percent labels in colour 36 at row 31, column 72; Range(0, 26) times 4 gives 0, 4, …,
        // 100.
        var steps = Regex.Matches(o, @"\x1b\[36m\x1b\[31;72H(\d+) %").Select(m => int.Parse(m.Groups[1].Value));
        Assert.Equal(Enumerable.Range(0, 26).Select(a => a * 4), steps);
        // One "..." frame at row 36, column 55 for each of the 26 percent steps.
        Assert.Equal(26, Regex.Matches(o, @"\x1b\[36;55H\.\.\./").Count);
        // Enter skips the title after its first frame
        Assert.Equal(2, Regex.Matches(o, @"\(C\)").Count);
        Assert.Contains("Please, enter the license key", o);
    }

    [Fact]
    public void NewGameDrawsHudTutorialFrameShipAndDialogue()
    {
        // The first steered call sees the fresh game, so these are the starting money, ammo,
        // health and armour.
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
        Assert.Equal("├ g └───┐", s[7].Substring(26, 9));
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
        // IndexOf gives -1 for missing text, so each check fails if the later text is absent as
        // well as if it comes too early.
        Assert.True(o.IndexOf("Succes!") > o.IndexOf("Please, enter the license key"));
        Assert.True(o.IndexOf("Press ENTER to start game") > o.IndexOf("Succes!"));
        Assert.Contains("HEALTH", o);
    }

    [Fact]
    public void ShipFliesWithinItsBoundsAndFiresWhileItHasAmmo()
    {
        var g = Game.Run("pilot", g =>
        {
            // A case runs only after the game has read every key of the previous string, so it
            // sees their effect.
            switch (g.Step)
            {
                case 0:
                    g.Step = 1;
                    return "aaaaawwwww";
                case 1:
                    g.Step = 2;
                    g.Notes.AddRange(new[] { P.x, P.y });
                    // Far more moves than the field allows, so the ship must stop at the right and
                    // bottom bounds, 131 and 38.
                    return new string('d', 120) + new string('s', 40);
                case 2:
                    g.Step = 3;
                    g.Notes.AddRange(new[] { P.x, P.y });
                    // Null makes Peek return -1, which lets a pass go by with no key before the
                    // position is noted.
                    return null;
                case 3:
                    if (Game.Toward(100, 20) != null)
                        return Game.Toward(100, 20);
                    g.Step = 4;
                    // Fires once from (100, 20); the shot's row is then the ship's y plus 2, which
                    // is the 22 asserted below.
                    return " ";
                case 4:
                    g.Step = 5;
                    g.Notes.AddRange(new[] { P.am, P.sy, P.sx });
                    return null;
                case 5:
                    // Records each new shot column once, so the notes trace the shot's path.
                    if (P.sx != g.Notes[^1])
                        g.Notes.Add(P.sx);
                    if (P.sx != -1)
                        return null;
                    g.Step = 6;
                    // Seventeen spaces are more than the 16 rounds left after the first shot.
                    return new string(' ', 17);
                default:
                    g.Notes.Add(P.am);
                    return Game.Esc;
            }
        });
        // Bounds 26, 6, 131, 38, then ammo 16 after one of 17 and shot row 22.
        Assert.Equal(new[] { 26, 6, 131, 38, 16, 22 }, g.Notes.Take(6));
        var shot = g.Notes.Skip(6).SkipLast(1).ToList();
        Assert.InRange(shot[0], 108, 109);
        // From ship x 100 the shot starts at 108 or 109 and moves one column at a time; with 108,
        // Range gives 108…137, then -1 when it is gone.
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
            // Count 3 means no health is noted yet; after that only changes are added.
            if (g.Notes.Count == 3 || P.he != g.Notes[^1])
                g.Notes.Add(P.he);
            return P.CHAPTER == P.CH1 ? g.Cubes() : Game.Esc;
        });
        Assert.Equal(new[] { 100, 17, 0 }, g.Notes.Take(3));
        var he = g.Notes[3];
        // Three cubes at two health each take the last value to the first plus 6.
        Assert.InRange(he, 2, 12);
        Assert.Equal(he + 6, g.Notes[^1]);
        Assert.Equal(P.CH2, P.CHAPTER);
    }

    [Fact]
    public void ChapterTwoGivesOneAmmoAnAmmoBox()
    {
        var g = Game.Run("pilot", g =>
        {
            if (P.CHAPTER != P.CH1 && (g.Notes.Count == 0 || P.am != g.Notes[^1]))
                g.Notes.Add(P.am);
            return P.CHAPTER is P.CH1 or P.CH2 ? g.Cubes() : Game.Esc;
        });
        // Three boxes at one round each take ammo from 17 to 20.
        Assert.Equal(new[] { 17, 20 }, new[] { g.Notes[0], g.Notes[^1] });
        Assert.Equal(P.CH3, P.CHAPTER);
        Assert.Contains("Теперь бы найти немношко боеприпасов...", g.Out.ToString());
    }

    [Fact]
    public void ChapterThreeFieldGivesMoneyTakesHealthAndIsShotAt()
    {
        var g = Game.Run("pilot", g =>
        {
            if (P.CHAPTER is P.CH1 or P.CH2)
                return g.Cubes();
            switch (g.Step)
            {
                case 0:
                    g.Step = 1;
                    g.Notes.AddRange(new[] { P.mo, P.he });
                    return null;
                case 1:
                    if (P.mo == g.Notes[0])
                        return g.Field(v => v % 2000 == 1 && v % 700 != 1, 700);
                    g.Step = 2;
                    g.Notes.Add(P.mo - g.Notes[0]);
                    return null;
                case 2:
                    // Notes[1] follows the highest health, so only a fall leaves this case.
                    g.Notes[1] = Math.Max(g.Notes[1], P.he);
                    if (P.he == g.Notes[1])
                        return g.Field(v => v % 700 == 1, 700);
                    g.Step = 3;
                    g.Notes.Add(P.he - g.Notes[1]);
                    return null;
                case 3:
                    if (g.Shot < 3)
                        return g.Shoot(v => true, 700, 2000);
                    g.Step = 4;
                    // ten shields' armour
                    P.ar = 100;
                    // Notes[4] is health and Notes[5] the output length, the mark from which new
                    // output is searched.
                    g.Notes.AddRange(new[] { P.he, g.Out.GetStringBuilder().Length });
                    return null;
                default:
                    // Waits for a scroll pass whose output since the mark holds a move to row 3,
                    // column 2.
                    if (P.count % P.speedofgame != 0 || !g.Out.GetStringBuilder().ToString(g.Notes[5], g.Out.GetStringBuilder().Length - g.Notes[5]).Contains("\u001b[3;2H"))
                        return g.Field(v => v % 700 == 1, 700);
                    // Notes[6] is the health change while aiming at damage with armour 100; it
                    // must be 0.
                    g.Notes.Add(P.he - g.Notes[4]);
                    return Game.Esc;
            }
        });
        Assert.InRange(g.Notes[2], 1, 14);
        Assert.InRange(g.Notes[3], -5, -1);
        // the shot took the thing in its row and one ammo
        Assert.Equal(0, g.Left);
        Assert.Equal(1, g.Ammo);
        // damage less the armour's percentage
        Assert.Equal(0, g.Notes[6]);
    }

    [Fact]
    public void ChapterFourOpensTheShopOnlyAtItsDoor()
    {
        var g = Game.Run("dalbetro", g =>
        {
            if (P.CHAPTER is P.CH1 or P.CH2)
                return g.Cubes();
            if (P.CHAPTER != P.CH4)
            {
                g.Notes.Add(P.CHAPTER);
                return Game.Esc;
            }
            // A cell at distance 1 from the door at (126, 26) is noted; the next chapter noted
            // must be MAGAZ, not CH4 again.
            if (Math.Abs(P.x - 126) + Math.Abs(P.y - 26) == 1)
                g.Notes.Add(P.CH4);
            return Game.Toward(126, 26);
        });
        Assert.Equal(new[] { P.CH4, P.MAGAZ }, g.Notes);
        var o = g.Out.ToString();
        Assert.Contains("Наконецта! Теперь можно закупиться. Нужно подлететь аккуратно", o);
        // The screen cut just after the door's top edge is written, row 25 from column 126.
        Assert.Equal("---------¬", g.Screen(o.IndexOf("---------¬") + 10)[25].Substring(126, 10));
    }

    [Fact]
    public void ShopBuildsTheNewShipFromInventoryThenMoneyAndTakesItsPartsBack()
    {
        var g = Game.Run("dalbetro", g =>
        {
            if (P.CHAPTER is P.CH1 or P.CH2)
                return g.Cubes();
            if (P.CHAPTER == P.CH4)
            {
                // On the second visit the output length and a -1 marker are noted once, and Step
                // restarts for the shorter key string.
                if (P.nextch == P.BOSS && g.Notes[^1] != -1)
                {
                    g.Step = 0;
                    g.Notes.AddRange(new[] { g.Out.GetStringBuilder().Length, -1 });
                }
                // all ammo is fired first: the shop places parts without it
                return P.am > 0 ? " " : Game.Toward(126, 26);
            }
            if (P.CHAPTER != P.MAGAZ)
                return null;
            var keys = P.nextch == P.BOSS ? "d " : "dawsd a  ";
            // Four values a shop pass, so n[i * 4] is the selected part at pass i.
            g.Notes.AddRange(new[] { P.cur, P.mo, P.kol_lib, P.kol_meb });
            if (g.Step < keys.Length)
                return keys[g.Step++].ToString();
            // On the first visit spaces go on until Step reaches 60.
            if (P.nextch != P.BOSS && g.Step++ < 60)
                return " ";
            return Game.Esc;
        });
        var n = g.Notes;
        var m = n.IndexOf(-1);
        // a and d change the part type, w and s its shape
        Assert.Equal("│║│─┌║║│", string.Concat(Enumerable.Range(0, 8).Select(i => (char)n[i * 4])));
        // the mebius is bought, then the libras come from the inventory
        Assert.Equal(new[] { 99999, 99969, 99969 }, new[] { n[21], n[25], n[33] });
        // n[30] and n[34] are the libra counts before and after one comes from the inventory.
        Assert.Equal(new[] { 45, 44 }, new[] { n[30], n[34] });
        // the new ship flies on, with a part in each cell of the outline
        var s = g.Screen(n[m - 1]);
        Assert.Equal("║││││", s[20].Substring(26, 5));
        Assert.Equal("│││││", s[24].Substring(26, 5));
        // the second visit takes the old parts back and uses them first
        Assert.Equal(new[] { 45, 1 }, new[] { n[m + 3], n[m + 4] });
        Assert.Equal(new[] { 99969, 45, 0 }, n.TakeLast(3));
    }

    [Fact]
    public void ChapterFiveFieldIsTwiceAsFastAndGoesOnWhenItsMoneyIsShot()
    {
        var g = Game.Run("pilot", g =>
        {
            if (P.CHAPTER is P.CH1 or P.CH2)
                return g.Cubes();
            if (P.CHAPTER == P.CH3)
                return g.Field(v => v % 2000 == 1 && v % 700 != 1, 700);
            if (P.CHAPTER == P.CH4)
                return Game.Toward(126, 26);
            if (P.CHAPTER == P.MAGAZ)
            {
                // two shields are bought, and the third can't be paid
                g.Notes.AddRange(new[] { P.mo, P.ar, P.dx });
                // Before 'a' and then after each key a triple of money, armour and dx is noted:
                // mo, 0, 56 twice, then after each paid space 100 less money, 10 more armour and
                // dx one higher; the third space changes nothing.
                return g.Step < 5 ? "a   d"[g.Step++].ToString() : " ";
            }
            if (g.Step == 5)
            {
                g.Step = 6;
                g.Notes.Add(P.speedofgame);
            }
            if (g.Shot < 3)
                return g.Shoot(v => v % 5000 == 1 && v % 999 != 1 && v % 6028 != 1 && v % 5888 != 673, 999, 5000);
            if (g.Step++ < 3000)
                return g.Field(v => false, 999);
            g.Notes.Add(P.speedofgame);
            return Game.Esc;
        });
        var n = g.Notes;
        var mo = n[0];
        // Chapter 3 money lands in 200…213, so two shields at 100 can be paid and a third cannot.
        Assert.InRange(mo, 200, 213);
        Assert.Equal(new[] { mo, 0, 56, mo, 0, 56, mo - 100, 10, 57, mo - 200, 20, 58, mo - 200, 20, 58 }, n.Take(15));
        Assert.Equal(0, g.Left);
        // The speed is 1000 on leaving the shop and still 1000 after 3000 more passes.
        Assert.Equal(new[] { 1000, 1000 }, n.TakeLast(2));
    }

    [Fact]
    public void BossChapterTalksThenTheShipFliesAndShoots()
    {
        var g = Game.Run("dalbetro", g =>
        {
            if (P.CHAPTER is P.CH1 or P.CH2)
                return g.Cubes();
            if (P.CHAPTER == P.CH4)
                return Game.Toward(126, 26);
            if (P.CHAPTER == P.MAGAZ)
                return " ";
            if (P.CHAPTER != P.BOSS)
                return null;
            // Each boss pass notes y, ammo, output length and speed; the second pass must show y
            // and ammo one lower after "w ".
            g.Notes.AddRange(new[] { P.y, P.am, g.Out.GetStringBuilder().Length, P.speedofgame });
            return g.Step++ == 0 ? "w " : Game.Esc;
        });
        var o = g.Out.ToString();
        var talk = new[] { "Ну вот мы с тобой и встретились. Я долго тебя искал", "Что тебе нужно?!", "Ничего. Просто решил немношко тебя уничтожить", "ГОТОВЬСЯ К ПОСЛЕДНЕМУ БОЮ!" };
        Assert.True(o.IndexOf(talk[0]) > o.IndexOf("BOSS HEALTH"));
        // Sorting the lines by where they appear must leave their order unchanged.
        Assert.Equal(talk.OrderBy(t => o.IndexOf(t)), talk);
        var s = g.Screen(g.Notes[2]);
        Assert.Equal("BOSS HEALTH", s[1].Substring(118, 11));
        Assert.Equal("Jack the Pirate", s[45].Substring(16, 15));
        Assert.Equal(talk[3], s[47].Substring(16, talk[3].Length));
        Assert.Equal(1500, g.Notes[3]);
        Assert.Equal(new[] { g.Notes[0] - 1, g.Notes[1] - 1 }, g.Notes.Skip(4).Take(2));
    }
}
