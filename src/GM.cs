/*
 * Builds a pack of card contents and deals it to the player and the two AI hands; newCard must run
 * before ShareCard, as in newRound. In random mode with both AIs, contents 1 to 7 twice each plus
 * one 8 are dealt in turn. Once anotherAI_alive marks one AI out, four shuffled values plus 8 go
 * to the two remaining hands. Otherwise contents 1 to 7 are shuffled and dealt through the fixed
 * index rows in package.
 */
using System.Collections.Generic;

using UnityEngine;

public class GM : MonoBehaviour
{
	private GameObject player;

	private GameObject[] AI;

	private int alive_AI;

	public bool one_AI_isDie;

	private List<int> pack = new List<int>();

	private List<int> allCardNum = new List<int> { 1, 2, 3, 4, 5, 6, 7 };

	/// <summary>
	/// Each row picks five of the eight pack indices. Across the three rows, indices 0 to 6 appear
	/// twice and index 7, the 8 added last, appears once, so every pairable value lands in two
	/// hands.
	/// </summary>
	private List<int[]> package = new List<int[]>
	{
		new int[5] { 0, 1, 2, 3, 4 },
		new int[5] { 3, 4, 5, 6, 7 },
		new int[5] { 0, 1, 2, 5, 6 }
	};

	private Card[] AIs = new Card[2];

	public bool real_RandomMode = true;

	private void Awake()
	{
		player = GameObject.FindGameObjectWithTag("Player");
		AI = GameObject.FindGameObjectsWithTag("AIs");
		for (int i = 0; i < 2; i++)
		{
			AIs[i] = AI[i].GetComponent<Card>();
		}
		newCard();
	}

	public void newCard()
	{
		pack.Clear();
		if (real_RandomMode)
		{
			if (!one_AI_isDie)
			{
				for (int i = 0; i < 7; i++)
				{
					pack.Add(allCardNum[i]);
					pack.Add(allCardNum[i]);
				}
				pack.Add(8);
				shuffle(pack);
				return;
			}
			shuffle(allCardNum);
			for (int j = 0; j < 4; j++)
			{
				pack.Add(allCardNum[j]);
			}
			pack.Add(8);
		}
		else
		{
			shuffle(allCardNum);
			for (int k = 0; k < 7; k++)
			{
				pack.Add(allCardNum[k]);
			}
			pack.Add(8);
		}
	}

	private void OnApplicationQuit()
	{
		if (UserData.UserDataHelper.Instatce.winCount > 21)
		{
			UserData.UserDataHelper.Instatce.theMaxWinCount();
		}
		UserData.UserDataHelper.Instatce.saveLevel();
	}

	public void shuffle(List<int> list)
	{
		for (int i = 0; i < list.Count; i++)
		{
			// Each position swaps with an index chosen from the whole list.
			int index = Random.Range(0, list.Count);
			int value = list[i];
			list[i] = list[index];
			list[index] = value;
		}
	}

	public void ShareCard()
	{
		Card playerCard = player.GetComponent<Card>();
		if (real_RandomMode)
		{
			if (!one_AI_isDie)
			{
				// Dealing 15 cards by i % 3 gives each of the three hands five.
				for (int i = 0; i < pack.Count; i++)
				{
					switch (i % 3)
					{
					case 0:
						playerCard.setCard(pack[i]);
						break;
					case 1:
						AIs[0].setCard(pack[i]);
						break;
					case 2:
						AIs[1].setCard(pack[i]);
						break;
					}
				}
				return;
			}
			for (int j = 0; j < 2; j++)
			{
				for (int k = 0; k < 4; k++)
				{
					switch (j)
					{
					case 0:
						playerCard.setCard(pack[k]);
						break;
					case 1:
						AIs[alive_AI].setCard(pack[k]);
						break;
					}
				}
			}
			// Both hands get the same four values, and a coin flip decides which one also gets 8.
			if (Random.Range(0, 2) == 0)
			{
				playerCard.setCard(8);
			}
			else
			{
				AIs[alive_AI].setCard(8);
			}
			return;
		}
		// The three rows rotate, so playerRow 2 gives ai1Row 0 and ai2Row 1, and each hand gets a
		// different row.
		int playerRow = Random.Range(0, 3);
		int ai1Row = (playerRow + 1 > 2) ? 0 : (playerRow + 1);
		int ai2Row = (ai1Row + 1 > 2) ? 0 : (ai1Row + 1);
		for (int l = 0; l < 3; l++)
		{
			for (int m = 0; m < 5; m++)
			{
				switch (l)
				{
				case 0:
					playerCard.setCard(pack[package[playerRow][m]]);
					break;
				case 1:
					AIs[0].setCard(pack[package[ai1Row][m]]);
					break;
				case 2:
					AIs[1].setCard(pack[package[ai2Row][m]]);
					break;
				}
			}
		}
	}

	public void anotherAI_alive(int aliveAI)
	{
		alive_AI = aliveAI;
		one_AI_isDie = true;
	}

	public int getAliveAI()
	{
		return alive_AI;
	}

	private void newRound()
	{
		player.GetComponent<Player>().reSetSomeThing();
		AI[0].GetComponent<AIcontroller>().reSetSomeThing();
		AI[1].GetComponent<AIcontroller>().reSetSomeThing();
		newCard();
		ShareCard();
	}

	public bool isAI_alive(int index)
	{
		if (one_AI_isDie && index != alive_AI)
		{
			return false;
		}
		return true;
	}
}
