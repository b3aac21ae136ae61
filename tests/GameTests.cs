/*
 * Drives the game only through Game.Start and the Engine's frame calls, with helpers that match
 * the host commands: Click and Key each queue input and run one frame, and Wait runs pairs of
 * fixed step and frame. Each test starts by wiping the settings file and writing its own values,
 * so no saved state carries over from another test. Parallel runs are turned off because Engine,
 * PlayerPrefs and the scene objects are static state shared by every test. Results are read back
 * from texts, sprite names, button states, colours and the Played log.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The game played as host/ plays it: its scenes, its frames, clicks and keys, from an empty save.
public class GameTests
{
    // The keys that turn a new part from top to each orientation, by GameManager's table.
    static readonly Dictionary<string, KeyCode[]> FromTop = new Dictionary<string, KeyCode[]>
    {
        ["top"] = new KeyCode[0], ["front"] = new[] { KeyCode.S }, ["back"] = new[] { KeyCode.W },
        ["bottom"] = new[] { KeyCode.W, KeyCode.W }, ["left"] = new[] { KeyCode.A }, ["right"] = new[] { KeyCode.D },
    };

    /// <summary>
    /// DeleteAll and each SetInt rewrite the settings file, and Game.Start reloads from it, so the
    /// game starts from exactly these pairs.
    /// </summary>
    static void Start(params (string key, int value)[] save)
    {
        PlayerPrefs.DeleteAll();
        foreach (var (key, value) in save) PlayerPrefs.SetInt(key, value);
        Game.Start();
    }

    /// <summary>
    /// Clicking loads the table at the end of that frame; the extra frame runs the new scripts'
    /// Start and a first Update.
    /// </summary>
    static void OpenTable(params (string, int)[] save)
    {
        Start(save);
        Click("PlayButton");
        Engine.RunFrame();
    }

    static GameObject Find(string name) => GameObject.Find(name);
    /// <summary>
    /// Throws if no object has that name, which fails the test.
    /// </summary>
    static void Click(string name) { Engine.Click(Find(name).GetComponent<Button>()); Engine.RunFrame(); }
    static void Key(KeyCode key) { Engine.PressKey(key); Engine.RunFrame(); }
    static void Wait(int steps) { for (int i = 0; i < steps; i++) { Engine.RunFixedStep(); Engine.RunFrame(); } }
    static string Text(string name) => Find(name).GetComponent<Text>().text;
    static bool On(string name) => Find(name).GetComponent<Button>().enabled;
    static string Sprite(string name) => Find(name).GetComponent<SpriteRenderer>().sprite?.name;
    static bool Playing(string name) => Find(name).GetComponent<ParticleSystem>().isPlaying;
    /// <summary>
    /// Lower-case "button" picks out the table's part buttons; the result follows PartNames order,
    /// not screen position.
    /// </summary>
    static string[] Buttons() => Game.PartNames.Where(p => Find(p + "button") != null).ToArray();
    static string[] OnButtons() => Buttons().Where(p => On(p + "button")).ToArray();
    static string[] Icons() => Game.PartNames.Where(p => Find(p + "icon") != null).ToArray();
    /// <summary>
    /// The reference sprite names the target, e.g. "GPU/left"; cutting off "GPU/" leaves "left".
    /// </summary>
    static string Spawn(string part) { Click(part + "button"); return Sprite("ReferenceObject").Substring(part.Length + 1); }
    /// <summary>
    /// Turns a freshly spawned part from top to its target, e.g. "bottom" takes W, W, and then
    /// Space places it.
    /// </summary>
    static void Place(string part) { foreach (var key in FromTop[Spawn(part)]) Key(key); Key(KeyCode.Space); }
    /// <summary>
    /// Ignores case, so the lower-case sprite suffix "back" parses to Back.
    /// </summary>
    static Oriented2D.Orientations Orientation(string name) => Enum.Parse<Oriented2D.Orientations>(name, true);

    [Fact]
    public void MenuButtonsOpenTheTableWithAnOrderAndTheShop()
    {
        Start();
        Click("PlayButton");
        Assert.Equal("table", Engine.SceneName);
        Assert.Equal(new[] { "HDD", "GPU", "RAM" }, Buttons());
        Assert.NotEmpty(Icons());
        Assert.Equal(Icons(), OnButtons());
        // Starting again returns to the menu, since Game.Start loads the first scene anew.
        Start();
        Click("ShopButton");
        Assert.Equal("Shop", Engine.SceneName);
    }

    [Fact]
    public void EscapeQuitsInEveryScene()
    {
        // Null stays on the menu; the other two press Escape in the table and in the shop.
        foreach (var button in new[] { null, "PlayButton", "ShopButton" })
        {
            Start();
            if (button != null) Click(button);
            Key(KeyCode.Escape);
            Assert.True(Engine.QuitRequested);
        }
    }

    [Fact]
    public void ThemePlaysAtTheTableAndEffectsOnTheSFXSource()
    {
        OpenTable();
        Assert.Contains("Music plays Audio/GameMusic", Engine.Played);
        var audio = Find("Main Camera").GetComponent<AudioManager>();
        // These are called directly; only the last three entries are compared because the theme
        // was logged when the table opened.
        audio.PlayCoin();
        audio.PlayPart();
        audio.PlayWrong();
        Assert.Equal(new[] { "SFX plays Audio/Mony", "SFX plays Audio/partdone", "SFX plays Audio/wrong" }, Engine.Played.TakeLast(3));
    }

    [Fact]
    public void TableShowsSavedMoneyUnlockedButtonsInOneColumnAndTheOrder()
    {
        OpenTable(("Money", 42), ("PaRa", 3), ("CPUStat", 3));
        Assert.Equal("42", Text("MoneyText"));
        Assert.Equal(new[] { "HDD", "GPU", "RAM", "CPU" }, Buttons());
        // The single column steps down one unit from y 3, e.g. the fourth button, CPU, sits at y
        // 0.
        for (int i = 0; i < 4; i++) Assert.Equal(new Vector3(-8.125f, 3 - i, 0), Find(Buttons()[i] + "button").transform.position);
        // With PaRa 3 the order shows one to three icons, and exactly their buttons are on.
        Assert.InRange(Icons().Length, 1, 3);
        Assert.Equal(Icons(), OnButtons());
    }

    [Fact]
    public void BoardWithoutCpuOpensTheTable()
    {
        // BOARD takes the place after RAM even with no CPU level.
        OpenTable(("BOARDStat", 10));
        Assert.Equal(new[] { "HDD", "GPU", "RAM", "BOARD" }, Buttons());
        Assert.NotEmpty(Icons());
        Assert.Equal(Icons(), OnButtons());
    }

    [Fact]
    public void PartButtonSpawnsThePartFromTopAndShowsATarget()
    {
        OpenTable();
        string part = OnButtons()[0];
        string target = Spawn(part);
        Assert.Equal(part + "/top", Sprite(part));
        // Spawning turns every part button off while the part is out.
        Assert.Empty(OnButtons());
        Assert.Contains(target, FromTop.Keys);
    }

    [Fact]
    public void TurningShowsTheOrientationAndUptoTellsAMatch()
    {
        OpenTable();
        string part = OnButtons()[0];
        string target = Spawn(part);
        Key(KeyCode.W);
        Assert.Equal(part + "/back", Sprite(part));
        // The upto sprite turns yellow when the turned part matches the target and gray otherwise.
        Assert.Equal(target == "back" ? Color.yellow : Color.gray, Find("upto").GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void EachKeyTurnsEachOrientationByTheTable()
    {
        // The orientation each key turns to, from Top, Bottom, Front, Left, Right and Back.
        var table = new[]
        {
            (KeyCode.W, KeyCode.UpArrow, "Back Front Top Top Bottom Bottom"),
            (KeyCode.A, KeyCode.LeftArrow, "Left Right Left Back Front Right"),
            (KeyCode.D, KeyCode.RightArrow, "Right Left Right Front Back Left"),
            (KeyCode.S, KeyCode.DownArrow, "Front Back Bottom Bottom Top Top"),
        };
        OpenTable();
        string part = OnButtons()[0];
        Spawn(part);
        var oriented = Find(part).GetComponent<Oriented2D>();
        foreach (var (key, arrow, to) in table)
            foreach (var pressed in new[] { key, arrow })
                for (int from = 0; from < 6; from++)
                {
                    // Casting 0 to 5 follows the column order named in the comment above, e.g.
                    // from 2, Front, W leads to Top.
                    oriented.SetOrientation((Oriented2D.Orientations)from);
                    Key(pressed);
                    var expected = Orientation(to.Split(' ')[from]);
                    Assert.Equal(expected, oriented.getOrientation());
                    Assert.Equal(part + "/" + expected.ToString().ToLower(), Sprite(part));
                }
    }

    [Fact]
    public void PlacingInTheWrongOrientationFailsAndInTheTargetOneFitsThePart()
    {
        // Completing a one-part order brings a new one, so the loop stops at the first order of
        // two or more parts.
        OpenTable(("PaRa", 3));
        while (Icons().Length < 2) Place(Icons()[0]);
        var needed = Icons();
        string target = Spawn(needed[0]);
        // From top, W gives back and S gives front, so this picks whichever is not the target.
        Key(target == "back" ? KeyCode.S : KeyCode.W);
        Key(KeyCode.Space);
        Assert.Equal("SFX plays Audio/wrong", Engine.Played.Last());
        Assert.NotNull(Find(needed[0]));
        // Setting the target directly and then pressing Return shows that Return places a part as
        // Space does.
        Find(needed[0]).GetComponent<Oriented2D>().SetOrientation(Orientation(target));
        Key(KeyCode.Return);
        Assert.Equal("SFX plays Audio/partdone", Engine.Played.Last());
        Assert.Null(Find(needed[0]));
        Assert.Equal(needed.Skip(1), Icons());
        Assert.Equal(needed.Skip(1), OnButtons());
        Assert.Null(Sprite("ReferenceObject"));
    }

    [Fact]
    public void FinishedOrdersPayTimesTheMultiplierWithConfettiAndGrow()
    {
        // Without PaRa the first order has exactly one part; e.g. if it is GPU at level 3, money
        // goes from 5 to 35.
        OpenTable(("Money", 5), ("HDDStat", 2), ("GPUStat", 3), ("RAMStat", 4));
        Wait(1);
        Assert.True(Playing("Smoke"));
        string part = Icons().Single();
        int money = 5 + PlayerPrefs.GetInt(part + "Stat") * 10;
        Place(part);
        Assert.Equal("SFX plays Audio/Mony", Engine.Played.Last());
        Assert.Equal("" + money, Text("MoneyText"));
        Assert.Equal("x2", Text("multiplierdisplay"));
        Assert.Equal(2, PlayerPrefs.GetInt("PaRa"));
        Assert.False(Playing("Smoke"));
        Assert.True(Playing("Confetti"));
        var next = Icons();
        // The next order pays at x2, e.g. HDD and RAM give (2 + 4) * 10 * 2 = 120.
        money += next.Sum(p => PlayerPrefs.GetInt(p + "Stat")) * 10 * 2;
        foreach (var p in next) Place(p);
        Assert.Equal("" + money, Text("MoneyText"));
        Assert.Equal(money, PlayerPrefs.GetInt("Money"));
        Assert.Equal("x3", Text("multiplierdisplay"));
        Assert.Equal(3, PlayerPrefs.GetInt("PaRa"));
        Assert.Equal(Icons(), OnButtons());
        // Smoke stays off for 20 steps after the order and plays again on the 21st.
        Wait(20);
        Assert.False(Playing("Smoke"));
        Wait(1);
        Assert.True(Playing("Smoke"));
    }

    [Fact]
    public void TimerCountsDownAndOpensTheShop()
    {
        OpenTable();
        Wait(1);
        Assert.Equal("29.98", Text("TimeLeft"));
        // After 1500 steps in all the table is still open; two more steps reach the shop.
        Wait(1499);
        Assert.Equal("table", Engine.SceneName);
        Wait(2);
        Assert.Equal("Shop", Engine.SceneName);
    }

    [Fact]
    public void ShopSellsWhatTheMoneyCoversAndStartOpensTheTableWithIt()
    {
        Start(("Money", 400), ("HDDStat", 1));
        Click("ShopButton");
        Assert.Equal("400", Text("MoneyField"));
        Assert.Equal("CPU/iconsprite", Find("CPUImage").GetComponent<Image>().overrideSprite.name);
        // At HDD level 1 the prices read 150, 100, 100, 300 and 750; only BOARD costs more than
        // 400, so only its button is off and not white.
        Assert.Equal(new[] { "150", "100", "100", "300", "750" }, Game.PartNames.Select(p => Text(p + "Price")));
        Assert.Equal(new[] { true, true, true, true, false }, Game.PartNames.Select(p => On(p + "Button")));
        Assert.NotEqual(Color.white, Find("BOARDButton").GetComponent<Image>().color);
        // Buying the CPU costs 300, leaving 100, raises CPUStat by 3 and shows the next price,
        // 750; only the parts costing 100 stay affordable.
        Click("CPUButton");
        Assert.Equal("100", Text("MoneyField"));
        Assert.Equal((100, 3), (PlayerPrefs.GetInt("Money"), PlayerPrefs.GetInt("CPUStat")));
        Assert.Equal("750", Text("CPUPrice"));
        Assert.Equal(new[] { false, true, true, false, false }, Game.PartNames.Select(p => On(p + "Button")));
        Assert.Equal(Color.white, Find("GPUButton").GetComponent<Image>().color);
        // The CPU button is off now and the engine skips disabled buttons, so nothing is bought.
        Click("CPUButton");
        Assert.Equal("100", Text("MoneyField"));
        Click("StartButton");
        Assert.Equal("table", Engine.SceneName);
        Assert.Contains("CPU", Buttons());
    }

    [Fact]
    public void ShopPricesDoubleByLevelAfterAFlatFirstCpuAndBoard()
    {
        // Each row is part, level, price and level step; one below the price keeps the button off,
        // while the exact price buys it and leaves 0 money.
        foreach (var (part, level, price, step) in new[] { ("HDD", 0, 100, 1), ("HDD", 3, 450, 1), ("GPU", 1, 150, 1),
            ("RAM", 2, 250, 1), ("CPU", 0, 300, 3), ("CPU", 3, 750, 3), ("CPU", 6, 1250, 3),
            ("BOARD", 0, 750, 10), ("BOARD", 10, 1500, 10), ("BOARD", 20, 2500, 10) })
        {
            Start(("Money", price - 1), (part + "Stat", level));
            Click("ShopButton");
            Assert.Equal("" + price, Text(part + "Price"));
            Assert.False(On(part + "Button"));
            Start(("Money", price), (part + "Stat", level));
            Click("ShopButton");
            Click(part + "Button");
            Assert.Equal((0, level + step), (PlayerPrefs.GetInt("Money"), PlayerPrefs.GetInt(part + "Stat")));
        }
    }

    [Fact]
    public void MoneyLevelsAndOrderSizeCarryAcrossScenesAndStarts()
    {
        // 140 buys HDD at 100, leaving 40 at the table.
        Start(("Money", 140));
        Click("ShopButton");
        Click("HDDButton");
        Click("StartButton");
        Assert.Equal("40", Text("MoneyText"));
        Place(Icons()[0]);
        string money = Text("MoneyText");
        // Restarts without clearing the save, so the money, HDD level and PaRa come back from the
        // file.
        Game.Start();
        Click("ShopButton");
        Assert.Equal(money, Text("MoneyField"));
        Assert.Equal("150", Text("HDDPrice"));
        Assert.Equal(2, PlayerPrefs.GetInt("PaRa"));
    }

    [Fact]
    public void ActivateButtonsTurnsAllOnAndUnlockedPartsAreCounted()
    {
        OpenTable(("CPUStat", 3), ("BOARDStat", 10));
        // With CPU and BOARD unlocked, all five buttons exist to be turned on.
        Find("PartPanel").GetComponent<PartsPanelSript>().ActivateButtons();
        Assert.Equal(Game.PartNames, OnButtons());
        Assert.Equal(5, Find("GameManager").GetComponent<GameManager>().GetNuberUnlockedParts());
    }

    [Fact]
    public void OrdersHoldOneToPaRaDistinctParts()
    {
        foreach (int range in new[] { 1, 3 })
        {
            OpenTable(("PaRa", range));
            var orders = Find("ProjectPanel").GetComponent<OrderManager>();
            var sizes = new HashSet<int>();
            // 300 orders give every size from 1 to PaRa a chance to appear; each order must hold
            // distinct part numbers from 0 to 2.
            for (int i = 0; i < 300; i++)
            {
                int[] order = orders.CreateOrder(3);
                Assert.Equal(order.Length, order.Distinct().Count());
                Assert.All(order, n => Assert.InRange(n, 0, 2));
                sizes.Add(order.Length);
            }
            Assert.Equal(Enumerable.Range(1, range), sizes.OrderBy(n => n));
        }
    }

    [Fact]
    public void PartPanelOpensASecondColumnPastSevenButtons()
    {
        OpenTable();
        var panel = Find("PartPanel");
        // Nine buttons overflow the seven-button column: P7 and P8 start a second column one unit
        // to the right at y 3, and the panel doubles its x scale and shifts right by half a unit.
        panel.GetComponent<PartsPanelSript>().AddCompButtons(Enumerable.Range(0, 9).Select(i => "P" + i).ToArray());
        Assert.Equal(new Vector3(-7.625f, 0, 0), panel.transform.position);
        Assert.Equal(new Vector3(2, 1, 1), panel.transform.localScale);
        for (int i = 0; i < 9; i++)
            Assert.Equal(i < 7 ? new Vector3(-8.125f, 3 - i, 0) : new Vector3(-7.125f, 10 - i, 0), Find("P" + i + "button").transform.position);
    }
}
