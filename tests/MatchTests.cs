using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UserData;
using Xunit;

public class DealTests : GameTest
{
    [Fact]
    public void InitPlacesTheLevelsOpponentsAndDealsFiveEachFromSevenPairsAndTheGhost()
    {
        UserDataHelper.Instatce.winCount = 7;
        MainGameScene scene = MainGameScene.Build();
        scene.Status.Init();
        // Hands are read right after Init with no time run, so no pairs are gone yet: 3 × 5 = 15
        // cards, which must be seven pairs plus the one 8.
        int[][] hands = { Cards(scene.PlayerHand), Cards(scene.AI_1_Hand), Cards(scene.AI_2_Hand) };
        Assert.All(hands, h => Assert.Equal(5, h.Length));
        int[] all = hands.SelectMany(h => h).ToArray();
        Assert.Equal(1, all.Count(c => c == 8));
        Assert.All(Enumerable.Range(1, 7), v => Assert.Equal(2, all.Count(c => c == v)));
        Assert.Equal("AI6(Clone)", scene.Status.AI_1_Pos.GetChild(0).name);
        Assert.Equal("AI7_face0", scene.Face(1));
        Assert.Equal("Doubt", scene.Status._skillText[0].text);
    }

    [Fact]
    public void OneOpponentOutDealsTheSameFourValuesToBothAndTheGhostToOne()
    {
        MainGameScene scene = Dealt();
        // anotherAI_alive(0) leaves AI_2 out, so newRound deals only to the player and AI_1.
        scene.GMObj.GetComponent<GM>().anotherAI_alive(0);
        scene.GMObj.SendMessage("newRound");
        int[] player = Cards(scene.PlayerHand), ai = Cards(scene.AI_1_Hand);
        Assert.Equal(0, scene.AI_2_Hand.getCount());
        // Nine cards split as four values once in each hand (4 + 4) plus the single 8, so neither
        // hand starts with a pair to discard.
        Assert.Equal(9, player.Length + ai.Length);
        Assert.Equal(1, player.Concat(ai).Count(c => c == 8));
        Assert.Equal(player.Where(c => c != 8).OrderBy(c => c), ai.Where(c => c != 8).OrderBy(c => c));
        Assert.Equal(4, player.Where(c => c != 8).Distinct().Count());
    }

    [Fact]
    public void FixedPackageModeDealsEachHandFiveDistinctCardsFromItsRow()
    {
        MainGameScene scene = Dealt();
        // With real_RandomMode off, the asserts only require each hand to hold five different
        // values and one 8 across all three hands.
        scene.GMObj.GetComponent<GM>().real_RandomMode = false;
        scene.GMObj.SendMessage("newRound");
        int[][] hands = { Cards(scene.PlayerHand), Cards(scene.AI_1_Hand), Cards(scene.AI_2_Hand) };
        Assert.All(hands, h => Assert.Equal(5, h.Distinct().Count()));
        Assert.Equal(1, hands.SelectMany(h => h).Count(c => c == 8));
    }
}

public class HandTests : GameTest
{
    [Fact]
    public void HandDiscardsPairsOneAtATimeAndLaysOutWhatIsLeft()
    {
        MainGameScene scene = MainGameScene.Build();
        Card hand = scene.AI_1_Hand, triple = scene.AI_2_Hand;
        // AI_1 gets pairs of 3 and 5 around an 8 and a 2; AI_2 gets three 2s and a 4, so only one
        // pair of 2s can go and one 2 must stay.
        foreach (int c in new[] { 3, 5, 3, 8, 5, 2 }) hand.setCard(c);
        foreach (int c in new[] { 2, 2, 2, 4 }) triple.setCard(c);
        foreach (Card h in new[] { hand, triple })
        {
            h.SendMessage("isStart");
            h.isGetCard = true;
        }
        // After a single 30th of a second only the first pair has left: 6 − 2 = 4 cards remain,
        // and the two removed card objects are running their DestoryCard animation.
        EngineHost.Step(1f / 30f);
        Assert.Equal(4, hand.getCount());
        Assert.Equal(2, hand.cardobj.Count(o => o.GetComponent<LandeVex.DestoryCard>().IsRun));
        // Five more seconds let the second pair of AI_1 go as well, leaving the 2 and the 8.
        EngineHost.Run(5f);
        Assert.Equal(new[] { 2, 8 }, Cards(hand).OrderBy(c => c));
        Assert.Equal(new[] { 2, 4 }, Cards(triple).OrderBy(c => c));
        Assert.Equal(2, hand.cardobj.Count(o => o.activeSelf));
        int ghost = Cards(hand).ToList().IndexOf(8);
        Assert.Equal("Card8", hand.cardobj[ghost].GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(hand.cardobj[ghost].GetComponent<CardObj>().GhostParticles.gameObject.activeSelf);
        // With two cards left, 1 − ghost is the index of the other card, which must show no ghost
        // particles.
        Assert.False(hand.cardobj[1 - ghost].GetComponent<CardObj>().GhostParticles.gameObject.activeSelf);
        // The remaining cards take the two-card positions from C2_transform, and their colliders
        // get different widths: 2.5 for the first, 4 for the last.
        Assert.Equal(hand.C2_transform[1].position, hand.cardobj[1].transform.position);
        Assert.Equal(2.5f, hand.cardobj[0].GetComponent<BoxCollider>().size.x);
        Assert.Equal(4f, hand.cardobj[1].GetComponent<BoxCollider>().size.x);
    }
}

public class TurnTests : GameTest
{
    [Fact]
    public void PlayerLiftsSwitchesAndTakesACardOfAI2ThenPassesTheTurn()
    {
        MainGameScene scene = Dealt();
        SetHand(scene.AI_2_Hand, 1, 2, 3);
        scene.Status.choiceStart(0);
        scene.PlayerObj.SendMessage("PlayerTurn");
        // The card's height before any click, used to check the lift and the drop back.
        float down = scene.AI_2_Hand.cardobj[0].transform.localPosition.y;
        EngineHost.Click(0f, 0f);
        EngineHost.Step(1f / 30f);
        // The first click on a card lifts it by 0.5.
        scene.ClickCard(scene.AI_2_Hand, 0);
        Assert.Equal(down + 0.5f, scene.AI_2_Hand.cardobj[0].transform.localPosition.y);
        // Clicking another card drops card 0 back to its old height and makes AI_2 say one of the
        // lines with ids 384 to 388; nothing is taken yet, as the count below shows.
        scene.ClickCard(scene.AI_2_Hand, 1);
        Assert.Equal(down, scene.AI_2_Hand.cardobj[0].transform.localPosition.y);
        Assert.Contains(scene.Speech[1].text, Enumerable.Range(384, 5).Select(Utility.Localization.Instance.GetLocalizationDataByID));
        Assert.Equal(3, scene.AI_2_Hand.getCount());
        // A second click on the card already lifted takes it: the 2 leaves AI_2, lands at the end
        // of the player's hand, and the turn passes to AI_1.
        scene.ClickCard(scene.AI_2_Hand, 1);
        Assert.Equal(new[] { 1, 3 }, Cards(scene.AI_2_Hand));
        Assert.Equal(2, Cards(scene.PlayerHand).Last());
        Assert.True(scene.Status.isFinish && scene.Status.isAI_1 && !scene.Status.isPlayer);
    }

    [Fact]
    public void TimeoutTakesFromAI1OnceAI2IsEmptyAndSkipsAI1WhenItEmpties()
    {
        MainGameScene scene = Dealt();
        SetHand(scene.AI_2_Hand);
        SetHand(scene.AI_1_Hand, 4);
        scene.Status.choiceStart(0);
        scene.PlayerObj.SendMessage("PlayerTurn");
        // At 14 seconds nothing has been taken; by 16 the timeout has taken AI_1's only card,
        // because AI_2 has none to give.
        EngineHost.Run(14f);
        Assert.Equal(1, scene.AI_1_Hand.getCount());
        EngineHost.Run(2f);
        Assert.Equal(4, Cards(scene.PlayerHand).Last());
        Assert.Equal(0, scene.AI_1_Hand.getCount());
        // With AI_1 emptied by the take, the turn goes to neither the player nor AI_1.
        Assert.True(!scene.Status.isPlayer && !scene.Status.isAI_1);
    }

    [Fact]
    public void AI2TakesFromAI1AndPassesTheTurnToThePlayer()
    {
        MainGameScene scene = Dealt();
        SetHand(scene.AI_1_Hand, 1, 2);
        SetHand(scene.AI_2_Hand, 3);
        scene.Status.choiceStart(2);
        // AI_2 takes at once, with no time run: AI_1 drops to one card and AI_2 keeps two, since
        // neither 1 nor 2 pairs its 3.
        scene.AI_2.SendMessage("AITurn");
        Assert.Equal(1, scene.AI_1_Hand.getCount());
        Assert.Equal(2, scene.AI_2_Hand.getCount());
        Assert.True(scene.Status.isFinish && scene.Status.isPlayer);
    }

    [Fact]
    public void AI1ReachesForThePlayersCardThroughTheHand()
    {
        MainGameScene scene = Dealt();
        SetHand(scene.PlayerHand, 1, 2, 3);
        int ai = scene.AI_1_Hand.getCount();
        scene.Status.choiceStart(1);
        scene.AI_1.SendMessage("AITurn");
        // The take is not finished here: the reaching hand only starts to move, and the player
        // keeps all three cards until realPickCard.
        Assert.True(scene.Hand.startToMove);
        Assert.Equal(3, scene.PlayerHand.getCount());
        scene.Hand.SendMessage("checkPlayerHasCards");
        // With no 8 among 1, 2, 3 the skill window stays shut, while skillUsed is still set.
        scene.Hand.SendMessage("startSkill");
        Assert.True(scene.Hand.skillUsed);
        Assert.False(scene.SkillTable.activeSelf);
        scene.Hand.SendMessage("realPickCard");
        Assert.Equal(2, scene.PlayerHand.getCount());
        Assert.Equal(ai + 1, scene.AI_1_Hand.getCount());
        Assert.True(!scene.Status.isPlayer && !scene.Status.isAI_1);
    }

    [Fact]
    public void AITakesFromTheNextSeatWhenItsTargetIsEmptyAndEndsTheRoundWhenBothAre()
    {
        MainGameScene scene = Dealt();
        SetHand(scene.PlayerHand);
        SetHand(scene.AI_1_Hand, 5);
        SetHand(scene.AI_2_Hand, 6);
        scene.Status.choiceStart(1);
        scene.AI_1.SendMessage("AITurn");
        // AI_1's target, the player, has no cards, so it takes AI_2's 6 and appends it after its
        // 5.
        Assert.Equal(new[] { 5, 6 }, Cards(scene.AI_1_Hand));
        Assert.True(scene.Status.isPlayer);
        scene.Status.switchTurn(2);
        // AI_2 is empty now; its turn leaves the player to move and the round still open.
        scene.AI_2.SendMessage("AITurn");
        Assert.True(scene.Status.isPlayer);
        Assert.False(scene.Status.thisTurnDone);
        // AI_1 now finds both the player and AI_2 empty, and only this marks the turn done.
        scene.AI_1.SendMessage("AITurn");
        Assert.True(scene.Status.thisTurnDone);
    }

    [Fact]
    public void EveryLiftedCardShowsItsOwnRolledFaceEvenOnARollOf100()
    {
        MainGameScene scene = Dealt();
        SetHand(scene.AI_2_Hand, 1, 2, 3, 4, 5);
        scene.Status.choiceStart(0);
        scene.PlayerObj.SendMessage("PlayerTurn");
        int seed = 0;
        int[] rolls;
        // Seeds are tried in order until one of the first four of five rolls from 1 to 100 is
        // exactly 100.
        do
        {
            Random.InitState(++seed);
            rolls = Enumerable.Range(0, 5).Select(i => Random.Range(1, 101)).ToArray();
        } while (!rolls.Take(4).Contains(100));
        int[] weights = DiffucultyData.Instance.getDiffData(0).getCCA().ToArray();
        // Reseeding replays those rolls, and the test expects each newly lifted card to draw the
        // next one.
        Random.InitState(seed);
        for (int i = 0; i < 5; i++)
        {
            // The expected face is the first band whose running total of weights reaches the roll:
            // if the weights were 40, 30, 20, 5, 5, a roll of 75 would give face 2, since 40 and
            // 70 fall short and 90 reaches it.
            int face = Enumerable.Range(0, 5).First(j => rolls[i] <= weights.Take(j + 1).Sum());
            scene.ClickCard(scene.AI_2_Hand, i);
            Assert.Equal("AI1_face" + face, scene.Face(1));
        }
    }
}

public class SkillTests : GameTest
{
    /// <summary>
    /// Replays an AI_1 reach into the player's hand holding the given cards, with the given skill
    /// count, up to where the skill window may open, and reports whether it opened.
    /// </summary>
    static bool Opens(MainGameScene scene, int used, params int[] cards)
    {
        SetHand(scene.PlayerHand, cards);
        scene.Status.skill_used_count = used;
        scene.Hand.SendMessage("hand_move_done");
        scene.AI_1.GetComponent<AIcontroller>().PickCard(scene.PlayerHand, false);
        scene.Hand.SendMessage("checkPlayerHasCards");
        if (!scene.Hand.skillUsed) scene.Hand.SendMessage("startSkill");
        return scene.SkillTable.activeSelf;
    }

    [Fact]
    public void WindowOpensOnlyWithTheGhostTwoCardsAndFewerThanThreeSkillsUsed()
    {
        MainGameScene scene = Dealt();
        // Each failing case lacks one condition: no 8, a single card, then three skills already
        // used; with two used the window opens.
        Assert.False(Opens(scene, 0, 1, 2));
        Assert.False(Opens(scene, 0, 8));
        Assert.False(Opens(scene, 3, 8, 1));
        Assert.True(Opens(scene, 2, 8, 1));
        // Cancelling shuts the window, and the skill still counts as used for this reach.
        scene.Status.cancelBtn();
        Assert.False(scene.SkillTable.activeSelf);
        Assert.True(scene.Hand.skillUsed);
        Assert.True(Opens(scene, 0, 8, 1));
        // Left alone, the window closes by itself within 16 seconds and again counts as used.
        EngineHost.Run(16f);
        Assert.False(scene.SkillTable.activeSelf);
        Assert.True(scene.Hand.skillUsed);
    }

    [Fact]
    public void SuccessMakesTheAIChooseAnotherCardFailureFrownsAndUsedButtonsLockUntilTheNextRound()
    {
        MainGameScene scene = Dealt();
        Assert.True(Opens(scene, 0, 8, 1, 2, 3));
        Vector3 first = scene.Hand.TargetPos;
        int seed = 0;
        // Finds a seed whose first roll from 1 to 100 is at or below the Doubt rate, so button 0
        // is expected to succeed with it.
        do Random.InitState(++seed); while (Random.Range(1, 101) > DiffucultyData.Instance.getDiffData(-1).Doubt);
        Random.InitState(seed);
        scene.Status.Skill_Btns(0);
        Assert.True(scene.Hand.skillSuccess);
        // A successful Doubt moves the reaching hand to another target card.
        Assert.NotEqual(first, scene.Hand.TargetPos);
        Assert.Equal("Hmm... I'll take another one.", scene.Speech[0].text);
        Assert.Equal("AI0_face3", scene.Face(0));
        Assert.False(scene.Status._skillBtns[0].GetComponent<Button>().enabled);

        // The extra level's Snirk rate is zero.
        UserDataHelper.Instatce.PlayDLC = true;
        Assert.True(Opens(scene, 1, 8, 1));
        // With a rate of zero no roll from 1 to 100 can pass, so no seed search is needed for
        // button 2 to fail.
        scene.Status.Skill_Btns(2);
        Assert.False(scene.Hand.skillSuccess);
        Assert.Equal("That won't work on me.", scene.Speech[0].text);
        Assert.Equal("AI0_face1", scene.Face(0));
        // Opens set the count to 1, and the failed attempt raised it to 2.
        Assert.Equal(2, scene.Status.skill_used_count);

        // choiceStart re-enables every skill button and clears the count.
        scene.Status.choiceStart(0);
        Assert.True(scene.Status._skillBtns.All(b => b.GetComponent<Button>().enabled));
        Assert.Equal(0, scene.Status.skill_used_count);
    }
}

public class WhoStartsTests : GameTest
{
    [Fact]
    public void WheelShowsOnlyLiveSeatsAndStartsTheOneItSettlesOn()
    {
        MainGameScene scene = Dealt();
        scene.GMObj.GetComponent<GM>().anotherAI_alive(0);
        scene.SpinWheel();
        UI.WheelItem[] items = scene.WheelObj.GetComponent<UI.WheelScript>().WheelItems;
        // AI_2, put out by anotherAI_alive(0), has its wheel item hidden.
        Assert.False(items[2].Element.activeSelf);
        Assert.True(items[1].Element.activeSelf);
        Assert.True(scene.Status.isPlayer || scene.Status.isAI_1);
        // Item index matches seat (0 player, 1 AI_1), and the wheel must stop at the chosen item's
        // angle.
        int seat = scene.Status.isPlayer ? 0 : 1;
        Assert.Equal(items[seat].Angle, scene.WheelObj.transform.localEulerAngles.y);
    }

    [Fact]
    public void SlotHeadsCycleStopOnAClickAndTheCentredHeadChoosesWhoStarts()
    {
        MainGameScene scene = MainGameScene.Build();
        GameObject obj = new GameObject("Choice");
        // The object stays inactive until its fields are filled, so Awake and OnEnable run only
        // once allHead and Back are set.
        obj.SetActive(false);
        Choice choice = obj.AddComponent<Choice>();
        choice.Back = new GameObject("Back");
        choice.allHead = Enumerable.Range(0, 3).Select(i =>
        {
            GameObject head = new GameObject("Head" + (i + 1));
            // Heads start at x = −300, 0 and 300.
            head.transform.localPosition = new Vector3((i - 1) * 300f, 0f, 0f);
            head.AddComponent<RandomWhoToStart>().choice = obj;
            return head;
        }).ToArray();
        obj.SetActive(true);
        obj.SendMessage("reChoice");
        EngineHost.Run(1f);
        // A click one second in does not yet start the game.
        EngineHost.Click(0f, 0f);
        EngineHost.Step(1f / 30f);
        Assert.False(scene.Status.isStart);
        EngineHost.Run(1.5f);
        // A second click 1.5 seconds later stops the heads, and ten more seconds let the start
        // settle.
        EngineHost.Click(0f, 0f);
        EngineHost.Run(10f);
        Assert.True(scene.Status.isStart);
        string centred = choice.allHead.Single(h => h.transform.localPosition.x == 0f).name;
        int seat = scene.Status.isPlayer ? 0 : scene.Status.isAI_1 ? 1 : 2;
        // The centred head picks the first seat: Head1 gives AI_1, Head2 the player, Head3 AI_2.
        Assert.Equal(centred == "Head1" ? 1 : centred == "Head2" ? 0 : 2, seat);
    }
}

public class RoundEndTests : GameTest
{
    static int Shown(GameObject[] points) { return points.Count(p => p.activeSelf); }

    [Fact]
    public void TheOneStillHoldingCardsLosesALifeAndAnAIAtZeroDropsOut()
    {
        MainGameScene scene = Dealt();
        PlayMakerStatusController status = scene.Status;
        // In each of two rounds the player and AI_1 empty their hands, leaving AI_2 the loser;
        // after two losses AI_2 shows no life points while AI_1 still shows two.
        for (int round = 0; round < 2; round++)
        {
            status.choiceStart(0);
            status.noCards("player");
            status.noCards("AI_1");
            status.SendMessage("thisTurnIsDone");
            status.SendMessage("roundWinLose");
            Assert.True(status.roundWin);
        }
        Assert.Equal(0, Shown(status.AI_2_LifePoint));
        Assert.Equal(2, Shown(status.AI_1_LifePoint));
        Assert.False(status.check_AI_alive(1));
        status.ShowOne2OneEffect();
        // The FSMs here only record events, so the effect is checked by the events it sent.
        Assert.Contains("Begin", status.RightBloodFsm.Events);
        Assert.Contains("Begin", scene.Heart.GetComponent<PlayMakerFSM>().Events);
        status.StopOne2OneEffect();
        Assert.Contains("Stop", scene.Heart.GetComponent<PlayMakerFSM>().Events);

        // With AI_2 out, only AI_1 emptying its hand leaves the player as the loser, and the
        // player's shown life points fall to one.
        status.choiceStart(0);
        status.noCards("AI_1");
        status.SendMessage("thisTurnIsDone");
        status.SendMessage("roundWinLose");
        Assert.False(status.roundWin);
        Assert.Equal(1, Shown(status.playerLifePoint));
    }

    [Fact]
    public void ALossReportedDuringTheRoundIsNotTakenTwiceAndTheSecondEndsTheMatch()
    {
        MainGameScene scene = Dealt();
        PlayMakerStatusController status = scene.Status;
        status.choiceStart(0);
        status.AI_Lose(1);
        status.Player_Lose();
        // Losses reported during the round count once: after the turn closes the player and AI_1
        // each show one life point, not zero.
        status.SendMessage("thisTurnIsDone");
        Assert.Equal(1, Shown(status.playerLifePoint));
        Assert.Equal(1, Shown(status.AI_1_LifePoint));
        Assert.False(status.isFinal);
        status.choiceStart(0);
        status.Player_Lose();
        status.SendMessage("thisTurnIsDone");
        // The player's second loss ends the match.
        Assert.True(status.isFinal);
    }
}

public class MatchEndTests : GameTest
{
    [Fact]
    public void AWinIsSavedUnlocksTheLevelAndLeadsToTheChapterOrTheNextMatch()
    {
        MainGameScene scene = Dealt();
        PlayMakerStatusController status = scene.Status;
        UserDataHelper.Instatce.winCount = 2;
        status.SendMessage("WinOrLose");
        Assert.False(status.WinTheGame);
        // Two losses each for AI_1 and AI_2 put both out, so the next WinOrLose counts as a win.
        foreach (int ai in new[] { 1, 1, 2, 2 }) status.AI_Lose(ai);
        status.SendMessage("WinOrLose");
        Assert.True(status.WinTheGame);
        // The win is saved: with winCount 2 the stored nowLevel becomes 3, and the first level's
        // achievement is reported at 100.
        Assert.Equal(3, PlayerPrefs.GetInt("nowLevel"));
        Assert.Contains("ReportProgress ACHIEVEMENT_ID_LEVEL_1 100", EngineHost.Effects);
        status.SendMessage("all_Level_Finish");
        Assert.False(status.gameComplete);
        // After this win NextLevel goes to the Chapter scene, but with winCount set to 4 it goes
        // straight back to MainGame.
        status.NextLevel();
        Assert.Equal("Chapter", Application.loadedLevelName);
        UserDataHelper.Instatce.winCount = 4;
        status.NextLevel();
        Assert.Equal("MainGame", Application.loadedLevelName);
        status.SendMessage("GameOver");
        Assert.Equal("GameOver", Application.loadedLevelName);
    }

    [Fact]
    public void PastTwentyOneWinsTheRunIsCompleteWhileTheExtraLevelAlwaysReturnsToMainGame()
    {
        MainGameScene scene = MainGameScene.Build();
        PlayMakerStatusController status = scene.Status;
        UserDataHelper.Instatce.winCount = 22;
        // With winCount 22, all_Level_Finish marks the run complete and brings the count back to
        // 21.
        status.SendMessage("all_Level_Finish");
        Assert.True(status.gameComplete);
        Assert.True(UserDataHelper.Instatce.GameCompleted);
        Assert.Equal(21, UserDataHelper.Instatce.winCount);
        Assert.Contains("ReportProgress ACHIEVEMENT_ID_PLACEHOLDER 100", EngineHost.Effects);
        status.SendMessage("Ending");
        Assert.Equal("Win", Application.loadedLevelName);

        UserDataHelper.Instatce.PlayDLC = true;
        // In the extra level a won match leaves winCount at 21.
        UserDataHelper.Instatce.playerWin(1);
        Assert.Equal(21, UserDataHelper.Instatce.winCount);
        UserDataHelper.Instatce.winCount = 23;
        status.SendMessage("all_Level_Finish");
        Assert.False(status.gameComplete);
        status.NextLevel();
        Assert.Equal("MainGame", Application.loadedLevelName);
        Assert.True(UserDataHelper.Instatce.ShowDLCFinal);

        // After EngineHost.Quit the saved nowLevel reads 21, not the 23 set above.
        EngineHost.Quit();
        Assert.Equal(21, PlayerPrefs.GetInt("nowLevel"));
        status.ToMenu();
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void TheExampleStartsAtTheSavedLevelAndPlaysAWholeMatch()
    {
        UserDataHelper.Instatce.winCount = 20;
        StringWriter output = new StringWriter();
        // With an empty reader the example still plays a whole match and returns 0; the outcome
        // follows the seeded deal, so a win means 21 wins and the Chapter scene, a loss 20 and
        // GameOver.
        Assert.Equal(0, Program.Play(false, new StringReader(""), output));
        string story = output.ToString();
        Assert.Contains("Chapter 10", story);
        Assert.Contains("Deal: your hand", story);
        bool won = story.Contains("You win the match");
        Assert.Equal(won ? 21 : 20, UserDataHelper.Instatce.winCount);
        Assert.Equal(won ? "Chapter" : "GameOver", Application.loadedLevelName);
    }

    [Fact]
    public void TheExtraLevelIsRefusedUntilTheGameIsCompleteThenPlaysLevelElevenOpponents()
    {
        // Play returns 1 for the extra level until GameCompleted is set, and 0 once it is.
        Assert.Equal(1, Program.Play(true, new StringReader(""), new StringWriter()));
        UserDataHelper.Instatce.GameCompleted = true;
        UserDataHelper.Instatce.winCount = 21;
        Assert.Equal(0, Program.Play(true, new StringReader(""), new StringWriter()));
        // The extra level seats the AI22 opponent and leaves winCount at 21.
        Assert.Equal("AI22(Clone)", PlayMakerStatusController.instance.AI_1_Pos.GetChild(0).name);
        Assert.Equal(21, UserDataHelper.Instatce.winCount);
        Assert.Contains(Application.loadedLevelName, new[] { "MainGame", "GameOver" });
    }
}
