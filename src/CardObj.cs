/*
 * Records a card's slot index and content and shows GhostParticles only while the content is 8,
 * hiding them whenever the card object is disabled.
 */
using UnityEngine;

public class CardObj : MonoBehaviour
{
	public int Card_num;

	public int Card_content;

	public ParticlePlayground.PlaygroundParticlesC GhostParticles;

	public void setInfo(int _num, int _content)
	{
		Card_num = _num;
		Card_content = _content;
		if (_content == 8)
		{
			if (GhostParticles != null)
			{
				GhostParticles.gameObject.SetActive(true);
			}
		}
		else if (GhostParticles != null)
		{
			GhostParticles.gameObject.SetActive(false);
		}
	}

	private void OnDisable()
	{
		if (GhostParticles != null)
		{
			GhostParticles.gameObject.SetActive(false);
		}
	}
}
