/*
 * Drives the human player's turn in the card-drawing game. While myTurn is set by PlayerTurn,
 * Update raises a clicked card of the current opponent, a second click on the same card takes it,
 * and a 15-second timer takes a random card instead. The opponent starts as Target and switches to
 * nextOne once Target is empty, which changeTarget and targetTag track. Each pick moves the card
 * through GiveOtherCard and GetOtherCard, changes the AI's face, then passes the turn to
 * PlayMakerStatusController. Raising a card also shows an AI face picked per card from the
 * difficulty weights. reSetSomeThing restores position and state between rounds.
 */
using UnityEngine;
using System.Collections.Generic;

public class Player : MonoBehaviour {
    public UI.HeartFsmManager HeartFsmMag;

    
    public GameObject Target;
    public GameObject nextOne;

    private GameObject hitGameObj;


    private Card _target;
    private Card _player;
    private Card _nextTarget;


    private AIcontroller _targetAI;
    private AIcontroller _nextTargetAI;

    private Vector3 _thisPos;
    private bool isMoveOut = false;
    private bool isHit = false;
    private bool myTurn = false;
    private bool MessageIsSent;
    private bool ChoiceInit = false;
    private bool clock_active = false;

    /// <summary>
    /// Turn length in seconds. timer counts down from it and is refilled after each pick.
    /// </summary>
    private float HaveTime = 15.0f;
    private float timer = 15.0f;
    /// <summary>
    /// Tag of the cards that can be clicked: "AI_2" while the target is Target, and "AI_1" once it
    /// has switched to nextOne.
    /// </summary>
    private string targetTag = "AI_2";
    public bool changeTarget = false;

    /// <summary>
    /// One face index per card position of the current opponent. It is rebuilt whenever ChoiceInit
    /// is false.
    /// </summary>
    List<int> choiceFace = new List<int>();


    void Start() {
        _target = Target.GetComponent<Card>();

        _player = this.gameObject.GetComponent<Card>();
        _nextTarget = nextOne.GetComponent<Card>();
        _targetAI = _target.GetComponent<AIcontroller>();
        _nextTargetAI = nextOne.GetComponent<AIcontroller>();

        _thisPos = this.transform.localPosition;
        _player.shuffle();
    }

    private void PlayerTurn() {

        if (!changeTarget)
        {
            // If Target is already empty, the turn starts on nextOne. A switch made earlier is
            // never undone here.
            changeTarget = (_target.getCount() == 0) ? true : false;
            targetTag = (changeTarget) ? "AI_1" : "AI_2";
        }
        myTurn = true;

    }

    public void reSetSomeThing() {
        isMoveOut = false;
        ChoiceInit = false;
        this.transform.localPosition = _thisPos;
        myTurn = false;
        changeTarget = false;
        _player.ReSetCards();
        targetTag = "AI_2";
        MessageIsSent = false;


    }


    void Update() {
        // An empty hand is reported only once per round; reSetSomeThing clears MessageIsSent.
        if (_player.getCount() == 0 && !MessageIsSent){
            PlayMakerStatusController.instance.noCards("player");
            MessageIsSent = true;
        }

        if (myTurn) {
            if (_player.getCount() == 0) {
                PlayMakerStatusController.instance.changeNextOne(1);
                myTurn = false;
                timer = HaveTime;
            }
            if (_target.getCount() == 0 && !changeTarget) { 
                changeTarget = true;
                // Clearing ChoiceInit makes switchface build new faces for the new opponent.
                ChoiceInit = false;
                targetTag = "AI_1";
                
            }
            // With both opponents empty, the round's turn ends.
            if (_target.getCount() == 0 && _nextTarget.getCount() == 0) {
                PlayMakerStatusController.instance.isFinish = true;
                PlayMakerStatusController.instance.thisTurnDone = true;
                myTurn = false;
                timer = HaveTime;
            }
            else if (!clock_active)
            {
                // The clock is started once per turn; StopClocksAndReset clears clock_active.
                Clock.instance.StartClock();
                clock_active = true;
            }



            timer -= Time.deltaTime;
            // On timeout a random card is taken from the current opponent. Passing false means
            // Clock.StopClock is not called on this path.
            if (timer <= 0.0f) {

                if (!changeTarget)
                    RandPickCard(_target, _targetAI);
                else
                    RandPickCard(_nextTarget, _nextTargetAI);

                // An interval of 2 skips nextOne's seat when it has no cards left.
                int interval = (_nextTarget.getCount() == 0) ? 2 : 1;
                StopClocksAndReset(false);
                PlayMakerStatusController.instance.changeNextOne(interval);
            }


            // The hand drops by 1 while it is the player's turn, if an opponent has cards, and rises
            // again after only if it dropped, so both moves match.
            if (!isMoveOut) {
                isMoveOut = true;
                if (_target.getCount() != 0 || _nextTarget.getCount() != 0) {
                    transform.localPosition = new Vector3(this.transform.localPosition.x,
                        this.transform.localPosition.y - 1.0f, this.transform.localPosition.z);
                }
            }

            //玩家抽牌
            if (Input.GetMouseButtonDown(0)) {
                var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                // The ray reaches up to 1000 units. On a miss, hit keeps a null collider and the
                // click is ignored.
                Physics.Raycast(ray, out hit, 1000);
                if (hit.collider != null) {

                    if (isHit && (hit.collider.gameObject == hitGameObj)) {
                        // A second click on the already raised card takes it. Card_num is the key
                        // given to GiveOtherCard, and Card_content goes to the player.
                        int hitNum = hitGameObj.GetComponent<CardObj>().Card_num;
                        int hitContent = hitGameObj.GetComponent<CardObj>().Card_content;
                        hitGameObj.GetComponent<makeCardAlpha>().that_ItAlpha();

                        if (!changeTarget)
                            PickCard(_target, _targetAI, hitNum, hitContent);
                        else
                            PickCard(_nextTarget, _nextTargetAI, hitNum, hitContent);

                        int interval = (_nextTarget.getCount() == 0) ? 2 : 1;
                        StopClocksAndReset(true);
                        PlayMakerStatusController.instance.changeNextOne(interval);

                    }
                    else if (isHit && (hit.collider.gameObject != hitGameObj) && (hit.collider.tag == targetTag))
                    {
                        hitGameObj.transform.localPosition = new Vector3(hitGameObj.transform.localPosition.x,
                            hitGameObj.transform.localPosition.y - 0.5f, hitGameObj.transform.localPosition.z);
                        hitGameObj = hit.collider.gameObject;
                        hitGameObj.transform.localPosition = new Vector3(hitGameObj.transform.localPosition.x,
                            hitGameObj.transform.localPosition.y + 0.5f, hitGameObj.transform.localPosition.z);
                        switchface(hitGameObj.GetComponent<CardObj>().Card_num);

                        if (!changeTarget)
                        {
                            _targetAI.skill_success_Speak((UserData.UserDataHelper.Instatce.PlayDLC) ? Random.Range(0, 3) + 4 : 
                                Random.Range(0, 5) + 4);
                        }
                        else
                        {
                            _nextTargetAI.skill_success_Speak((UserData.UserDataHelper.Instatce.PlayDLC) ? Random.Range(0, 3) + 4 : 
                                Random.Range(0, 5) + 4);
                        }
                    }
                    else if (!isHit && (hit.collider.tag == targetTag))
                    {
                        // The first click only selects a card when its tag matches the current
                        // target.
                        hitGameObj = hit.collider.gameObject;
                        isHit = true;
                        hitGameObj.transform.localPosition = new Vector3(hitGameObj.transform.localPosition.x,
                            hitGameObj.transform.localPosition.y + 0.5f, hitGameObj.transform.localPosition.z);
                        switchface(hitGameObj.GetComponent<CardObj>().Card_num);
                    }
                }
                
            }

            
        }
        else {
            if (isMoveOut) {
                isMoveOut = false;
                // The hand is raised only while it sits below its start position, so it undoes the
                // 1-unit drop and nothing more.
                if(this.transform.localPosition.y < _thisPos.y)
                { 
                    transform.localPosition = new Vector3(this.transform.localPosition.x, 
                        this.transform.localPosition.y + 1.0f, this.transform.localPosition.z);
                }
            }
        }

        //消滅我皆有的機制
        if (HeartFsmMag != null)
        {
            if (_player.getCount() >= 1)
            {
                // The heart shrinks to half size when the player holds card 8, or when at most
                // three cards remain in total, for example 1 + 1 + 1.
                if (_player.HaveCardByIndex(8) || (_player.getCount() + _target.getCount() + _nextTarget.getCount() <= 3))
                {
                    HeartFsmMag.SetHeartScale(0.5f);
                }
                else
                {
                    HeartFsmMag.SetHeartScale(1f);
                }

            }
            else
            {
                HeartFsmMag.SetHeartScale(1f);
            }
        }
    }

    private void PlayerGetGhost(AIcontroller AI) {
        AI.FaceChange(true, false);
    }
    private void PlayerNotGetGhost(AIcontroller AI) {
        // Face 2 is used in DLC play, face 4 under 10 wins, and face 0 otherwise.
        AI.changeFace((UserData.UserDataHelper.Instatce.PlayDLC) ? 2 :(UserData.UserDataHelper.Instatce.winCount < 10) ? 4 : 0);
    }

    private void StopClocksAndReset(bool stop)
    {
        timer = HaveTime;
        ChoiceInit = false;
        isHit = false;
        myTurn = false;
        clock_active = false;

        // Only a click-made pick stops the clock; the timeout path leaves it running.
        if (stop) { Clock.instance.StopClock(); }
    }

    private void RandPickCard(Card target, AIcontroller targetAI) {
        int index = UnityEngine.Random.Range(0, target.getCount());
        // The content is read before GiveOtherCard, so the value handed to the player is the card
        // being taken.
        int content = target.getCardContent(index);
        target.cardobj[index].GetComponent<makeCardAlpha>().that_ItAlpha();
        target.GiveOtherCard(index);//其他卡片消滅
        _player.GetOtherCard(content);//拿到消滅卡片的內容
        EffectAudio.instance.Pick_Card_OneShot();
        // The switch to nextOne happens here only for content 8. A different card that empties the
        // target is caught in Update by the getCount check on the next frame.
        if (content == 8){
            PlayerGetGhost(targetAI);
            if (target.getCount() == 0) 
            {
                changeTarget = true;
                targetTag = "AI_1";
            }
        }
    }


    private void PickCard(Card target, AIcontroller targetAI, int key, int content) {
        // key is the clicked card's Card_num, and content is what the player receives.
        target.GiveOtherCard(key);//其他卡片消滅
        _player.GetOtherCard(content);//拿到消滅卡片的內容
        EffectAudio.instance.Pick_Card_OneShot();
        if (content == 8)
        {
            PlayerGetGhost(targetAI);
            return;
        }
        else
        {
            if (target.getCount() != 0)
            {
                PlayerNotGetGhost(targetAI);
                return;
            }
            else
            { //消滅玩家時
                // When a non-8 card empties the target, it gets the same face change as content 8
                // and the turn moves on to nextOne.
                PlayerGetGhost(targetAI);
                changeTarget = true;
                targetTag = "AI_1";
            }
        }
    }

    /// <summary>
    /// One face per card, picked with the level's weights: GCA for card 8, CCA for the rest. A roll
    /// of 1 to 100 picks the first j whose running sum reaches it.
    /// </summary>
    private void choiceFaceInit(int AInum, Card target) {
        // AInum selects the difficulty entry. For example, with CCA {50, 30, 20} a roll of 65
        // passes 50, reaches 80 and gives face 1.
        List<int> GCA = DiffucultyData.Instance.getDiffData(AInum).getGCA();
        List<int> CCA = DiffucultyData.Instance.getDiffData(AInum).getCCA();
        choiceFace.Clear();
        for (int i = 0; i < target.getCount(); i++) {

            //如果今天不是鬼牌
            if (target.getCardContent(i) != 8) {
                int rand = UnityEngine.Random.Range(1, 101);
                int sum = 0;
                for (int j = 0; j < CCA.Count; j++) {
                    sum += CCA[j];
                    // A roll equal to the running sum picks that face, so a roll of 100 still
                    // adds one.
                    if (rand <= sum) {
                        choiceFace.Add(j);
                        break;
                    }
                }
            }
            else {//是鬼牌
                int rand = UnityEngine.Random.Range(1, 101);
                int sum = 0;
                for (int j = 0; j < GCA.Count; j++) {
                    sum += GCA[j];
                    if (rand <= sum) {
                        choiceFace.Add(j);
                        break;
                    }
                }
            }
        }
    }

    private void switchface(int cardNo) {
        if (!changeTarget) { //沒有換個過
            if (!ChoiceInit) {
                // The first opponent uses difficulty winCount, or 23 in DLC play. The second uses
                // winCount - 1, or 22.
                choiceFaceInit((UserData.UserDataHelper.Instatce.PlayDLC) ? 23 :
                    UserData.UserDataHelper.Instatce.winCount, _target);
                ChoiceInit = true;
            }
            // A card number past the end of the built list falls back to face 0.
            _targetAI.changeFace((cardNo < choiceFace.Count) ? choiceFace[cardNo] : 0);
        }
        else {
            if (!ChoiceInit) {
                choiceFaceInit((UserData.UserDataHelper.Instatce.PlayDLC) ? 22 : 
                    UserData.UserDataHelper.Instatce.winCount - 1, _nextTarget);
                ChoiceInit = true;
            }
            _nextTargetAI.changeFace((cardNo < choiceFace.Count) ? choiceFace[cardNo] : 0);
        }
    }
}
