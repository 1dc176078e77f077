/*
 * Rotating main-menu selector: each arrow press turns RotateObj by exactly 39 degrees and moves
 * the current index one step within [m_MinSwitch, m_MaxSwitch]. SwitchOrder restacks the buttons'
 * sibling order, and Update animates the turn before committing the new index. LoadLevel opens a
 * scene only for the button whose index matches the committed nowSwitch. Beating the game widens
 * the range from 0–3 to 0–5.
 */
using UnityEngine;

public class SpinButtons : MonoBehaviour {

    
    public float rotateSpeed = 30;
    /// <summary>
    /// Target index of the turn in progress; it is copied into nowSwitch only when the animation
    /// finishes.
    /// </summary>
    int nextSwitch;

    float totalRotate;
    bool isMove;
    bool moveUp;
    /// <summary>
    /// Index of the button currently in front; the menu starts on index 2.
    /// </summary>
    int nowSwitch = 2;



    public GameObject[] BtnObjs;
    public Transform RotateObj;


    bool m_IsBeatTheGame = false;

    int m_MinSwitch = 0;
    int m_MaxSwitch = 3;
    int m_MaxOrder = 3;
    public GameObject MessageBox;
    public bool DelayTouch = false;
    /// <summary>
    /// Y angle captured when a turn starts; Update snaps RotateObj to this angle ± 39 when the turn
    /// ends.
    /// </summary>
    float m_OriginRotation;
    public AudioSource  DragAudio;

    void Awake()
    {
        // A missing key returns -999, so a player who never finished counts as not having beaten
        // the game.
        if(UserData.UserDataHelper.Instatce.GetIntUserDataByKey(UserData.UserDataHelper.BeatTheGame)>= 1 )
        {
            m_IsBeatTheGame = true;
        }


        if(m_IsBeatTheGame)
        {
            m_MinSwitch = 0;
            m_MaxOrder = 5;
            m_MaxSwitch = 5;
        }
        else
        {
            // GameObject.Find only sees active objects, so these two buttons must be active in the
            // scene when Awake runs.
            GameObject.Find("EndingBtn").SetActive(false);
            GameObject.Find("GalleryBtn").SetActive(false);
        }

        DragAudio = GetComponent<AudioSource>();
    }
  
    
	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
        if(isMove)
        {
            totalRotate += rotateSpeed * Time.deltaTime;

            // With rotateSpeed 30, a step takes 1.3 seconds. The last frame overshoots past 39, so
            // the angle is snapped to origin ± 39 to keep every resting position on an exact
            // 39-degree grid.
            if (totalRotate > 39f)
            {
                isMove = false;
                nowSwitch = nextSwitch;
           

                if (moveUp)
                {
                    m_OriginRotation -= 39;
                }
                else
                {
                    m_OriginRotation += 39;
                }

                totalRotate = 0;

                Vector3 rotationValue = new Vector3(0,m_OriginRotation,0);

                RotateObj.transform.localEulerAngles = rotationValue;

                return;
            }

            if (moveUp)
            {
                RotateObj.transform.Rotate(0, -rotateSpeed * Time.deltaTime, 0, Space.World);
            }
            else
            {
                RotateObj.transform.Rotate(0, rotateSpeed * Time.deltaTime, 0, Space.World);
            }

          
        }
	}

    public void UpArrow()
    {
        // Presses are ignored while a turn is animating.
        if (isMove) return;

        nextSwitch = nowSwitch + 1;
        // At the top end the index is clamped and no turn starts, but SwitchOrder and the drag
        // sound still run.
        if (nextSwitch > m_MaxSwitch)
        {
            nextSwitch = m_MaxSwitch;
        }
        else
        {
       
            isMove = true;
            moveUp = true;
            m_OriginRotation = RotateObj.transform.localEulerAngles.y;
        }

        SwitchOrder();

        if(DragAudio != null)
        {
            DragAudio.Play();
        }
    }

    public void DownArrow()
    {
        if (isMove) return;

        // Mirror of UpArrow: it steps toward m_MinSwitch and rotates in the positive direction.
        nextSwitch = nowSwitch - 1;
        if (nextSwitch < m_MinSwitch)
        {
            nextSwitch = m_MinSwitch;
        }
        else
        {
            isMove = true;
            moveUp = false;
            m_OriginRotation = RotateObj.transform.localEulerAngles.y;
        }

        SwitchOrder();

        if (DragAudio != null)
        {
            DragAudio.Play();
        }
    }

    /// <summary>
    /// Gives sibling indices counting down from m_MaxOrder: first to the buttons from nextSwitch to
    /// the end of BtnObjs, then again from nextSwitch back down to m_MinSwitch. The button at
    /// nextSwitch is visited by both loops and keeps the index from the second.
    /// </summary>
    private void SwitchOrder()
    {
        

        int start = nextSwitch;
        int order = m_MaxOrder;

        for (int i = start; i < BtnObjs.Length; i++)
        {
            BtnObjs[i].transform.SetSiblingIndex(order);
            order--;
        }
            

        for (int j = start; j >= m_MinSwitch; j--)
        {
            BtnObjs[j].transform.SetSiblingIndex(order);
            order--;
        }
            

    }

    public void LoadLevel(int num)
    {
        // DelayTouch is public and must be switched on from outside before any button can load a
        // scene.
        if(!DelayTouch)
        {
            return;
        }

        // Only a tap on the committed front button does anything; nowSwitch changes only when a
        // turn completes.
        if (nowSwitch != num) return;

        switch (num)
        { 
            case 0:
                Application.LoadLevel("Credits");
                break;
            case 1:
                Application.LoadLevel("Opening");
                break;
            case 2:
                Application.LoadLevel("ChoseLevel");
                break;
            case 3:
                Application.LoadLevel("Files");
                break;
            case 4:
                Application.LoadLevel("Win");
                break;
            // Indexes 5 and 6 both open the Gallery scene; any other number does nothing.
            case 5:
                Application.LoadLevel("Gallery");
                break;
            case 6:
                Application.LoadLevel("Gallery");               
                break;
        
        }
    }
}
