/*
 * Spins the menu card slowly around its local Y axis. When the player scrolls, it plays a fast
 * double turn that swaps in a different random card face. clickUpDown keeps a clamped scroll
 * position and arms the fast turn. Update performs the turn and calls changeCard once moveRotation
 * passes 720 degrees. Beating the game widens the scroll range.
 */
using UnityEngine;
using UserData;

public class MenuCardMove : MonoBehaviour {

    public float moveSpeed = 50;
    private float turnSpeed = 1000;
    private float moveRotation;
    private bool turnRoundAndChangeCard;
    /// <summary>
    /// Scroll position, clamped to 0..m_MaxUpDownPos, starting at 2.
    /// </summary>
    private int nowUpDownPosiotn =2;
    private int m_MaxUpDownPos = 3;

    public Sprite[] cardSprites;
    public Material[] cardMaterials;
    public GameObject CardParticle;
    
    private SpriteRenderer childSprite;
    private int nowCard;
    
	// Use this for initialization
	void Start () 
    {
        if (UserDataHelper.Instatce.GetIntUserDataByKey(UserDataHelper.BeatTheGame) >= 1)
        {
            // Beating the game extends the scroll range from 0..3 to 0..5.
            m_MaxUpDownPos = 5;
        }

        childSprite = gameObject.GetComponentInChildren<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (!turnRoundAndChangeCard)
        {
            // moveRotation is only a counter kept bounded here; the transform is rotated
            // separately by the same amount.
            if (moveRotation >360)
            {
                moveRotation -=360;
            }
            moveRotation += moveSpeed * Time.deltaTime;  //在角度轉到360前每幀檢查此角度是否大於360，大於則補齊
            transform.Rotate(0, moveSpeed * Time.deltaTime, 0, Space.Self);    //increment rotated angle
        }
        else
        {
            // Two full turns at turnSpeed take about 0.72 s at 1000 degrees per second; the
            // overshoot past 720 is carried over into the idle counter.
            if (moveRotation >720)
            {
                changeCard();
                moveRotation -=720;
                turnRoundAndChangeCard = false;
            }
            moveRotation += turnSpeed * Time.deltaTime;  //在角度轉到360前每幀檢查此角度是否大於360，大於則補齊
            transform.Rotate(0, turnSpeed * Time.deltaTime, 0, Space.Self);
        }
	}
    private void changeCard()
    {
        int a = cardSprites.Length;
        int b = Random.Range(0, a);
        // Draws again until the face differs from the current one, so every swap changes the card;
        // this requires at least two sprites.
        if (b == nowCard)
        {
            changeCard();
            return;
        }
        // cardSprites and cardMaterials are indexed together, so their lengths must match.
        childSprite.sprite = cardSprites[b];
        childSprite.material = cardMaterials[b];
        nowCard = b;
        if (CardParticle != null)
        {
            // Only the card at index 2 turns the particle effect on; every other card turns it
            // off.
            if (nowCard == 2)
            {
                CardParticle.SetActive(true);
            }
            else
            {
                CardParticle.SetActive(false);
            }
        }
    }

    public void clickUpDown(int UpDown)
    {
        nowUpDownPosiotn += UpDown;
        // Hitting either end clamps the position and returns before a turn is armed, so scrolling
        // past a limit leaves the card unchanged.
        if (nowUpDownPosiotn > m_MaxUpDownPos)
        {
            nowUpDownPosiotn = m_MaxUpDownPos;
            return;
        }
        else if (nowUpDownPosiotn < 0)
        {
            nowUpDownPosiotn = 0;
            return;
        }
        // A turn already in progress is not restarted, although the scroll position has still
        // moved.
        if (turnRoundAndChangeCard)
        {
            return;
        }
        turnRoundAndChangeCard = true;
    }
}
