/*
 * Drives the example through the commands a player types and checks the screens, sound lines and
 * log that come back. JobTests starts each test on a freshly loaded Menu with standard output and
 * standard error captured. RuleTests calls Board and GameManager directly, with no scene loaded.
 * Parallel runs are off because the console and the scene state are static and shared by every
 * test.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each job, through the example's scenes, as a player drives them.</summary>
public class JobTests
{
    /// <summary>
    /// An empty board: nine cells showing the blank sprite's name.
    /// </summary>
    const string Empty = "- - -\n- - -\n- - -";
    readonly StringWriter played = new StringWriter(), log = new StringWriter();

    /// <summary>
    /// xUnit makes a new instance for each test, so each gets its own captures and a fresh Menu.
    /// </summary>
    public JobTests()
    {
        Console.SetOut(played);
        Console.SetError(log);
        Program.Start();
    }

    /// <summary>
    /// The text after 'name: ', or null when no such line shows; two lines with that name throw.
    /// </summary>
    static string Text(string screen, string name) =>
        screen.Split('\n').Where(l => l.StartsWith(name + ": ")).Select(l => l.Substring(name.Length + 2)).SingleOrDefault();

    static string Board(string screen) => string.Join("\n", screen.Split('\n').TakeLast(3));

    /// <summary>1 or 2: whose turn the screen shows.</summary>
    static int Mover(string screen) => Text(screen, "Turn") == "VEZ DO " + Text(screen, "Player 1 Name") ? 1 : 2;

    /// <summary>Clicks a line of three for the player whose turn it is, the other player answering.</summary>
    static string WinRound(int winner)
    {
        // The mover clicks 0 0, 0 1 and 0 2 while the other takes 1 0 and 1 1, so the fifth click
        // completes a line; the assert checks that the intended winner moves first.
        string screen = Program.Screen();
        Assert.Equal(winner, Mover(screen));
        foreach (string cell in new[] { "0 0", "1 0", "0 1", "1 1", "0 2" }) screen = Program.Command("click " + cell);
        return screen;
    }

    [Fact]
    public void MenuOpensAndClosesOptionsAndTheNamesReachTheGame()
    {
        // Options starts hidden, so its name fields appear, empty, only after the options command.
        Assert.Null(Text(Program.Screen(), "Name 1"));
        Assert.Equal("", Text(Program.Command("options"), "Name 1"));
        Program.Command("name1 Ana Maria");
        Program.Command("name2 Bia");
        Program.Command("confirm");
        Assert.Null(Text(Program.Command("options"), "Name 1"));
        string game = Program.Command("play");
        Assert.Equal("Ana Maria", Text(game, "Player 1 Name"));
        Assert.Equal("Bia", Text(game, "Player 2 Name"));
    }

    [Fact]
    public void PlayShowsANewMatch()
    {
        string screen = Program.Command("play");
        Assert.Equal("== Game", screen.Split('\n')[0]);
        Assert.Equal(("0", "0", "0"), (Text(screen, "Player 1 Score"), Text(screen, "Player 2 Score"), Text(screen, "Draws")));
        Assert.Equal("VEZ DO " + Text(screen, "Player " + Mover(screen) + " Name"), Text(screen, "Turn"));
        // The two frames after play take 0.04 s off 120.
        Assert.Equal("01:59", Text(screen, "Timer"));
        Assert.Equal(Empty, Board(screen));
    }

    [Fact]
    public void ClickPlacesThePieceAndPassesTheTurnButNotOnAnOccupiedCell()
    {
        int mover = Mover(Program.Command("play"));
        string screen = Program.Command("click 1 2");
        Assert.Equal("- - -\n- - " + (mover == 1 ? "X" : "O") + "\n- - -", Board(screen));
        Assert.Equal(3 - mover, Mover(screen));
        Assert.DoesNotContain("Posição ocupada!", log.ToString());
        // A taken cell changes nothing on screen and logs its message to standard error.
        Assert.Equal(screen, Program.Command("click 1 2"));
        Assert.Contains("Posição ocupada!", log.ToString());
    }

    [Fact]
    public void ALineWinsTheRoundAndClearsTheBoard()
    {
        int winner = Mover(Program.Command("play"));
        string screen = WinRound(winner);
        Assert.Equal("1", Text(screen, $"Player {winner} Score"));
        Assert.Equal("0", Text(screen, $"Player {3 - winner} Score"));
        Assert.Equal($"sound: Player {winner} Win\n", played.ToString());
        Assert.Equal(Empty, Board(screen));
        Assert.NotEqual(Empty, Board(Program.Command("click 0 0")));
    }

    [Fact]
    public void AFullBoardWithNoLineIsADraw()
    {
        Program.Command("play");
        string screen = "";
        // Alternating, the first mover takes 0 0, 0 2, 1 0, 2 1 and 2 2, the other 0 1, 1 1, 1 2
        // and 2 0: a full board with no line for either.
        foreach (string cell in new[] { "0 0", "0 1", "0 2", "1 1", "1 0", "1 2", "2 1", "2 0", "2 2" })
        {
            screen = Program.Command("click " + cell);
        }
        Assert.Equal(("0", "0", "1"), (Text(screen, "Player 1 Score"), Text(screen, "Player 2 Score"), Text(screen, "Draws")));
        Assert.Equal("sound: Draw\n", played.ToString());
        Assert.Equal(Empty, Board(screen));
    }

    [Fact]
    public void TheTimerEndsTheMatchOnceAndNamesTheWinner()
    {
        int winner = Mover(Program.Command("play"));
        string name = Text(WinRound(winner), $"Player {winner} Name");
        // About 6500 frames, far past the timer; the next wait checks that the end sound still
        // plays once.
        Program.Command("wait 130");
        string screen = Program.Command("wait 5");
        Assert.Equal(name + " VENCEU!", Text(screen, "Winner"));
        Assert.Equal(1, played.ToString().Split('\n').Count(l => l == "sound: End"));
    }

    [Fact]
    public void FinishThenMenuAndPlayStartsAFreshMatchOnANewBoard()
    {
        int winner = Mover(Program.Command("play"));
        string name = Text(WinRound(winner), $"Player {winner} Name");
        Program.Command("click 1 1");
        // The extra move wins no round, so the round winner is still named.
        Assert.Equal(name + " VENCEU!", Text(Program.Command("finish"), "Winner"));
        Assert.Equal(1, played.ToString().Split('\n').Count(l => l == "sound: End"));
        // The Menu screen is its header alone, since its only texts sit in hidden Options.
        Assert.Equal("== Menu", Program.Command("menu"));
        string screen = Program.Command("play");
        Assert.Equal(("0", "0"), (Text(screen, "Player 1 Score"), Text(screen, "Player 2 Score")));
        int next = Mover(screen);
        screen = WinRound(next);
        Assert.Equal(("1", "0"), (Text(screen, $"Player {next} Score"), Text(screen, $"Player {3 - next} Score")));
        Assert.DoesNotContain("Posição ocupada!", log.ToString());
    }

    [Fact]
    public void ExitEndsTheProgram()
    {
        // Main must stop after exit, before reading play, whose Game screen would show in the
        // output.
        Console.SetIn(new StringReader("exit\nplay\n"));
        Program.Main();
        Assert.DoesNotContain("== Game", played.ToString());
    }
}

/// <summary>The rules that the jobs rest on.</summary>
public class RuleTests
{
    [Theory]
    [InlineData("0 0,0 1,0 2", "", true)]
    [InlineData("0 1,1 1,2 1", "", true)]
    [InlineData("0 0,1 1,2 2", "", true)]
    [InlineData("0 2,1 1,2 0", "", true)]
    [InlineData("0 0,0 1,2 2", "1 0,1 1,1 2", false)]
    public void CheckWinnerFindsALineOfThePlayersOwnPieces(string mine, string theirs, bool won)
    {
        var me = new PlayerSO { pieceSelected = new PieceSO() };
        var them = new PlayerSO { pieceSelected = new PieceSO() };
        var board = new Board();
        foreach (var (player, cells) in new[] { (me, mine), (them, theirs) })
        {
            // Entries are 'x y' pairs split on commas; an empty string gives no cells.
            foreach (var cell in cells.Split(',', StringSplitOptions.RemoveEmptyEntries).Select(c => c.Split(' ').Select(int.Parse).ToArray()))
            {
                Assert.True(board.AddInBoard(player, cell[0], cell[1]));
            }
        }
        // Only my pieces count: their full line at x 1 does not make me win.
        Assert.Equal(won, board.CheckWinner(me));
        // A win leaves every cell null; without one the placed pieces stay.
        Assert.Equal(won, board.BoardSize.Cast<PieceSO>().All(p => p == null));
    }

    [Theory]
    [InlineData(125.7f, "02:05")]
    [InlineData(-1f, "0")]
    public void ReturnTimeShowsMinutesAndSeconds(float seconds, string shown)
    {
        // 125.7 s is 2 minutes and 5 whole seconds, shown as 02:05; a negative time shows 0.
        Assert.Equal(shown, new GameManager().ReturnTime(seconds));
    }

    [Theory]
    [InlineData(2, 1, 1)]
    [InlineData(1, 2, 2)]
    [InlineData(1, 1, 0)]
    public void EndGameNamesThePlayerWithMoreRounds(int p1Score, int p2Score, int winner)
    {
        // Index 0 is null, so each case's winner indexes the array and a tie expects null.
        var players = new[] { null, new PlayerSO(), new PlayerSO() };
        var gm = new GameManager { player1 = players[1], player2 = players[2] };
        Assert.Same(players[winner], gm.EndGame(p1Score, p2Score));
    }
}
