using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Handles an opponent's drawing turn: a random card from the seat before it (Target), or from the
/// seat after it (nextOne) once Target is empty. Cards from the player's hand go through the
/// reaching hand, which gives the player a chance to use a skill.
/// </summary>
public class AIcontroller : MonoBehaviour {

    public GameObject Target;
    public GameObject nextOne;

    public Sprite HandSprite;
    public int HandOrder;

    public DialogueAI_UI_effect Dialogue;
    public Text DialogueText;

    private Card _target;
    private Card _AI;
    private Card _nextTarget;
    private AIchangeFace _face;

    private bool MessageIsSent;
    private int lastChoice;


    void Start() {
        _target = Target.GetComponent<Card>();
        _AI = this.gameObject.GetComponent<Card>();
        _nextTarget = nextOne.GetComponent<Card>();
    }

    private void AITurn() {
        if (_AI.getCount() == 0) {
            PlayMakerStatusController.instance.changeNextOne(1);
            return;
        }
        // Once both others are out of cards the round ends, as on the player's turn.
        if (_target.getCount() == 0 && _nextTarget.getCount() == 0) {
            PlayMakerStatusController.instance.isFinish = true;
            PlayMakerStatusController.instance.thisTurnDone = true;
            return;
        }
        PickCard((_target.getCount() != 0) ? _target : _nextTarget, false);
    }

    public void reSetSomeThing() {
        _AI.ReSetCards();
        MessageIsSent = false;
    }

    void Update() {
        // Removes this AI from the round's list once, the first frame the hand is empty.
        if (_AI.getCount() == 0 && !MessageIsSent) {
            PlayMakerStatusController.instance.noCards(gameObject.name);
            MessageIsSent = true;
        }
    }

    /// <summary>
    /// A re-choice (r_c, after a successful skill) takes another card than the last one when there
    /// is more than one. The player's cards are reached for with the hand, whose FSM later calls
    /// realPickCard; another AI's card is taken at once.
    /// </summary>
    public void PickCard(Card target, bool r_c) {
        int choice = Random.Range(0, target.getCount());
        while (r_c && target.getCount() > 1 && choice == lastChoice) {
            choice = Random.Range(0, target.getCount());
        }
        lastChoice = choice;

        if (target.gameObject.tag == "Player") {
            AI_Hand_toPlayer.instance.setTarget(this, choice, target);
            if (!r_c)
                AI_Hand_toPlayer.instance.setHandSprite(HandSprite, HandOrder);
        }
        else {
            RealPickCard(target, choice);
        }
    }

    public void RealPickCard(Card target, int choice) {
        int content = target.getCardContent(choice);
        target.GiveOtherCard(choice);//其他卡片消滅
        _AI.GetOtherCard(content);//拿到消滅卡片的內容
        EffectAudio.instance.Pick_Card_OneShot();

        // With nextOne empty, two seats are skipped so the turn passes over it.
        int interval = (_nextTarget.getCount() == 0) ? 2 : 1;
        PlayMakerStatusController.instance.changeNextOne(interval);
    }

    /// <summary>
    /// The face is the AIchangeFace under the AI placed at this seat's position.
    /// </summary>
    public void AIface_Init() {
        Transform pos = (gameObject.name == "AI_1") ? PlayMakerStatusController.instance.AI_1_Pos :
            PlayMakerStatusController.instance.AI_2_Pos;
        _face = pos.GetChild(0).gameObject.GetComponentInChildren<AIchangeFace>();
        changeFace(0);
    }

    public void changeFace(int index) {
        _face.GetComponent<SpriteRenderer>().sprite = _face.otherFace[index];
    }

    public void FaceChange(bool isDoubt, bool isShake = true) {
        changeFace((isDoubt) ? 1 : 3);
        if (isShake)
            Dialogue.IsShake();
        else
            Dialogue.IsUpdown();
    }

    /// <summary>
    /// Speech line index is localization id 380 + index.
    /// </summary>
    public void skill_success_Speak(int index) {
        DialogueText.text = Utility.Localization.Instance.GetLocalizationDataByID(380 + index);
        Dialogue.gameObject.SetActive(true);
        Dialogue.FadeIn();
    }
}
