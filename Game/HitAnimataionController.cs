/*
 * Tracks the player's lives from 0 to 3, picks the life bar texture for the current count and
 * flashes one of four hit overlays on each hit. setFadeIn is the entry point for a hit: it starts
 * a fade-in on a random overlay, takes a life and refreshes the bar. addLive gives one life back.
 * Once setIsStart(true) has been called, Update raises each overlay's alpha quickly until it
 * passes 0.58, then lowers it slowly back toward 0.
 */
using UnityEngine;

public class HitAnimataionController : MonoBehaviour
{

    /// <summary>
    /// Read by GameTImeController, which ends the game when this reaches 0.
    /// </summary>
    public int playerLives = 3;

    public GUITexture hitTexture_1;
    public GUITexture hitTexture_2;
    public GUITexture hitTexture_3;
    public GUITexture hitTexture_4;

    public GUITexture liveBar;

    public AudioSource lowHealthSound;

    float _alpha_1 = 0;
    bool fadeIn_1;

    float _alpha_2 = 0;
    bool fadeIn_2;


    float _alpha_3 = 0;
    bool fadeIn_3;

    float _alpha_4 = 0;
    bool fadeIn_4;

    bool isStarted = false;

    public virtual void setFadeIn(bool isFadeIn)
    {


        // Integer Random.Range excludes its upper bound, so this picks 1 to 4, one overlay per
        // case.
        int random = Random.Range(1, 5);

        switch (random)
        {

            case 1:
                fadeIn_1 = isFadeIn;
                break;

            case 2:
                fadeIn_2 = isFadeIn;
                break;

            case 3:
                fadeIn_3 = isFadeIn;
                break;

            case 4:
                fadeIn_4 = isFadeIn;
                break;

            default:
                fadeIn_1 = isFadeIn;
                break;

        }

        // Lives are clamped at 0, and the low-health sound plays only on the hit that leaves
        // exactly 1.
        playerLives = playerLives - 1;

        if (playerLives <= 0)
        {
            playerLives = 0;

        }
    
	  if (playerLives == 1) lowHealthSound.Play ();
		
		
		
		setLiveBar();
		

    }
	
	public virtual void setLiveBar(){

        // The texture number is 3 minus lives, loaded from Resources by name: 3 lives loads
        // liveBar_0 and 0 lives loads liveBar_3. Any other count leaves the bar unchanged.
        Texture oText = null;
        switch (playerLives)
        {

            case 0:

                oText = Resources.Load("liveBar_3") as Texture;

                liveBar.texture = oText;
				break;

            case 1:
                oText = Resources.Load("liveBar_2") as Texture;

                liveBar.texture = oText;
				break;
            case 2:
                oText = Resources.Load("liveBar_1") as Texture;

                liveBar.texture = oText;
				break;

            case 3:
                oText = Resources.Load("liveBar_0") as Texture;

                liveBar.texture = oText;
				break;

            default:
				
				break;

        }

    }

    public virtual void addLive()
    {
        playerLives++;
        // Capped at 3, the top of the life bar range.
        if(playerLives>3)
        {
            playerLives=3;
        }
        setLiveBar();
    }
    
    
    
    
    

    public virtual void setIsStart(bool flag)
    {

        isStarted = flag;
    }

    // Use this for initialization
    public virtual void Start()
    {
        hitTexture_1.color = new Color(0.5f, 0.5f, 0.5f, 0);
        hitTexture_2.color = new Color(0.5f, 0.5f, 0.5f, 0);
        hitTexture_3.color = new Color(0.5f, 0.5f, 0.5f, 0);
        hitTexture_4.color = new Color(0.5f, 0.5f, 0.5f, 0);
    }

    // Update is called once per frame
    public virtual void Update()
    {
        if (!isStarted)
        {
            return;
        }


        // All four overlays stop animating if the first one is missing or disabled.
        if (!hitTexture_1 || !hitTexture_1.enabled)
        {
            return;
        }

        if (fadeIn_1)
        {
            // A Lerp factor of 3*deltaTime closes that fraction of the gap each frame, about 5% at
            // 60 fps. Once alpha passes 0.58 the flag clears, and the fade-out takes over at one
            // third of this rate.
            _alpha_1 = Mathf.Lerp(_alpha_1, 1, 3 * Time.deltaTime);
            hitTexture_1.color = new Color(0.5f, 0.5f, 0.5f, _alpha_1);


            if (_alpha_1 > 0.58f)
            {
                fadeIn_1 = false;

            }
        }
        else
        {

            _alpha_1 = Mathf.Lerp(_alpha_1, 0, Time.deltaTime);
            hitTexture_1.color = new Color(0.5f, 0.5f, 0.5f, _alpha_1);
        }


        if (fadeIn_2)
        {
            _alpha_2 = Mathf.Lerp(_alpha_2, 1, 3 * Time.deltaTime);
            hitTexture_2.color = new Color(0.5f, 0.5f, 0.5f, _alpha_2);


            if (_alpha_2 > 0.58f)
            {
                fadeIn_2 = false;

            }
        }
        else
        {

            _alpha_2 = Mathf.Lerp(_alpha_2, 0, Time.deltaTime);
            hitTexture_2.color = new Color(0.5f, 0.5f, 0.5f, _alpha_2);
        }

        if (fadeIn_3)
        {
            _alpha_3 = Mathf.Lerp(_alpha_3, 1, 3 * Time.deltaTime);
            hitTexture_3.color = new Color(0.5f, 0.5f, 0.5f, _alpha_3);


            if (_alpha_3 > 0.58f)
            {
                fadeIn_3 = false;

            }
        }
        else
        {

            _alpha_3 = Mathf.Lerp(_alpha_3, 0, Time.deltaTime);
            hitTexture_3.color = new Color(0.5f, 0.5f, 0.5f, _alpha_3);
        }

        if (fadeIn_4)
        {
            _alpha_4 = Mathf.Lerp(_alpha_4, 1, 3 * Time.deltaTime);
            hitTexture_4.color = new Color(0.5f, 0.5f, 0.5f, _alpha_4);


            if (_alpha_4 > 0.58f)
            {
                fadeIn_4 = false;

            }
        }
        else
        {

            _alpha_4 = Mathf.Lerp(_alpha_4, 0, Time.deltaTime);
            hitTexture_4.color = new Color(0.5f, 0.5f, 0.5f, _alpha_4);
        }

    }
	
	void Main () {
		
		
	}
}
