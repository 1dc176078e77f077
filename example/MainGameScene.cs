/*
 * Creates the MainGame scene's objects in code and wires the game's scripts together, keeping the
 * references that the match driver reads. Build makes the three hands, seats the two AIs and the
 * player around one another, then adds the heart, clock, reaching hand, GM with its status
 * controller, and the wheel, in an order where each Awake finds what it reads. StartHands,
 * SpinWheel and ClickCard then push the scene forward through EngineHost's frames and clicks. Face
 * reads back which face an AI is showing.
 */
using System.Collections.Generic;
using System.Linq;
using ParticlePlayground;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the MainGame scene as Unity would load it from the scene file: the objects the scripts
/// look up or are given, with blank sprites and materials where art would be. Screen x, y are
/// world x, y, so a card is clicked at its collider's centre.
/// </summary>
public class MainGameScene
{
    public GameObject PlayerObj, AI_1, AI_2, GMObj, HandObj, SkillTable, WheelObj, ClockObj;
    public Card PlayerHand, AI_1_Hand, AI_2_Hand;
    public PlayMakerStatusController Status;
    public AI_Hand_toPlayer Hand;
    public UI.HeartFsmManager Heart;
    /// <summary>
    /// Index 0 is AI_1's speech text and index 1 is AI_2's, filled through MakeAI's seat argument;
    /// the match driver prints and clears them.
    /// </summary>
    public Text[] Speech = new Text[2];

    /// <summary>
    /// Only the name is set; Face returns sprite names, so names such as "AI3_face1" are how the
    /// shown face is told apart.
    /// </summary>
    static Sprite Blank(string name) { return new Sprite { name = name }; }

    /// <summary>
    /// The parent is set before the local position, so the position is relative to the parent, or
    /// world space when parent is null.
    /// </summary>
    static GameObject Make(string name, Transform parent, Vector3 localPosition, string tag = "Untagged")
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        go.transform.SetParent(parent);
        go.transform.localPosition = localPosition;
        return go;
    }

    /// <summary>
    /// The component sits on its own new object at the parent's origin.
    /// </summary>
    static T Add<T>(string name, Transform parent = null) where T : Component, new()
    {
        return Make(name, parent, Vector3.zero).AddComponent<T>();
    }

    static PlayMakerFSM Fsm(string name) { return Add<PlayMakerFSM>(name); }

    /// <summary>A hand of six card objects laid out 3 apart, so AI colliders never overlap.</summary>
    static Card MakeHand(string name, string tag, Vector3 position, string cardTag, Sprite[] cards)
    {
        GameObject hand = Make(name, null, position, tag);
        Card card = hand.AddComponent<Card>();
        card.allCard = cards;
        card.IsRunEffect = true;
        card.cardobj = new List<GameObject>();
        // Each of the six card objects gets a renderer, card info with its ghost particles, the
        // alpha script, and the dissolve script with its two materials.
        for (int i = 0; i < 6; i++)
        {
            GameObject obj = Make(name + "_Card" + i, hand.transform, Vector3.zero, cardTag);
            obj.AddComponent<SpriteRenderer>();
            CardObj info = obj.AddComponent<CardObj>();
            info.GhostParticles = Add<PlaygroundParticlesC>("GhostParticles", obj.transform);
            obj.AddComponent<makeCardAlpha>();
            LandeVex.DestoryCard dissolve = obj.AddComponent<LandeVex.DestoryCard>();
            dissolve.FadeMaterial = new Material { name = "Fade" };
            dissolve.AlphaMaterial = new Material { name = "Alpha" };
            // Only the AI hands pass a card tag other than "Untagged", so only their cards get
            // colliders; ClickCard reads that collider and so works only on AI hands.
            if (cardTag != "Untagged") obj.AddComponent<BoxCollider>();
            card.cardobj.Add(obj);
        }
        // Slot i of n sits at x = (i - (n - 1) / 2) * 3 around the hand: for n = 3 at -3, 0 and 3,
        // for n = 2 at -1.5 and 1.5. Slot names carry n, so each layout's objects stay distinct.
        Transform[] Slots(int n)
        {
            return Enumerable.Range(0, n).Select(i => Make("Slot" + n + "_" + i, hand.transform, new Vector3((i - (n - 1) / 2f) * 3f, 0f, 0f)).transform).ToArray();
        }
        // One layout per hand size, from 1 to 6 cards.
        card.C1_transform = Slots(1)[0];
        card.C2_transform = Slots(2);
        card.C3_transform = Slots(3);
        card.C4_transform = Slots(4);
        card.C5_transform = Slots(5);
        card.C6_transform = Slots(6);
        return card;
    }

    /// <summary>
    /// Seat 0 is AI_1 and seat 1 is AI_2; the seat picks the Speech entry and a hand sort order of
    /// 10 or 11.
    /// </summary>
    AIcontroller MakeAI(Card hand, GameObject target, GameObject nextOne, int seat)
    {
        GameObject dialogue = Make("Dialogue_" + hand.name, null, Vector3.zero);
        dialogue.AddComponent<Animator>();
        dialogue.AddComponent<Image>();
        DialogueAI_UI_effect effect = dialogue.AddComponent<DialogueAI_UI_effect>();
        effect._head = Add<Image>("Head", dialogue.transform);
        // AIcontroller goes on the hand object because its Start reads the Card on its own object.
        AIcontroller ai = hand.gameObject.AddComponent<AIcontroller>();
        ai.Target = target;
        ai.nextOne = nextOne;
        ai.HandSprite = Blank("Hand_" + hand.name);
        ai.HandOrder = 10 + seat;
        ai.Dialogue = effect;
        // The same Text is given to the AI and kept in Speech, so whatever the AI says can be read
        // by the driver.
        ai.DialogueText = Speech[seat] = Add<Text>("DialogueText", dialogue.transform);
        return ai;
    }

    /// <summary>
    /// Count empty root objects named by name plus index, e.g. "SkillBtn0" to "SkillBtn2".
    /// </summary>
    static GameObject[] Points(string name, int count)
    {
        return Enumerable.Range(0, count).Select(i => Make(name + i, null, Vector3.zero)).ToArray();
    }

    public static MainGameScene Build()
    {
        MainGameScene scene = new MainGameScene();
        Make("Main Camera", null, new Vector3(0f, 0f, -10f), "MainCamera").AddComponent<Camera>();
        // Eight blank card faces, "Card1" to "Card8", shared by all three hands.
        Sprite[] cards = Enumerable.Range(1, 8).Select(v => Blank("Card" + v)).ToArray();

        // The player's cards keep the "Untagged" tag and get no colliders; each AI's cards are
        // tagged with its seat.
        scene.PlayerHand = MakeHand("Player", "Player", new Vector3(0f, -6f, 0f), "Untagged", cards);
        scene.AI_1_Hand = MakeHand("AI_1", "AIs", new Vector3(-10f, 4f, 0f), "AI_1", cards);
        scene.AI_2_Hand = MakeHand("AI_2", "AIs", new Vector3(10f, 4f, 0f), "AI_2", cards);
        scene.PlayerObj = scene.PlayerHand.gameObject;
        scene.AI_1 = scene.AI_1_Hand.gameObject;
        scene.AI_2 = scene.AI_2_Hand.gameObject;
        // Targets form a ring: AI_1 draws from the player, then from AI_2 once the player is
        // empty; AI_2 draws from AI_1, then from the player; the player, set below, draws from
        // AI_2, then from AI_1.
        scene.MakeAI(scene.AI_1_Hand, scene.PlayerObj, scene.AI_2, 0);
        scene.MakeAI(scene.AI_2_Hand, scene.AI_1, scene.PlayerObj, 1);

        // The heart's FSMs and audio are read in its Awake, so they come first.
        GameObject heart = Make("ScaleFSM", null, Vector3.zero);
        heart.AddComponent<PlayMakerFSM>();
        heart.AddComponent<AudioSource>();
        scene.Heart = heart.AddComponent<UI.HeartFsmManager>();
        scene.Heart.HeartParticle = Add<PlaygroundParticlesC>("HeartParticle", heart.transform);

        // Added after the heart so that HeartFsmMag can point at it.
        Player player = scene.PlayerObj.AddComponent<Player>();
        player.Target = scene.AI_2;
        player.nextOne = scene.AI_1;
        player.HeartFsmMag = scene.Heart;

        Clock clock = Add<Clock>("Clock");
        clock.AniFsm = Fsm("ClockFsm");
        clock.Arrow = Make("Arrow", clock.transform, Vector3.zero);
        scene.ClockObj = clock.gameObject;
        // The AudioSource comes before EffectAudio because EffectAudio's Awake reads it and sets
        // the static instance that RealPickCard plays through.
        Make("EffectAudio", null, Vector3.zero).AddComponent<AudioSource>().gameObject.AddComponent<EffectAudio>();

        scene.SkillTable = Make("SkillTable", null, Vector3.zero);
        // The skill table starts hidden; the match driver takes it being active as the sign that
        // the player may pick a skill.
        scene.SkillTable.SetActive(false);
        scene.HandObj = Make("AI_Hand", null, Vector3.zero);
        scene.HandObj.AddComponent<SpriteRenderer>();
        scene.Hand = scene.HandObj.AddComponent<AI_Hand_toPlayer>();
        scene.Hand.Player = scene.PlayerObj;
        scene.Hand.skillTable = scene.SkillTable;

        // GM looks up the player and the AIs in its Awake.
        scene.GMObj = Make("GM", null, Vector3.zero, "GM");
        scene.GMObj.AddComponent<GM>();
        PlayMakerStatusController status = scene.Status = scene.GMObj.AddComponent<PlayMakerStatusController>();
        // The parent is inactive, so the 24 AI objects under it stay inactive and their scripts do
        // not run.
        GameObject prefabs = Make("Prefabs", null, Vector3.zero);
        prefabs.SetActive(false);
        // 24 AI objects, indexed 0 to 23, each with a Face child holding five blank faces named
        // like "AI5_face0".
        status.allAI = Enumerable.Range(0, 24).Select(n =>
        {
            GameObject ai = Make("AI" + n, prefabs.transform, Vector3.zero);
            ai.AddComponent<SpriteRenderer>().sprite = Blank("AI" + n);
            GameObject face = Make("Face", ai.transform, Vector3.zero);
            face.AddComponent<SpriteRenderer>();
            face.AddComponent<AIchangeFace>().otherFace = Enumerable.Range(0, 5).Select(f => Blank("AI" + n + "_face" + f)).ToArray();
            return ai;
        }).ToArray();
        // Both positions sit 5 above their hands (y 9 against 4) and at z 1; Face and AIface_Init
        // read the first child placed under them.
        status.AI_1_Pos = Make("AI_1_Pos", null, new Vector3(-10f, 9f, 1f)).transform;
        status.AI_2_Pos = Make("AI_2_Pos", null, new Vector3(10f, 9f, 1f)).transform;
        status.AIs_Mask = new[] { new Material { name = "Mask1" }, new Material { name = "Mask2" } };
        status._skillEffect = Enumerable.Range(0, 3).Select(i => Blank("SkillEffect" + i)).ToArray();
        status._skillShow = Add<Image>("SkillShow");
        status._skillBtns = Points("SkillBtn", 3);
        // The three skill buttons move under the skill table; the match driver counts a skill as
        // open when its Button is enabled.
        foreach (GameObject button in status._skillBtns)
        {
            button.transform.SetParent(scene.SkillTable.transform);
            button.AddComponent<Button>();
            button.AddComponent<Image>();
        }
        status._skillText = Enumerable.Range(0, 4).Select(i => Add<Text>("SkillText" + i, scene.SkillTable.transform)).ToArray();
        status._skillLocks = Points("SkillLock", 3);
        status._skillTable = scene.SkillTable;
        // Two life objects per seat; the match driver reports lives as how many of them are
        // active.
        status.playerLifePoint = Points("PlayerLife", 2);
        status.AI_1_LifePoint = Points("AI_1_Life", 2);
        status.AI_2_LifePoint = Points("AI_2_Life", 2);
        status.LeftBloodFsm = Fsm("LeftBlood");
        status.RightBloodFsm = Fsm("RightBlood");
        status.HeartFsmMag = scene.Heart;

        scene.WheelObj = Make("Wheel", null, Vector3.zero);
        // The wheel starts inactive; SpinWheel turns it on.
        scene.WheelObj.SetActive(false);
        scene.WheelObj.AddComponent<AudioSource>();
        UI.WheelScript wheel = scene.WheelObj.AddComponent<UI.WheelScript>();
        wheel.EffectSound = scene.WheelObj.GetComponent<AudioSource>();
        wheel.WheelItems = Enumerable.Range(0, 3).Select(i => new UI.WheelItem { Element = Add<Image>("WheelItem" + i, scene.WheelObj.transform).gameObject }).ToArray();
        wheel.AngleRange = 60f;
        wheel.MaxSpeed = 720f;
        wheel.MinSpeed = 240f;
        wheel.MinuSpeed = 480f;
        // The wheel is given the same two AI positions as the status controller.
        wheel.ai_1_pos = status.AI_1_Pos;
        wheel.ai_2_pos = status.AI_2_Pos;
        return scene;
    }

    /// <summary>What the game-state FSM does after each deal: the hands shuffle, show and discard pairs.</summary>
    public void StartHands()
    {
        // Each hand gets "isStart" and then isGetCard, in player, AI_1, AI_2 order.
        foreach (Card hand in new[] { PlayerHand, AI_1_Hand, AI_2_Hand })
        {
            hand.SendMessage("isStart");
            hand.isGetCard = true;
        }
    }

    /// <summary>Enables the wheel and clicks it, then steps until it has chosen who starts.</summary>
    public void SpinWheel()
    {
        // Clearing isStart first makes the loop wait for this spin's result rather than an earlier
        // one. Deactivating and then activating makes the wheel's enabling run again even if it
        // was already active. The loop then steps 1/30 s frames until the wheel sets
        // Status.isStart.
        Status.isStart = false;
        WheelObj.SetActive(false);
        WheelObj.SetActive(true);
        WheelObj.GetComponent<UI.WheelScript>().OnTouchClick();
        while (!Status.isStart) EngineHost.Step(1f / 30f);
    }

    /// <summary>Clicks card <paramref name="index"/> of an AI's hand at its collider's centre.</summary>
    public void ClickCard(Card hand, int index)
    {
        // The point is the collider's centre in world space. EngineHost.Click holds the click for
        // the next step only, so one step follows at once for GetMouseButtonDown to see it. The
        // index must name a card of an AI hand, from 0 to the cardobj count minus 1.
        BoxCollider box = hand.cardobj[index].GetComponent<BoxCollider>();
        Vector3 point = box.transform.position + box.center;
        EngineHost.Click(point.x, point.y);
        EngineHost.Step(1f / 30f);
    }

    /// <summary>
    /// An ai of 0 reads AI_1's position and any other value reads AI_2's. The result is the name of
    /// the sprite now shown, e.g. "AI3_face1" once face 1 is set on AI object 3.
    /// </summary>
    public string Face(int ai)
    {
        Transform pos = (ai == 0) ? Status.AI_1_Pos : Status.AI_2_Pos;
        return pos.GetChild(0).GetComponentInChildren<AIchangeFace>().GetComponent<SpriteRenderer>().sprite.name;
    }
}
