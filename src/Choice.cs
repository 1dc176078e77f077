/*
 * Runs the start picker. reChoice shows Back and re-arms Update, which on its next frame resets
 * and starts RandomWhoToStart on every head, then after a 2-second delay lets the first left click
 * stop them all. choiceWho turns a head name into a start index for PlayMakerStatusController.
 */
using HutongGames.PlayMaker;

using UnityEngine;
using UnityEngine.UI;

public class Choice : MonoBehaviour
{
	private bool isStart = true;

	private int nowSwitch;

	public GameObject Back;

	public Image _head;

	public Image[] AI_head;

	public Transform ai_1_pos;

	public Transform ai_2_pos;

	private bool isCallRand;

	private float startDelay = 2f;

	public GameObject[] allHead;

	private void now_Start()
	{
		// Each portrait copies otherFace[0] from the first child of its AI position.
		AI_head[0].sprite = ai_1_pos.transform.GetChild(0).gameObject.GetComponentInChildren<AIchangeFace>().otherFace[0];
		AI_head[1].sprite = ai_2_pos.transform.GetChild(0).gameObject.GetComponentInChildren<AIchangeFace>().otherFace[0];
	}

	private void Update()
	{
		if (isStart)
		{
			return;
		}
		if (!isCallRand)
		{
			foreach (GameObject head in allHead)
			{
				head.GetComponent<RandomWhoToStart>().resetSetting();
				head.GetComponent<RandomWhoToStart>().StartRandom();
			}
			isCallRand = true;
			return;
		}
		startDelay -= Time.deltaTime;
		if (Input.GetMouseButtonDown(0) && startDelay < 0f)
		{
			foreach (GameObject head in allHead)
			{
				head.GetComponent<RandomWhoToStart>().StopRandom();
			}
			isStart = true;
			startDelay = 2f;
		}
	}

	private void closeUI()
	{
		Back.gameObject.SetActive(false);
	}

	private void reChoice()
	{
		isStart = false;
		isCallRand = false;
		Back.gameObject.SetActive(true);
	}

	public void choiceWho(string name)
	{
		// Head1 maps to 1 and Head2 to 0, and an unknown name keeps the previous nowSwitch.
		switch (name)
		{
		case "Head1":
			nowSwitch = 1;
			break;
		case "Head2":
			nowSwitch = 0;
			break;
		case "Head3":
			nowSwitch = 2;
			break;
		default:
			break;
		}
		PlayMakerStatusController.instance.choiceStart(nowSwitch);
		PlayMakerStatusController.instance.isStart = true;
	}
}
