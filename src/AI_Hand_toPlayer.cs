/*
 * Places an AI's hand sprite over the Card hand on Player and runs a timed skill window against
 * that AI's pick. setHandSprite caches that hand and its start, end and middle positions, so it
 * must run before startSkill. setTarget stores the AI and the picked card, so it must run before
 * skillBtnAffect, reChoice and realPickCard. The window ends either when the 15-second countdown
 * in Update runs out or when skillBtnAffect handles a button, and hand_move_done clears every flag
 * for the next turn.
 */
using System;

using UnityEngine;

public class AI_Hand_toPlayer : MonoBehaviour
{
	private float HaveTime = 15f;

	private float timer = 15f;

	public static AI_Hand_toPlayer instance;

	public GameObject Player;

	private Card _player;

	public Vector3 StartPos;

	public Vector3 EndPos;

	public Vector3 MidPos;

	public Vector3 TargetPos;

	public Vector3 TargetPosDown;

	public bool startToMove;

	public bool skillUsed;

	public bool skillSuccess;

	public bool isPick;

	public bool MoreThanOne;

	public GameObject skillTable;

	private bool player_Use_skill;

	private AIcontroller nowUseAI;

	private int _choice;

	private Card _choiceToPick;

	private SpriteRenderer _AI_Hand;

	private void Awake()
	{
		// A second instance destroys its own GameObject, so only the first one keeps the static
		// reference and loads DiffucultyData.
		if (instance != null && instance != this)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
		else
		{
			instance = this;
			DiffucultyData.Instance.load();
		}
	}

	private void Update()
	{
		if (player_Use_skill)
		{
			timer -= Time.deltaTime;
			// When the countdown passes zero with no button pressed, the window closes and counts
			// as used, and skillSuccess keeps its previous value.
			if (timer < 0f)
			{
				skillTable.SetActive(false);
				skillUsed = true;
				player_Use_skill = false;
				Clock.instance.StopClock();
			}
		}
	}

	private void getPlayerNowCards()
	{
		_player = Player.GetComponent<Card>();
		int count = _player.getCount();
		Vector3 cardPos = _player.getCardPos(0);
		StartPos = new Vector3(cardPos.x - 1.1f, cardPos.y, cardPos.z);
		cardPos = _player.getCardPos(count - 1);
		EndPos = new Vector3(cardPos.x + 0.2f, cardPos.y, cardPos.z);
		cardPos = _player.getCardPos(count / 2);
		MidPos = new Vector3(cardPos.x - 0.7f, cardPos.y, cardPos.z);
	}

	public void setHandSprite(Sprite _hand, int orderLayer)
	{
		_AI_Hand = base.gameObject.GetComponent<SpriteRenderer>();
		_AI_Hand.sprite = _hand;
		_AI_Hand.sortingOrder = orderLayer;
		getPlayerNowCards();
		startToMove = true;
	}

	public void setTarget(AIcontroller AI, int choice, Card _pickTarget)
	{
		nowUseAI = AI;
		_choice = choice;
		_choiceToPick = _pickTarget;
		Vector3 cardPos = _pickTarget.getCardPos(choice);
		// The offset shrinks toward the hand's last card. With 4 cards, choice 0 gives 0.3 +
		// 0.5/3·3 = 0.8, choice 1 about 0.63 and choice 3 gives 0.3, while a single card uses 0.5.
		float offset = (_pickTarget.getCount() <= 1) ? 0.5f : 0.3f + 0.5f / (_pickTarget.getCount() - 1) * (_pickTarget.getCount() - (choice + 1));
		TargetPos = new Vector3(cardPos.x - offset, cardPos.y, -7f);
		TargetPosDown = new Vector3(TargetPos.x, TargetPos.y - 0.3f, -7f);
	}

	public void reChoice()
	{
		nowUseAI.PickCard(_choiceToPick, r_c: true);
		nowUseAI.skill_success_Speak(0);
		nowUseAI.FaceChange(isDoubt: false);
	}

	public void skillBtnAffect(int skill_no)
	{
		int rate = 0;
		// With PlayDLC the level is fixed at 23 rather than winCount. The object named AI_1 reads
		// one row lower, so winCount 5 gives row 4 for it and row 5 for the other AI.
		int level = UserData.UserDataHelper.Instatce.PlayDLC ? 23 : UserData.UserDataHelper.Instatce.winCount;
		int row = (nowUseAI.gameObject.name == "AI_1") ? (level - 1) : level;
		switch (skill_no)
		{
		case 0:
			rate = DiffucultyData.Instance.getDiffData(row).Doubt;
			break;
		case 1:
			rate = DiffucultyData.Instance.getDiffData(row).Nervous;
			break;
		case 2:
			rate = DiffucultyData.Instance.getDiffData(row).Snirk;
			break;
		}
		// Integer Range excludes the upper bound, so roll runs from 1 to 100 and a rate of 30
		// succeeds on 30 of those values. A rate of 0, or a skill_no other than 0 to 2, always
		// fails.
		int roll = UnityEngine.Random.Range(1, 101);
		bool success = rate != 0 && roll <= rate;
		if (success)
		{
			reChoice();
		}
		else
		{
			nowUseAI.skill_success_Speak(1);
			nowUseAI.FaceChange(isDoubt: true);
		}
		skillSuccess = success;
		skillUsed = true;
		Clock.instance.StopClock();
	}

	public void resetTimer()
	{
		timer = HaveTime;
	}

	private void realPickCard()
	{
		nowUseAI.RealPickCard(_choiceToPick, _choice);
	}

	private void startSkill()
	{
		// The window opens only if fewer than three skills were used, the hand holds at least two
		// cards and one of them has content 8. Otherwise the step is marked used at once.
		if (PlayMakerStatusController.instance.skill_used_count < 3 && _player.getCount() >= 2 && checkHaveGhostCard())
		{
			Clock.instance.StartClock();
			skillTable.SetActive(true);
			resetTimer();
			player_Use_skill = true;
		}
		else
		{
			skillUsed = true;
		}
	}

	private void hand_move_done()
	{
		player_Use_skill = false;
		skillUsed = false;
		startToMove = false;
		skillSuccess = false;
		MoreThanOne = false;
	}

	private bool checkHaveGhostCard()
	{
		bool result = false;
		for (int i = 0; i < _player.getCount(); i++)
		{
			if (_player.getCardContent(i) == 8)
			{
				result = true;
				break;
			}
		}
		return result;
	}

	private void checkPlayerHasCards()
	{
		MoreThanOne = _player.getCount() > 1;
		if (!MoreThanOne)
		{
			skillUsed = true;
		}
	}
}
