/*
 * Keeps a hand as a list of int card contents and mirrors it onto the pooled GameObjects in
 * cardobj, placing them from preset transform arrays for hands of one to six cards. checkCard
 * removes matching contents in pairs, either at once or, when IsRunEffect is set, after both
 * objects play the DestoryCard effect. Update polls its flags in order: isGetCard refreshes and
 * checks at once, resetShow delays the check after a card is given or taken, and updateCardDelay
 * delays the sprite refresh. m_DelaySetPos holds back layout and refreshes while a dissolve runs.
 */
using LandeVex;

using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class Card : MonoBehaviour
{
	[SerializeField]
	private List<int> myCard = new List<int>(6);

	public Sprite[] allCard;

	public List<GameObject> cardobj;

	public bool isGetCard;

	public Transform[] C6_transform;

	public Transform[] C5_transform;

	public Transform[] C4_transform;

	public Transform[] C3_transform;

	public Transform[] C2_transform;

	public Transform C1_transform;

	private bool resetShow;

	private bool updateCardDelay;

	private float timer = 0.6f;

	private float updateDelay = 0.5f;

	private bool thisIsAI;

	private Vector3 CenterLeft = new Vector3(-1f, 0f, 0f);

	private Vector3 SmallSize = new Vector3(2.5f, 7f, 0.2f);

	private Vector3 LargeSize = new Vector3(4f, 7f, 0.2f);

	private bool breakAndCheck = false;

	public float DelayDuration = 1.2f;

	private bool m_DelaySetPos = false;

	private int m_DirtyIndexA;

	private int m_DirtyIndexB;

	public bool IsRunEffect = false;

	private void Awake()
	{
		// Every object not named Player counts as an AI hand and gets the resized colliders in
		// reSetPos.
		thisIsAI = base.gameObject.name != "Player";
	}

	private void isStart()
	{
		// Shuffling first means updateCard assigns sprites in the shuffled order.
		shuffle();
		nowCardShow();
		updateCard();
		reSetPos();
	}

	private void Update()
	{
		if (isGetCard)
		{
			nowCardShow();
			updateCard();
			checkCard();
		}
		// After GetOtherCard or GiveOtherCard, pairs are checked 0.6 seconds later. The sprite
		// refresh follows another 0.5 seconds after that, unless a dissolve is running.
		if (resetShow)
		{
			timer -= Time.deltaTime;
			if (timer < 0f)
			{
				checkCard();
				if (!m_DelaySetPos)
				{
					nowCardShow();
				}
				updateCardDelay = true;
				timer = 0.6f;
				resetShow = false;
			}
		}
		if (updateCardDelay)
		{
			updateDelay -= Time.deltaTime;
			if (updateDelay < 0f && !m_DelaySetPos)
			{
				updateCard();
				updateDelay = 0.5f;
				updateCardDelay = false;
			}
		}
		if (!m_DelaySetPos)
		{
			return;
		}
		// While a pair dissolves, layout waits until either of its two objects stops running the
		// effect, then resumes pair checking through isGetCard.
		DestoryCard dissolveA = cardobj[m_DirtyIndexA].GetComponent<DestoryCard>();
		DestoryCard dissolveB = cardobj[m_DirtyIndexB].GetComponent<DestoryCard>();
		if (!dissolveA.IsRun || !dissolveB.IsRun)
		{
			isGetCard = true;
			reSetPos();
			m_DelaySetPos = false;
			if (updateDelay < 0f)
			{
				updateCard();
				updateDelay = 0.5f;
				updateCardDelay = false;
			}
		}
	}

	public void setCard(int cardNum)
	{
		myCard.Add(cardNum);
	}

	public bool HaveCardByIndex(int Index)
	{
		for (int i = 0; i < myCard.Count; i++)
		{
			if (myCard[i] == Index)
			{
				return true;
			}
		}
		return false;
	}

	private void nowCardShow()
	{
		for (int i = 0; i < cardobj.Count; i++)
		{
			if (i >= myCard.Count)
			{
				cardobj[i].SetActive(false);
			}
			else
			{
				cardobj[i].SetActive(true);
			}
		}
	}

	private void updateCard()
	{
		for (int i = 0; i < myCard.Count; i++)
		{
			// Contents are 1-based: content 1 uses allCard[0], so every content must lie between 1
			// and allCard.Length.
			cardobj[i].gameObject.GetComponent<SpriteRenderer>().sprite = allCard[myCard[i] - 1];
			cardobj[i].gameObject.GetComponent<CardObj>().setInfo(i, myCard[i]);
		}
	}

	private void checkCard()
	{
		breakAndCheck = false;
		// Only one pair is removed per call, because the outer condition stops the scan once a
		// pair is found.
		for (int i = 0; i < myCard.Count - 1 && !breakAndCheck; i++)
		{
			for (int j = i + 1; j < myCard.Count; j++)
			{
				if (myCard[j] == myCard[i])
				{
					int pairValue = myCard[j];
					if (IsRunEffect)
					{
						cardobj[i].GetComponent<DestoryCard>().IsRun = true;
						cardobj[j].GetComponent<DestoryCard>().IsRun = true;
						m_DelaySetPos = true;
						m_DirtyIndexA = i;
						m_DirtyIndexB = j;
					}
					// i holds the first occurrence of this value and j the next one, so removing
					// the first match twice takes out exactly those two entries.
					myCard.Remove(pairValue);
					myCard.Remove(pairValue);
					breakAndCheck = true;
				}
				if (breakAndCheck && !m_DelaySetPos)
				{
					reSetPos();
					break;
				}
				if (breakAndCheck)
				{
					break;
				}
			}
		}
		// Staying true after a removal without the effect makes Update rescan on the next frame,
		// so repeated calls clear all pairs one at a time.
		isGetCard = breakAndCheck && !m_DelaySetPos;
	}

	private void reSetPos()
	{
		// Hand sizes outside 1 to 6 leave positions unchanged, and each layout array must hold at
		// least as many transforms as there are cards.
		switch (myCard.Count)
		{
		case 1:
			cardobj[0].transform.position = C1_transform.transform.position;
			cardobj[0].transform.rotation = C1_transform.transform.rotation;
			if (thisIsAI)
			{
				setBoxColliderSize(0);
			}
			break;
		case 2:
			for (int j = 0; j < myCard.Count; j++)
			{
				cardobj[j].transform.position = C2_transform[j].transform.position;
				cardobj[j].transform.rotation = C2_transform[j].transform.rotation;
				if (thisIsAI)
				{
					setBoxColliderSize(j);
				}
			}
			break;
		case 3:
			for (int k = 0; k < myCard.Count; k++)
			{
				cardobj[k].transform.position = C3_transform[k].transform.position;
				cardobj[k].transform.rotation = C3_transform[k].transform.rotation;
				if (thisIsAI)
				{
					setBoxColliderSize(k);
				}
			}
			break;
		case 4:
			for (int l = 0; l < myCard.Count; l++)
			{
				cardobj[l].transform.position = C4_transform[l].transform.position;
				cardobj[l].transform.rotation = C4_transform[l].transform.rotation;
				if (thisIsAI)
				{
					setBoxColliderSize(l);
				}
			}
			break;
		case 5:
			for (int i = 0; i < myCard.Count; i++)
			{
				cardobj[i].transform.position = C5_transform[i].transform.position;
				cardobj[i].transform.rotation = C5_transform[i].transform.rotation;
				if (thisIsAI)
				{
					setBoxColliderSize(i);
				}
			}
			break;
		case 6:
			for (int m = 0; m < myCard.Count; m++)
			{
				cardobj[m].transform.position = C6_transform[m].transform.position;
				cardobj[m].transform.rotation = C6_transform[m].transform.rotation;
				if (thisIsAI)
				{
					setBoxColliderSize(m);
				}
			}
			break;
		}
	}

	private void setBoxColliderSize(int i)
	{
		// Only the last card gets the full-width collider centred on it; every other card gets a
		// narrower one shifted 1 unit left.
		if (i != myCard.Count - 1)
		{
			cardobj[i].gameObject.GetComponent<BoxCollider>().center = CenterLeft;
			cardobj[i].gameObject.GetComponent<BoxCollider>().size = SmallSize;
		}
		else
		{
			cardobj[i].gameObject.GetComponent<BoxCollider>().center = Vector3.zero;
			cardobj[i].gameObject.GetComponent<BoxCollider>().size = LargeSize;
		}
	}

	public Vector3 getCardPos(int choice)
	{
		Vector3 result = Vector3.zero;
		switch (myCard.Count)
		{
		case 1:
			result = C1_transform.transform.position;
			break;
		case 2:
			result = C2_transform[choice].transform.position;
			break;
		case 3:
			result = C3_transform[choice].transform.position;
			break;
		case 4:
			result = C4_transform[choice].transform.position;
			break;
		case 5:
			result = C5_transform[choice].transform.position;
			break;
		case 6:
			result = C6_transform[choice].transform.position;
			break;
		}
		// The slot is raised by 1.6 and z is fixed at -7. With one card, choice is ignored, and
		// any other count gives (0, 1.6, -7).
		return new Vector3(result.x, result.y + 1.6f, -7f);
	}

	private IEnumerator Update_giveCard_delay(float time)
	{
		yield return new WaitForSeconds(time);
		updateCard();
	}

	public void GetOtherCard(int content)
	{
		myCard.Add(content);
		// cardobj needs at least as many entries as the hand holds after the add.
		cardobj[myCard.Count - 1].SetActive(true);
		updateCard();
		reSetPos();
		resetShow = true;
	}

	public void GiveOtherCard(int num)
	{
		// This removes the first entry equal to the value at num, which is the entry at num unless
		// an equal value sits earlier.
		myCard.Remove(myCard[num]);
		StartCoroutine(Update_giveCard_delay(0.6f));
		reSetPos();
		resetShow = true;
	}

	public int getCount()
	{
		return myCard.Count;
	}

	public void ReSetCards()
	{
		myCard = new List<int>(6);
	}

	public int getCardContent(int no)
	{
		return myCard[no];
	}

	public void shuffle()
	{
		if (myCard.Count < 2)
		{
			return;
		}
		if (myCard.Count == 2)
		{
			// For two cards a coin flip swaps them first; the loop below then still swaps each
			// slot with a random one at or after it.
			if (UnityEngine.Random.Range(0, 2) != 0)
			{
				int value = myCard[0];
				myCard[0] = myCard[1];
				myCard[1] = value;
			}
		}
		for (int i = 0; i < myCard.Count; i++)
		{
			// Range excludes the upper bound, so each slot swaps with itself or with a later slot.
			int index = UnityEngine.Random.Range(i, myCard.Count);
			int value = myCard[i];
			myCard[i] = myCard[index];
			myCard[index] = value;
		}
	}
}
