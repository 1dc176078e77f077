/*
 * Drives the game from the start to the end of one match with no player UI. Main seeds Random from
 * the arguments and runs Play. Play opens each screen's script in its own fresh scene and calls
 * its buttons or messages as a click would, then builds the MainGame scene and hands it to Match.
 * Match sends the game-state messages in the order the game expects (init, deal, wheel, turns,
 * round result, next round, match result) and writes what happens. Every choice comes through
 * Choose, so input lines are read one per prompt.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UserData;

/// <summary>
/// The start: does Unity's and the scene's part. The menu loads the saved progress, the level
/// select and the chapter screen lead to MainGame, and one match is played there through the
/// game's own classes, with the player's choices read from standard input (random at its end).
/// </summary>
public static class Program
{
    /// <summary>
    /// One simulated frame, 1/30 s.
    /// </summary>
    const float Frame = 1f / 30f;

    public static int Main(string[] args)
    {
        // "--seed" must be followed by an integer: int.Parse throws on anything else, and a
        // missing value is out of range. Without the flag, Random keeps its own seed.
        int seed = Array.IndexOf(args, "--seed");
        if (seed >= 0) UnityEngine.Random.InitState(int.Parse(args[seed + 1]));
        // Play's result, 0 or 1, is the exit code; Quit runs afterward so OnApplicationQuit
        // reaches the objects still active.
        int result = Play(args.Contains("--extra"), Console.In, Console.Out);
        EngineHost.Quit();
        return result;
    }

    /// <summary>A new scene holding one object with the script, set up before it wakes, then one frame.</summary>
    public static T Scene<T>(string name, Action<T> setup) where T : MonoBehaviour, new()
    {
        // NewScene destroys the previous screen first. The object is inactive while the script is
        // added, so its Awake waits until SetActive(true), after setup has filled its fields; the
        // one step then runs Start.
        EngineHost.NewScene();
        GameObject go = new GameObject(name);
        go.SetActive(false);
        T script = go.AddComponent<T>();
        setup(script);
        go.SetActive(true);
        EngineHost.Step(Frame);
        return script;
    }

    static GameObject Blank(string name) { return new GameObject(name); }

    /// <summary>Menu, level select, chapter, then one match. Returns 1 when the extra level is locked.</summary>
    public static int Play(bool extra, TextReader input, TextWriter output)
    {
        // The menu's Start loads the saved progress, so winCount is read only after it.
        Scene<MenuLoadData>("Menu", m => m.NewUIdisplay = Blank("New"));
        output.WriteLine("Saved wins: " + UserDataHelper.Instatce.winCount);

        ChoseLevelUI select = Scene<ChoseLevelUI>("ChoseLevel", c =>
        {
            c.extra = Blank("Extra").AddComponent<Image>();
            c.extraBtn = c.extra.gameObject.AddComponent<Button>();
            c.NewUIdisplay = Blank("New");
        });
        // After Start, the extra button's enabled flag says whether the extra level is open; a
        // locked request returns 1 before the chapter scene is opened.
        if (extra && !select.extraBtn.enabled)
        {
            output.WriteLine("The extra level is locked until the game is complete.");
            return 1;
        }
        if (extra) select.ExtraLevelBtn(); else select.MainLevelBtn();

        Chapter chapter = Scene<Chapter>("Chapter", c =>
        {
            // All three Nums objects start inactive, and which one is active after Start decides
            // the label printed below; the digit sprites are named "0" to "9".
            c.Nums = new[] { Blank("Num"), Blank("Nums"), Blank("Extra") };
            foreach (GameObject n in c.Nums) n.SetActive(false);
            c.allNum = Enumerable.Range(0, 10).Select(i => new Sprite { name = i.ToString() }).ToArray();
            c.s_B = Blank("s_B").AddComponent<Image>();
            c.B = Blank("B").AddComponent<Image>();
        });
        // Nums[2] active means the extra level, and Nums[0] a one-digit chapter read from s_B.
        // Otherwise the label is "1" plus B's digit, so B showing "2" prints "Chapter 12".
        output.WriteLine(chapter.Nums[2].activeSelf ? "Chapter: extra level"
            : "Chapter " + (chapter.Nums[0].activeSelf ? chapter.s_B.sprite.name : "1" + chapter.B.sprite.name));
        // The step lets loadMainGame's work finish before the loaded level's name is read.
        chapter.SendMessage("loadMainGame");
        EngineHost.Step(Frame);
        output.WriteLine("Loading " + Application.loadedLevelName);

        // The chapter scene's objects are destroyed before the MainGame objects are built. The
        // return is 0 whether the match is won or lost.
        EngineHost.NewScene();
        new Match(MainGameScene.Build(), input, output).Play();
        return 0;
    }
}

/// <summary>
/// Plays one match as PlayMaker's game-state FSM would, and tells its story.
/// </summary>
public class Match
{
    const float Frame = 1f / 30f;
    /// <summary>
    /// Seat numbers: 0 is the player, 1 is AI_1 and 2 is AI_2, the same order as hands and Seat().
    /// </summary>
    static readonly string[] Seats = { "Player", "AI_1", "AI_2" };
    /// <summary>
    /// Index i matches skill button i and Skill_Btns(i).
    /// </summary>
    static readonly string[] Skills = { "Doubt", "Nervous", "Snirk" };

    readonly MainGameScene scene;
    readonly TextReader input;
    readonly TextWriter output;
    readonly Card[] hands;
    /// <summary>
    /// Set once ReadLine returns null; no reads follow, and every later choice is random.
    /// </summary>
    bool inputEnded;

    public Match(MainGameScene scene, TextReader input, TextWriter output)
    {
        this.scene = scene;
        this.input = input;
        this.output = output;
        hands = new[] { scene.PlayerHand, scene.AI_1_Hand, scene.AI_2_Hand };
    }

    /// <summary>
    /// Card value 8 is printed as the ghost, all others as their number.
    /// </summary>
    static string Name(int card) { return card == 8 ? "the ghost" : card.ToString(); }

    static List<int> Cards(Card hand) { return Enumerable.Range(0, hand.getCount()).Select(hand.getCardContent).ToList(); }

    /// <summary>A number from the input, or a random one once the input has ended or is not a number in range.</summary>
    int Choose(string prompt, int count, bool allowEmpty = false)
    {
        output.WriteLine(prompt);
        string line = inputEnded ? null : input.ReadLine();
        inputEnded = line == null;
        if (allowEmpty && line != null && line.Trim() == "") return -1;
        // The result is zero-based: with count 4, "2" gives 1, while "7", "x" or ended input give
        // Random.Range(0, 4), a value from 0 to 3. With allowEmpty a blank line gives -1, but
        // ended input still gives a random index.
        return int.TryParse(line, out int n) && n >= 1 && n <= count ? n - 1 : UnityEngine.Random.Range(0, count);
    }

    void Wait(float seconds)
    {
        // Pairs are found by comparing hands: a value whose count falls by two or more is reported
        // once, so [3, 3, 5, 8] before and [5, 8] after prints one pair of 3s.
        List<int>[] before = hands.Select(Cards).ToArray();
        EngineHost.Run(seconds, Frame);
        for (int i = 0; i < 3; i++)
        {
            List<int> after = Cards(hands[i]);
            foreach (int card in before[i].Distinct().Where(c => before[i].Count(x => x == c) - after.Count(x => x == c) >= 2))
                output.WriteLine(Seats[i] + " discards a pair of " + card + "s");
        }
        Speak();
    }

    /// <summary>
    /// Each non-empty speech line is printed once and then cleared.
    /// </summary>
    void Speak()
    {
        for (int i = 0; i < 2; i++)
        {
            if (scene.Speech[i].text == "") continue;
            output.WriteLine(Seats[i + 1] + " says: \"" + scene.Speech[i].text + "\"");
            scene.Speech[i].text = "";
        }
    }

    void Deal()
    {
        scene.StartHands();
        output.WriteLine("Deal: your hand " + string.Join(" ", Cards(scene.PlayerHand).Select(Name))
            + "; AI_1 holds " + scene.AI_1_Hand.getCount() + ", AI_2 holds " + scene.AI_2_Hand.getCount());
        // The four seconds give the hands time to discard, which Wait reports.
        Wait(4f);
    }

    public void Play()
    {
        PlayMakerStatusController status = scene.Status;
        // Init runs once, before the first deal; each pass of the outer loop is one round.
        status.Init();
        Deal();
        while (true)
        {
            scene.SpinWheel();
            output.WriteLine(Seats[Seat()] + " starts");
            // The turn loop ends when thisTurnDone is set; otherwise "notFinish" is sent and two
            // seconds pass before the next turn.
            while (!status.thisTurnDone)
            {
                Turn();
                if (status.thisTurnDone) break;
                status.SendMessage("notFinish");
                Wait(2f);
            }
            status.SendMessage("thisTurnIsDone");
            status.SendMessage("roundWinLose");
            output.WriteLine((status.roundWin ? "You win the round" : "You lose the round") + "; lives: you "
                + status.playerLifePoint.Count(p => p.activeSelf) + ", AI_1 " + status.AI_1_LifePoint.Count(p => p.activeSelf)
                + ", AI_2 " + status.AI_2_LifePoint.Count(p => p.activeSelf));
            // A final round ends the match; otherwise GM starts a new round and the hands are
            // dealt again.
            if (status.isFinal) break;
            scene.GMObj.SendMessage("newRound");
            Deal();
            status.ShowOne2OneEffect();
        }
        // After WinOrLose and all_Level_Finish, a lost match sends GameOver, a won match with
        // gameComplete sends Ending, and any other win goes to the next level.
        status.SendMessage("WinOrLose");
        status.SendMessage("all_Level_Finish");
        if (!status.WinTheGame) status.SendMessage("GameOver");
        else if (status.gameComplete) status.SendMessage("Ending");
        else status.NextLevel();
        output.WriteLine((status.WinTheGame ? "You win the match" : "You lose the match") + "; saved wins: "
            + UserDataHelper.Instatce.winCount + "; next scene: " + Application.loadedLevelName);
    }

    int Seat()
    {
        return scene.Status.isPlayer ? 0 : scene.Status.isAI_1 ? 1 : 2;
    }

    /// <summary>One turn of the seat whose turn it is, until the turn passes or the round ends.</summary>
    void Turn()
    {
        int seat = Seat();
        int[] counts = hands.Select(h => h.getCount()).ToArray();
        if (seat == 0) PlayerTurn(); else AITurn(seat);
        // After the seat acts, frames run until the round finishes or 30 s (900 frames) have
        // passed.
        for (float t = 0f; !scene.Status.isFinish && t < 30f; t += Frame) EngineHost.Step(Frame);
        // The taker is the first seat that gained cards and the giver is the first that lost some;
        // counts [5, 4, 4] turning into [6, 3, 4] print the player taking from AI_1. The taken
        // card is read as the last one in the taker's hand, and nothing is printed when either
        // seat is not found.
        int taker = Enumerable.Range(0, 3).FirstOrDefault(i => hands[i].getCount() > counts[i], -1);
        int giver = Enumerable.Range(0, 3).FirstOrDefault(i => hands[i].getCount() < counts[i], -1);
        if (taker >= 0 && giver >= 0)
            output.WriteLine(Seats[taker] + " takes " + Name(hands[taker].getCardContent(hands[taker].getCount() - 1)) + " from " + Seats[giver]);
        Speak();
    }

    void PlayerTurn()
    {
        Player player = scene.PlayerObj.GetComponent<Player>();
        player.SendMessage("PlayerTurn");
        EngineHost.Step(Frame);
        if (scene.Status.isFinish) return;
        // changeTarget picks AI_1, otherwise AI_2; ai is 0 or 1, and hands[ai + 1] is that AI's
        // hand.
        int ai = player.changeTarget ? 0 : 1;
        Card target = hands[ai + 1];
        int index = Choose("Your turn: which card of " + Seats[ai + 1] + "'s " + target.getCount() + "?", target.getCount());
        // The first click lifts the chosen card and shows the AI's face; the second click on the
        // same index takes it.
        scene.ClickCard(target, index);
        output.WriteLine("You lift card " + (index + 1) + "; " + Seats[ai + 1] + " shows " + scene.Face(ai));
        Speak();
        scene.ClickCard(target, index);
    }

    void AITurn(int seat)
    {
        AI_Hand_toPlayer hand = scene.Hand;
        // The message reaches AIcontroller.AITurn on the seat's hand object; unless the reaching
        // hand has startToMove set afterward, the turn ends here.
        hands[seat].SendMessage("AITurn");
        if (!hand.startToMove) return;
        hand.SendMessage("checkPlayerHasCards");
        if (!hand.skillUsed) hand.SendMessage("startSkill");
        if (scene.SkillTable.activeSelf)
        {
            // A skill is open when its button is enabled. Choose still accepts any number from 1
            // to 3, and a pick that is not open cancels: with open [0, 2], input "2" gives 1 and
            // cancels.
            List<int> open = Enumerable.Range(0, 3).Where(i => scene.Status._skillBtns[i].GetComponent<Button>().enabled).ToList();
            int pick = Choose(Seats[seat] + " reaches for your cards. Skill? "
                + string.Join(", ", open.Select(i => (i + 1) + " " + Skills[i])) + ", or an empty line to cancel", 3, true);
            // At the end of input the choice is random among the open skills and cancel.
            if (inputEnded)
            {
                int r = UnityEngine.Random.Range(-1, open.Count);
                pick = r >= 0 ? open[r] : -1;
            }
            if (pick >= 0 && open.Contains(pick))
            {
                scene.Status.Skill_Btns(pick);
                output.WriteLine("You use " + Skills[pick] + ": " + (hand.skillSuccess ? Seats[seat] + " chooses again" : "it fails"));
            }
            else
            {
                scene.Status.cancelBtn();
                output.WriteLine("You cancel the skill");
            }
        }
        // realPickCard and then hand_move_done finish the hand's move, whether or not a skill was
        // used.
        hand.SendMessage("realPickCard");
        hand.SendMessage("hand_move_done");
    }
}
