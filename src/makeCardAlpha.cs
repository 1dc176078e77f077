/*
 * Fades a card sprite in steps once that_ItAlpha is called, then restores it to full opacity.
 */
using UnityEngine;

public class makeCardAlpha : MonoBehaviour {
    private SpriteRenderer render;
    private bool startAlpha = false;
    private float alpha = 255;
    private Color _color = Color.white;
    private float timer = 0.1f;
    private float time = 0.1f;
    void Start() {
        render = gameObject.GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update() {
        if (startAlpha) {
            timer -= Time.deltaTime;
            if (timer < 0.0f) {
                // Every 0.1 s alpha drops by 122: 255 gives 133, then 11, then -111. The check
                // below then calls that_ItShow in the same frame, so a fade lasts three steps.
                alpha -= 122;
                _color.a = alpha / 255.0f;
                render.material.color = _color;
                timer = time;

            }
        }

        if (alpha < 0.0f) {
            startAlpha = false;
            that_ItShow();
        }
    }

    public void that_ItAlpha() {
        startAlpha = true;
    }

    public void that_ItShow() {
        alpha = 255; 
        _color.a = alpha / 255.0f;
        render.material.color = _color;
    }
}
