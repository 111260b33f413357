// Plays Unity's part: builds the game's scenes in code, as their inspectors would hold them, runs
// frames of 0.02 s and reads one command a line, printing after each what the screen shows.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host loop and the scene wiring share the engine's static lists, so everything here acts on
/// whichever scene Engine last loaded.
/// </summary>
public static class Example
{
    /// <summary>
    /// Length of every frame the host runs: "wait 0.5" becomes 0.5 / 0.02 = 25 frames.
    /// </summary>
    public const float FrameSeconds = 0.02f;
    const string Commands = "commands: press NAME | hold NAME | release NAME | axis NAME VALUE | wait SECONDS | click LABEL";

    static void Main()
    {
        BuildScenes();
        Console.WriteLine(Commands);
        string line;
        // Reads until input ends. An accepted command is answered with the screen line, and
        // anything else with the command list again.
        while ((line = Console.ReadLine()) != null)
            Console.WriteLine(Run(line) ? Screen() : Commands);
    }

    /// <summary>
    /// Lists the scenes in build order, sharing one PlayerRoundAsset, and loads the menu.
    /// </summary>
    public static void BuildScenes()
    {
        // One asset serves all four round scenes. Scene loads destroy only GameObjects, so
        // whatever the rounds keep in it, such as the totals, outlives each load.
        PlayerRoundAsset roundAsset = new PlayerRoundAsset();
        // Clearing first lets BuildScenes be called again, as each test does, without appending a
        // second set of scenes.
        Engine.scenes.Clear();
        Engine.scenes.Add(("menu", () =>
        {
            GameObject menu = new GameObject("Menu");
            menu.AddComponent<MenuController>();
            menu.AddComponent<AudioSource>();
        }));
        for (int round = 1; round <= 4; round++)
        {
            // Copied on each pass because the lambda runs later, at load time. Capturing round
            // itself would give every scene the loop's final value, 5.
            int sceneRound = round;
            // The names main1 to main4 land at build indices 1 to 4, after the menu at 0.
            Engine.scenes.Add(("main" + round, () => BuildRound(sceneRound, roundAsset)));
        }
        Engine.events.Clear();
        // Builds the menu at once, not at the end of a frame as SceneManager.LoadScene does.
        Engine.Load(0);
    }

    static void BuildRound(int round, PlayerRoundAsset roundAsset)
    {
        new GameObject("Camera").AddComponent<Camera>();

        // A prefab kept out of Engine.objects, so it gets no Start, Update or triggers and Tiles
        // does not count it; only its copies take part.
        GameObject hex = new GameObject("Hex", false);
        hex.AddComponent<HexScript>();
        hex.AddComponent<HexAnimationControl>();
        hex.AddComponent<Animator>();
        // Two tiles 1 apart (the spacebtwnX given below) have radii summing to 0.9, so they do not
        // overlap each other.
        hex.AddComponent<CircleCollider2D>().radius = 0.45f;
        GameObject hexStart = new GameObject("HexStart");
        hexStart.transform.position = new Vector3(-4.5f, -4.3f, 0);
        GameObject canvas = new GameObject("UICanvas");
        canvas.AddComponent<Animator>();

        GameController game = new GameObject("GameController").AddComponent<GameController>();
        game.currRound = round;
        game.hex_GO = hex;
        game.hexStartPos = hexStart.transform;
        game.spacebtwnX = 1;
        game.spacebtwnY = 0.87f;
        game.altRowSpacingFromLeft = 0.5f;
        game.UICanvas = canvas;
        game.roundCheck = roundAsset;
        game.player1 = Player(1, -3);
        game.player2 = Player(2, 3);
        // Only player 2 gets this component; the tests push it with the arrow keys.
        game.player2.AddComponent<Player2Move>();

        TimerSystem timer = new GameObject("Timer").AddComponent<TimerSystem>();
        // The Text sits on the Timer object, so Screen and the tests find it under the name Timer.
        timer.TimerText = timer.gameObject.AddComponent<Text>();
        timer.timeRound1 = 30;
        timer.timeRound2 = 25;
        timer.timeRound3 = 20;
        timer.timeRound4 = 15;
        ScoreSystem score = new GameObject("Score").AddComponent<ScoreSystem>();
        score.scoreText = score.gameObject.AddComponent<Text>();
        score.roundCheck = roundAsset;

        PowerUpUI powerUpUI = new GameObject("PowerUpUI").AddComponent<PowerUpUI>();
        powerUpUI.progressBar = new GameObject("Bar").AddComponent<Image>();
        powerUpUI.currentPercentage = 0;
        PowerUpSystem powerUp = new GameObject("PowerUpSystem").AddComponent<PowerUpSystem>();
        powerUp.powerUpBarSize = 3;
        powerUp.powerUpUI = powerUpUI.gameObject;

        // Also a prefab outside the scene; only copies made from it move and trigger.
        GameObject hazard = new GameObject("AntiVirus", false);
        hazard.AddComponent<AntiVirus>().lifeTimeSeconds = 5;
        hazard.AddComponent<CircleCollider2D>().radius = 0.5f;
        AntiVirusController antiVirus = new GameObject("AntiVirusController").AddComponent<AntiVirusController>();
        antiVirus.gameObject.AddComponent<AudioSource>();
        antiVirus.antiVirusPrefab = hazard.transform;
        antiVirus.borderLeft = new GameObject("BorderLeft").transform;
        antiVirus.borderRight = new GameObject("BorderRight").transform;
        antiVirus.borderTop = new GameObject("BorderTop").transform;
        antiVirus.borderBottom = new GameObject("BorderBottom").transform;

        // The object names Round, Totals and Winner are how Screen and the tests read these texts.
        new GameObject("Round").AddComponent<GetRoundNoFromPRA>().gameObject.AddComponent<Text>();
        new GameObject("Totals").AddComponent<Text>().gameObject.AddComponent<GetScoreFromGameController>();
        new GameObject("Winner").AddComponent<Text>().gameObject.AddComponent<WinnerRevealText>();
    }

    /// <summary>
    /// side picks the axis names (2 gives Horizontal2 and Vertical2) and the side the player claims
    /// tiles for.
    /// </summary>
    static GameObject Player(int side, float x)
    {
        GameObject player = new GameObject("Player" + side);
        player.transform.position = new Vector3(x, 0, 0);
        PlayerMoveVariant move = player.AddComponent<PlayerMoveVariant>();
        move.playerNo = side;
        move.horAxis = "Horizontal" + side;
        move.verAxis = "Vertical" + side;
        // Zero gravity keeps the engine's gravity step from pulling the player down.
        player.AddComponent<Rigidbody2D>().gravityScale = 0;
        // Against a tile's 0.45 radius, this triggers when the centres come closer than 0.75.
        player.AddComponent<CircleCollider2D>().radius = 0.3f;
        player.AddComponent<TransmissionAbility>().playerHex = side;
        return player;
    }

    /// <summary>
    /// Carries out one command; false when it is not one.
    /// </summary>
    public static bool Run(string line)
    {
        // Dropping empty entries lets extra spaces through. A blank line gives no first word,
        // matches no case and returns false.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float value;
        switch (words.FirstOrDefault())
        {
            // A press runs one frame because the engine clears Input.down at the end of each
            // frame, so the press is seen in exactly that frame. Hold, release and axis change
            // input without running time.
            case "press" when words.Length == 2:
                Input.down.Add(words[1]);
                Engine.Frame(FrameSeconds);
                return true;
            case "hold" when words.Length == 2:
                Input.held.Add(words[1]);
                return true;
            case "release" when words.Length == 2:
                Input.held.Remove(words[1]);
                return true;
            case "axis" when words.Length == 3 && Number(words[2], out value):
                Input.axes[words[1]] = value;
                return true;
            case "wait" when words.Length == 2 && Number(words[1], out value):
                // The frame count is rounded to a whole number: wait 29.5 runs 1475 frames, and
                // any wait under half a frame runs none.
                for (int frame = 0; frame < Math.Round(value / FrameSeconds); frame++)
                    Engine.Frame(FrameSeconds);
                return true;
            // The rest of the line, rejoined with single spaces, is the button label. It is set
            // only while the inspector draws once and is cleared afterwards, so no later Button
            // call sees it. With no PowerUpUI in the scene nothing is drawn, but the command still
            // counts.
            case "click" when words.Length > 1:
                PowerUpUI target = UnityEngine.Object.FindObjectOfType<PowerUpUI>();
                GUILayout.clicked = string.Join(' ', words.Skip(1));
                if (target != null)
                    new PowerUpUIEditor { target = target }.OnInspectorGUI();
                GUILayout.clicked = null;
                return true;
        }
        return false;
    }

    /// <summary>
    /// One line of what the screen shows; animator triggers and sounds since the last line.
    /// </summary>
    public static string Screen()
    {
        // The scene name comes first; the round details follow only in a scene with a
        // GameController.
        string shown = SceneManager.GetActiveScene().name;
        GameController game = UnityEngine.Object.FindObjectOfType<GameController>();
        if (game != null)
        {
            AntiVirus hazard = UnityEngine.Object.FindObjectOfType<AntiVirus>();
            // Texts appear in Engine.objects order, labelled by object name. Then come the bar
            // with two decimals, each side's tile count, both players, and the hazard or none.
            shown += " " + game.currState
                + string.Concat(Engine.objects.Select(o => o.GetComponent<Text>()).Where(t => t != null).Select(t => " | " + t.gameObject.name + ": " + t.text))
                + " | bar " + UnityEngine.Object.FindObjectOfType<PowerUpUI>().currentPercentage.ToString("0.00", CultureInfo.InvariantCulture)
                + " | tiles " + Tiles(1) + "-" + Tiles(2)
                + " | P1 " + Position(game.player1.transform.position) + " P2 " + Position(game.player2.transform.position)
                + " | hazard " + (hazard == null ? "none" : Position(hazard.transform.position));
        }
        // Events are cleared after printing, so each line shows only what happened since the
        // previous one.
        shown += " | " + string.Join(", ", Engine.events);
        Engine.events.Clear();
        return shown;
    }

    /// <summary>
    /// Invariant culture makes "0.5" parse the same on any machine.
    /// </summary>
    static bool Number(string text, out float value) => float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);

    /// <summary>
    /// Objects without a HexScript give null here, which never equals a side. Prefabs are not in
    /// Engine.objects, so they are never counted.
    /// </summary>
    public static int Tiles(int side) => Engine.objects.Count(o => o.GetComponent<HexScript>()?.hexSide == side);

    /// <summary>
    /// Invariant culture keeps the decimal point a dot whatever the machine's locale.
    /// </summary>
    static string Position(Vector3 position) => string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00})", position.x, position.y);
}
