using UnityEngine;

/// <summary>
/// Scene-wide sound effects for picking a card and a successful skill.
/// </summary>
public class EffectAudio : MonoBehaviour {

    public static EffectAudio instance;
    public AudioClip PickCardClip;
    public AudioClip SkillSuccessClip;

    private AudioSource _audio;

    void Awake() {
        instance = this;
        _audio = GetComponent<AudioSource>();
    }

    public void Pick_Card_OneShot() {
        _audio.PlayOneShot(PickCardClip);
    }

    public void skill_Success() {
        _audio.PlayOneShot(SkillSuccessClip);
    }
}
