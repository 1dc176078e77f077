/*
 * Exercises the game's screens and helpers as xunit facts on a simulated engine. Each test builds
 * objects with Make or Program.Scene, moves time on with EngineHost.Step or EngineHost.Run, and
 * feeds touches through EngineHost.Click. It then checks component state, recorded FSM events,
 * Application.loadedLevelName or the EngineHost.Effects log of platform calls. The tests read and
 * write the shared UserDataHelper.Instatce and PlayerPrefs, so each sets the saved values it
 * relies on before building the scene it inspects. Objects whose fields must be filled before
 * their start-up code runs are built inactive and then activated, or filled in a Program.Scene
 * setup callback.
 */
using System.Linq;
using System.Reflection;
using ParticlePlayground;
using UnityEngine;
using UnityEngine.UI;
using UserData;
using Utility;
using Xunit;

/// <summary>
/// Covers feedback effects: heart tempo, clock, curtain, dialogue, card fades and dissolves, and
/// grouped particle emission.
/// </summary>
public class TensionEffectTests : GameTest
{
    /// <summary>
    /// Tempo is fast (factor 1.5) when the player holds card value 8 or when few cards remain in
    /// all hands, and normal otherwise.
    /// </summary>
    [Fact]
    public void HeartSpeedsUpWhileThePlayerHoldsTheGhostOrFewCardsAreLeft()
    {
        // Dealt comes from GameTest; every hand is overwritten below, so the deal itself does not
        // matter.
        MainGameScene scene = Dealt();
        AudioSource beat = scene.Heart.GetComponent<AudioSource>();
        HutongGames.PlayMaker.FsmVariables times = scene.Heart.GetComponent<PlayMakerFSM>().FsmVariables;
        // BasicTime is the normal beat length; the FSM floats below are checked against it.
        float basic = scene.Heart.BasicTime;
        // The player holds 8, the value that setInfo(0, 8) later ties to ghost particles, so the
        // fast tempo applies with six cards still dealt.
        SetHand(scene.PlayerHand, 8, 1);
        SetHand(scene.AI_1_Hand, 2, 3);
        SetHand(scene.AI_2_Hand, 4, 5);
        // One frame lets the heart read the new hands and push its tempo into the audio, particles
        // and FSM.
        EngineHost.Step(1f / 30f);
        Assert.Equal(1.5f, beat.pitch);
        Assert.Equal(1.5f, scene.Heart.HeartParticle.particleTimescale);
        // At fast tempo each phase time halves; ReduceTime starts 0.1 shorter than BasicTime
        // before halving, e.g. BasicTime 1 gives 0.5 and 0.45.
        Assert.Equal(basic * 0.5f, times.GetFsmFloat("EnlargeTime").Value);
        Assert.Equal((basic - 0.1f) * 0.5f, times.GetFsmFloat("ReduceTime").Value);
        // Without the 8 and with six cards in play, everything returns to the unscaled values.
        SetHand(scene.PlayerHand, 6, 1);
        EngineHost.Step(1f / 30f);
        Assert.Equal(1f, beat.pitch);
        Assert.Equal(basic, times.GetFsmFloat("EnlargeTime").Value);
        Assert.Equal(basic - 0.1f, times.GetFsmFloat("ReduceTime").Value);
        // Hand sizes are now 2, 0 and 1, three cards in all, which counts as few and brings back
        // pitch 1.5.
        SetHand(scene.AI_1_Hand);
        SetHand(scene.AI_2_Hand, 4);
        EngineHost.Step(1f / 30f);
        Assert.Equal(1.5f, beat.pitch);
    }

    /// <summary>
    /// Several small UI animators, each driven straight through its public methods.
    /// </summary>
    [Fact]
    public void ClockCurtainAndDialogueRunTheirAnimations()
    {
        Clock clock = Make<Clock>();
        clock.AniFsm = Make<PlayMakerFSM>();
        clock.Arrow = new GameObject("Arrow");
        // Start and stop each forward one event to AniFsm, in call order.
        clock.StartClock();
        clock.StopClock();
        Assert.Equal(new[] { "Begin", "Stop" }, clock.AniFsm.Events);
        // For an arrow at 200 degrees the return animation targets 340 on z, to three decimals.
        clock.Arrow.transform.localEulerAngles = new Vector3(0f, 0f, 200f);
        Assert.Equal(340f, clock.GetAngleForBackAni().z, 3);

        MainGameUI ui = Make<MainGameUI>();
        ui.curtain = Make<Animator>("Curtain").gameObject;
        // The step runs the UI's start-up code before MoveUP touches the curtain animator.
        EngineHost.Step(1f / 30f);
        ui.MoveUP();
        Assert.True(ui.curtain.GetComponent<Animator>().GetBool("moveUP"));
        ui.PlayMoveDown();
        // PlayMoveDown switches the animator into the Curtain_Down state at once; no frame is
        // needed.
        Assert.True(ui.curtain.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Curtain_Down"));

        GameObject obj = new GameObject("Dialogue");
        Animator anime = obj.AddComponent<Animator>();
        Image image = obj.AddComponent<Image>();
        // The dialogue effect fades in its own Image when it starts and shows the hidden head once
        // the fade is done.
        DialogueAI_UI_effect dialogue = obj.AddComponent<DialogueAI_UI_effect>();
        dialogue._head = Make<Image>("Head");
        dialogue._head.gameObject.SetActive(false);
        // 1.1 seconds is enough for the fade-in to reach full alpha.
        EngineHost.Run(1.1f);
        Assert.Equal(1f, image.color.a, 3);
        Assert.True(dialogue._head.gameObject.activeSelf);
        dialogue.IsShake();
        Assert.True(anime.GetBool("shake"));
        // The shake flag is cleared by itself after the shake period, which 1.6 seconds covers.
        EngineHost.Run(1.6f);
        Assert.False(anime.GetBool("shake"));
        // FadeOut takes a target scale; after it finishes the object is deactivated and keeps that
        // scale.
        dialogue.FadeOut(new Vector3(2f, 2f, 2f));
        EngineHost.Run(1.1f);
        Assert.False(obj.activeSelf);
        Assert.Equal(2f, obj.transform.localScale.x);
    }

    /// <summary>
    /// Card visual helpers: alpha flash, dissolve, ghost particles tied to card activity, and a
    /// timed auto-hide.
    /// </summary>
    [Fact]
    public void CardsFadeDissolveHideAndShowTheirParticles()
    {
        MainGameScene scene = MainGameScene.Build();
        GameObject card = scene.AI_1_Hand.cardobj[0];
        // One frame so the card's renderer and helper components are set up before the material is
        // read.
        EngineHost.Step(1f / 30f);
        Material material = card.GetComponent<SpriteRenderer>().material;
        // that_ItAlpha dips the alpha and then restores it; 0.12 s in, it reads 133/255, and 0.4 s
        // later it is fully opaque.
        card.GetComponent<makeCardAlpha>().that_ItAlpha();
        EngineHost.Run(0.12f);
        Assert.Equal(133f / 255f, material.color.a, 3);
        EngineHost.Run(0.4f);
        Assert.Equal(1f, material.color.a);

        LandeVex.DestoryCard dissolve = card.GetComponent<LandeVex.DestoryCard>();
        // Setting IsRun swaps in the Fade material on that same call, so no frame is needed before
        // the name check.
        dissolve.IsRun = true;
        Assert.Equal("Fade", card.GetComponent<SpriteRenderer>().material.name);
        // Once the dissolve finishes, the card is hidden and its Alpha material is put back, ready
        // for reuse.
        EngineHost.Run(1.1f);
        Assert.False(card.activeSelf);
        Assert.Equal("Alpha", card.GetComponent<SpriteRenderer>().material.name);

        CardObj info = scene.AI_2_Hand.cardobj[0].GetComponent<CardObj>();
        // Value 8 turns the ghost particles on; deactivating the card must turn them off too, not
        // leave them orphaned and active.
        info.setInfo(0, 8);
        Assert.True(info.GhostParticles.gameObject.activeSelf);
        info.gameObject.SetActive(false);
        Assert.False(info.GhostParticles.gameObject.activeSelf);

        TimeToHide hide = Make<TimeToHide>();
        // After its two-second delay, TimeToHide deactivates its object and leaves timer at
        // exactly 2.
        EngineHost.Run(2.1f);
        Assert.False(hide.gameObject.activeSelf);
        Assert.Equal(2f, hide.timer);
    }

    /// <summary>
    /// A GroupParticles component treats its own and its children's PlaygroundParticlesC systems as
    /// one emitter that hands out numbered handles.
    /// </summary>
    [Fact]
    public void GroupedParticlesEmitTogetherAndAreKilledByOneHandle()
    {
        GameObject obj = new GameObject("Group");
        // The group is built inactive so that the child system is attached before the component
        // collects its systems on activation.
        obj.SetActive(false);
        PlaygroundParticlesC[] systems = { obj.AddComponent<PlaygroundParticlesC>(), Make<PlaygroundParticlesC>("Child") };
        systems[1].transform.SetParent(obj.transform);
        Particles.GroupParticles group = obj.AddComponent<Particles.GroupParticles>();
        obj.SetActive(true);
        // Handles count from 0 in emission order.
        Assert.Equal(0, group.Emit(Vector3.zero));
        Assert.Equal(1, group.Emit(Vector3.one));
        group.Kill(0);
        // Killing an unknown handle is expected to change nothing and not throw.
        group.Kill(5);
        // Kill(0) stops emission 0 in every system of the group, while emission 1 stays alive in
        // each.
        Assert.All(systems, p => Assert.False(p.IsAlive(0)));
        Assert.All(systems, p => Assert.True(p.IsAlive(1)));
    }
}

/// <summary>
/// Main menu, menu data loading, wheel menu and the messages shown from the menu.
/// </summary>
public class MenuTests : GameTest
{
    /// <summary>
    /// Clears StartLoad's private statics by reflection so the next access builds a new instance
    /// and the ads flag starts false. Bool fields get false and the rest null, since SetValue would
    /// reject null for a bool.
    /// </summary>
    internal static void ResetStartLoad()
    {
        foreach (string field in new[] { "instance", "Have_Remove_Ads" })
        {
            FieldInfo info = typeof(StartLoad).GetField(field, BindingFlags.NonPublic | BindingFlags.Static);
            info.SetValue(null, info.FieldType == typeof(bool) ? (object)false : null);
        }
    }

    /// <summary>
    /// Builds the menu scene with placeholder objects; the message box modes are indexed 0 Quit, 1
    /// Mode1, 2 Back, as later asserts assume.
    /// </summary>
    static UI.MenuUI Menu()
    {
        return Program.Scene<UI.MenuUI>("Menu", m =>
        {
            m.IGAversion = new GameObject("IGA");
            m.Beta = new GameObject("Beta");
            m.ReStoreBtn = Make<Button>("Restore").gameObject;
            UI.MessageBox box = Make<UI.MessageBox>("MessageBox");
            box.MyText = Make<Text>("Text");
            box.Modes = new[] { new GameObject("Quit"), new GameObject("Mode1"), new GameObject("Back") };
            m.MessageBox = box.gameObject;
            // The box starts hidden so any display comes from the menu's own start-up logic.
            m.MessageBox.SetActive(false);
            m.OptioneBox = new GameObject("Options");
            m.MainPanel = new GameObject("Main");
            m.LanguagePanel = new GameObject("Language");
        });
    }

    static UI.MessageBox Box(UI.MenuUI menu) { return menu.MessageBox.GetComponent<UI.MessageBox>(); }

    [Fact]
    public void MenuLoadsTheSavedLevelSignsInAndShowsTheNewBadgeUntilTheExtraLevelIsPlayed()
    {
        // StartLoad must start fresh so it reads the removeAds key set below.
        ResetStartLoad();
        PlayerPrefs.SetInt("nowLevel", 6);
        PlayerPrefs.SetString("removeAds", "Yes");
        UserDataHelper.Instatce.GameCompleted = true;
        // The New badge starts hidden and must be shown by the loader, since the game is complete
        // and the extra level has not been played.
        MenuLoadData menu = Program.Scene<MenuLoadData>("Menu", m => (m.NewUIdisplay = new GameObject("New")).SetActive(false));
        // nowLevel from PlayerPrefs becomes winCount.
        Assert.Equal(6, UserDataHelper.Instatce.winCount);
        Assert.True(StartLoad.Instance.getBool_isAdsRemoved());
        Assert.Contains("Authenticate", EngineHost.Effects);
        Assert.True(menu.NewUIdisplay.activeSelf);
        UserDataHelper.Instatce.PlayedDLC();
        // After PlayedDLC, a second load leaves the badge hidden even though the object starts
        // active.
        menu = Program.Scene<MenuLoadData>("Menu", m => m.NewUIdisplay = new GameObject("New"));
        Assert.False(menu.NewUIdisplay.activeSelf);

        // FPSDisplay sets the frame rate to 30 and its object no longer exists afterwards.
        Program.Scene<FPSDisplay>("FPS", f => { });
        Assert.Equal(30, Application.targetFrameRate);
        Assert.Null(GameObject.Find("FPS"));
    }

    [Fact]
    public void MenuShowsTheResetMessageOnceAfterTheGameIsBeatenAndEnablesResetWith21Wins()
    {
        // On a fresh profile there is no message and the restore button is disabled.
        UI.MenuUI menu = Menu();
        Assert.False(menu.MessageBox.activeSelf);
        Assert.False(menu.ReStoreBtn.GetComponent<Button>().interactable);
        // The message needs the game beaten, LookResetMessage at 0, and 21 wins to enable reset.
        UserDataHelper.Instatce.SetIntUserDataByKey(UserDataHelper.BeatTheGame, 1);
        UserDataHelper.Instatce.SetIntUserDataByKey(UserDataHelper.LookResetMessage, 0);
        UserDataHelper.Instatce.winCount = 21;
        menu = Menu();
        Assert.True(menu.MessageBox.activeSelf);
        Assert.StartsWith("You have beaten the game!" + System.Environment.NewLine, Box(menu).MyText.text);
        // This message shows the Back mode and hides Quit.
        Assert.True(Box(menu).Modes[2].activeSelf && !Box(menu).Modes[0].activeSelf);
        Assert.True(menu.ReStoreBtn.GetComponent<Button>().interactable);
        // A third menu build shows no message, so the message is shown once; building it must
        // clear the flag.
        Assert.False(Menu().MessageBox.activeSelf);
    }

    [Fact]
    public void OptionsLanguageChoiceResetQuitLinksAndMessages()
    {
        // 21 wins makes the reset button available, so Rest below is seen to disable it again.
        UserDataHelper.Instatce.winCount = 21;
        UI.MenuUI menu = Menu();
        menu.OnOptionBtn();
        Assert.True(menu.OptioneBox.activeSelf && menu.MainPanel.activeSelf && !menu.LanguagePanel.activeSelf);
        menu.OnLanuageBtn();
        Assert.True(!menu.MainPanel.activeSelf && menu.LanguagePanel.activeSelf);
        // Language index 4 is stored and the confirmation appears at once, in that language, with
        // the Back mode.
        menu.OnLanuageSelectBtn(4);
        Assert.Equal(4, UserDataHelper.Instatce.GetIntUserDataByKey(UserDataHelper.LanuageSelect));
        Assert.Equal("言語を変更しました。", Box(menu).MyText.text);
        Assert.True(menu.MessageBox.activeSelf && Box(menu).Modes[2].activeSelf);
        menu.OnCloseOptionBtn();
        Assert.False(menu.OptioneBox.activeSelf);
        // Rest wipes saved progress back to level 0 and disables the restore button.
        menu.Rest();
        Assert.Equal(0, PlayerPrefs.GetInt("nowLevel"));
        Assert.False(menu.ReStoreBtn.GetComponent<Button>().interactable);

        // The quit prompt uses the Quit mode and hides Back, the reverse of information messages.
        menu.OnCloseApp();
        Assert.Equal("Quit Game ?", Box(menu).MyText.text);
        Assert.True(Box(menu).Modes[0].activeSelf && !Box(menu).Modes[2].activeSelf);
        Box(menu).QuitGameBtn();
        menu.OnFbBtn();
        menu.OnRatingBtn();
        menu.OnAchiBtn();
        // Effects holds these platform calls in the order they were made: quit, two OpenURL calls,
        // then the achievements UI.
        Assert.Equal(new[] { "Quit", "OpenURL https://www.facebook.com/examplegamestudio/", "OpenURL market://details?id=com.example.cardgame", "ShowAchievementsUI" }, EngineHost.Effects);
        // Each button loads its scene by name; the later box buttons go to MainGame and back to
        // Menu.
        menu.OnLoadLevelBtn("Credits");
        Assert.Equal("Credits", Application.loadedLevelName);
        Box(menu).Enter2MainGame();
        Assert.Equal("MainGame", Application.loadedLevelName);
        Box(menu).Back2Menu();
        Assert.Equal("Menu", Application.loadedLevelName);
        Box(menu).DisappearMessageBox();
        Assert.False(menu.MessageBox.activeSelf);
    }

    /// <summary>
    /// Builds the rotating menu with six children; EndingBtn and GalleryBtn exist first so the test
    /// can see which ones the wheel removes.
    /// </summary>
    static SpinButtons Spin()
    {
        return Program.Scene<SpinButtons>("Spin", s =>
        {
            new GameObject("EndingBtn");
            new GameObject("GalleryBtn");
            s.RotateObj = new GameObject("Rotate").transform;
            s.BtnObjs = Enumerable.Range(0, 6).Select(i => new GameObject("Btn" + i)).ToArray();
            foreach (GameObject b in s.BtnObjs) b.transform.SetParent(s.RotateObj);
            // DelayTouch is set on the wheel; the test then moves time on with Run after each
            // turn.
            s.DelayTouch = true;
        });
    }

    [Fact]
    public void MenuWheelTurnsOneStepWithinItsLimitsAndLoadsOnlyTheFrontItem()
    {
        SpinButtons spin = Spin();
        // The ending button is destroyed on start for a fresh profile.
        Assert.Null(GameObject.Find("EndingBtn"));
        // UpArrow first moves the item that will come to the front, so Btn5 and Btn4 swap sibling
        // order.
        spin.UpArrow();
        Assert.Equal(new[] { "Btn0", "Btn1", "Btn2", "Btn3", "Btn5", "Btn4" },
            Enumerable.Range(0, 6).Select(i => spin.RotateObj.GetChild(i).name));
        EngineHost.Run(2f);
        // Each turn is 39 degrees; one turn up from 0 wraps to 321.
        Assert.Equal(321f, spin.RotateObj.localEulerAngles.y, 3);
        spin.UpArrow();
        EngineHost.Run(2f);
        // A second press does nothing: without the game beaten, the wheel stops after one turn.
        Assert.Equal(321f, spin.RotateObj.localEulerAngles.y, 3);
        // Index 3 is not at the front and is ignored; index 2 is, and loads Files.
        spin.LoadLevel(3);
        spin.LoadLevel(2);
        Assert.Equal("Files", Application.loadedLevelName);

        // Beating the game keeps the gallery button and lets the wheel turn further.
        UserDataHelper.Instatce.SetIntUserDataByKey(UserDataHelper.BeatTheGame, 1);
        spin = Spin();
        Assert.NotNull(GameObject.Find("GalleryBtn"));
        for (int i = 0; i < 4; i++)
        {
            spin.UpArrow();
            EngineHost.Run(2f);
        }
        // Four presses stop at 243, three turns of 39 degrees from 360, so the fourth press hits
        // the limit.
        Assert.Equal(243f, spin.RotateObj.localEulerAngles.y, 3);
        // After three turns, index 5 is at the front and loads Gallery.
        spin.LoadLevel(5);
        Assert.Equal("Gallery", Application.loadedLevelName);
    }

    /// <summary>
    /// ScrollItem tells a swipe from a tap by how far the pointer moved between touch down and up.
    /// </summary>
    [Fact]
    public void MenuItemTapLoadsItsSceneAndASwipeTurnsTheWheelAndSpinsTheCard()
    {
        SpinButtons spin = Spin();
        MenuCardMove card = Make<MenuCardMove>("Card");
        Make<SpriteRenderer>("Face").transform.SetParent(card.transform);
        card.cardSprites = Enumerable.Range(0, 3).Select(i => new Sprite { name = "C" + i }).ToArray();
        card.cardMaterials = Enumerable.Range(0, 3).Select(i => new Material()).ToArray();
        UI.ScrollItem item = Make<UI.ScrollItem>();
        item.ControlBtns = spin;
        item.MoveContent = card;
        item.Itemndex = 2;
        // One frame sets up the card and item before touch input.
        EngineHost.Step(1f / 30f);
        EngineHost.Click(0f, 0f);
        item.OnTouchDown();
        // A downward drag of 100 turns the wheel one step the other way, to 39, and changes the
        // card face.
        EngineHost.Click(0f, -100f);
        item.OnTouchUp();
        EngineHost.Run(2f);
        Assert.Equal(39f, spin.RotateObj.localEulerAngles.y, 3);
        // Either face other than C0 is accepted, so the test does not fix which one the card
        // picks.
        Assert.Contains(card.GetComponentInChildren<SpriteRenderer>().sprite.name, new[] { "C1", "C2" });
        item.Itemndex = 1;
        EngineHost.Click(0f, 0f);
        item.OnTouchDown();
        // A move of 5 in each axis counts as a tap, loading item 1's scene.
        EngineHost.Click(5f, 5f);
        item.OnTouchUp();
        Assert.Equal("Opening", Application.loadedLevelName);

        TransformProxy proxy = Make<TransformProxy>();
        proxy.transform.SetParent(spin.RotateObj);
        // The proxy forwards SetSiblingIndex to its transform, making it the first child.
        proxy.SetSiblingIndex(0);
        Assert.Same(proxy.transform, spin.RotateObj.GetChild(0));
    }
}

/// <summary>
/// Level selection screen and the chapter title card shown before a game.
/// </summary>
public class LevelSelectTests : GameTest
{
    static ChoseLevelUI Select()
    {
        return Program.Scene<ChoseLevelUI>("ChoseLevel", c =>
        {
            // The extra button sits on the extra image so the screen can grey and disable them
            // together.
            c.extra = Make<Image>("Extra");
            c.extraBtn = c.extra.gameObject.AddComponent<Button>();
            (c.NewUIdisplay = new GameObject("New")).SetActive(false);
        });
    }

    static Chapter ChapterScene()
    {
        return Program.Scene<Chapter>("Chapter", c =>
        {
            c.Nums = new[] { new GameObject("Num"), new GameObject("Nums"), new GameObject("Extra") };
            foreach (GameObject n in c.Nums) n.SetActive(false);
            c.allNum = Enumerable.Range(0, 10).Select(i => new Sprite { name = i.ToString() }).ToArray();
            c.s_B = Make<Image>("s_B");
            c.B = Make<Image>("B");
            (c.Loding = new GameObject("Loading")).SetActive(false);
        });
    }

    [Fact]
    public void ExtraLevelIsLockedUntilCompleteAndMarkedNewUntilPlayed()
    {
        // Until GameCompleted, the extra button is disabled and its image grey.
        ChoseLevelUI select = Select();
        Assert.False(select.extraBtn.enabled);
        Assert.Equal(Color.gray, select.extra.color);
        // The main level clears PlayDLC so a leftover extra-level flag does not carry into the
        // chapter.
        select.MainLevelBtn();
        Assert.False(UserDataHelper.Instatce.PlayDLC);
        Assert.Equal("Chapter", Application.loadedLevelName);
        UserDataHelper.Instatce.GameCompleted = true;
        select = Select();
        Assert.True(select.extraBtn.enabled && select.NewUIdisplay.activeSelf);
        // Entering the extra level sets PlayDLC and records the extra level as played, so the next
        // Select hides the badge.
        select.ExtraLevelBtn();
        Assert.True(UserDataHelper.Instatce.PlayDLC && UserDataHelper.Instatce.HadPlayDLC());
        Assert.False(Select().NewUIdisplay.activeSelf);
    }

    /// <summary>
    /// The chapter card picks its number display from winCount and uses the extra sign in DLC mode.
    /// </summary>
    [Fact]
    public void ChapterShowsItsNumberOrTheExtraSignThenLoadsMainGame()
    {
        // With winCount 5 the single-number object shows and s_B gets sprite 3.
        UserDataHelper.Instatce.winCount = 5;
        Chapter chapter = ChapterScene();
        Assert.True(chapter.Nums[0].activeSelf);
        Assert.Equal("3", chapter.s_B.sprite.name);
        // loadMainGame shows the loading object at once; the level change happens on the next
        // frame.
        chapter.SendMessage("loadMainGame");
        Assert.True(chapter.Loding.activeSelf);
        EngineHost.Step(1f / 30f);
        Assert.Equal("MainGame", Application.loadedLevelName);
        // With 21 wins the other number object is used and B gets sprite 1.
        UserDataHelper.Instatce.winCount = 21;
        chapter = ChapterScene();
        Assert.True(chapter.Nums[1].activeSelf);
        Assert.Equal("1", chapter.B.sprite.name);
        // PlayDLC takes priority over the number displays.
        UserDataHelper.Instatce.PlayDLC = true;
        Assert.True(ChapterScene().Nums[2].activeSelf);
    }
}

/// <summary>
/// The character file book: page turns by swipe, head images, file text and the pen, wax and devil
/// head animations.
/// </summary>
public class BookTests : GameTest
{
    /// <summary>
    /// Ten named sprites, so the test can tell which index was picked.
    /// </summary>
    static Sprite[] Sprites(string name) { return Enumerable.Range(0, 10).Select(i => new Sprite { name = name + i }).ToArray(); }

    /// <summary>
    /// Wires every BookAniController FSM to a recording fake so the events sent can be checked.
    /// </summary>
    static UI.BookController Book()
    {
        return Program.Scene<UI.BookController>("Book", b =>
        {
            b.HeadImageHelper = Make<Image>("Head").gameObject.AddComponent<UI.HeadImageHelper>();
            b.HeadImageHelper.HeadImageDatas = Sprites("Head");
            b.HeadImageHelper.DevilHeadImageDatas = Sprites("Devil");
            b.FileTextHelper = Make<Text>("File").gameObject.AddComponent<UI.FileTextHelper>();
            UI.BookAniController ani = b.AniController = Make<Image>("Page").gameObject.AddComponent<UI.BookAniController>();
            ani.ani = Make<Animator>("Animator");
            ani.AudioPlay = Make<AudioSource>("Audio");
            ani.HeadImagePool = b.HeadImageHelper;
            ani.PenFsm = Make<PlayMakerFSM>();
            ani.FontFsm = Make<PlayMakerFSM>();
            ani.HeadFsm = Make<PlayMakerFSM>();
            ani.DevilHeadFsm = Make<PlayMakerFSM>();
            ani.TextFsm = Make<PlayMakerFSM>();
            ani.WaxFsm = Make<PlayMakerFSM>();
            ani.BookFsm = Make<PlayMakerFSM>();
        });
    }

    /// <summary>
    /// A horizontal swipe from fromX to toX, then 0.6 s for the page animation, then a text refresh
    /// so the new page's text can be read.
    /// </summary>
    static void Swipe(UI.BookController book, float fromX, float toX)
    {
        EngineHost.Click(fromX, 0f);
        book.OnTouchDown();
        EngineHost.Click(toX, 0f);
        book.OnTouchUp();
        EngineHost.Run(0.6f);
        book.FileTextHelper.DisplayText();
    }

    [Fact]
    public void SwipesTurnPagesBothWaysWithWrapAroundAndOnlyUnlockedFilesShowText()
    {
        // The book opens on character 0 with its file text.
        UI.BookController book = Book();
        Image head = book.HeadImageHelper.GetComponent<Image>();
        Text file = book.FileTextHelper.GetComponent<Text>();
        Assert.StartsWith("File: Character 0's file", file.text);
        // While IsCanTouch is false, swipes are ignored and no head sprite is set.
        Swipe(book, 100f, 0f);
        Assert.Null(head.sprite);
        book.IsCanTouch = true;
        Swipe(book, 100f, 0f);
        // Moving right to left turns forward and lands on page 4, which is unlocked: white head
        // faded in from alpha 0, with the quote text.
        Assert.True(book.AniController.ani.GetCurrentAnimatorStateInfo(0).IsName("NextPageAnimation"));
        Assert.Equal("Head4", head.sprite.name);
        Assert.Equal(new Color(1f, 1f, 1f, 0f), head.color);
        Assert.Contains("Character 4's quote", file.text);
        // Hiding the page image ends the turn; the next frame starts the pen animation but not the
        // wax.
        book.AniController.GetComponent<Image>().enabled = false;
        EngineHost.Step(1f / 30f);
        Assert.Contains("Begin", book.AniController.PenFsm.Events);
        Assert.DoesNotContain("Begin", book.AniController.WaxFsm.Events);

        // Two backward swipes from page 4 land on page 7; it is still locked, so the head is black
        // and the text is empty.
        Swipe(book, 0f, 100f);
        Swipe(book, 0f, 100f);
        Assert.True(book.AniController.ani.GetCurrentAnimatorStateInfo(0).IsName("BackPageAnimation"));
        Assert.Equal("Head7", head.sprite.name);
        Assert.Equal(new Color(0f, 0f, 0f, 0f), head.color);
        Assert.Equal("", file.text);
    }

    /// <summary>
    /// Language 4 sets the file font size to 41, and the wax reveals the devil card only past a
    /// progress threshold.
    /// </summary>
    [Fact]
    public void FontSizeFollowsTheLanguageAndWaxShowsTheDevilCardFromLevelSix()
    {
        UserDataHelper.Instatce.SetIntUserDataByKey(UserDataHelper.LanuageSelect, 4);
        UserDataHelper.Instatce.winCount = 10;
        UI.BookController book = Book();
        Assert.Equal(41, book.FileTextHelper.GetComponent<Text>().fontSize);
        UI.BookAniController ani = book.AniController;
        ani.ani.Play("Idle");
        // The book must be idle and the pen waiting for wax touches to be accepted.
        ani.PenFsm.ActiveStateName = "Wait";
        Image wax = Make<Image>("Wax");
        // With winCount 10 the wax touch sets no sprite.
        ani.OnTouchWaxDown(wax);
        Assert.Null(wax.sprite);
        UserDataHelper.Instatce.winCount = 12;
        // At winCount 12 the touch shows the first devil head and starts its FSM; release stops
        // it.
        ani.OnTouchWaxDown(wax);
        Assert.Equal("Devil0", wax.sprite.name);
        Assert.Contains("Begin", ani.DevilHeadFsm.Events);
        ani.OnTouchWaxUp(wax);
        Assert.Contains("Stop", ani.DevilHeadFsm.Events);
    }
}

/// <summary>
/// Localization, CSV parsing, saved progress, material swapping and the no-ads purchase.
/// </summary>
public class DataTests : GameTest
{
    [Fact]
    public void TextComesFromTheStoredLanguageElseColumnThreeForEnglishElseColumnOne()
    {
        // With no stored choice and the default system language, column 3 is used.
        Assert.Equal(3, Localization.Instance.GetLocaLanguage());
        Assert.Equal("Doubt", Localization.Instance.GetLocalizationDataByID(375));
        // A non-English system language falls back to column 1.
        Application.systemLanguage = SystemLanguage.Korean;
        Assert.Equal(1, Localization.Instance.GetLocaLanguage());
        // A stored language wins over the system language.
        UserDataHelper.Instatce.SetIntUserDataByKey(UserDataHelper.LanuageSelect, 2);
        Assert.Equal(2, Localization.Instance.GetLocaLanguage());
        Assert.Equal("의심", Localization.Instance.GetLocalizationDataByID(375));
    }

    [Fact]
    public void CsvKeepsQuotedCommasEscapedQuotesAndEmptyFields()
    {
        // Rows end with \n and \r\n alike; a quoted field keeps its comma and "" becomes one
        // quote.
        string[,] grid = CSVReader.SplitCsvGrid("id,a,b\n1,\"x, \"\"y\"\"\",z\r\n2,,w");
        // The grid is indexed [column, row], so grid[1, 1] is column a of the first data row.
        Assert.Equal("x, \"y\"", grid[1, 1]);
        Assert.Equal("z", grid[2, 1]);
        // An empty field between commas reads as an empty string, not null.
        Assert.Equal("", grid[1, 2]);
        Assert.Equal("w", grid[2, 2]);
    }

    [Fact]
    public void ProgressIsSavedAndMissingKeysReadMinus999()
    {
        UserDataHelper data = UserDataHelper.Instatce;
        // A missing key reads -999 rather than 0, so an unset value is told apart from a stored
        // zero.
        Assert.Equal(-999, data.GetIntUserDataByKey("LostCount"));
        data.SetIntUserDataByKey("LostCount", 3);
        Assert.Equal(3, data.GetIntUserDataByKey("LostCount"));
        // Starting at level 7, two playerWin calls leave 8 saved under nowLevel.
        data.setLevel(7);
        data.playerWin(2);
        data.playerWin(1);
        Assert.Equal(8, PlayerPrefs.GetInt("nowLevel"));
        PlayerPrefs.SetInt("nowLevel", 9);
        // loadLevel copies nowLevel into winCount.
        data.loadLevel();
        Assert.Equal(9, data.winCount);
        // ResetLevel clears the saved level, the completion flag and the extra level record.
        data.ResetLevel();
        Assert.Equal(0, PlayerPrefs.GetInt("nowLevel"));
        Assert.False(data.GameCompleted || data.HadPlayDLC());
        data.GameCompleted = true;
        data.PlayedDLC();
        Assert.True(data.GameCompleted && data.HadPlayDLC());
    }

    [Fact]
    public void SpritesAndImagesTakeTheDefaultDiffuseOrTheirOwnMaterial()
    {
        Material own = new Material { name = "Own" };
        MaterialReloadHelper.MaterialTypeConfig[] types = { MaterialReloadHelper.MaterialTypeConfig.Default, MaterialReloadHelper.MaterialTypeConfig.Origin };
        // Builds one sprite per material mode: Default swaps in SpriteDefault, Origin keeps the
        // renderer's own material.
        Material[] set = types.Select(type => Program.Scene<MaterialReloadHelper>("Sprite", h =>
        {
            h.gameObject.AddComponent<SpriteRenderer>().sharedMaterial = own;
            h.MaterialType = type;
        }).GetComponent<SpriteRenderer>().sharedMaterial).ToArray();
        Assert.Equal("SpriteDefault", set[0].name);
        Assert.Same(own, set[1]);

        GameObject ui = new GameObject("UI", typeof(RectTransform));
        // Built inactive so MaterialType is set before the helper applies it; Diffuse on an Image
        // yields SpriteDiffuse.
        ui.SetActive(false);
        Image image = ui.AddComponent<Image>();
        ui.AddComponent<MaterialReloadHelper>().MaterialType = MaterialReloadHelper.MaterialTypeConfig.Diffuse;
        ui.SetActive(true);
        Assert.Equal("SpriteDiffuse", image.material.name);
    }

    [Fact]
    public void NoAdsPurchaseIsRecordedOnceAndOtherIdsChangeNothing()
    {
        // StartLoad is cleared first so the first purchase is seen by a fresh instance.
        MenuTests.ResetStartLoad();
        // Any id other than no_ads writes nothing and leaves ads on.
        StartLoad.Instance.purchased("coins");
        Assert.False(PlayerPrefs.HasKey("removeAds") || StartLoad.Instance.getBool_isAdsRemoved());
        StartLoad.Instance.purchased("no_ads");
        Assert.Equal("Yes", PlayerPrefs.GetString("removeAds"));
        Assert.True(StartLoad.Instance.getBool_isAdsRemoved());
        PlayerPrefs.SetString("removeAds", "Kept");
        // A second no_ads purchase does not overwrite an existing removeAds value.
        StartLoad.Instance.purchased("no_ads");
        Assert.Equal("Kept", PlayerPrefs.GetString("removeAds"));
    }
}

/// <summary>
/// Game over, credits, gallery, ending, opening movie and epilogue screens.
/// </summary>
public class OtherScreenTests : GameTest
{
    [Fact]
    public void GameOverGoesBackOrRetriesOnlyInTheShakeState()
    {
        UI.GameOverUI over = Make<UI.GameOverUI>();
        over.GameStatesFsm = Make<PlayMakerFSM>("States");
        over.CameraFsm = Make<PlayMakerFSM>("Camera");
        // Outside the Shake state, back does nothing and sends no event.
        over.OnBackClick();
        Assert.Empty(over.GameStatesFsm.Events);
        over.GameStatesFsm.ActiveStateName = "Shake";
        over.OnBackClick();
        Assert.Equal("Menu", over.GameStatesFsm.FsmVariables.GetFsmString("LevelName").Value);
        // Retry, like back, sets LevelName and sends Began plus a camera FadeOut, so each FSM ends
        // with two events.
        over.OnRetunrClick();
        Assert.Equal("MainGame", over.GameStatesFsm.FsmVariables.GetFsmString("LevelName").Value);
        Assert.Equal(new[] { "Began", "Began" }, over.GameStatesFsm.Events);
        Assert.Equal(new[] { "FadeOut", "FadeOut" }, over.CameraFsm.Events);
    }

    [Fact]
    public void CreditsGalleryAndEndingScreens()
    {
        UI.CreditsUI credits = Make<UI.CreditsUI>();
        credits.CameraFsm = Make<PlayMakerFSM>();
        credits.CreditsUIFsm = Make<PlayMakerFSM>();
        // Back is ignored until IsCanBack; then only CreditsUIFsm gets Stop.
        credits.OnBackClick();
        Assert.Empty(credits.CameraFsm.Events);
        credits.IsCanBack = true;
        credits.OnBackClick();
        Assert.Equal(new[] { "Stop" }, credits.CreditsUIFsm.Events);
        UI.GalleryUI gallery = Make<UI.GalleryUI>();
        gallery.GameStateFsm = Make<PlayMakerFSM>();
        gallery.OnBackClick();
        Assert.Equal(new[] { "Begin" }, gallery.GameStateFsm.Events);

        // Reaching the ending marks the game beaten and clears LookResetMessage, so the menu shows
        // the reset message once.
        UserDataHelper.Instatce.SetIntUserDataByKey(UserDataHelper.LookResetMessage, 1);
        UI.EndingUI ending = Program.Scene<UI.EndingUI>("Ending", e =>
        {
            (e.Vedio = new GameObject("Video")).SetActive(false);
            e.Background = new GameObject("Background");
        });
        Assert.Equal(1, UserDataHelper.Instatce.GetIntUserDataByKey(UserDataHelper.BeatTheGame));
        Assert.Equal(0, UserDataHelper.Instatce.GetIntUserDataByKey(UserDataHelper.LookResetMessage));
        Assert.True(ending.Vedio.activeSelf);
        // Playing the video hides the background behind it.
        ending.PlayVideo();
        Assert.False(ending.Background.activeSelf);
    }

    [Fact]
    public void OpeningMoviePlaysAfterItsDelayThenTheMenuAndIsSkippableOnceSeen()
    {
        // The first showing waits DelayTime, plays without a skip option (Hidden), then loads
        // Menu.
        Program.Scene<PlayVideoHelper>("Movie", p => { p.VideoName = "Opening.mp4"; p.DelayTime = 1f; });
        EngineHost.Run(0.5f);
        Assert.Empty(EngineHost.Effects);
        EngineHost.Run(1f);
        Assert.Equal(new[] { "PlayFullScreenMovie Opening.mp4 Hidden" }, EngineHost.Effects);
        Assert.Equal("Menu", Application.loadedLevelName);
        // Once seen, the movie plays on the first frame and can be skipped by input
        // (CancelOnInput).
        Program.Scene<PlayVideoHelper>("Movie", p => p.VideoName = "Opening.mp4");
        EngineHost.Step(1f / 30f);
        Assert.Equal(new[] { "PlayFullScreenMovie Opening.mp4 CancelOnInput" }, EngineHost.Effects);
    }

    [Fact]
    public void EpilogueFadesOneImagePerTapAfterTheDelayAndUnlocksItsAchievement()
    {
        // Two images with their fade FSMs; the third FSM is never checked here.
        DLCUIControl epilogue = Program.Scene<DLCUIControl>("Epilogue", d =>
        {
            d.All_Textures = new[] { Make<Image>(), Make<Image>() };
            d.All_Fsm = new[] { Make<PlayMakerFSM>(), Make<PlayMakerFSM>(), Make<PlayMakerFSM>() };
        });
        // A tap within the first 2 seconds is ignored.
        EngineHost.Click(0f, 0f);
        EngineHost.Step(1f / 30f);
        Assert.Empty(epilogue.All_Fsm[0].Events);
        EngineHost.Run(2f);
        // After the delay the first tap fades image 0; the second falls in the new delay and is
        // ignored.
        for (int tap = 0; tap < 2; tap++)
        {
            EngineHost.Click(0f, 0f);
            EngineHost.Step(1f / 30f);
        }
        Assert.Equal(new[] { "doFadeOut" }, epilogue.All_Fsm[0].Events);
        Assert.Empty(epilogue.All_Fsm[1].Events);
        // Once the next delay passes, one tap fades image 1.
        EngineHost.Run(2f);
        EngineHost.Click(0f, 0f);
        EngineHost.Step(1f / 30f);
        Assert.Equal(new[] { "doFadeOut" }, epilogue.All_Fsm[1].Events);
        // UnlockDLCAchi reports the achievement at 100 percent progress.
        epilogue.SendMessage("UnlockDLCAchi");
        Assert.Contains("ReportProgress YOUR_ACHIEVEMENT_ID 100", EngineHost.Effects);
    }
}
