/*
 * Runs a text-mode space game on a 150 by 50 cell console, drawing everything with CRT cursor and
 * colour calls and PABCSystem writes. Main prepares the shared fields and hands control to game.
 * game plays the intro screens, asks for a license key and a captain name, then spins in one
 * key-polling loop until Esc. Each pass moves the ship or, in builder mode, edits the part cursor,
 * advances the single shot, and runs the block for the current CHAPTER. All state is static and
 * shared by every method, and the z* bar painters expect the frames from interfeis or interfeism
 * to be drawn first.
 */
using System;

namespace ProgramSpace
{
    using CRT = global::CRT.CRT;
    using PABCSystem = global::PABCSystem.PABCSystem;

    /// <summary>
    /// All members are static, and the chapter blocks in game talk to each other only through these
    /// fields. Several helpers take parameters that shadow fields of the same name (x, y, h, w, l1
    /// to l5, kol_*), so inside them the parameter is used, not the field.
    /// </summary>
    public class Program
    {
        /// <summary>
        /// Used as the screen size by every layout method. interfeis leaves its border loops only
        /// when a counter equals a value derived from w or h, so w must be at least 37 and h at
        /// least 14 or those loops never end.
        /// </summary>
        public const int w = 150;//ширина поля
        public const int h = 50;//высота поля
        /// <summary>
        /// The chapters run in this order: CH1, CH2, CH3, CH4, MAGAZ, CH5, CH4 again, MAGAZ again,
        /// then BOSS. The order comes from where each block writes CHAPTER and nextch, not from
        /// these numbers.
        /// </summary>
        public const int CH1 = 1;//глава: движение
        public const int CH2 = 2;//глава: бонус кубики
        public const int CH3 = 3;//глава: нанесение урона (нужно убегать)
        public const int CH4 = 4;//глава: магазинчик
        public const int CH5 = 5;//глава: труд зарабатывания денег
        public const int BOSS = 6;//глава: Босс с пиратом
        /// <summary>
        /// While CHAPTER equals MAGAZ, the a, d, w and s keys change the part glyph under the
        /// builder cursor instead of moving the ship, and Space places that glyph.
        /// </summary>
        public const int MAGAZ = -1;//глава: Магазинчик

        /// <summary>
        /// A part's price and effect follow its glyph group. Thin-line glyphs and the blank cost
        /// pr_lib and add 1 to indhe, double-line glyphs cost pr_meb and add 2, the solid block
        /// costs pr_stb and adds 5, and S costs pr_shi and adds 10 armour. Stock in the matching
        /// kol_* field is used before money.
        /// </summary>
        public const int pr_lib = 10;//цена либры
        public const int pr_meb = 30;//цена мебиуса
        public const int pr_stb = 75;//цена стабиуса
        public const int pr_shi = 100;//цена шилда
        public const int pr_fue = 80;

        /// <summary>
        /// Top-left cell of the five-row ship. Pickups and grid objects are collected only by the
        /// nose cells: column x+8 on rows y+1 to y+3, and column x+4 on rows y and y+4. Movement
        /// keeps x within 26 to 131 and y within 6 to 38.
        /// </summary>
        public static int x;//положение корабля (x)
        public static int y;//положение корабля (y)
        /// <summary>
        /// Positions of the three pickups of chapters 1 and 2. A collected pickup is moved to 0,0.
        /// Since x+4 and x+8 are never below 30, that position can no longer match.
        /// </summary>
        public static int x1;//первый кубик с жизнями
        public static int y1;//первый кубик с жизнями
        public static int x2;//второй кубик с жизнями
        public static int y2;//второй кубик с жизнями
        public static int x3;//третий кубик с жизнями
        public static int y3;//третий кубик с жизнями
        /// <summary>
        /// Passed to zhealth after each change; a negative value there shows the end banner.
        /// </summary>
        public static int he;//здоровье
        /// <summary>
        /// Space fires only while this is not zero, and each shot costs one.
        /// </summary>
        public static int am;//боезапас
        /// <summary>
        /// Chapter 3 ends once this reaches 200 and chapter 5 once it reaches 500. Builder
        /// purchases spend it, and it carries over between chapters.
        /// </summary>
        public static int mo;//деньги
        /// <summary>
        /// Used as a percentage in the damage formula and capped at 100 there, so a value of 100 or
        /// more blocks all damage.
        /// </summary>
        public static int ar;//броня (3 главы)
        /// <summary>
        /// Pickups left in the current set of three. When it drops to 0, the chapter 1 or chapter 2
        /// block moves on.
        /// </summary>
        public static int n;//счетчик кубов, на которые не наехали
        /// <summary>
        /// game tests the chapter blocks in source order on each pass. A block that changes CHAPTER
        /// therefore lets a later block run its setup in the same pass.
        /// </summary>
        public static int CHAPTER;//номер главы
        /// <summary>
        /// sx is -1 while no shot is in flight; only one shot exists at a time.
        /// </summary>
        public static int sx;//выстрел по x
        public static int sy;//выстрел по y
        /// <summary>
        /// Starts at 37, grows with each fitted part, and is reset to 37 each time the builder
        /// opens.
        /// </summary>
        public static int indhe;//индикатор здоровья
        /// <summary>
        /// Builder cursor cell. dx runs from 56 and dy from 48 to 52, matching the bracket area
        /// drawn by interfeism.
        /// </summary>
        public static int dx;//положение курсра (x)
        public static int dy;//положение курсра (y)
        /// <summary>
        /// Chapter entered when the builder finishes a ship. It is set to CH5 at the end of chapter
        /// 3 and to BOSS at the end of chapter 5, so the starting value is replaced before the
        /// builder reads it.
        /// </summary>
        public static int nextch;//следующая глава
        public static char ch;//клавиша
        /// <summary>
        /// The five ship rows, 5, 9, 9, 9 and 5 cells long. The builder sets them to null and
        /// appends placed glyphs. C# string concatenation treats null as empty, so the first append
        /// yields a one-character string.
        /// </summary>
        public static string l1;//"готовый" корабль 1 строка
        public static string l2;//"готовый" корабль 2 строка
        public static string l3;//"готовый" корабль 3 строка
        public static string l4;//"готовый" корабль 4 строка
        public static string l5;//"готовый" корабль 5 строка
        /// <summary>
        /// Read at the name prompt and shown as the speaker in dialogue boxes.
        /// </summary>
        public static string name;//имя капитана
        /// <summary>
        /// One-shot flag: a chapter block draws its screen or dialogue only while this is true and
        /// then clears it. Code that switches chapter sets it again.
        /// </summary>
        public static bool onetalk;//было ли разговор    
        /// <summary>
        /// Scrolling grid for chapters 3 and 5; the first index is the screen column and the second
        /// is the row minus 1. Column 136 is refilled with random values on every pass, values
        /// shift one column left per scroll step, and each value's remainders decide which object,
        /// if any, it draws. It is not cleared between chapters.
        /// </summary>
        public static int[,] ac;//массив столбцов для рандома
        /// <summary>
        /// Exclusive upper bound for the random grid values, so each value is 0 to 99999.
        /// </summary>
        public static int nac;//счетчик столбцов
        /// <summary>
        /// Shared loop counters for the grid fill and scroll loops in game.
        /// </summary>
        public static int j;//счетчик для рандома
        public static int i;//счетчик для рандома
        /// <summary>
        /// Counts passes of the main loop from 0. The shot and the grid move only on passes where
        /// this divides evenly by their period.
        /// </summary>
        public static long count;//счетчик начиная с 0 (космический корабль)
        /// <summary>
        /// Scroll period in loop passes, and the shot moves every half of it. It is 2000 at the
        /// start, halved to 1000 in chapter 5, and raised by half to 1500 for the boss.
        /// </summary>
        public static int speedofgame;//скорость игры
        /// <summary>
        /// Number of parts placed in the current build; its value picks the ship row that receives
        /// the next glyph.
        /// </summary>
        public static int c;//счетчик для деталей корабля
        public static int c1;//счетчик для первого ввода
        /// <summary>
        /// Glyph under the builder cursor; nextb, prevb and nextv step it through the part set.
        /// </summary>
        public static char cur;//курсор                                                               
        /// <summary>
        /// Stock counts per part group. Fitted parts are taken from these before any money is
        /// spent.
        /// </summary>
        public static int kol_lib;//либры в инвентаре
        public static int kol_meb;//мебиусы в инвентаре
        public static int kol_stb;//стабиусы в инвентаре
        public static int kol_shi;//шилды в инвентаре
        /// <summary>
        /// Parts taken from stock or bought for the current build. Opening the builder again adds
        /// them back to kol_* and zeroes them.
        /// </summary>
        public static int tmp_lib;//либры, поставленные на корабль
        public static int tmp_meb;//мебиусы, поставленные на корабль
        public static int tmp_stb;//стабиусы, поставленные на корабль
        public static int tmp_shi;//шилды, поставленные на корабль
        /// <summary>
        /// Boss bar value. It is set to 0 before the loop and drawn only in the boss chapter.
        /// </summary>
        public static int bhealth;//здоровье босса

        /// <summary>
        /// init must run first because it allocates ac, which the chapter 3 and 5 blocks inside
        /// game index.
        /// </summary>
        public static void Main()
        {
            init();
            game();
        }

        /// <summary>
        /// Clears the ship rows and the name.
        /// </summary>
        public static void init()//начальные значения
        {
            l1 = "";
            l2 = "";
            l3 = "";
            l4 = "";
            l5 = "";
            name = "";
            // Allocated only once. 138 columns cover index 137, used when a shot hits at column
            // 136, and 42 rows cover indices 7 to 41.
            if (ac == null)
                ac = new int[138, 42];
        }

        /// <summary>
        /// Sets background colour a, then ClrScr repaints the whole console in it.
        /// </summary>
        public static void fon(int a)//фон 150 x 50
        {
            CRT.TextBackground(a);
            PABCSystem.Write('q');

            CRT.ClrScr();
        }

        /// <summary>
        /// Draws the double-line play frame. The top runs along row 5 from column 25 to 140, the
        /// left side is column 25 for rows 6 to 42, the bottom is row 43, and the right side is
        /// column 140. This leaves columns 26 to 139 and rows 6 to 42 for play. It then draws the
        /// four HUD boxes and the controls legend.
        /// </summary>
        public static void interfeis(int h, int w)// интерфейс
        {
            CRT.TextColor(11);
            var a = 25;
            CRT.GotoXY(a, 5);
            PABCSystem.Write('╔');
            // With w = 150 the loop writes columns 26 to 139 and stops when a reaches 139. The
            // following Write lands at 140 because the cursor sits just after the last cell.
            do
            {
                a += 1;
                CRT.GotoXY(a, 5);
                PABCSystem.Write('═');
            }
            while (!(a + 11 == w));
            PABCSystem.Write('╗');

            var b = 6;
            do
            {
                CRT.GotoXY(25, b);
                PABCSystem.Write('║');
                b += 1;
            }
            while (!(b + 7 == h));

            PABCSystem.Write('╚');
            a = 25;
            do
            {
                a += 1;
                CRT.GotoXY(a, b);
                PABCSystem.Write('═');
            }
            while (!(a + 11 == w));
            PABCSystem.Write('╝');

            // Starts one row above the bottom border and climbs until row 6 is written.
            b -= 1;
            do
            {
                CRT.GotoXY(a + 1, b);
                PABCSystem.Write('║');
                b -= 1;
            }
            while (b - 5 != 0);

            // The HUD boxes at columns 1, 30, 60 and 90 leave row 3 for the bar painters: zhealth
            // fills columns 2 to 28, zammo 31 to 58, zmoney 63 to 87 and zarmor 93 to 117.
            CRT.GotoXY(1, 1);//"линия" здоровья
            PABCSystem.writeln("HEALTH");
            CRT.GotoXY(1, 2);
            PABCSystem.writeln("┌───────────────────────────┐");
            CRT.GotoXY(1, 3);
            PABCSystem.writeln("│                           │");
            CRT.GotoXY(1, 4);
            PABCSystem.writeln("└───────────────────────────┘");

            CRT.GotoXY(30, 1);//"линия" боеприпасов
            PABCSystem.writeln("AMMO");
            CRT.GotoXY(30, 2);
            PABCSystem.writeln("┌───────────────────────────┐");
            CRT.GotoXY(30, 3);
            PABCSystem.writeln("│                           │");
            CRT.GotoXY(30, 4);
            PABCSystem.writeln("└───────────────────────────┘");

            CRT.GotoXY(60, 1);//"линия" денег
            PABCSystem.writeln("MONEY");
            CRT.GotoXY(60, 2);
            PABCSystem.writeln("┌───────────────────────────┐");
            CRT.GotoXY(60, 3);
            PABCSystem.writeln("│$$                         │");
            CRT.GotoXY(60, 4);
            PABCSystem.writeln("└───────────────────────────┘");

            CRT.GotoXY(90, 1);//"линия" брони
            PABCSystem.writeln("ARMOR");
            CRT.GotoXY(90, 2);
            PABCSystem.writeln("┌───────────────────────────┐");
            CRT.GotoXY(90, 3);
            PABCSystem.writeln("│%%                         │");
            CRT.GotoXY(90, 4);
            PABCSystem.writeln("└───────────────────────────┘");

            // The legend glyphs and colours match those used by damagecube, healthcube, ammobox,
            // moneybox and the flying shot.
            CRT.GotoXY(4, 5);//подсказки
            CRT.TextColor(11);
            PABCSystem.writeln("Tutorial");
            CRT.GotoXY(1, 6);
            PABCSystem.writeln("Передвижение");
            CRT.GotoXY(1, 7);
            PABCSystem.writeln("w - Вверх");
            CRT.GotoXY(1, 8);
            PABCSystem.writeln("a - Влево");
            CRT.GotoXY(1, 9);
            PABCSystem.writeln("s - Вниз");
            CRT.GotoXY(1, 10);
            PABCSystem.writeln("d - Вправо");
            CRT.GotoXY(1, 11);
            PABCSystem.writeln("ПРОБЕЛ - fire");
            CRT.GotoXY(1, 12);
            PABCSystem.writeln("Объекты");
            CRT.GotoXY(1, 13);
            CRT.TextColor(4);
            PABCSystem.writeln('#');
            CRT.GotoXY(1, 14);
            CRT.TextColor(2);
            PABCSystem.writeln('*');
            CRT.GotoXY(1, 15);
            CRT.TextColor(14);
            PABCSystem.writeln('@');
            CRT.GotoXY(1, 16);
            CRT.TextColor(11);
            PABCSystem.writeln('$');
            CRT.GotoXY(1, 17);
            CRT.TextColor(12);
            PABCSystem.writeln('>');
            CRT.TextColor(11);
            CRT.GotoXY(2, 13);
            PABCSystem.writeln(" - уменьш. здоров.");
            CRT.GotoXY(2, 14);
            PABCSystem.writeln(" - увелич. здоров.");
            CRT.GotoXY(2, 15);
            PABCSystem.writeln(" - добавл. патронов");
            CRT.GotoXY(2, 16);
            PABCSystem.writeln(" - прибавл. денег");
            CRT.GotoXY(2, 17);
            PABCSystem.writeln(" - уничтож. др. об.");
            CRT.GotoXY(1, 18);
            PABCSystem.writeln("Примечания");
            CRT.GotoXY(1, 19);
            PABCSystem.writeln("1)Бонусы можно собирать");
            CRT.GotoXY(1, 20);
            PABCSystem.writeln("только передней частью");
            CRT.GotoXY(1, 21);
            PABCSystem.writeln("корабля.");
            CRT.GotoXY(1, 22);
            PABCSystem.writeln("2)Иногда бонус с день-");
            CRT.GotoXY(1, 23);
            PABCSystem.writeln("гами кроет в себе анти-");
            CRT.GotoXY(1, 24);
            PABCSystem.writeln("бонус с уменьшением");
            CRT.GotoXY(1, 25);
            PABCSystem.writeln("здоровья.");
        }

        /// <summary>
        /// Shows the flashing title until Enter is pressed or 30 frames have passed. Each frame
        /// takes 50 to 250 ms.
        /// </summary>
        public static void dalbetro(int x, int y)
        {
            // inp becomes 1 to end the loop, and a counts frames.
            var inp = 0;
            int a = 0;
            char i = '\0';

            do
            {
                CRT.TextBackground(7);
                // Random(16) gives a colour from 0 to 15, so each frame draws the whole logo in a
                // new colour.
                CRT.TextColor(PABCSystem.Random(16));
                // Non-blocking read; the key stays in i until another key replaces it.
                if (CRT.KeyPressed())
                    i = CRT.ReadKey();
                CRT.GotoXY(x, y);
                PABCSystem.writeln("  ▐███    ███▀ █████████ ████`████`▐████████▌ ███ ▄███    ███▌▐█████████ ███╛     (C) ");
                CRT.GotoXY(x, y + 1);
                PABCSystem.writeln("  ▓▓▓▓▓ █▓▓▓▓ ▓▓▓▄▀▓▓▓▓`▄▓▓▓▌▄▓▓▓▌,▓▓▓─      ▓▓▓▌▐▓▓▓▓▌ ▓▓▓▓▓ ▓▓▓▓▄▄▄▄▄ █▓▓▓        ");
                CRT.GotoXY(x, y + 2);
                PABCSystem.writeln("  █▓▓▓▐▓▓▐▓▓▓`▄▓▓████▓▓▌┌▓▓▓▓▓     ▓▓▓▌      █▓▓▓ ▓▓▓▀▓▓▀▓▓▓▓ ▓▓▓▓▓▓▓▓▓`▄▓▓▓        ");
                CRT.GotoXY(x, y + 3);
                PABCSystem.writeln(" ▄▓██    ▓▓▓▌▐▓▓▓▓▐▓▓▓▓ ▓▓▓▓ ▓▓▓▓ █▓▓▓█████─▐▓▓▓ ▓▓▓▓   ┌▓▓▓`▄▓▓▓█████P┌▓▓▓▓████▌   ");
                CRT.GotoXY(x, y + 4);
                PABCSystem.writeln("``▄▄▄▄▄▄▄▄▄`▄▄▄▄▄▄▄▄▄▀▐▄▄▄▄▄▄▄▄▌`▄▄▄▄▄▄▄▄▄`▄▄▄▄▄▄▄▄▄▀▐▄▄▄``▄▄▄▌▐▄▄▄▄▄▄▄▄▄`▄▄▄▄▄,,,, ");
                CRT.GotoXY(x, y + 5);
                PABCSystem.writeln(" ▄▓▓▓▓▓▓▓▓▌┌▓▓▓▓▓▓▓▓▓ ▓▓▓▓▓▓▓▓▓ █▓▓▓▓▓▓▓▓▀▐▓▓▓▓▓▓▓▓▓ ▓▓▓▓ ╓▓▓▓ ▀▓▓▓▓▓▓▓▓▀▐▓▓▓▓▓▓▓▓▓ ");
                CRT.GotoXY(x, y + 6);
                PABCSystem.writeln(" ▐▓▓▓▓█▓▓▓▓ ▓▓▓▓█▓▓▓▓ █▓▓▓█████╛▐▓▓▓█████▌ ▓▓▓▓█████ █▓▓▓▓▄▓▓▓▀   ▓▓▓▓    ▓▓▓    ██ ");
                CRT.GotoXY(x, y + 7);
                PABCSystem.writeln(" ▓▓▓▓▀▀▀▀▀ █▓▓▓▀▓▓▓▓`▐▓▓▓▀▀▀▀▀▀ ▀▀▀▀▀▓▓▓▓ █▓▓▓▀▀▀▀▀ ▐▓▓▓ █▓▓▓▓   █▓▓▓▌   \"▀▀▀▀▀▓▓▓` ");
                CRT.GotoXY(x, y + 8);
                PABCSystem.writeln("▄█▓▓▓▄▄▄▄▄▄▄▓▓▓▓▄▓▓▓▓▄▓▓▓▓▓▓▓▓▓▄▓▓▓▓▓▓▓▓▓▄█▓▓▓▓▓▓▓▓▓▄▓▓▓▄▄█▓▓▓▄▄▄▄▓▓▓▓▄▄▄█▓▓▓▓▓▓▓▓▓ ");
                CRT.Delay(PABCSystem.Random(50, 250));
                a += 1;
                // At most 30 frames of up to 250 ms each, so the logo stays for at most about 7.5
                // seconds.
                if (i == '\r' || a == 30)
                    inp = 1;
            } while (inp == 0);

        }

        /// <summary>
        /// Draws a fixed picture in blue from column 30, rows 16 to 34.
        /// </summary>
        public static void kartinka()
        {
            CRT.TextColor(1);
            CRT.GotoXY(30, 16);
            PABCSystem.writeln("                                                      ,█▓▓▓▓▓░░░░░░░░░░░░░µ                    ,q█▓▓▀`,.  █Üäß  ,,╓▌  ");
            CRT.GotoXY(30, 17);
            PABCSystem.writeln("                                                      ╓▓▓▓▓▓▓░░░░░░░░░░░░░╣U ,                ╠██▓▀    ¿` ╙#▄▄█▒▒▒▓▓` ");
            CRT.GotoXY(30, 18);
            PABCSystem.writeln("                                                     ╓▓▓▓▒▓▀▒▒╩╝╜╙╙ÑÑK░░░░░▒,.m*\"          ,▄█▓▀░═`k ╬gg≡▀▒░ ▀▀▀▀▀    ");
            CRT.GotoXY(30, 19);
            PABCSystem.writeln("                                             ▄▄,   .╓▓▓▀▀`            ``╙9╣╡`╖ ┘\"  @═╦∞y,g█▓▓▀ ,,║▄▒▒`      ╝,        ");
            CRT.GotoXY(30, 20);
            PABCSystem.writeln("                                             ▐▓▓h` ,▓▀`                   `9  ╚▒╬▀▀▒▒░▒▒▓▒▓▒▄╫▒▀` `╚░y                ");
            CRT.GotoXY(30, 21);
            PABCSystem.writeln("                                              ▓,, â▒                         k╓▒░ ▄ ▀▒▒▒╩▒░▀         `╙               ");
            CRT.GotoXY(30, 22);
            PABCSystem.writeln("                                             @▒▒▒▒▒@¿                        ``░░;¿╓ÿ▒▒▒▄▓▓                           ");
            CRT.GotoXY(30, 23);
            PABCSystem.writeln("                                            ▌  ┌▀ `╩▒▒▒╖╧,   ,,,            ╓▄µ░▒▓▓▓▒▓▓▀▀`▒k                          ");
            CRT.GotoXY(30, 24);
            PABCSystem.writeln("                                           ╒,▄,      ╙▒░▒   ▓▒▒▒▌           █▓▓▓▓█   ▀░ ¡0╢g                          ");
            CRT.GotoXY(30, 25);
            PABCSystem.writeln("                                           █▒▒▒▒▒▄  ╓╫╕╙░░║ ▓▀▀╧            ▓▓▓▓▓▓    ╘Wp╧░ ,/                        ");
            CRT.GotoXY(30, 26);
            PABCSystem.writeln("                                           ▓▓▓▓▓▒▒▒▄     ▒░░░L           .,¿▓▓▓▓▓▓         ` ...                      ");
            CRT.GotoXY(30, 27);
            PABCSystem.writeln("                                           ▐▓▓▓▓▒▒▒▒█ :   ▒░░y,          ▒▒▒▓▓▓▓▓▓▌       `w                          ");
            CRT.GotoXY(30, 28);
            PABCSystem.writeln("                                            ▓▓▒▒▒▒▒▒▒█w:,, ▒░░        ,>░░▒▒▓▓▓▓▓▓▌         ╘,.                       ");
            CRT.GotoXY(30, 29);
            PABCSystem.writeln("                                             ▒▒▒▒▓▒▒▒▒▓░░▒╛▐▒▒▒▌,;..,,.░╣▒▒▒▓▓▓▓▓▓▓           ╧,  :       ,           ");
            CRT.GotoXY(30, 30);
            PABCSystem.writeln("                                              ╘▓▒▒▓▓▓▓▓▒░░░░▒▒▒▀░░«▌░░▒▒▒▒▒▒▓▓▓▓▓▓▓          .. 5       ╓╬▀           ");
            CRT.GotoXY(30, 31);
            PABCSystem.writeln("                                                `▀▓▓▓▓▓▒▒░▒▒▓▓▓╥▒╣▒▒▒▒▒▒▒▒▓▓▓▓▓▓▓▓▌          ..:ÿ░╖  ,p, `            ");
            CRT.GotoXY(30, 32);
            PABCSystem.writeln("                                                   \"▀▓▓▒▒▒▒▓▓▓▓▒▒▒▒▒▒▒█▓▓▓▓▒░▓▓▓▓▓            ``░▒▒▒ⁿ¿╜`              ");
            CRT.GotoXY(30, 33);
            PABCSystem.writeln("                                                        ▀▓▓▓▓▓▓▓▓▓▓▓▓▓▀▀░║░░░░▀▓▓▓               ▒` ╝`                ");
            CRT.GotoXY(30, 34);
            PABCSystem.writeln("                                                           \"▀▓▓▓▀▀▀` ,»░░░░░░``                ¿░ `                   ");

        }//img of cristal

        /// <summary>
        /// Animates a loading bar at x, y in 26 fill steps. Each step has a random delay and a
        /// random status line, which is erased again.
        /// </summary>
        public static void loadbar(int x, int y)//loadbar
        {

            CRT.TextColor(11);
            CRT.GotoXY(x, y);
            PABCSystem.writeln("┌───────────────────────────┐");
            CRT.GotoXY(x, y + 1);
            PABCSystem.writeln("│                           │");
            CRT.GotoXY(x, y + 2);
            PABCSystem.writeln("└───────────────────────────┘");
            // x becomes the fill column in the loop below, so b and c keep the box position; a is
            // the shown percentage.
            int a = 0, b = x, c = y;

            char i = '\0';
            int speed = 1500;
            var last = x + 26;
            // Fills columns x+1 to x+26, the inside of the 27-cell frame, one per step.
            for (x = x + 1; x <= last; x++)
            {
                CRT.TextColor(3);
                CRT.GotoXY(b + 12, c - 1);
                // The percentage above the box is redrawn in grey after the delay. This hides it
                // on the grey background before the next value is written.
                PABCSystem.writeln(a, " %");
                CRT.GotoXY(b - 5, c + 4);
                // Random(1, 15) picks one of the fifteen status lines below.
                var s = PABCSystem.Random(1, 15);
                switch (s)
                {
                    case 1:
                        PABCSystem.writeln(".../shades/lolship/coolshipinspace.png");
                        break;
                    case 2:
                        PABCSystem.writeln(".../data/nesush/estvuyu/shii/fail.lol");
                        break;
                    case 3:
                        PABCSystem.writeln(".../data/dataofdata/dataofdataofdata/dataofdataofdataofdata.dataofdata");
                        break;
                    case 4:
                        PABCSystem.writeln(".../wooooow/looooool/suuuuuuch/doge.sobak");
                        break;
                    case 5:
                        PABCSystem.writeln(".../k0ddddddooooooo.ddd");
                        break;
                    case 6:
                        PABCSystem.writeln(".../shishka/shishi/shishka/shishi.mai");
                        break;
                    case 7:
                        PABCSystem.writeln(".../shades/star.png");
                        break;
                    case 8:
                        PABCSystem.writeln(".../shades/petrosyan.jpg");
                        break;
                    case 9:
                        PABCSystem.writeln(".../shades/asdfghjkl;zxcvnm,.dfdfdfdfdf");
                        break;
                    case 10:
                        PABCSystem.writeln(".../shades/.../game.exe");
                        break;
                    case 11:
                        PABCSystem.writeln(".../shades/dai.tool");
                        break;
                    case 12:
                        PABCSystem.writeln(".../shades/every/day/im/sof.ffiling");
                        break;
                    case 13:
                        PABCSystem.writeln(".../are/you/stupud.kqk");
                        break;
                    case 14:
                        PABCSystem.writeln(".../pngas/1.png");
                        break;
                    case 15:
                        PABCSystem.writeln(".../ascii/ascii.asc");
                        break;
                }
                if (CRT.KeyPressed())
                    i = CRT.ReadKey();
                // Each q press lowers the delay ceiling by 500, from 1500 to 1000 to 500, and no
                // further. i is then reset so one press counts once.
                if (i == 'q')
                {
                    if (speed > 500)
                        speed -= 500;
                    i = '\u0001';
                }
                // Each step waits between 50 ms and speed ms.
                CRT.Delay(PABCSystem.Random(50, speed));
                CRT.GotoXY(x, y + 1);
                PABCSystem.Write('█');
                CRT.GotoXY(b + 12, c - 1);
                CRT.TextColor(7);
                PABCSystem.writeln(a, " %");
                CRT.TextColor(11);
                // Steps 1 to 26 show 0, 4, 8 and so on, up to 100 percent.
                a += 4;
                // Overwrites the status line with grey blocks on grey, so it vanishes before the
                // next line is chosen.
                CRT.GotoXY(b - 5, c + 4);
                CRT.TextColor(7);
                CRT.TextBackground(7);
                PABCSystem.writeln("███████████████████████████████████████████████████████████████████████████████████████████");
            }
        }

        /// <summary>
        /// Redraws the load-bar frame and the percentage row above it grey on grey at the position
        /// loadbar used, which hides the bar on the grey background.
        /// </summary>
        public static void loadbar1(int x, int y)//loadbar limit
        {
            CRT.TextColor(7);
            CRT.TextBackground(7);
            CRT.GotoXY(x, y - 1);
            PABCSystem.writeln("┌───────────────────────────┐");
            CRT.GotoXY(x, y);
            PABCSystem.writeln("┌───────────────────────────┐");
            CRT.GotoXY(x, y + 1);
            PABCSystem.writeln("│───────────────────────────│");
            CRT.GotoXY(x, y + 2);
            PABCSystem.writeln("└───────────────────────────┘");

        }

        /// <summary>
        /// Draws the title banner from column 50, rows 2 to 8, red on cyan.
        /// </summary>
        public static void ProgramSPace()//ProgramSPace & v 0.34
        {
            CRT.TextColor(4);
            CRT.TextBackground(3);
            CRT.GotoXY(50, 2);
            PABCSystem.writeln("▓▓▓▓██                                               g█████                           ");
            CRT.GotoXY(50, 3);
            PABCSystem.writeln("▓█  ▓▓ █▄███µ y███µ  ┌████  █▄███  g███▄ ██▄██▌██▄   ▓▓g     █████   ▄███▄  ╓███µ  ████▄   ");
            CRT.GotoXY(50, 4);
            PABCSystem.writeln("▓██▓▓  ▓▓▀ ▓▀█▓█ █▓ █▓▓u─▓▓ ▓▓▀ ▓ █▓▀ ▓▓ ▓▓▓▐▓▓▐▓▓   ▀▓▓▓▓█▌ ▓▓▀ ▓▓ █▓▀ ▓▓ █▓▀ ▀▀ █▓█▓▓▓        ");
            CRT.GotoXY(50, 5);
            PABCSystem.writeln("▓      ▓▓    ▓▓  ▐▓ ▓▓  █▓M ▓─    ▓█  ▓▓ ▓▓  ▓█  ▓æ █     ▓▓ ▓▓  █▓ ▓▌  ▓▓ ▓▓   ¿ ▓▓▓▀ ▄ƒ            ");
            CRT.GotoXY(50, 6);
            PABCSystem.writeln("▓      ▓█     ▓▓█▓▀  ▓▓▓▓▓  ▓     ▀▀██▓▓ ▓▓  ▓▓  ▓█ ▓▀███▓▓  ▓▓██▓▐ █▀█▓▓▓ ╚▓▓█▓▓ ▀▓▓█▓▓─       ");
            CRT.GotoXY(50, 7);
            PABCSystem.writeln("                    █████▓                                   ▓▓                            ");
            CRT.GotoXY(50, 8);
            PABCSystem.writeln("                    ∩▀█▀∩                                    ▀▀                       ");

        }

        /// <summary>
        /// Scatters 90 white asterisks at random cells within 1..w and 1..h; two may land on the
        /// same cell.
        /// </summary>
        public static void Stars(int h, int w)//звезды
        {
            CRT.TextBackground(7);
            CRT.TextColor(15);
            for (int a = 1; a <= 90; a++)
            {
                CRT.GotoXY(PABCSystem.Random(1, w), PABCSystem.Random(1, h));
                PABCSystem.writeln('*');
            }
        }

        /// <summary>
        /// Draws the five ship rows in green from x, y downward. Moving the ship means ship1 at the
        /// old spot, a coordinate change, then ship at the new spot.
        /// </summary>
        public static void ship(string l1, string l2, string l3, string l4, string l5, int x, int y)//корабль
        {
            CRT.TextColor(2);
            CRT.GotoXY(x, y);
            PABCSystem.writeln(l1);
            CRT.GotoXY(x, y + 1);
            PABCSystem.writeln(l2);
            CRT.GotoXY(x, y + 2);
            PABCSystem.writeln(l3);
            CRT.GotoXY(x, y + 3);
            PABCSystem.writeln(l4);
            CRT.GotoXY(x, y + 4);
            PABCSystem.writeln(l5);
        }

        /// <summary>
        /// Draws the same rows in black to erase them. It must get the same strings that were
        /// drawn, since the rows differ in length.
        /// </summary>
        public static void ship1(string l1, string l2, string l3, string l4, string l5, int x, int y)//черный корабль (стирание)
        {
            CRT.TextColor(0);
            CRT.GotoXY(x, y);
            PABCSystem.writeln(l1);
            CRT.GotoXY(x, y + 1);
            PABCSystem.writeln(l2);
            CRT.GotoXY(x, y + 2);
            PABCSystem.writeln(l3);
            CRT.GotoXY(x, y + 3);
            PABCSystem.writeln(l4);
            CRT.GotoXY(x, y + 4);
            PABCSystem.writeln(l5);
        }

        /// <summary>
        /// indhe is the health scale, and it grows as parts are fitted. The bar shows at most 28
        /// points. A negative q shows the game-over banner and then pauses for a very long time.
        /// </summary>
        public static void zhealth(int q, int indhe)//здоровье
        {
            // Blanks the bar cells in black before drawing.
            CRT.TextColor(0);//задник
            for (int a = 2; a <= 28; a++)
            {
                CRT.GotoXY(a, 3);
                PABCSystem.Write('█');
            }

            var b = 1;//сек. счетчик
            // Bar colour: green from 13, yellow from 6 to 12, red from 0 to 5.
            if (q >= 13)
                CRT.TextColor(2);
            else if (q >= 6)
                CRT.TextColor(14);
            else if (q >= 0)
                CRT.TextColor(4);

            if (q < 0)
            {
                CRT.TextColor(4);
                CRT.GotoXY(50, 16);
                PABCSystem.writeln("    g██▓██▄       ▄▄      ▄█▌   ▄█▌   █▓█▓▓▓▓▓█          ▄▄████▄   ██     ▄█h,█▓▓▓▓▓▓▓═▄████▄    ");
                CRT.GotoXY(50, 17);
                PABCSystem.writeln("  ▄▓▓▀^ ²▀      ▄▓▓▓     █▓▓▌  █▓▓▌  ▐▓▓     .        ╓█▓▓▀`╙²▓▓▓ ▐▓▓   ▄▓▓\" ▓▓▀      ▐▓▓╙²▀▓▓─  ");
                CRT.GotoXY(50, 18);
                PABCSystem.writeln("g▓▓╛,¿g▄▄▄   ,▄▓▀▓▓▌   ,▓▓▓▓ g▓▓▓▓  ╓▓▓█████▌        █▓▀      ▓▓▀ ▐▓▓ ,█▓▀  █▓▓█████  ▓▓  ,▄▓▓─  ");
                CRT.GotoXY(50, 19);
                PABCSystem.writeln("▄▓▓▐▓▓▓▓▓▓▀ g█▓▓▓█▓▓▌  ▄▓▓▐▓▓█▓▀▐▓▓ ,▓▓▀▀▀▀²╙        ▓▓▌     ,█▓▀  █▓▌▄▓▓   ▄▓▓▀▀▀▀`` ▓▓▓▓▓▓▀▀   ");
                CRT.GotoXY(50, 20);
                PABCSystem.writeln("▓▓g,¿▄█▓▀  █▓▓└└\"\"▓▓─ █▓▓ ▐▓▓▓\" █▓▌ ▓▓─   ,          ▓▓█g,;▄█▓▀    ▓▓▓▓▀   ▐▓▓    ,  ▄▓▌└▀▓▓▓▄   ");
                CRT.GotoXY(50, 21);
                PABCSystem.writeln("▀▓▓▓▓▀▀   ▀▀\"     ▀▀ ▐▓▀  ▐▓▀   ▓▓╛ ▓▓▓▓▓▓▓▀          ▀▓▓▓▓▀²      ▀▓▀     ▐▓▓▓▓▓▓▓  ▓▀    ╘▀▀   ");
                CRT.Delay(9999999);
            }

            // q is a copy, so this cap affects only what is drawn.
            if (q > 28)
                q = 28;

            // With indhe at 37, a % indhe equals a for every a below 28, so each a from 2 to q-1
            // adds one cell. For example, q = 10 fills 8 cells, columns 2 to 9.
            for (int a = 2; a < q; a++)
            {
                if (a % indhe / 37 == 0)
                {
                    CRT.GotoXY(b + 1, 3);
                    PABCSystem.Write('█');
                    b += 1;
                }
            }

        }

        /// <summary>
        /// Blanks columns 31 to 58, then draws one block-and-gap pair for every two points.
        /// </summary>
        public static void zammo(int q)//боезапас
        {
            CRT.TextColor(0);
            for (int a = 1; a <= 28; a++)
            {
                CRT.GotoXY(a + 30, 3);
                PABCSystem.Write('█');
            }

            if (q > 28)
                q = 28;
            CRT.TextColor(14);
            // a takes 1, 3, 5 and so on while below q, so q = 17 draws 8 blocks at columns 31, 33
            // up to 45. Any value of 28 or more draws the full 14.
            for (int a = 1; a < q; a += 2)
            {
                CRT.GotoXY(a + 30, 3);
                PABCSystem.Write("█ ");
            }


        }


        /// <summary>
        /// Blanks columns 63 to 87 and prints the amount as a number, with no cap.
        /// </summary>
        public static void zmoney(int q)//деньги
        {
            CRT.TextColor(0);
            for (int a = 1; a <= 25; a++)
            {
                CRT.GotoXY(a + 62, 3);
                PABCSystem.Write('█');
            }

            CRT.TextColor(11);
            CRT.GotoXY(63, 3);
            PABCSystem.writeln(q);
        }

        /// <summary>
        /// Blanks columns 93 to 117 and prints the armour capped at 100 for display; the field
        /// itself is not changed.
        /// </summary>
        public static void zarmor(int q)//броня
        {
            CRT.TextColor(0);
            for (int a = 1; a <= 25; a++)
            {
                CRT.GotoXY(a + 92, 3);
                PABCSystem.Write('█');
            }

            if (q > 100)
                q = 100;
            CRT.TextColor(11);
            CRT.GotoXY(93, 3);
            PABCSystem.writeln(q);
        }

        /// <summary>
        /// The four object painters each draw one glyph at x, y in its legend colour and erase
        /// nothing.
        /// </summary>
        public static void healthcube(int x, int y)//куб с жизнями
        {
            CRT.TextColor(2);
            CRT.GotoXY(x, y);
            PABCSystem.writeln('*');
        }

        public static void ammobox(int x, int y)//коробка с боеприпасами
        {
            CRT.TextColor(14);
            CRT.GotoXY(x, y);
            PABCSystem.writeln('@');
        }

        public static void moneybox(int x, int y)//коробка с деньгами
        {
            CRT.TextColor(11);
            CRT.GotoXY(x, y);
            PABCSystem.writeln('$');
        }

        public static void damagecube(int x, int y)//куб с уроном
        {
            CRT.TextColor(4);
            CRT.GotoXY(x, y);
            PABCSystem.writeln('#');
        }

        /// <summary>
        /// Draws a dialogue box on rows h-6 to h (44 to 50 when h is 50). The speaker name goes on
        /// the first inner row in green and the text two rows lower in red. The text is written as
        /// one line, without wrapping.
        /// </summary>
        public static void talking(string name, string text, int h, int w)//разговор 2
        {
            CRT.TextColor(11);
            // With w = 150, the box spans columns 15 to 135.
            CRT.GotoXY(w / 10, h - 6);
            PABCSystem.Write('┌');
            for (int a = w / 10 + 1; a <= w - w / 10 - 1; a++)
            {
                CRT.GotoXY(a, h - 6);
                PABCSystem.Write('─');
            }

            CRT.GotoXY(w - w / 10, h - 6);
            PABCSystem.Write('┐');
            for (int b = h - 5; b <= h - 1; b++)
            {
                CRT.GotoXY(w - w / 10, b);
                PABCSystem.Write('│');
            }

            CRT.GotoXY(w - w / 10, h);
            PABCSystem.Write('┘');

            for (int a = w - w / 10 - 1; a >= w / 10 + 1; a--)
            {
                CRT.GotoXY(a, h);
                PABCSystem.Write('─');
            }

            CRT.GotoXY(w / 10, h);
            PABCSystem.Write('└');

            for (int b = h - 1; b >= h - 5; b--)
            {
                CRT.GotoXY(w / 10, b);
                PABCSystem.Write('│');
            }

            CRT.GotoXY(w / 10 + 1, h - 5);
            CRT.TextColor(10);
            PABCSystem.writeln(name);
            CRT.TextColor(4);
            CRT.GotoXY(w / 10 + 1, h - 3);
            PABCSystem.writeln(text);
        }

        /// <summary>
        /// Repaints the same box, name and text in black to remove a dialogue. It covers only the
        /// characters of the name and text it is given.
        /// </summary>
        public static void talking1(string name, string text, int h, int w)//анти-разговор 2
        {
            CRT.TextColor(0);
            CRT.GotoXY(w / 10, h - 6);
            PABCSystem.Write('┌');

            for (int a = w / 10 + 1; a <= w - w / 10 - 1; a++)
            {
                CRT.GotoXY(a, h - 6);
                PABCSystem.Write('─');
            }

            CRT.GotoXY(w - w / 10, h - 6);
            PABCSystem.Write('┐');
            for (int b = h - 5; b <= h - 1; b++)
            {
                CRT.GotoXY(w - w / 10, b);
                PABCSystem.Write('│');
            }

            CRT.GotoXY(w - w / 10, h);
            PABCSystem.Write('┘');

            for (int a = w - w / 10 - 1; a >= w / 10 + 1; a--)
            {
                CRT.GotoXY(a, h);
                PABCSystem.Write('─');
            }

            CRT.GotoXY(w / 10, h);
            PABCSystem.Write('└');

            for (int b = h - 1; b >= h - 5; b--)
            {
                CRT.GotoXY(w / 10, b);
                PABCSystem.Write('│');
            }

            CRT.GotoXY(w / 10 + 1, h - 5);
            CRT.TextColor(0);
            PABCSystem.writeln(name);
            CRT.TextColor(0);
            CRT.GotoXY(w / 10 + 1, h - 3);
            PABCSystem.writeln(text);
        }

        /// <summary>
        /// Shows a boxed prompt, reads one line and compares it with six literal keys. On a match
        /// it shows a success line and waits 2 seconds; otherwise it prints a message and blocks in
        /// a very long delay.
        /// </summary>
        public static void license(int h, int w)//лицензия
        {
            var liscense = true;
            CRT.TextColor(11);
            CRT.TextBackground(1);
            // With w 150 and h 50 the box spans columns 37 to 113 and rows 16 to 34.
            CRT.GotoXY(w / 4, h / 3);
            PABCSystem.Write('┌');

            for (int a = w / 4 + 1; a <= w - w / 4 - 1; a++)
            {
                CRT.GotoXY(a, h / 3);
                PABCSystem.Write('─');
            }

            CRT.GotoXY(w - w / 4, h / 3);
            PABCSystem.Write('┐');

            for (int b = h / 3 + 1; b <= h - h / 3 - 1; b++)
            {
                CRT.GotoXY(w - w / 4, b);
                PABCSystem.Write('│');
            }

            CRT.GotoXY(w - w / 4, h - h / 3);
            PABCSystem.Write('┘');

            for (int a = w - w / 4 - 1; a >= w / 4 + 1; a--)
            {
                CRT.GotoXY(a, h - h / 3);
                PABCSystem.Write('─');
            }

            CRT.GotoXY(w / 4, h - h / 3);
            PABCSystem.Write('└');

            for (int b = h - h / 3 - 1; b >= h / 3 + 1; b--)
            {
                CRT.GotoXY(w / 4, b);
                PABCSystem.Write('│');
            }

            // Fills the inside with spaces so the blue background covers the whole area.
            for (int b = h / 3 + 1; b <= h - h / 3 - 1; b++)
            {
                for (int a = w / 4 + 1; a <= w - w / 4 - 1; a++)
                {
                    CRT.GotoXY(a, b);
                    PABCSystem.Write(' ');
                }
            }

            CRT.GotoXY(w / 4 + w / 6, h / 3 + 1);
            CRT.TextColor(4);
            CRT.TextBackground(7);
            PABCSystem.writeln("Please, enter the license key");
            CRT.GotoXY(w / 4 + w / 6 + 10, h / 3 + 2);
            string inp = "";
            // Readln then consumes the rest of the input line, including its end.
            PABCSystem.Read(ref inp);
            PABCSystem.Readln();
            // True only when the input equals none of the six literal keys.
            if (inp != "12345678910" && liscense && inp != "ABCDEFG" && liscense && inp != "ABVGDE" && liscense && inp != "11235813" && liscense && inp != "QWERTY" && liscense && inp != "89000000000")
            {
                CRT.GotoXY(w / 4 + w / 6 - 1, h / 3 + 3);
                PABCSystem.writeln("За тобой выехали, жалкий пират");
                CRT.Delay(99999999);
            }
            else
            {
                CRT.TextColor(10);
                CRT.GotoXY(w / 4 + w / 6 + 11, h / 3 + 3);
                PABCSystem.writeln("Succes!");
                CRT.Delay(2000);
            }
        }

        /// <summary>
        /// Draws the builder screen. It has the same play frame as interfeis, a stock and price
        /// panel on the right, and a box at the bottom for the old and new ship. Bracket guides
        /// outline the five ship rows, and the four HUD boxes sit on top.
        /// </summary>
        public static void interfeism(int h, int w)// интерфейс Маг. "Shop"
        {
            CRT.TextColor(11);
            var a = 25;
            CRT.GotoXY(a, 5);
            PABCSystem.Write('╔');
            do
            {
                a += 1;
                CRT.GotoXY(a, 5);
                PABCSystem.Write('═');
            }
            while (!(a + 11 == w));
            PABCSystem.Write('╗');

            var b = 6;
            do
            {
                CRT.GotoXY(25, b);
                PABCSystem.Write('║');
                b += 1;
            }
            while (!(b + 7 == h));

            PABCSystem.Write('╚');
            a = 25;
            do
            {
                a += 1;
                CRT.GotoXY(a, b);
                PABCSystem.Write('═');
            }
            while (!(a + 11 == w));
            PABCSystem.Write('╝');

            b -= 1;
            do
            {
                CRT.GotoXY(a + 1, b);
                PABCSystem.Write('║');
                b -= 1;
            }
            while (b - 5 != 0);


            // Right panel: a starts at w-63 (87) and stops at 137, so the top spans columns 87 to
            // 138 on row 7. The right side runs down rows 8 to 42, and the corner at w-12, h-8
            // closes it at 138, 42.
            CRT.TextColor(11);
            a = w - 63;
            CRT.GotoXY(a, 7);
            PABCSystem.Write('╔');
            do
            {
                a += 1;
                CRT.GotoXY(a, 7);
                PABCSystem.Write('═');
            }
            while (!(a + 13 == w));
            PABCSystem.Write('╗');

            a += 1;
            b = 7;
            do
            {
                b += 1;
                CRT.GotoXY(a, b);
                PABCSystem.Write('║');
            }
            while (!(b + 8 == h));

            CRT.GotoXY(w - 12, h - 8);
            PABCSystem.Write('╝');
            a = w - 63;
            do
            {
                a += 1;
                CRT.GotoXY(a, b);
                PABCSystem.Write('═');
            }
            while (!(a + 13 == w));

            CRT.GotoXY(w - 63, h - 8);
            PABCSystem.Write('╚');
            b -= 1;
            do
            {
                CRT.GotoXY(w - 63, b);
                PABCSystem.Write('║');
                b -= 1;
            }
            while (b - 7 != 0);

            // Bottom box from column w/5 (30) to 61 on rows 45 to 57. The old ship is drawn inside
            // it at 33, 48.
            CRT.TextColor(11);
            a = w / 5;
            CRT.GotoXY(a, 45);
            PABCSystem.Write('╔');
            do
            {
                a += 1;
                CRT.GotoXY(a, 45);
                PABCSystem.Write('═');
            }
            while (!(a == w - w / 5 * 3));
            PABCSystem.Write('╗');

            a += 1;
            b = 45;
            do
            {
                b += 1;
                CRT.GotoXY(a, b);
                PABCSystem.Write('║');
            }
            while (!(b == 57));

            CRT.GotoXY(w / 5 + w / 5 + 1, 57);
            PABCSystem.Write('╝');
            a = w / 5;
            do
            {
                a += 1;
                CRT.GotoXY(a, b);
                PABCSystem.Write('═');
            } while (!(a == w - w / 5 * 3));

            CRT.GotoXY(w / 5, 57);
            PABCSystem.Write('╚');
            b -= 1;
            do
            {
                CRT.GotoXY(w / 5, b);
                PABCSystem.Write('║');
                b -= 1;
            } while (!(b == 45));



            // The brackets at column 55 leave 5 free cells (56 to 60) on rows 48 and 52 and 9 free
            // cells (56 to 64) on rows 49 to 51. These are the cells the builder cursor walks
            // through.
            CRT.GotoXY(w / 5, 43);
            PABCSystem.writeln("Прошлый дизайн");
            CRT.GotoXY(w / 5 + 25, 43);
            PABCSystem.writeln("Новый дизайн");
            CRT.GotoXY(w / 5 + 25, 48);
            PABCSystem.writeln("[     ]");
            CRT.GotoXY(w / 5 + 25, 49);
            PABCSystem.writeln("[         ]");
            CRT.GotoXY(w / 5 + 25, 50);
            PABCSystem.writeln("[         ]");
            CRT.GotoXY(w / 5 + 25, 51);
            PABCSystem.writeln("[         ]");
            CRT.GotoXY(w / 5 + 25, 52);
            PABCSystem.writeln("[     ]");

            // HUD boxes identical to interfeis, so the bar painters write to the same cells on
            // both screens.
            CRT.GotoXY(1, 1);//"линия" здоровья
            PABCSystem.writeln("HEALTH");
            CRT.GotoXY(1, 2);
            PABCSystem.writeln("┌───────────────────────────┐");
            CRT.GotoXY(1, 3);
            PABCSystem.writeln("│                           │");
            CRT.GotoXY(1, 4);
            PABCSystem.writeln("└───────────────────────────┘");

            CRT.GotoXY(30, 1);//"линия" боеприпасов
            PABCSystem.writeln("AMMO");
            CRT.GotoXY(30, 2);
            PABCSystem.writeln("┌───────────────────────────┐");
            CRT.GotoXY(30, 3);
            PABCSystem.writeln("│                           │");
            CRT.GotoXY(30, 4);
            PABCSystem.writeln("└───────────────────────────┘");

            CRT.GotoXY(60, 1);//"линия" денег
            PABCSystem.writeln("MONEY");
            CRT.GotoXY(60, 2);
            PABCSystem.writeln("┌───────────────────────────┐");
            CRT.GotoXY(60, 3);
            PABCSystem.writeln("│$$                         │");
            CRT.GotoXY(60, 4);
            PABCSystem.writeln("└───────────────────────────┘");

            CRT.GotoXY(90, 1);//"линия" брони
            PABCSystem.writeln("ARMOR");
            CRT.GotoXY(90, 2);
            PABCSystem.writeln("┌───────────────────────────┐");
            CRT.GotoXY(90, 3);
            PABCSystem.writeln("│%%                         │");
            CRT.GotoXY(90, 4);
            PABCSystem.writeln("└───────────────────────────┘");
        }
        
        /// <summary>
        /// Prints the four stock counts in green at columns w-60 and w-50, rows 10 and 12 (columns
        /// 90 and 100 when w is 150).
        /// </summary>
        public static void inv(int kol_lib, int kol_meb, int kol_stb, int kol_shi, int w)//инвентарик (3 глава) //w=150
        {
            // The black pass writes each count times ten, which is one digit longer (9 becomes 90,
            // 45 becomes 450). This blanks a previous count that had one more digit before the
            // green count is printed.
            CRT.TextColor(0);//анти-текст
            CRT.GotoXY(w - 60, 10);
            PABCSystem.writeln("│ x ", kol_lib * 10);
            CRT.GotoXY(w - 50, 10);
            PABCSystem.writeln("║ x ", kol_meb * 10);
            CRT.GotoXY(w - 60, 12);
            PABCSystem.writeln("█ x ", kol_stb * 10);
            CRT.GotoXY(w - 50, 12);
            PABCSystem.writeln("S x ", kol_shi * 10);

            CRT.TextColor(10);
            CRT.GotoXY(w - 60, 10);
            PABCSystem.writeln("│ x ", kol_lib);
            CRT.GotoXY(w - 50, 10);
            PABCSystem.writeln("║ x ", kol_meb);
            CRT.GotoXY(w - 60, 12);
            PABCSystem.writeln("█ x ", kol_stb);
            CRT.GotoXY(w - 50, 12);
            PABCSystem.writeln("S x ", kol_shi);
        }

        /// <summary>
        /// Prints the four prices on rows 20 and 22, below the stock counts, using the same glyph
        /// for each part as inv.
        /// </summary>
        public static void shop(int pr_lib, int pr_meb, int pr_stb, int pr_shi, int w)//магазин Маг. "Shop"
        {
            CRT.TextColor(10);
            CRT.GotoXY(w - 60, 20);
            PABCSystem.writeln("│ = ", pr_lib, " $$");
            CRT.GotoXY(w - 50, 20);
            PABCSystem.writeln("║ = ", pr_meb, " $$");
            CRT.GotoXY(w - 60, 22);
            PABCSystem.writeln("█ = ", pr_stb, " $$");
            CRT.GotoXY(w - 50, 22);
            PABCSystem.writeln("S = ", pr_shi, " $$");
        }

        /// <summary>
        /// Draws the shop marker at column w-24, rows h/2 to h/2+6 (column 126, rows 25 to 31). The
        /// chapter 4 docking spot, x 126 and y 26, puts all five ship rows inside it.
        /// </summary>
        public static void mmagaz(int h, int w)//Маг."Shop"
        {
            CRT.TextColor(10);
            CRT.GotoXY(w - 24, h / 2);
            PABCSystem.writeln("---------¬");
            CRT.GotoXY(w - 24, h / 2 + 1);
            PABCSystem.writeln("         ║");
            CRT.GotoXY(w - 24, h / 2 + 2);
            PABCSystem.writeln("         ║");
            CRT.GotoXY(w - 24, h / 2 + 3);
            PABCSystem.writeln("         ║");
            CRT.GotoXY(w - 24, h / 2 + 4);
            PABCSystem.writeln("         ║");
            CRT.GotoXY(w - 24, h / 2 + 5);
            PABCSystem.writeln("         ║");
            CRT.GotoXY(w - 24, h / 2 + 6);
            PABCSystem.writeln("----------");
        }

        /// <summary>
        /// Draws the boss bar frame from column w-75 (75), 83 cells wide, with its title above.
        /// </summary>
        public static void bosshealth(int h, int w)//босс битка
        {
            CRT.TextColor(11);
            CRT.GotoXY(w - 32, 1);
            PABCSystem.Write("BOSS HEALTH");
            CRT.GotoXY(w - 75, 2);
            PABCSystem.writeln("┌─────────────────────────────────────────────────────────────────────────────────┐");
            CRT.GotoXY(w - 75, 3);
            PABCSystem.writeln("│                                                                                 │");
            CRT.GotoXY(w - 75, 4);
            PABCSystem.writeln("└─────────────────────────────────────────────────────────────────────────────────┘");
        }

        /// <summary>
        /// Blanks 81 cells from column w-74 and picks the colour by q as zhealth does. When q is
        /// negative it shows the end banner with its win text and a very long delay. It then fills
        /// from column w-75+q to w-25.
        /// </summary>
        public static void zbhealth(int q, int h, int w)//здоровье босса
        {
            CRT.TextColor(0);//задник
            for (var a = 1; a <= 81; a++)
            {
                CRT.GotoXY(w - 75 + a, 3);
                PABCSystem.Write('█');
            }

            if (q >= 13)
                CRT.TextColor(2);
            else if (q >= 6)
                CRT.TextColor(14);
            else if (q >= 0)
                CRT.TextColor(4);

            if (q < 0)
            {
                CRT.TextColor(4);
                CRT.GotoXY(w / 3, h / 3);
                PABCSystem.writeln("    g██▓██▄       ▄▄      ▄█▌   ▄█▌   █▓█▓▓▓▓▓█          ▄▄████▄   ██     ▄█h,█▓▓▓▓▓▓▓═▄████▄    ");
                CRT.GotoXY(w / 3, h / 3 + 1);
                PABCSystem.writeln("  ▄▓▓▀^ ²▀      ▄▓▓▓     █▓▓▌  █▓▓▌  ▐▓▓     .        ╓█▓▓▀`╙²▓▓▓ ▐▓▓   ▄▓▓\" ▓▓▀      ▐▓▓╙²▀▓▓─  ");
                CRT.GotoXY(w / 3, h / 3 + 2);
                PABCSystem.writeln("g▓▓╛,¿g▄▄▄   ,▄▓▀▓▓▌   ,▓▓▓▓ g▓▓▓▓  ╓▓▓█████▌        █▓▀      ▓▓▀ ▐▓▓ ,█▓▀  █▓▓█████  ▓▓  ,▄▓▓─  ");
                CRT.GotoXY(w / 3, h / 3 + 3);
                PABCSystem.writeln("▄▓▓▐▓▓▓▓▓▓▀ g█▓▓▓█▓▓▌  ▄▓▓▐▓▓█▓▀▐▓▓ ,▓▓▀▀▀▀²╙        ▓▓▌     ,█▓▀  █▓▌▄▓▓   ▄▓▓▀▀▀▀`` ▓▓▓▓▓▓▀▀   ");
                CRT.GotoXY(w / 3, h / 3 + 4);
                PABCSystem.writeln("▓▓g,¿▄█▓▀  █▓▓└└\"\"▓▓─ █▓▓ ▐▓▓▓\" █▓▌ ▓▓─   ,          ▓▓█g,;▄█▓▀    ▓▓▓▓▀   ▐▓▓    ,  ▄▓▌└▀▓▓▓▄   ");
                CRT.GotoXY(w / 3, h / 3 + 5);
                PABCSystem.writeln("▀▓▓▓▓▀▀   ▀▀\"     ▀▀ ▐▓▀  ▐▓▀   ▓▓╛ ▓▓▓▓▓▓▓▀          ▀▓▓▓▓▀²      ▀▓▀     ▐▓▓▓▓▓▓▓  ▓▀    ╘▀▀   YOU WIN!");
                CRT.Delay(9999999);
            }

            if (q >= 13) CRT.TextColor(2); else if (q >= 6) CRT.TextColor(14); else if (q >= 0) CRT.TextColor(4);


            // A larger q draws fewer cells: q = 0 fills 51 cells, columns 75 to 125, and q = 20
            // fills 31 cells, columns 95 to 125.
            for (int a = 50; a >= q; a--)
            {
                CRT.GotoXY(a + w - 75, 3);
                PABCSystem.Write('█');
            }


        }//здовье босса

        /// <summary>
        /// Steps the cursor glyph to the next part group. Thin-line glyphs and the blank go to ║,
        /// double-line glyphs to █, █ to S, and S back to │. Any other input returns '\0'.
        /// </summary>
        public static char nextb(char ch)//следующий тип детали
        {
            char a = '\0';
            if (ch == '─' || ch == '│' || ch == '┌' || ch == '┐' || ch == '└' || ch == '┘' || ch == ' ')
                a = '║';
            else if (ch == '═' || ch == '║' || ch == '╔' || ch == '╗' || ch == '╚' || ch == '╝')
                a = '█';
            else if (ch == '█')
                a = 'S';
            else if (ch == 'S')
                a = '│';
            return a;
        }

        /// <summary>
        /// Reverse of nextb: thin-line to S, S to █, █ to ║, and double-line to │. Any other input
        /// returns '\0'.
        /// </summary>
        public static char prevb(char ch)//предыдущий тип детали
        {
            char a = '\0';
            if (ch == '─' || ch == '│' || ch == '┌' || ch == '┐' || ch == '└' || ch == '┘' || ch == ' ')
                a = 'S';
            else if (ch == 'S')
                a = '█';
            else if (ch == '█')
                a = '║';
            else if (ch == '═' || ch == '║' || ch == '╔' || ch == '╗' || ch == '╚' || ch == '╝')
                a = '│';
            return a;
        }

        /// <summary>
        /// Steps through shapes inside one group, so the price stays the same. The cycles are │ ─ ┌
        /// ┐ └ ┘ blank back to │, and ║ ═ ╔ ╗ ╚ ╝ back to ║. █ and S map to themselves, and any
        /// other input returns '\0'.
        /// </summary>
        public static char nextv(char ch)//следующий вид детали
        {
            char a = '\0';
            if (ch == '│') a = '─';
            else if (ch == '─') a = '┌';
            else if (ch == '┌') a = '┐';
            else if (ch == '┐') a = '└';
            else if (ch == '└') a = '┘';
            else if (ch == '┘') a = ' ';
            else if (ch == ' ') a = '│';
            else if (ch == '║') a = '═';
            else if (ch == '═') a = '╔';
            else if (ch == '╔') a = '╗';
            else if (ch == '╗') a = '╚';
            else if (ch == '╚') a = '╝';
            else if (ch == '╝') a = '║';
            else if (ch == '█') a = '█';
            else if (ch == 'S') a = 'S';
            return a;
        }

        /// <summary>
        /// Runs the intro, reads the license key and captain name, sets the starting state, then
        /// loops until Esc. The loop never sleeps, so all timing comes from count and speedofgame.
        /// </summary>
        public static void game()//основной цикл игры
        {
            // Seeds PABCSystem.Random, which the intro, the pickups and the grid all use.
            PABCSystem.Randomize();
            // Starting ship rows of 5, 9, 9, 9 and 5 cells, the same outline the builder fills.
            l1 = "┌───┐";
            l2 = "├ g └───┐";
            l3 = "├  0 0☺ ┤";
            l4 = "├ g ┌───┘";
            l5 = "└───┘";
            // Intro order: grey background, stars, picture and load bar, then the title. loadbar1
            // hides the load bar before the flashing logo and the license prompt.
            fon(7);
            Stars(h, w);
            kartinka();
            loadbar(60, 32);
            ProgramSPace();
            loadbar1(60, 32);
            dalbetro(50, 10);
            license(h, w);
            CRT.GotoXY(60, 32);
            CRT.TextColor(2);
            PABCSystem.writeln("Press ENTER to start game");
            // Polls without blocking until Enter is read.
            ch = '\u0001';
            do
            {
                if (CRT.KeyPressed())
                    ch = CRT.ReadKey();
            } while (ch != '\r');
            ch = '\u0001';
            fon(0);
            CRT.TextColor(4);
            CRT.GotoXY(75, 25);
            PABCSystem.writeln("Please, type the name of your capitan");
            CRT.GotoXY(75, 26);
            PABCSystem.Read(ref name);
            PABCSystem.Readln();
            // One fixed name starts with large stats. Any other name starts with 100 money, 17
            // ammo, no armour and health from 2 to 13.
            if (name == "dalbetro")
            {
                mo = 99999;
                am = 100;
                he = 100;
                ar = 99;
            }
            else
            {
                mo = 100;
                am = 17;
                he = PABCSystem.Random(2, 13);
                ar = 0;
            }
            c1 = 1;
            // c starts at 0, so the first placed part goes to l1.
            c = 0;
            CRT.ClrScr();
            // The play screen is drawn first so the bars drawn below land inside its HUD boxes.
            interfeis(h, w);
            bhealth = 0;
            x = 26;
            y = 6;
            n = 0;
            ship(l1, l2, l3, l4, l5, x, y);
            indhe = 37;
            zhealth(he, indhe);
            zammo(am);
            zmoney(mo);
            zarmor(ar);
            // Grid values will range from 0 to 99999.
            nac = 100000;
            // The builder cursor starts at the first cell of row 48.
            dx = 56;
            dy = 48;
            // No shot in flight yet.
            sx = -1;
            sy = -1;
            nextch = CH2;
            cur = '│';
            CHAPTER = CH1;
            // Chapter 1 pickups: three health cubes in columns 75 to 139 and rows 7 to 42, inside
            // the play frame.
            x1 = PABCSystem.Random(75, 139);
            x2 = PABCSystem.Random(75, 139);
            x3 = PABCSystem.Random(75, 139);
            y1 = PABCSystem.Random(7, 42);
            y2 = PABCSystem.Random(7, 42);
            y3 = PABCSystem.Random(7, 42);
            healthcube(x1, y1);
            healthcube(x2, y2);
            healthcube(x3, y3);
            n += 3;
            // Chapter 1 dialogue. The chapter 1 block erases it with the same text once all three
            // cubes are taken.
            talking(name, "Я только что вышел из боя, мой корабль был сильно поврежден, нужно отремонтировать его", h, w);
            onetalk = true;
            speedofgame = 2000;
            // 45 thin-line parts in stock is more than the 37 cells of a full ship, so a first
            // build from that group costs no money.
            kol_lib = 45;
            kol_meb = 0;
            kol_stb = 0;
            kol_shi = 0;
            tmp_lib = 0;
            tmp_meb = 0;
            tmp_stb = 0;
            tmp_shi = 0;

            // Main loop. Each pass handles at most one key, moves the shot when due, then runs
            // every chapter block whose number matches CHAPTER.
            while (ch != (char)27)
            {
                if (CRT.KeyPressed())
                    ch = CRT.ReadKey();

                // In builder mode the ship stays at the docking spot 126, 26. None of the four
                // edge tests fire there, so the else branches edit the cursor.
                if (ch == 'a')//влево
                {
                    // Column 26 is the first cell inside the frame.
                    if (x - 1 < 26)
                        x = 26;
                    else if (CHAPTER != MAGAZ)
                    {
                        ship1(l1, l2, l3, l4, l5, x, y);
                        x -= 1;
                        ship(l1, l2, l3, l4, l5, x, y);
                    }
                    else
                    {
                        // In the builder, a steps back one part group.
                        cur = prevb(cur);
                        CRT.GotoXY(dx, dy);
                        PABCSystem.Write(cur);
                    }
                }

                if (ch == 'w')//вверх
                {
                    if (y - 1 < 6)
                        y = 6;
                    else if (CHAPTER != MAGAZ)
                    {
                        ship1(l1, l2, l3, l4, l5, x, y);
                        y -= 1;
                        ship(l1, l2, l3, l4, l5, x, y);
                    }
                    else
                    {
                        // w and s both step to the next shape; no key steps to the previous shape.
                        cur = nextv(cur);
                        CRT.GotoXY(dx, dy);
                        PABCSystem.Write(cur);
                    }
                }

                if (ch == 'd')//вправо
                {
                    // At x 131 the ship's last column is 139, the last cell inside the frame.
                    if (x + 10 > 140)
                        x = 131;
                    else if (CHAPTER != MAGAZ)
                    {
                        ship1(l1, l2, l3, l4, l5, x, y);
                        x += 1;
                        ship(l1, l2, l3, l4, l5, x, y);
                    }
                    else
                    {
                        cur = nextb(cur);
                        CRT.GotoXY(dx, dy);
                        PABCSystem.Write(cur);
                    }
                }

                if (ch == 's')//вниз
                {
                    // At y 38 the ship's last row is 42, the last row inside the frame.
                    if (y + 6 > 43)
                        y = 38;
                    else if (CHAPTER != MAGAZ)
                    {
                        ship1(l1, l2, l3, l4, l5, x, y);
                        y += 1;
                        ship(l1, l2, l3, l4, l5, x, y);
                    }
                    else
                    {
                        cur = nextv(cur);
                        CRT.GotoXY(dx, dy);
                        PABCSystem.Write(cur);
                    }
                }

                // Space fires while ammo remains, or places a part in the builder regardless of
                // ammo.
                if (ch == ' ' && (am != 0 || CHAPTER == MAGAZ))//выстрел или установка детали
                {
                    if (CHAPTER != MAGAZ)
                    {
                        // A new shot replaces the old one, whose glyph is blanked first.
                        if (sx != -1)
                        {
                            CRT.TextColor(0);
                            CRT.GotoXY(sx, sy);
                            PABCSystem.Write('q');
                        }
                        am -= 1;
                        zammo(am);
                        // The shot starts at the ship's right column on its middle row.
                        sx = x + 8;
                        sy = y + 2;
                    }
                    else
                    {
                        // Draws the current glyph at the cursor before the stock and money checks
                        // below.
                        CRT.GotoXY(dx, dy);
                        PABCSystem.Write(cur);
                        {
                            CRT.TextColor(2);
                            // Each group block moves dx on first. If neither stock nor money
                            // covers the part, dx is moved back so the cursor stays on the same
                            // cell.
                            if (cur == '│' || cur == '┌' || cur == '┐' || cur == '└' || cur == '┘' || cur == '─' || cur == ' ')//либра
                            {
                                dx += 1;
                                if (kol_lib > 0)
                                {
                                    kol_lib -= 1;
                                    indhe += 1;
                                    inv(kol_lib, kol_meb, kol_stb, kol_shi, w);
                                    tmp_lib += 1;
                                    c += 1;
                                    // c picks the row: parts 1 to 5 go to l1, 6 to 14 to l2, 15 to
                                    // 23 to l3, 24 to 32 to l4, and 33 to 37 to l5. For example,
                                    // the 15th part starts l3.
                                    if (c <= 5) l1 += cur;
                                    else if (c <= 14) l2 += cur;
                                    else if (c <= 23) l3 += cur;
                                    else if (c <= 32) l4 += cur;
                                    else if (c <= 37) l5 += cur;
                                }
                                else if (mo >= pr_lib)
                                {
                                    // No stock is left, so the part is paid for with pr_lib.
                                    mo -= pr_lib;
                                    indhe += 1;
                                    zmoney(mo);
                                    tmp_lib += 1;
                                    c += 1;
                                    if (c <= 5) l1 += cur;
                                    else if (c <= 14) l2 += cur;
                                    else if (c <= 23) l3 += cur;
                                    else if (c <= 32) l4 += cur;
                                    else if (c <= 37) l5 += cur;
                                }
                                else
                                    dx -= 1;
                            }
                            // Double-line group: taken from stock or bought for pr_meb, adding 2
                            // to indhe.
                            if (cur == '║' || cur == '═' || cur == '╗' || cur == '╔' || cur == '╚' || cur == '╝')//мебиус
                            {
                                dx += 1;
                                if (kol_meb > 0)
                                {
                                    kol_meb -= 1;
                                    indhe += 2;
                                    inv(kol_lib, kol_meb, kol_stb, kol_shi, w);
                                    tmp_meb += 1;
                                    c += 1;
                                    if (c <= 5) l1 += cur;
                                    else if (c <= 14) l2 += cur;
                                    else if (c <= 23) l3 += cur;
                                    else if (c <= 32) l4 += cur;
                                    else if (c <= 37) l5 += cur;
                                }
                                else if (mo >= pr_meb)
                                {
                                    mo -= pr_meb;
                                    indhe += 2;
                                    zmoney(mo);
                                    tmp_meb += 1;
                                    c += 1;
                                    if (c <= 5) l1 += cur;
                                    else if (c <= 14) l2 += cur;
                                    else if (c <= 23) l3 += cur;
                                    else if (c <= 32) l4 += cur;
                                    else if (c <= 37) l5 += cur;
                                }
                                else
                                    dx -= 1;
                            }
                            // Solid block: taken from stock or bought for pr_stb, adding 5 to
                            // indhe.
                            if (cur == '█')//стабиус
                            {
                                dx += 1;
                                if (kol_stb > 0)
                                {
                                    kol_stb -= 1;
                                    indhe += 5;
                                    inv(kol_lib, kol_meb, kol_stb, kol_shi, w);
                                    tmp_stb += 1;
                                    c += 1;
                                    if (c <= 5) l1 += cur;
                                    else if (c <= 14) l2 += cur;
                                    else if (c <= 23) l3 += cur;
                                    else if (c <= 32) l4 += cur;
                                    else if (c <= 37) l5 += cur;
                                }
                                else if (mo >= pr_stb)
                                {
                                    mo -= pr_stb;
                                    indhe += 5;
                                    zmoney(mo);
                                    tmp_stb += 1;
                                    c += 1;
                                    if (c <= 5) l1 += cur;
                                    else if (c <= 14) l2 += cur;
                                    else if (c <= 23) l3 += cur;
                                    else if (c <= 32) l4 += cur;
                                    else if (c <= 37) l5 += cur;
                                }
                                else
                                    dx -= 1;
                            }
                            // S: taken from stock or bought for pr_shi. It raises armour by 10
                            // instead of indhe and redraws the armour bar.
                            if (cur == 'S')//шилд
                            {
                                dx += 1;
                                if (kol_shi > 0)
                                {
                                    kol_shi -= 1;
                                    ar += 10;
                                    zarmor(ar);
                                    inv(kol_lib, kol_meb, kol_stb, kol_shi, w);
                                    tmp_shi += 1;
                                    c += 1;
                                    if (c <= 5) l1 += cur;
                                    else if (c <= 14) l2 += cur;
                                    else if (c <= 23) l3 += cur;
                                    else if (c <= 32) l4 += cur;
                                    else if (c <= 37) l5 += cur;
                                }
                                else if (mo >= pr_shi)
                                {
                                    mo -= pr_shi;
                                    ar += 10;
                                    zarmor(ar);
                                    zmoney(mo);
                                    tmp_shi += 1;
                                    c += 1;
                                    if (c <= 5) l1 += cur;
                                    else if (c <= 14) l2 += cur;
                                    else if (c <= 23) l3 += cur;
                                    else if (c <= 32) l4 += cur;
                                    else if (c <= 37) l5 += cur;
                                }
                                else
                                    dx -= 1;
                            }
                        }
                        // Space places the part at the cursor. Past the last cell of a row the
                        // cursor jumps to column 56 of the next row, and past the last cell of
                        // row 52 the ship is done. Rows 48 and 52 end at column 60 and rows 49
                        // to 51 end at 64, which gives the 5/9/9/9/5 ship outline.
                        if (dx == 61 && dy == 48)
                        {
                            dx = 56;
                            dy = 49;
                        }
                        else if (dx == 65 && dy == 49)
                        {
                            dx = 56;
                            dy = 50;
                        }
                        else if (dx == 65 && dy == 50)
                        {
                            dx = 56;
                            dy = 51;
                        }
                        else if (dx == 65 && dy == 51)
                        {
                            dx = 56;
                            dy = 52;
                        }
                        else if (dx == 61 && dy == 52)//корабль собран
                        {
                            // Ship finished: the screen is cleared and CHAPTER switches to nextch.
                            // onetalk is set so that chapter's block redraws the play screen and
                            // the new ship. The cursor, the ship position and c are reset for the
                            // next build.
                            CRT.Delay(100);
                            CRT.ClrScr();
                            onetalk = true;
                            CHAPTER = nextch;
                            dx = 56;
                            dy = 48;
                            x = 26;
                            y = 20;
                            c = 0;
                        }
                    }
                }

                // Moves the shot one cell right every speedofgame/2 passes, which is every 1000
                // passes at the start.
                if (count % (speedofgame / 2) == 0 && sx != -1)//полет выстрела
                {
                    sx += 1;
                    CRT.GotoXY(sx - 1, sy);
                    CRT.TextColor(0);
                    PABCSystem.Write('q');
                    CRT.GotoXY(sx, sy);
                    CRT.TextColor(12);
                    PABCSystem.Write('>');
                    // At column 138 the shot is erased and sx is set to -1, which stops further
                    // movement.
                    if (sx == 138)
                    {
                        CRT.GotoXY(sx, sy);
                        CRT.TextColor(0);
                        PABCSystem.Write('q');
                        sx = -1;
                    }
                }
                // Resets the key so it is not handled again on the next pass. Esc is kept so the
                // while test ends the loop.
                if (ch != (char)27)
                    ch = '\u0001';
                count += 1;

                // Chapter 1: touching each health cube with a nose cell gives 2 health. After all
                // three are taken, chapter 2 begins with three ammo boxes.
                if (CHAPTER == CH1)
                {
                    // Nose-cell test, repeated for every pickup: the ship's right column x+8 on
                    // rows y+1 to y+3, or column x+4 on the top and bottom rows.
                    if ((x + 8 == x1 && y + 1 == y1) || (x + 8 == x1 && y + 2 == y1) || (x + 8 == x1 && y + 3 == y1) || (x + 4 == x1 && y == y1) || (x + 4 == x1 && y + 4 == y1))
                    {
                        he += 2;
                        n -= 1;
                        x1 = 0;
                        y1 = 0;
                        zhealth(he, indhe);
                        zammo(am);
                        zmoney(mo);
                    }
                    if ((x + 8 == x2 && y + 1 == y2) || (x + 8 == x2 && y + 2 == y2) || (x + 8 == x2 && y + 3 == y2) || (x + 4 == x2 && y == y2) || (x + 4 == x2 && y + 4 == y2))
                    {
                        he += 2;
                        n -= 1;
                        x2 = 0;
                        y2 = 0;
                        zhealth(he, indhe);
                        zammo(am);
                        zmoney(mo);
                    }
                    if ((x + 8 == x3 && y + 1 == y3) || (x + 8 == x3 && y + 2 == y3) || (x + 8 == x3 && y + 3 == y3) || (x + 4 == x3 && y == y3) || (x + 4 == x3 && y + 4 == y3))
                    {
                        he += 2;
                        n -= 1;
                        x3 = 0;
                        y3 = 0;
                        zhealth(he, indhe);
                        zammo(am);
                        zmoney(mo);
                    }
                    // CHAPTER becomes CH2 here. Since onetalk is still true from the start, the
                    // chapter 2 block below shows its line in this same pass.
                    if (n == 0)
                    {
                        CHAPTER = CH2;
                        talking1(name, "Я только что вышел из боя, мой корабль был сильно поврежден, нужно отремонтировать его", h, w);
                        x1 = PABCSystem.Random(75, 139);
                        x2 = PABCSystem.Random(75, 139);
                        x3 = PABCSystem.Random(75, 139);
                        y1 = PABCSystem.Random(7, 42);
                        y2 = PABCSystem.Random(7, 42);
                        y3 = PABCSystem.Random(7, 42);
                        ammobox(x1, y1);
                        ammobox(x2, y2);
                        ammobox(x3, y3);
                        n += 3;
                    }
                }

                // Chapter 2: each ammo box gives 1 ammo, and after all three are taken chapter 3
                // starts.
                if (CHAPTER == CH2)
                {
                    if (onetalk)
                        talking(name, "Теперь бы найти немношко боеприпасов...", h, w);
                    onetalk = false;
                    if ((x + 8 == x1 && y + 1 == y1) || (x + 8 == x1 && y + 2 == y1) || (x + 8 == x1 && y + 3 == y1) || (x + 4 == x1 && y == y1) || (x + 4 == x1 && y + 4 == y1))
                    {
                        am += 1;
                        n -= 1;
                        x1 = 0;
                        y1 = 0;
                        zhealth(he, indhe);
                        zammo(am);
                        zmoney(mo);
                    }
                    if ((x + 8 == x2 && y + 1 == y2) || (x + 8 == x2 && y + 2 == y2) || (x + 8 == x2 && y + 3 == y2) || (x + 4 == x2 && y == y2) || (x + 4 == x2 && y + 4 == y2))
                    {
                        am += 1;
                        n -= 1;
                        x2 = 0;
                        y2 = 0;
                        zhealth(he, indhe);
                        zammo(am);
                        zmoney(mo);
                    }
                    if ((x + 8 == x3 && y + 1 == y3) || (x + 8 == x3 && y + 2 == y3) || (x + 8 == x3 && y + 3 == y3) || (x + 4 == x3 && y == y3) || (x + 4 == x3 && y + 4 == y3))
                    {
                        am += 1;
                        n -= 1;
                        x3 = 0;
                        y3 = 0;
                        zhealth(he, indhe);
                        zammo(am);
                        zmoney(mo);
                    }
                    if (n == 0)
                    {
                        talking1(name, "Теперь бы найти немношко боеприпасов...", h, w);
                        CHAPTER = CH3;
                        onetalk = true;
                    }
                }

                // Chapter 3: the grid scrolls objects in from the right until money reaches 200.
                if (CHAPTER == CH3)
                {
                    if (onetalk)
                    {
                        talking(name, "Теперь нужно найти 200$, для того, чтобы модернизировать свой корабль", h, w);
                        onetalk = false;
                    }
                    if (mo < 200)
                    {
                        // Refills spawn column 136 on every pass for rows 8 to 42. Only the values
                        // present at the next scroll step move on.
                        for (j = 8; j <= 42; j++)
                            ac[136, j - 1] = PABCSystem.Random(nac);
                        // One scroll step every speedofgame passes.
                        if (count % speedofgame == 0)
                        {
                            // For each cell, the value is copied one column left, then the value
                            // still at column i is tested. A match is drawn at column i with the
                            // cell to its right blanked, so each object walks left one column per
                            // step.
                            for (i = 26; i <= 136; i++)
                            {
                                for (j = 8; j <= 42; j++)
                                {
                                    ac[i - 1, j - 1] = ac[i, j - 1];
                                    // Remainder tests pick the object: v % 700 == 1 is damage, v %
                                    // 6028 == 1 ammo, v % 5888 == 673 health and v % 2000 == 1
                                    // money. A value can pass several tests; 1 passes the damage,
                                    // ammo and money tests and is handled as each in turn.
                                    if (ac[i, j - 1] % 700 == 1)//урон
                                    {
                                        CRT.TextColor(0);
                                        CRT.GotoXY(i + 1, j);
                                        PABCSystem.Write(' ');
                                        damagecube(i, j);
                                        // Touching a nose cell applies the effect and zeroes the
                                        // cell and its copy to the left, so the object is not
                                        // drawn again. 0 passes none of the tests.
                                        if ((x + 8 == i && y + 1 == j) || (x + 8 == i && y + 2 == j) || (x + 8 == i && y + 3 == j) || (x + 4 == i && y == j) || (x + 4 == i && y + 4 == j))
                                        {
                                            // Damage is a roll of 1 to 6 scaled by the share
                                            // armour leaves, in integer math. A roll of 4 with
                                            // armour 30 gives 4 * 70 / 100 = 2, and armour of 100
                                            // or more gives 0.
                                            he -= PABCSystem.Random(1, 6) * (100 - Math.Min(ar, 100)) / 100;
                                            zhealth(he, indhe);
                                            ac[i, j - 1] = 0;
                                            ac[i - 1, j - 1] = 0;
                                        }
                                        // Column 26 is the last scanned column, so the object is
                                        // blanked there. Its value moves on to column 25, which is
                                        // never scanned.
                                        if (i == 26)
                                        {
                                            CRT.TextColor(0);
                                            CRT.GotoXY(i, j);
                                            PABCSystem.Write(' ');
                                        }
                                        // A shot within one column on the same row destroys the
                                        // object. The three cells around the shot are blanked, the
                                        // three grid cells are zeroed and the shot ends. At i 136
                                        // this reaches index 137, the last column of ac.
                                        if (sy == j && (sx == i || sx + 1 == i || sx - 1 == i))
                                        {
                                            CRT.TextColor(0);
                                            CRT.GotoXY(sx - 1, sy);
                                            PABCSystem.Write("   ");
                                            ac[i, j - 1] = 0;
                                            ac[i - 1, j - 1] = 0;
                                            ac[i + 1, j - 1] = 0;
                                            sx = -1;
                                        }
                                    }
                                    // Ammo, health and money repeat the same draw, collect, edge
                                    // and shot handling, each with its own effect.
                                    if (ac[i, j - 1] % 6028 == 1)//боеприпасы
                                    {
                                        CRT.TextColor(0);
                                        CRT.GotoXY(i + 1, j);
                                        PABCSystem.Write(' ');
                                        ammobox(i, j);
                                        if ((x + 8 == i && y + 1 == j) || (x + 8 == i && y + 2 == j) || (x + 8 == i && y + 3 == j) || (x + 4 == i && y == j) || (x + 4 == i && y + 4 == j))
                                        {
                                            am += 1;
                                            zammo(am);
                                            ac[i, j - 1] = 0;
                                            ac[i - 1, j - 1] = 0;
                                        }
                                        if (i == 26)
                                        {
                                            CRT.TextColor(0);
                                            CRT.GotoXY(i, j);
                                            PABCSystem.Write(' ');
                                        }
                                        if (sy == j && (sx == i || sx + 1 == i || sx - 1 == i))
                                        {
                                            CRT.TextColor(0);
                                            CRT.GotoXY(sx - 1, sy);
                                            PABCSystem.Write("   ");
                                            ac[i, j - 1] = 0;
                                            ac[i - 1, j - 1] = 0;
                                            ac[i + 1, j - 1] = 0;
                                            sx = -1;
                                        }
                                    }
                                    if (ac[i, j - 1] % 5888 == 673)//здоровье
                                    {
                                        CRT.TextColor(0);
                                        CRT.GotoXY(i + 1, j);
                                        PABCSystem.Write(' ');
                                        healthcube(i, j);
                                        if ((x + 8 == i && y + 1 == j) || (x + 8 == i && y + 2 == j) || (x + 8 == i && y + 3 == j) || (x + 4 == i && y == j) || (x + 4 == i && y + 4 == j))
                                        {
                                            he += 1;
                                            zhealth(he, indhe);
                                            ac[i - 1, j - 1] = 0;
                                            ac[i, j - 1] = 0;
                                        }
                                        if (i == 26)
                                        {
                                            CRT.TextColor(0);
                                            CRT.GotoXY(i, j);
                                            PABCSystem.Write(' ');
                                        }
                                        if (sy == j && (sx == i || sx + 1 == i || sx - 1 == i))
                                        {
                                            CRT.TextColor(0);
                                            CRT.GotoXY(sx - 1, sy);
                                            PABCSystem.Write("   ");
                                            ac[i, j - 1] = 0;
                                            ac[i - 1, j - 1] = 0;
                                            ac[i + 1, j - 1] = 0;
                                            sx = -1;
                                        }
                                    }
                                    // Money adds a random 1 to 15.
                                    if (ac[i, j - 1] % 2000 == 1)//деньги
                                    {
                                        CRT.TextColor(0);
                                        CRT.GotoXY(i + 1, j);
                                        PABCSystem.Write(' ');
                                        moneybox(i, j);
                                        if ((x + 8 == i && y + 1 == j) || (x + 8 == i && y + 2 == j) || (x + 8 == i && y + 3 == j) || (x + 4 == i && y == j) || (x + 4 == i && y + 4 == j))
                                        {
                                            mo += PABCSystem.Random(1, 15);
                                            zmoney(mo);
                                            ac[i, j - 1] = 0;
                                            ac[i - 1, j - 1] = 0;
                                        }
                                        if (i == 26)
                                        {
                                            CRT.TextColor(0);
                                            CRT.GotoXY(i, j);
                                            PABCSystem.Write(' ');
                                        }
                                        if (sy == j && (sx == i || sx + 1 == i || sx - 1 == i))
                                        {
                                            CRT.TextColor(0);
                                            CRT.GotoXY(sx - 1, sy);
                                            PABCSystem.Write("   ");
                                            ac[i, j - 1] = 0;
                                            ac[i - 1, j - 1] = 0;
                                            ac[i + 1, j - 1] = 0;
                                            sx = -1;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Money reached 200: go to chapter 4 and set nextch to CH5, so the first
                        // build leads there.
                        CHAPTER = CH4;
                        talking1(name, "Теперь нужно найти 200$, для того, чтобы модернизировать свой корабль", h, w);
                        nextch = CH5;
                        onetalk = true;
                    }
                }

                // Chapter 4 shows the shop marker once, then switches to the builder when the ship
                // sits exactly at 126, 26.
                if (CHAPTER == CH4)
                {
                    if (onetalk)
                    {
                        talking(name, "Наконецта! Теперь можно закупиться. Нужно подлететь аккуратно", h, w);
                        mmagaz(h, w);
                        onetalk = false;
                    }
                    // Only this exact position counts; being elsewhere inside the marker does
                    // nothing.
                    if (x == 126 && y == 26)
                    {
                        CHAPTER = MAGAZ;
                        talking1(name, "Наконецта! Теперь можно закупиться", h, w);
                        onetalk = true;
                    }
                }

                // Builder setup runs once per visit; after it, the key handlers above do all the
                // work.
                if (CHAPTER == MAGAZ)
                {
                    if (onetalk)
                    {
                        CRT.ClrScr();
                        interfeism(h, w);
                        // Armour and the health scale come only from installed parts, so they are
                        // reset before the new build is assembled.
                        ar = 0;
                        indhe = 37;
                        // Shows the previous ship inside the bottom box before its rows are
                        // cleared.
                        ship(l1, l2, l3, l4, l5, 33, 48);
                        inv(kol_lib, kol_meb, kol_stb, kol_shi, w);
                        shop(pr_lib, pr_meb, pr_stb, pr_shi, w);
                        zhealth(he, indhe);
                        zammo(am);
                        zarmor(ar);
                        zmoney(mo);
                        // Cleared so the builder can append the new rows from nothing.
                        l1 = null;
                        l2 = null;
                        l3 = null;
                        l4 = null;
                        l5 = null;
                        CRT.GotoXY(dx, dy);
                        // Parts fitted in the previous build go back to inventory, so rebuilding
                        // does not lose them. Armour and indhe are reset above for the same
                        // reason, since the parts re-add them.
                        kol_lib += tmp_lib;
                        kol_meb += tmp_meb;
                        kol_stb += tmp_stb;
                        kol_shi += tmp_shi;
                        tmp_lib = 0;
                        tmp_meb = 0;
                        tmp_stb = 0;
                        tmp_shi = 0;
                        onetalk = false;
                    }
                }

                // Chapter 5 works like chapter 3, but the goal is 500 money and the scroll is
                // twice as fast.
                if (CHAPTER == CH5)
                {
                    if (onetalk)
                    {
                        CRT.ClrScr();
                        interfeis(h, w);
                        zhealth(he, indhe);
                        zammo(am);
                        zarmor(ar);
                        zmoney(mo);
                        talking(name, "Теперь нужно найти 500$, для того, чтобы модернизировать свой корабль", h, w);
                        // Halves the period from 2000 to 1000, so scrolling runs every 1000 passes
                        // and the shot moves every 500.
                        speedofgame -= speedofgame / 2;
                        onetalk = false;
                        // Draws the ship just built at 26, 20, where the builder placed it.
                        ship(l1, l2, l3, l4, l5, x, y);
                    }
                    if (mo < 500)
                    {
                        for (j = 8; j <= 42; j++)
                            ac[136, j - 1] = PABCSystem.Random(nac);
                        if (count % speedofgame == 0)
                        {
                            for (i = 26; i <= 136; i++)
                            {
                                for (j = 8; j <= 42; j++)
                                {
                                    ac[i - 1, j - 1] = ac[i, j - 1];
                                    // Damage uses v % 999 == 1 here and money v % 5000 == 1; the
                                    // ammo and health tests match chapter 3.
                                    if (ac[i, j - 1] % 999 == 1)//урон
                                    {
                                        CRT.TextColor(0);
                                        CRT.GotoXY(i + 1, j);
                                        PABCSystem.Write(' ');
                                        damagecube(i, j);
                                        if ((x + 8 == i && y + 1 == j) || (x + 8 == i && y + 2 == j) || (x + 8 == i && y + 3 == j) || (x + 4 == i && y == j) || (x + 4 == i && y + 4 == j))
                                        {
                                            he -= PABCSystem.Random(1, 6) * (100 - Math.Min(ar, 100)) / 100;
                                            zhealth(he, indhe);
                                            ac[i, j - 1] = 0;
                                            ac[i - 1, j - 1] = 0;
                                        }
                                        if (i == 26)
                                        {
                                            CRT.TextColor(0);
                                            CRT.GotoXY(i, j);
                                            PABCSystem.Write(' ');
                                        }
                                        if (sy == j && (sx == i || sx + 1 == i || sx - 1 == i))
                                        {
                                            CRT.TextColor(0);
                                            CRT.GotoXY(sx - 1, sy);
                                            PABCSystem.Write("   ");
                                            ac[i, j - 1] = 0;
                                            ac[i - 1, j - 1] = 0;
                                            ac[i + 1, j - 1] = 0;
                                            sx = -1;
                                        }
                                    }
                                    if (ac[i, j - 1] % 6028 == 1)//боеприпасы
                                    {
                                        CRT.TextColor(0);
                                        CRT.GotoXY(i + 1, j);
                                        PABCSystem.Write(' ');
                                        ammobox(i, j);
                                        if ((x + 8 == i && y + 1 == j) || (x + 8 == i && y + 2 == j) || (x + 8 == i && y + 3 == j) || (x + 4 == i && y == j) || (x + 4 == i && y + 4 == j))
                                        {
                                            am += 1;
                                            zammo(am);
                                            ac[i, j - 1] = 0;
                                            ac[i - 1, j - 1] = 0;
                                        }
                                        if (i == 26)
                                        {
                                            CRT.TextColor(0);
                                            CRT.GotoXY(i, j);
                                            PABCSystem.Write(' ');
                                        }
                                        if (sy == j && (sx == i || sx + 1 == i || sx - 1 == i))
                                        {
                                            CRT.TextColor(0);
                                            CRT.GotoXY(sx - 1, sy);
                                            PABCSystem.Write("   ");
                                            ac[i, j - 1] = 0;
                                            ac[i - 1, j - 1] = 0;
                                            ac[i + 1, j - 1] = 0;
                                            sx = -1;
                                        }
                                    }
                                    if (ac[i, j - 1] % 5888 == 673)//здоровье
                                    {
                                        CRT.TextColor(0);
                                        CRT.GotoXY(i + 1, j);
                                        PABCSystem.Write(' ');
                                        healthcube(i, j);
                                        if ((x + 8 == i && y + 1 == j) || (x + 8 == i && y + 2 == j) || (x + 8 == i && y + 3 == j) || (x + 4 == i && y == j) || (x + 4 == i && y + 4 == j))
                                        {
                                            he += 1;
                                            zhealth(he, indhe);
                                            ac[i - 1, j - 1] = 0;
                                            ac[i, j - 1] = 0;
                                        }
                                        if (i == 26)
                                        {
                                            CRT.TextColor(0);
                                            CRT.GotoXY(i, j);
                                            PABCSystem.Write(' ');
                                        }
                                        if (sy == j && (sx == i || sx + 1 == i || sx - 1 == i))
                                        {
                                            CRT.TextColor(0);
                                            CRT.GotoXY(sx - 1, sy);
                                            PABCSystem.Write("   ");
                                            ac[i, j - 1] = 0;
                                            ac[i - 1, j - 1] = 0;
                                            ac[i + 1, j - 1] = 0;
                                            sx = -1;
                                        }
                                    }
                                    if (ac[i, j - 1] % 5000 == 1)//деньги
                                    {
                                        CRT.TextColor(0);
                                        CRT.GotoXY(i + 1, j);
                                        PABCSystem.Write(' ');
                                        moneybox(i, j);
                                        if ((x + 8 == i && y + 1 == j) || (x + 8 == i && y + 2 == j) || (x + 8 == i && y + 3 == j) || (x + 4 == i && y == j) || (x + 4 == i && y + 4 == j))
                                        {
                                            mo += PABCSystem.Random(1, 15);
                                            zmoney(mo);
                                            ac[i, j - 1] = 0;
                                            ac[i - 1, j - 1] = 0;
                                        }
                                        if (i == 26)
                                        {
                                            CRT.TextColor(0);
                                            CRT.GotoXY(i, j);
                                            PABCSystem.Write(' ');
                                        }
                                        if (sy == j && (sx == i || sx + 1 == i || sx - 1 == i))
                                        {
                                            CRT.TextColor(0);
                                            CRT.GotoXY(sx - 1, sy);
                                            PABCSystem.Write("   ");
                                            ac[i, j - 1] = 0;
                                            ac[i - 1, j - 1] = 0;
                                            ac[i + 1, j - 1] = 0;
                                            sx = -1;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Money reached 500: back to chapter 4 for a second shop visit, with
                        // nextch set to BOSS so that build leads to the boss.
                        CHAPTER = CH4;
                        talking1(name, "Теперь нужно найти 200$, для того, чтобы модернизировать свой корабль", h, w);
                        nextch = BOSS;
                        onetalk = true;
                    }
                }

                // Boss chapter: runs once to redraw the play screen with the boss bar, slow the
                // scroll and play the scripted dialogue.
                if (CHAPTER == BOSS)
                {
                    if (onetalk)
                    {
                        CRT.ClrScr();
                        interfeis(h, w);
                        zhealth(he, indhe);
                        zammo(am);
                        zarmor(ar);
                        zmoney(mo);
                        zbhealth(bhealth, h, w);
                        bosshealth(h, w);
                        // Adds half back, so 1000 becomes 1500 and the shot moves every 750
                        // passes.
                        speedofgame += speedofgame / 2;
                        onetalk = false;
                        // Each line stays for its delay, 10 seconds for the first and 3 for the
                        // next two. It is then erased with the same text before the next line, and
                        // the last line stays on screen.
                        talking("Jack the Pirate", "Ну вот мы с тобой и встретились. Я долго тебя искал", h, w);
                        CRT.Delay(10000);
                        talking1("Jack the Pirate", "Ну вот мы с тобой и встретились. Я долго тебя искал", h, w);
                        talking(name, "Что тебе нужно?!", h, w);
                        CRT.Delay(3000);
                        talking1(name, "Что тебе нужно?!", h, w);
                        talking("Jack the Pirate", "Ничего. Просто решил немношко тебя уничтожить", h, w);
                        CRT.Delay(3000);
                        talking1("Jack the Pirate", "Ничего. Просто решил немношко тебя уничтожить", h, w);
                        talking("Jack the Pirate", "ГОТОВЬСЯ К ПОСЛЕДНЕМУ БОЮ!", h, w);
                        ship(l1, l2, l3, l4, l5, x, y);
                    }
                }
            }
        }
    }
}
