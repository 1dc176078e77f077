/*
 * Gives every match test the same starting point and a few shortcuts. The constructor resets the
 * scene, saved prefs, user data, the PlayDLC flag, language and Random, and the assembly attribute
 * runs tests one at a time because all of this is static state. The helpers deal a ready scene,
 * read or replace a hand's card values, and add a component to a new object.
 */
using System.Linq;
using UnityEngine;
using UserData;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts in an empty scene with no saved data and a seeded Random.</summary>
public abstract class GameTest
{
    protected GameTest()
    {
        EngineHost.NewScene();
        PlayerPrefs.DeleteAll();
        UserDataHelper.Instatce.loadLevel();
        UserDataHelper.Instatce.PlayDLC = false;
        Application.systemLanguage = SystemLanguage.English;
        Random.InitState(1);
    }

    /// <summary>The MainGame scene, dealt and with the first pairs discarded.</summary>
    protected static MainGameScene Dealt()
    {
        MainGameScene scene = MainGameScene.Build();
        scene.Status.Init();
        scene.StartHands();
        EngineHost.Run(4f);
        return scene;
    }

    protected static int[] Cards(Card hand)
    {
        return Enumerable.Range(0, hand.getCount()).Select(hand.getCardContent).ToArray();
    }

    protected static void SetHand(Card hand, params int[] cards)
    {
        hand.ReSetCards();
        foreach (int card in cards) hand.setCard(card);
        // The three messages make the hand redraw after its contents were replaced directly.
        hand.SendMessage("nowCardShow");
        hand.SendMessage("updateCard");
        hand.SendMessage("reSetPos");
    }

    protected static T Make<T>(string name = "Object") where T : Component, new()
    {
        return new GameObject(name).AddComponent<T>();
    }
}
