// The start: plays the part of Unity and the scene files for the game's scripts. It makes the assets
// and the scenes "Menu" and "Game", runs the frames, and turns each console command into the click or
// the typing of a player.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Command words, grouped by the scene they act in; Main prints them first, and Command returns
    /// them for any line that does not apply in the current state.
    /// </summary>
    const string Commands = "menu: options, name1 TEXT, name2 TEXT, confirm, play, exit; game: click X Y, finish, wait SECONDS, menu";

    // The assets, made once as the editor's Create menu would, before any scene: both scenes share them.
    static readonly Sprite blank = new Sprite { name = "-" };
    static readonly PlayerSO player1 = Player(1, "Player 1", "X"), player2 = Player(2, "Player 2", "O");
    static readonly AudioClip drawClip = new AudioClip { name = "Draw" }, endClip = new AudioClip { name = "End" };
    /// <summary>
    /// Made while SceneManager.objects is still null, so this prefab joins no scene and neither
    /// Find nor Screen ever sees it.
    /// </summary>
    static readonly GameObject cell = Cell();

    public static void Main()
    {
        // Set by Application.quitting; the loop checks it before each read, so nothing after the
        // line that quits is read.
        bool quit = false;
        Application.quitting += () => quit = true;
        Start();
        Console.WriteLine(Commands + "\n" + Screen());
        var clock = Stopwatch.StartNew();
        double ran = 0;
        for (string line; !quit && (line = Console.ReadLine()) != null;)
        {
            // Before each command, frames catch up with real time in 0.02 s steps: from ran 0 with
            // 1.05 s elapsed, 53 frames run and ran ends near 1.06.
            for (; ran < clock.Elapsed.TotalSeconds; ran += Time.deltaTime) SceneManager.RunFrame();
            Console.WriteLine(Command(line));
        }
    }

    /// <summary>The build list, then its first scene, as the player starts.</summary>
    public static void Start()
    {
        // Both names must be listed before any load, since LoadScene only logs and returns for a
        // name it lacks.
        SceneManager.scenes["Menu"] = Menu;
        SceneManager.scenes["Game"] = Game;
        SceneManager.LoadScene("Menu");
    }

    /// <summary>A player's click or typing, then the frames that show its result; returns the screen.</summary>
    public static string Command(string line)
    {
        // Split at the first space only, so 'name1 Ana Maria' gives the argument 'Ana Maria'; a
        // blank line leaves an empty word that falls to default.
        string[] words = line.Trim().Split(' ', 2);
        string arg = words.Length > 1 ? words[1].Trim() : "";
        // Find sees only active objects of the loaded scene, so these nulls tell which scene, and
        // whether the end panel, is showing.
        var menu = GameObject.Find("Menu")?.GetComponent<MenuControler>();
        var game = GameObject.Find("Game Manager")?.GetComponent<GameManager>();
        var end = GameObject.Find("End Panel")?.GetComponent<EndMenuControl>();
        bool options = menu != null && menu.transformOptionMenu.active;
        // Matches a cell by its x and y joined with a space, so 'click 1 2' finds the cell with x
        // 1 and y 2; outside Game the whole chain is null.
        var button = game?.GetComponent<UIManager>().tBoardSpawn.Cast<Transform>()
            .Select(t => t.GetComponent<ButtonController>()).FirstOrDefault(b => b.x + " " + b.y == arg);
        // A failed guard falls to default, which returns the help text without running a frame.
        switch (words[0])
        {
            case "options" when menu != null: menu.invertActive(menu.transformOptionMenu); break;
            case "name1" when options: menu.inputFieldP1.text = arg; break;
            case "name2" when options: menu.inputFieldP2.text = arg; break;
            case "confirm" when options: menu.OptionChangePlayerName(); break;
            case "play" when menu != null: menu.LoadScene("Game"); break;
            case "exit" when menu != null: menu.ExitAPP(); break;
            case "click" when button != null: button.ClickButton(); break;
            case "finish" when game != null: game.FinishGame(); break;
            // Invariant culture reads '0.5' the same under any locale; 'wait 5' runs about 250
            // frames, until the seconds left reach zero or less.
            case "wait" when game != null && float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                for (; seconds > 0; seconds -= Time.deltaTime) SceneManager.RunFrame();
                break;
            case "menu" when end != null: end.CallSceneName("Menu"); break;
            default: return "not here: " + line + "\n" + Commands;
        }
        // One frame for the command, and one for the state it leaves, as the screen would show next.
        SceneManager.RunFrame();
        SceneManager.RunFrame();
        return Screen();
    }

    /// <summary>The scene, each active text as "name: text", and in Game the board's three rows.</summary>
    public static string Screen()
    {
        var lines = new List<string> { "== " + SceneManager.loaded };
        // Objects come in build order; a hidden parent hides its children, so closed Options and
        // End Panel add no text.
        foreach (var o in SceneManager.objects.Where(o => o.activeInHierarchy))
        {
            string text = o.GetComponent<TextMeshProUGUI>()?.text ?? o.GetComponent<TMP_InputField>()?.text;
            if (text != null) lines.Add(o.name + ": " + text);
        }
        var ui = GameObject.Find("Game Manager")?.GetComponent<UIManager>();
        if (ui != null)
        {
            // Cells in child order, three per row, each named by its sprite, so an empty board
            // gives '- - -' three times, as the last lines of the screen.
            lines.AddRange(ui.tBoardSpawn.Cast<Transform>().Select(t => t.GetComponent<Button>().image.sprite.name)
                .Chunk(3).Select(row => string.Join(" ", row)));
        }
        return string.Join("\n", lines);
    }

    /// <summary>
    /// The name fields sit under Options, which sits under Menu, so hiding Options hides both
    /// fields until 'options' shows it.
    /// </summary>
    static void Menu()
    {
        var menu = new GameObject("Menu").AddComponent<MenuControler>();
        menu.player01 = player1;
        menu.player02 = player2;
        menu.transformOptionMenu = new GameObject("Options");
        menu.transformOptionMenu.transform.parent = menu.transform;
        menu.inputFieldP1 = Add<TMP_InputField>("Name 1", menu.transformOptionMenu);
        menu.inputFieldP2 = Add<TMP_InputField>("Name 2", menu.transformOptionMenu);
        menu.transformOptionMenu.SetActive(false);
    }

    static void Game()
    {
        // The scene's one Camera and one AudioSource, whose PlayOneShot prints 'sound: ' and the
        // clip's name.
        Add<Camera>("Main Camera").gameObject.AddComponent<AudioSource>();
        var gm = Add<GameManager>("Game Manager");
        gm.player1 = player1;
        gm.player2 = player2;
        gm.audioDraw = drawClip;
        gm.endGame = endClip;
        // After the two frames of 'play', 119.96 s remain, which the tests expect shown as 01:59.
        gm.timerGame = 120;
        var ui = gm.gameObject.AddComponent<UIManager>();
        ui.tBoardSpawn = new GameObject("Board").transform;
        ui.gameBoardSpawn = cell;
        ui.ButtonDefault = blank;
        ui.player01Name = Add<TextMeshProUGUI>("Player 1 Name");
        ui.player02Name = Add<TextMeshProUGUI>("Player 2 Name");
        ui.player01Score = Add<TextMeshProUGUI>("Player 1 Score");
        ui.player02Score = Add<TextMeshProUGUI>("Player 2 Score");
        ui.drawText = Add<TextMeshProUGUI>("Draws");
        ui.TurnPlayer = Add<TextMeshProUGUI>("Turn");
        ui.Timer = Add<TextMeshProUGUI>("Timer");
        ui.oFim = Add<EndMenuControl>("End Panel").gameObject;
        ui.vencedor = Add<TextMeshProUGUI>("Winner", ui.oFim);
        // Hidden before LoadScene sends Awake, which only active behaviours get, so EndMenuControl
        // gets no Awake at load.
        ui.oFim.SetActive(false);
    }

    static T Add<T>(string name, GameObject parent = null) where T : Component, new()
    {
        var o = new GameObject(name);
        o.transform.parent = parent?.transform;
        return o.AddComponent<T>();
    }

    static PlayerSO Player(int id, string name, string piece)
    {
        var player = ScriptableObject.CreateInstance<PlayerSO>();
        player.name = player.namePlayer = name;
        player.idPlayer = id;
        player.pieceSelected = ScriptableObject.CreateInstance<PieceSO>();
        player.pieceSelected.name = piece;
        player.pieceSelected.id = id;
        player.pieceSelected.imageSprite = new Sprite { name = piece };
        player.piecesAvalible.Add(player.pieceSelected);
        // A round won by Player 1 thus prints 'sound: Player 1 Win'.
        player.winAudio = new AudioClip { name = name + " Win" };
        return player;
    }

    /// <summary>The board's cell, a prefab kept out of the scenes.</summary>
    static GameObject Cell()
    {
        var o = new GameObject("Cell");
        // A fresh cell shows '-'; Instantiate clones every component but the Transform memberwise,
        // so each cell starts with this same sprite.
        o.AddComponent<Image>().sprite = blank;
        o.AddComponent<Button>();
        o.AddComponent<ButtonController>();
        return o;
    }
}
