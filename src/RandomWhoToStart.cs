/*
 * Reel item used to pick who starts. After StartRandom, FixedUpdate scrolls it left, accelerating
 * toward a cap of 800, and wraps it forward by 900 units when it passes x = -450. After
 * StopRandom, Update decides once which of three slots (-300, 0, 300) the item will rest in. It
 * keeps scrolling while slowing down, then snaps to that slot when the speed falls to 100. The
 * item resting in the centre slot reports its GameObject name to Choice.
 */
using UnityEngine;

public class RandomWhoToStart : MonoBehaviour
{

    private bool startRandom = false;
    private bool isStop=false;
    private bool realStop = false;
    private bool beingChoice;
    private bool makeSure;

    public float moveSpeed = 200;
    public float addStep=20;
    public GameObject choice;
    private Choice _choice;

    /// <summary>
    /// Items wrap inside a 900-unit strip from -450 to 450, which holds three slots spaced 300
    /// apart.
    /// </summary>
    private float endPos_x = -450;
    private Vector3 targetPos = Vector3.zero;
    
	// Use this for initialization
	void Start () 
    {
        _choice = choice.GetComponent<Choice>();
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (startRandom == true && isStop == true)
        {

            if (makeSure == false)
            {
                // The slot is chosen from the position at the moment stopping begins, not where
                // the item ends up; for example, x = -200 picks -300.
                if ((transform.localPosition.x >= -150) && (transform.localPosition.x <= 150))
                {
                    targetPos = new Vector3(0, 0, 0);
                    beingChoice = true;
                }
                else if ((transform.localPosition.x > -450) && (transform.localPosition.x < -150))
                {
                    targetPos = new Vector3(-300, 0, 0);
                }
                else if ((transform.localPosition.x > 150) && (transform.localPosition.x < 450))
                {
                    targetPos = new Vector3(300, 0, 0);
                }
                // makeSure limits the slot choice to once per run; resetSetting clears it.
                makeSure = true;
            }
            if (realStop == false)
            {

                transform.Translate(-moveSpeed * Time.deltaTime, 0, 0);
                if (transform.localPosition.x < endPos_x)
                {
                    transform.localPosition = new Vector3(transform.localPosition.x + 900, 0, 0);
                }
                // Decelerates at 150 units per second each second, so from the 800 cap it reaches
                // 100 in about 4.7 seconds.
                moveSpeed -= 150 * Time.deltaTime;
                if (moveSpeed <= 100)
                {
                    realStop = true;
                }
            }
            else
            {

                transform.localPosition = Vector3.MoveTowards(transform.localPosition, targetPos, 10 * Time.deltaTime);
                // The item always ends exactly on the chosen slot.
                transform.localPosition = targetPos;
                if (beingChoice)
                {
                    _choice.choiceWho(gameObject.name);
                }
                // Clearing startRandom halts both update loops, so another spin needs resetSetting
                // and then StartRandom.
                startRandom = false;

            }
        }
	}

    void FixedUpdate()
    {
        if (startRandom == true && isStop == false)
        {
            transform.Translate(-moveSpeed * Time.deltaTime, 0, 0);
            if (transform.localPosition.x < endPos_x)
            {
                transform.localPosition = new Vector3(transform.localPosition.x + 900, 0, 0);
            }
            if (moveSpeed < 800)
            {
                // Time.deltaTime equals the fixed time step inside FixedUpdate, so the
                // acceleration follows the physics rate.
                moveSpeed += addStep * Time.deltaTime;            
            }
        }
    }

    public void resetSetting()
    {
        // Neither startRandom nor the position is touched here, so the next spin continues from
        // where the item stopped.
        moveSpeed = 200;
        isStop = false;
        realStop = false;
        makeSure = false;
        beingChoice = false;


    }


    public void StopRandom()
    {
        isStop = true;
    }
    public void StartRandom()
    {
        startRandom = true;
    }


}
