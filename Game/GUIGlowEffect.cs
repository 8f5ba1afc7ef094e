/*
 * Pulses a GUITexture's alpha with a fixed gray tint, easing toward maxAlpha, then toward
 * minAlpha, and switching direction when it comes close to each limit.
 */
using UnityEngine;

[System.Serializable]
public class GUIGlowEffect : MonoBehaviour {
	
	public float glowSpeed = 2.0f;
	public  float fadeSpeed = 2.0f;
	public float minAlpha =0.0f;
	public float maxAlpha = 0.6f;
	
	private GUITexture gui;
	private float timer;
	
	private bool isFadeIn = true;
	
	private float _alpha;
	private float delta;
	// Use this for initialization
	public virtual void Start () {
		gui = (GUITexture)GetComponent(typeof(GUITexture));
		// Start trims both limits and clamps them at 0; with the defaults, maxAlpha becomes 0.59
		// and minAlpha stays 0.
		maxAlpha = maxAlpha-0.01f<=0?0:maxAlpha-0.01f;
		minAlpha = minAlpha-0.1f<=0?0:minAlpha-0.1f;
	}
	
	// Update is called once per frame
	public virtual void Update () {
		delta = Time.deltaTime;
		// When time is nearly paused, deltaTime is close to 0, so a fixed 0.05 step keeps the
		// pulse moving.
		if (Time.timeScale < 0.05f)
			delta = 0.05f;
		if(isFadeIn){
			_alpha = Mathf.Lerp(_alpha ,maxAlpha ,delta/fadeSpeed);
			gui.color = new Color(0.5f, 0.5f, 0.5f, _alpha);
			// Lerp only approaches its target, so the direction switch uses a margin instead of
			// equality.
			if(_alpha >maxAlpha-0.02f){
				isFadeIn = false;
			}
		}else {
			_alpha = Mathf.Lerp(_alpha ,minAlpha ,delta*glowSpeed);
			gui.color = new Color(0.5f, 0.5f, 0.5f, _alpha);
			if(_alpha <minAlpha+0.01f){
				isFadeIn = true;
			}
		}
	}
}
