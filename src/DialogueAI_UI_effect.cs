/*
 * Fades a dialogue Image in and out and drives shake and up-down Animator effects. FadeIn clears
 * both flags, so FixedUpdate raises alpha by one per second, about one second in all, and then
 * shows _head. FadeOut hides _head, lowers alpha the same way, then deactivates the object and
 * restores the scale passed in. IsShake and IsUpdown set an Animator bool that Update clears 1.5
 * seconds later.
 */
using UnityEngine;
using UnityEngine.UI;


public class DialogueAI_UI_effect : MonoBehaviour
{
	private Animator _anime;

	private Image _image;

	public Image _head;

	private Color _color = Color.white;

	private bool isFadeIn;

	private bool isFadeOut;

	private float timer = 1.5f;

	private bool isBeenEffect;

	private Vector3 resetScale;

	private void Awake()
	{
		_anime = base.gameObject.GetComponent<Animator>();
	}

	private void Start()
	{
		_image = base.gameObject.GetComponent<Image>();
		isFadeIn = false;
		_color.a = 0f;
	}

	private void Update()
	{
		if (isBeenEffect)
		{
			timer -= Time.deltaTime;
			if (timer <= 0f)
			{
				_anime.SetBool("shake", false);
				_anime.SetBool("updown", false);
				isBeenEffect = false;
				timer = 1.5f;
			}
		}
	}

	private void FixedUpdate()
	{
		if (!isFadeIn && !isFadeOut)
		{
			// Inside FixedUpdate, Time.deltaTime returns the fixed step, so the fade rate does not
			// depend on frame rate.
			_color.a += 1f * Time.deltaTime;
			_image.color = _color;
			if (_color.a >= 1f)
			{
				_color.a = 1f;
				_head.gameObject.SetActive(true);
				isFadeIn = true;
			}
		}
		if (isFadeOut)
		{
			_head.gameObject.SetActive(false);
			_head.gameObject.transform.localScale = Vector3.one;
			_color.a -= 1f * Time.deltaTime;
			_image.color = _color;
			if (_color.a <= 0f)
			{
				_color.a = 0f;
				isFadeOut = false;
				base.gameObject.SetActive(false);
				base.gameObject.transform.localScale = resetScale;
			}
		}
	}

	public void FadeIn()
	{
		isFadeIn = false;
		isFadeOut = false;
	}

	public void FadeOut(Vector3 Scale)
	{
		isFadeOut = true;
		resetScale = Scale;
	}

	public void IsShake()
	{
		_anime.SetBool("shake", true);
		isBeenEffect = true;
	}

	public void IsUpdown()
	{
		_anime.SetBool("updown", true);
		isBeenEffect = true;
	}
}
