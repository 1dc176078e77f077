/*
 * Raises and lowers the curtain through the Animator's moveUP bool; PlayMoveDown jumps straight to
 * the Curtain_Down state.
 */
using UnityEngine;

public class MainGameUI : MonoBehaviour {

    public GameObject curtain;
    private Animator curtainAnime;

	// Use this for initialization
	void Start () 
    {
        curtainAnime = curtain.GetComponent<Animator>();
        // The other methods use curtainAnime assigned here, so they must run after Start.
        curtainAnime.SetBool("moveUP", false);
	}

    public void MoveUP()
    {
        curtainAnime.SetBool("moveUP", true);

    }

    public void MoveDown()
    {
        curtainAnime.SetBool("moveUP", false);
    }

    public void PlayMoveDown()
    {
        curtainAnime.Play("Curtain_Down");
    }

}
