/*
 * A singleton that holds the round and match state shared with PlayMaker FSMs and other scripts:
 * whose turn it is, who still holds cards, each side's remaining lives and the skill-button state.
 * Init spawns the two AI opponents chosen from the win count, then asks GM to deal. A round starts
 * with choiceStart, which resets the card-holder list and the skill buttons, and turns then
 * advance through changeNextOne. AI_Lose, Player_Lose or thisTurnIsDone take a life, and
 * CheckFinish sets isFinal once the player or both AIs are out. Scene changes go through GameOver,
 * Ending, NextLevel and ToMenu.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayMakerStatusController : MonoBehaviour {
    /// <summary>
    /// Set in Awake. A later copy destroys its own GameObject, so the first instance stays.
    /// </summary>
    public  static PlayMakerStatusController instance;
    private GM                               _gm;

    #region 遊戲變數
    [Header("GameStatus")]
    public bool isPlayer;
    public bool isAI_1;
    public bool isFinish;
    public bool thisTurnDone;
    public bool isFinal;
    public bool isStart;
    public bool conversationDone;
    public bool WinTheGame;
    public bool roundWin;
    public bool gameComplete;
    public GameObject nextUI;
    #endregion

    #region 生命變數
    /// <summary>
    /// Each side starts with 2 lives. The remaining count after a loss is also the index of the
    /// icon to hide, so each LifePoint array needs at least 2 entries.
    /// </summary>
    private int playerLifes     = 2;
    private int AI_1_Lifes      = 2;
    private int AI_2_Lifes      = 2;

    [Header("WinPoint")]
    [Header("-----------------------")]
    public GameObject[] playerLifePoint;
    public GameObject[] AI_1_LifePoint;
    public GameObject[] AI_2_LifePoint;
    
    /// <summary>
    /// Holds the names "player", "AI_1" and "AI_2" of those still in the round. Index 0 is read as
    /// the round's loser by thisTurnIsDone and roundWinLose.
    /// </summary>
    List<string> haveCardList   = new List<string>();
    #endregion

    #region AI_Faces && startPos
    [Header("All_AI_And_CreatePos")]
    [Header("-----------------------")]
    
    public GameObject[] allAI;
    public Transform AI_1_Pos;
    public Transform AI_2_Pos;
    #endregion

    #region Skill
    [Header("Skills")]
    [Header("-----------------------")]

    public Sprite[]     _skillEffect;
    public Image        _skillShow;
    public GameObject[] _skillBtns;
    public Text[]       _skillText;
    public GameObject[] _skillLocks;
    public GameObject   _skillTable;
    public int          skill_used_count;


    /// <summary>
    /// reset_SkillBtns indexes this by button, so _skillBtns can have at most three entries.
    /// </summary>
    Color[]             skillColors = { Color.red, Color.green, Color.blue };
    #endregion

    public Material[]   AIs_Mask;
    /// <summary>
    /// Seat number as used by switchTurn: 0 is the player, 1 is AI_1, 2 is AI_2.
    /// </summary>
    private int now_main_player;


    /// <summary>
    /// Set when AI_Lose or Player_Lose has already taken a life this round, so thisTurnIsDone does
    /// not take a second one.
    /// </summary>
    private bool Track = false;
    public PlayMakerFSM LeftBloodFsm;
    public PlayMakerFSM RightBloodFsm;


    public UI.HeartFsmManager HeartFsmMag;

    #region -- method --

    public void Init()
    {
        // setAI_style must run first because it is where _gm is looked up.
        setAI_style();
        foreach (GameObject ai in GameObject.FindGameObjectsWithTag("AIs"))
        {
            ai.GetComponent<AIcontroller>().AIface_Init();
        }

        if (_gm != null)
        {
            _gm.newCard();
            _gm.ShareCard();
        }
    }

    private void Awake(){

        if (instance != null && instance != this){
            Destroy(gameObject);
            return;
        }
        instance = this;
    }

    private void setAI_style() {
        // Two wins make one level, and DLC play uses level 11. For example, winCount 5 gives level
        // 2, so n1 = 4 and n2 = 5 pick the fifth and sixth prefabs in allAI.
        int level = (UserData.UserDataHelper.Instatce.PlayDLC) ? 11 : UserData.UserDataHelper.Instatce.winCount / 2;
        _gm = GameObject.FindGameObjectWithTag("GM").GetComponent<GM>();

        int n1 = level * 2;
        int n2 = n1 + 1;

        // Integer division only gives -1 for a winCount of -2 or -3; in that case prefabs 0 and 2
        // are used instead.
        if (level == -1)
        {
            n1 = 0;
            n2 = 2;
        }
     
        // Both masks go back to white before they are handed to the new AIs.
        AIs_Mask[0].color = AIs_Mask[1].color = Color.white;
        GameObject ai1 = Instantiate(allAI[n1], AI_1_Pos.position, Quaternion.identity) as GameObject;

        ai1.transform.SetParent(AI_1_Pos);
        ai1.GetComponent<SpriteRenderer>().material = AIs_Mask[0];
        // A child sprite gets the same material, so it follows the mask colour of its parent.
        if (ai1.transform.childCount != 0)
        {
            ai1.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().material = ai1.GetComponent<SpriteRenderer>().material;
        }

        GameObject ai2 = Instantiate(allAI[n2], AI_2_Pos.position, Quaternion.identity) as GameObject;
        ai2.transform.SetParent(AI_2_Pos);
        ai2.GetComponent<SpriteRenderer>().material = AIs_Mask[1];
        if (ai2.transform.childCount != 0)
        {
            ai2.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().material = ai2.GetComponent<SpriteRenderer>().material;
        }

        for (int i = 0; i < 4; i++) {
            // Localization IDs 375 to 378 fill the four skill texts. The literal two-character
            // "\n" sequences are turned into real line breaks.
            _skillText[i].text = Utility.Localization.Instance.GetLocalizationDataByID(375 + i).Replace("\\n", Environment.NewLine);
        }
        // Negating the x scale mirrors the second AI so it faces the other way. y and z are set to
        // 1.5 whatever they were before.
        ai2.transform.localScale = new Vector3(-ai2.transform.localScale.x , 1.5f,1.5f);
    }


    /// <summary>
    /// 可以參與搶牌的人
    /// </summary>
    private void resetList() {
        haveCardList.Clear();

        // The player is always added first, and each AI is added only while it has lives left.
        haveCardList.Add("player");
        if (AI_1_Lifes != 0) haveCardList.Add("AI_1");
        if (AI_2_Lifes != 0) haveCardList.Add("AI_2");

    }

    public void changeNextOne(int Interval) {
        if (Interval > 3 || Interval < 0) return;
        // The seat wraps around three places. For example, seat 2 with interval 2 gives 4, which
        // becomes 1, and an interval of 3 returns to the same seat.
        now_main_player = (now_main_player + Interval) >= 3 ?
            (now_main_player + Interval) - 3 : (now_main_player + Interval);
       
        switchTurn(now_main_player);
        isFinish = true;
    }

    public void noCards(string name) {
        haveCardList.Remove(name);
    }
    #endregion
    #region private method
    private void thisTurnIsDone(){
        // haveCardList[0] is the loser. Because "player" is added first, the player loses unless
        // noCards has removed that entry.
        if (!Track)
            LoseAndSubLife(haveCardList[0]);
        CheckFinish();
    }

    private void LoseAndSubLife(string name) {
        switch (name){
            case "player":
                // With 2 lives, the count drops to 1 and icon 1 is hidden.
                playerLifes--;
                playerLifePoint[playerLifes].SetActive(false);
                break;
            case "AI_1":
                // AI lives stop at 0, so a repeated loss keeps hiding icon 0.
                AI_1_Lifes = (AI_1_Lifes - 1) < 0 ? 0 : AI_1_Lifes - 1;
                AI_1_LifePoint[AI_1_Lifes].SetActive(false);
                if (AI_1_Lifes == 0)
                {
                    // An AI that reaches zero lives is reported to GM, with the argument 1 for
                    // AI_1 and 0 for AI_2.
                    _gm.anotherAI_alive(1);
                }
                break;
            case "AI_2":
                AI_2_Lifes = (AI_2_Lifes - 1) < 0 ? 0 : AI_2_Lifes - 1;
                AI_2_LifePoint[AI_2_Lifes].SetActive(false);
                if (AI_2_Lifes == 0)
                {
                    _gm.anotherAI_alive(0);
                }
                break;
            default:
                Debug.Log("InputError");
                break;
        }
    }

    
    #endregion
    #region state

    private void roundWinLose() {
        // The round counts as won whenever someone other than the player is first in the list.
        if (haveCardList[0] == "player") roundWin = false;
        else roundWin = true;
       
    }
    private void CheckFinish() {
        if (playerLifes == 0 || (AI_1_Lifes == 0 && AI_2_Lifes == 0))
            isFinal = true;
    }
    private void WinOrLose() {
        if (AI_1_Lifes <= 0 && AI_2_Lifes <= 0){
            WinTheGame = true;
            UserData.UserDataHelper.Instatce.playerWin(1);
            // The achievement level is read after playerWin has recorded the win.
            Achievement.GooglePlayAchi.Instance.unlockByLevel(UserData.UserDataHelper.Instatce.winCount / 2);
        }
    }

    private void all_Level_Finish() {
        // This needs strictly more than 21 wins, and it never applies in DLC play.
        if (UserData.UserDataHelper.Instatce.winCount > 21 && !UserData.UserDataHelper.Instatce.PlayDLC)
        {
            UserData.UserDataHelper.Instatce.theMaxWinCount();
            Achievement.GooglePlayAchi.Instance.UnlockAchi("ACHIEVEMENT_ID_PLACEHOLDER");
            gameComplete = true;
        }
        else {
            gameComplete = false;
        }
    }

    private void notFinish(){
        isFinish = false;
    }

    /// <summary>
    /// 當輪的開始
    /// </summary>
    /// <param name="choice"></param>
    public void choiceStart(int choice){
        // The seat is chosen first, then the per-round state is cleared. Resetting Track lets
        // thisTurnIsDone take a life again.
        switchTurn(choice);
        isFinish = false;
        thisTurnDone = false;
        resetList();
        reset_SkillBtns();
        Track = false;
    }
    public void switchTurn(int value){
        // Only two flags exist: AI_2's turn is shown by both being false. Case 0 leaves isAI_1 as
        // it was, and any other value is still stored as the seat.
        switch (value){
            case 0:
                isPlayer = true;
                break;
            case 1:
                isPlayer = false;
                isAI_1 = true;
                break;
            case 2:
                isPlayer = false;
                isAI_1 = false;
                break;
            default:
                break;
        }

        now_main_player = value;
        
    }
    #endregion

    #region  skill
    /// <summary>
    /// 點到技能以後
    /// </summary>
    /// <param name="num"></param>
    public void Skill_Btns(int num) {
        // num indexes _skillEffect, _skillBtns, _skillText and _skillLocks in parallel. The button
        // stays greyed and disabled until reset_SkillBtns.
        _skillShow.sprite = _skillEffect[num];
        _skillShow.gameObject.SetActive(true);
        _skillBtns[num].GetComponent<Button>().enabled = false;
        _skillBtns[num].GetComponent<Image>().color = Color.gray;
        _skillText[num].color = Color.black;
        _skillLocks[num].SetActive(true);
        _skillTable.SetActive(false);
        AI_Hand_toPlayer.instance.resetTimer();
        AI_Hand_toPlayer.instance.skillBtnAffect(num);
        skill_used_count++;
        EffectAudio.instance.skill_Success();
    }

    public void cancelBtn(){
        _skillTable.SetActive(false);
        AI_Hand_toPlayer.instance.resetTimer();
        AI_Hand_toPlayer.instance.skillUsed = true;
        Clock.instance.StopClock();
    }

    /// <summary>
    /// 結束Skill顯示圖
    /// </summary>
    private void close_skill_Effect(){
        _skillShow.gameObject.SetActive(false);
    }

    /// <summary>
    /// reset Skill status
    /// </summary>
    private void reset_SkillBtns(){
        // Restores every button to its colour, unlocked and clickable, and clears the use count
        // for the new round.
        for (int i = 0; i < _skillBtns.Length; i++){
            _skillBtns[i].GetComponent<Image>().color = skillColors[i];
            _skillText[i].color = Color.white;
            _skillLocks[i].SetActive(false);
            _skillBtns[i].GetComponent<Button>().enabled = true;
        }
        skill_used_count = 0;
    }

    #endregion
    #region getNumber
    public void AI_Lose(int no) {
        isFinish = true;
        // no must be 1 or 2 to form "AI_1" or "AI_2". Any other value reaches the default branch
        // and only logs.
        LoseAndSubLife("AI_" + no);
        thisTurnDone = true;
        // Track stops thisTurnIsDone from taking a second life for the same round.
        Track = true;
    }

    public void Player_Lose() {
        isFinish = true;
        LoseAndSubLife("player");
        thisTurnDone = true;
        Track = true;
    }
    #endregion
    #region 轉場

    private void GameOver() {
        Application.LoadLevel("GameOver");
    }

    private void Ending() {
        Application.LoadLevel("Win");
    }

    public void NextLevel() {
        // DLC play always reloads MainGame with the final flag set. Otherwise an even winCount
        // such as 4 loads MainGame and an odd one such as 5 loads Chapter.
        if (UserData.UserDataHelper.Instatce.PlayDLC)
        {
            UserData.UserDataHelper.Instatce.ShowDLCFinal = true;
            Application.LoadLevel("MainGame");

        }
        else if (UserData.UserDataHelper.Instatce.winCount % 2 == 0) 
            Application.LoadLevel("MainGame");
        else if (UserData.UserDataHelper.Instatce.winCount % 2 != 0) 
            Application.LoadLevel("Chapter");

        
            
    }

    public void ToMenu() {
        UserData.UserDataHelper.Instatce.saveLevel();
        Application.LoadLevel("Menu");
    }
    #endregion

    public bool check_AI_alive(int index) {
        return _gm.isAI_alive(index);
          
    }

    public void ShowOne2OneEffect()
    {
        // A count of 2 means one AI is out. The right blood effect plays when getAliveAI returns
        // 0, and the left one plays otherwise.
        if (LifeCount() <= 2)
        {
            if (getAliveAI() == 0)
            {
                if (RightBloodFsm != null)
                    RightBloodFsm.SendEvent("Begin");
            }
            else
            {
                if (LeftBloodFsm != null)
                    LeftBloodFsm.SendEvent("Begin");
            }
        }
        if(HeartFsmMag != null)
            HeartFsmMag.TriggerFsms();
    }

    public void StopOne2OneEffect()
    {
        if (HeartFsmMag != null)
            HeartFsmMag.Stop();
    }

    public int LifeCount()
    {
        // Three people are at the table, or two once GM reports that one AI is dead.
        if (_gm.one_AI_isDie)
            return 2;

        return 3;
    }

    public int getAliveAI (){
        return _gm.getAliveAI();
    }
}
