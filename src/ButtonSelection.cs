/*
 * Runs a 3D main menu. Each frame, Update places the top-score label and starts a ButtonClick
 * coroutine. That coroutine raycasts from the mouse, sets a pressed flag for a timed window and
 * sets RenderCamera.menuOn. While a flag is set, Update slides the menu transforms toward that
 * page's target positions. The settingsPage flag, set by Update, decides whether the on/off pairs
 * respond. Those pairs set the static soundOn and startupTipsOn and pause or resume the
 * AudioListener.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ButtonSelection : MonoBehaviour
{
    public Transform playButton;
    public Transform settingsButton;
    public Transform highScoresButton;
    public Transform backButton;
    public Transform ball;
    public Transform hose;
    public GameObject particles;
    public Transform woodSwing;
    public Transform woodSwingBit;
    public Transform highScoreText;
    public Transform startupTipsText;
    public Transform soundText;
    public Transform waterBallTitleText;
    public GameObject startupHitsOnButton;
    public GameObject startupHitsOffButton;
    public GameObject soundOnButton;
    public GameObject soundOffButton;
    public AudioSource clickSound;
    public GUIText topHighScoreGUI;
    /// <summary>
    /// Read elsewhere; OnOffSwitch keeps each at its pair's state on any click that is not on an
    /// on/off button of the settings page.
    /// </summary>
    public static bool soundOn = true;
    public static bool startupTipsOn = true;
    public static AudioSource globalClickSound;
    public static float addVelocity;
    public GameObject menuCam;
    public GameObject menuObj;

    /// <summary>
    /// Read once in Start and shown by TopHighScoreGUI every frame.
    /// </summary>
    string topScore;

    public void Start()
    {
	// PlayerPrefs.GetInt returns 0 when the key was never saved, so the label then shows "0".
	topScore = PlayerPrefs.GetInt("TopScore").ToString();
	// Exposes the inspector's click source through a static field.
	globalClickSound = clickSound;
    }

    /// <summary>
    /// ButtonClick sets the pressed flags and Update reads them. While set, waiting blocks a new
    /// Play, Settings or HighScores press. settingsPage lets the on/off switches respond.
    /// </summary>
    bool playPressed, settingsPressed, highScoresPressed, backPressed, settingsPage, highScorePage, waiting;

    /// <summary>
    /// Moves one local axis at most maxDelta per call and never overshoots. From 0 toward -7 at 0.1
    /// takes 70 calls, so the slide lasts a number of frames, not a fixed time.
    /// </summary>
    static void MoveLocalX(Transform target, float to, float maxDelta)
    {
	float x = Mathf.MoveTowards(target.transform.localPosition.x, to, maxDelta);
	Vector3 pos = target.transform.localPosition;
	pos.x = x;
	target.transform.localPosition = pos;
    }

    static void MoveLocalY(Transform target, float to, float maxDelta)
    {
	float y = Mathf.MoveTowards(target.transform.localPosition.y, to, maxDelta);
	Vector3 pos = target.transform.localPosition;
	pos.y = y;
	target.transform.localPosition = pos;
    }

    public void Update()
    {
	TopHighScoreGUI();
		
	Component[] trans = GetComponentsInChildren(typeof(Transform));
	// A new coroutine starts every frame, and each one tests only this frame's input. Its yield
	// keeps a flag set over later frames.
	StartCoroutine(ButtonClick());
		
	// At most one of these three branches runs per frame, in this priority. The back block below
	// runs after them, so its settingsPage = false is the last write.
	if(playPressed == true)
	{
	    // ButtonClick never clears playPressed, so these moves keep running every frame after
	    // Play.
	    MoveLocalX(playButton, -7, 0.1F);
	    MoveLocalX(highScoresButton, 4, 0.16F);
	    MoveLocalX(woodSwing, 6.5F, 0.08F);
	    MoveLocalX(settingsButton, 4, 0.12F);
	    MoveLocalY(hose, -10, 0.08F);
	    MoveLocalX(waterBallTitleText, -9, 0.5F);
	    settingsPage = false;
	}
	else if(settingsPressed == true)
	{
	    MoveLocalX(playButton, -7, 0.2F);
	    MoveLocalX(highScoresButton, 4.5F, 0.16F);
	    MoveLocalX(woodSwing, 6.5F, 0.08F);
	    MoveLocalX(settingsButton, 4, 0.12F);
	    MoveLocalY(hose, -10, 0.08F);
	    MoveLocalY(backButton, 4.5F, 0.1F);
	    MoveLocalX(startupTipsText, -1F, 0.35F);
	    MoveLocalX(soundText, -1F, 0.25F);
	    MoveLocalX(waterBallTitleText, -9, 0.5F);
	    // After settingsPressed clears, nothing reassigns settingsPage until Play, HighScores or
	    // Back. This keeps the switches live while the settings page is shown.
	    settingsPage = true;
	}
	else if(highScoresPressed == true)
	{
	    MoveLocalX(playButton, -7, 0.2F);
	    MoveLocalX(highScoresButton, 4, 0.16F);
	    MoveLocalX(woodSwing, 6.5F, 0.08F);
	    MoveLocalX(settingsButton, 4.5F, 0.12F);
	    MoveLocalY(hose, -10, 0.08F);
	    MoveLocalY(backButton, 4.5F, 0.1F);
	    MoveLocalX(highScoreText, -1.2F, 0.4F);
	    MoveLocalX(waterBallTitleText, -9, 0.5F);
	    settingsPage = false;
	}

	if(backPressed == true)
	{
	    MoveLocalX(playButton, -2, 0.2F);
	    MoveLocalX(highScoresButton, -0.6F, 0.16F);
	    MoveLocalX(woodSwing, 4.5F, 0.08F);
	    MoveLocalX(settingsButton, 0.8F, 0.12F);
	    MoveLocalY(hose, -4.99626F, 0.08F);
	    MoveLocalY(backButton, 5.878013F, 0.1F);
	    MoveLocalX(highScoreText, -8.5F, 0.3F);
	    MoveLocalX(startupTipsText, -7, 0.25F);
	    MoveLocalX(soundText, -7, 0.35F);
	    MoveLocalX(waterBallTitleText, -1.09F, 0.5F);
	    // Held at 5 while the back window runs; ButtonClick sets it back to 0 when the window
	    // ends.
	    addVelocity = 5;
	    settingsPage = false;
	}
    }

    public IEnumerator ButtonClick()
    {
	Vector3 inputScreenPos = Input.mousePosition;
	Ray ray = Camera.main.ScreenPointToRay(inputScreenPos);
	RaycastHit hit = new RaycastHit();
	
	// Fires for every frame the button is held, not once per press; Escape fires without a click.
	bool clicked = Physics.Raycast(ray, out hit, 100) && Input.GetMouseButton(0);
	if (clicked || Input.GetKeyDown(KeyCode.Escape))
	{
	    if(clicked && hit.collider.tag == "PlayButton" && waiting == false)
	    {
		playPressed = true;
		waiting = true;
		clickSound.enabled = true;
		// The wait scales with the clicking frame's deltaTime: at 60 fps, 30 × 0.0167 ≈ 0.5 s.
		// Setting menuOn false leads Buttons_OnOff to disable this component.
		yield return new WaitForSeconds(30 * Time.deltaTime);
		clickSound.enabled = false;
		waiting = false;
		RenderCamera.menuOn = false;
	    }
	    
	    else if(clicked && hit.collider.tag == "SettingsButton" && waiting == false)
	    {
		settingsPressed = true;
		waiting = true;
		clickSound.enabled = true;
		yield return new WaitForSeconds(35 * Time.deltaTime);
		clickSound.enabled = false;
		waiting = false;
		// Clearing the flag limits these moves to roughly the window's length, and menuOn stays
		// true.
		settingsPressed = false;
		RenderCamera.menuOn = true;
	    }
	    
	    else if(clicked && hit.collider.tag == "HighScoresButton" && waiting == false)
	    {
		highScoresPressed = true;
		waiting = true;
		clickSound.enabled = true;
		yield return new WaitForSeconds(35 * Time.deltaTime);
		clickSound.enabled = false;
		waiting = false;
		highScoresPressed = false;
		RenderCamera.menuOn = true;
	    }
	    
	    else if((clicked && hit.collider.tag == "BackButton" && waiting == false) || 
			    Input.GetKeyDown(KeyCode.Escape))
	    {
		// This branch neither checks nor sets waiting, so it can start while another window is
		// running.
		backPressed = true;
		clickSound.enabled = true;
		yield return new WaitForSeconds(40 * Time.deltaTime);
		clickSound.enabled = false;
		backPressed = false;
		addVelocity = 0;
		RenderCamera.menuOn = true;
	    }
	    // Runs on every hit but switches only on the press's first frame; a click that misses their
	    // buttons leaves the sound and tips flags as they are.
	    bool switchPressed = clicked && settingsPage && Input.GetMouseButtonDown(0);
	    startupTipsOn = OnOffSwitch(hit, startupHitsOnButton, startupHitsOffButton, switchPressed);
	    soundOn = OnOffSwitch(hit, soundOnButton, soundOffButton, switchPressed);
	    // The listener's pause state is reapplied on every hit or Escape, not only when a switch
	    // changes.
	    if(soundOn == true)
		    AudioListener.pause = false;
	    else
		    AudioListener.pause = true;

		}
    }

    /// <summary>
    /// Swaps which of the pair is visible and clickable, and returns false while the on button is
    /// hidden.
    /// </summary>
    public bool OnOffSwitch(RaycastHit hit, GameObject onButton, GameObject offButton, bool pageName)
    {
	bool switchOn;
	
	// pageName carries the press test built in ButtonClick. Buttons are matched by GameObject name
	// against the hit collider's name, not by reference.
	if(pageName && hit.collider.name == onButton.name)
	{
	    onButton.renderer.enabled = false;
	    onButton.collider.enabled = false;
	    offButton.renderer.enabled = true;
	    offButton.collider.enabled = true;
	    switchOn = false;
	}
	else if(pageName && hit.collider.name == offButton.name)
	{
	    onButton.renderer.enabled = true;
	    onButton.collider.enabled = true;
	    offButton.renderer.enabled = false;
	    offButton.collider.enabled = false;
	    switchOn = true;
	}
	else
	{
	    // Any other hit reads the state back from the on button's renderer. The visible button is
	    // therefore the stored state between frames.
	    switchOn = onButton.renderer.enabled;
	}
	return switchOn;
    }

    public void TopHighScoreGUI()
    {
	// Projects the high-score text's world position through menuCam to screen pixels and puts the
	// label 190 px left of it, so it follows the sliding text. For example, text at x = 500 gives
	// an offset of 310; y is left as is.
	Vector3 hsTextPos = highScoreText.position;
	Vector3 guiPos = menuCam.camera.WorldToScreenPoint(hsTextPos);
	float tempV = guiPos.x;
	float newV = tempV - 190;
	Vector2 tempPos = topHighScoreGUI.guiText.pixelOffset;
	Vector2 newPos = tempPos;
	newPos.x = newV;
	topHighScoreGUI.guiText.pixelOffset = newPos;
	topHighScoreGUI.guiText.enabled = true;
	
	// Text and colour are written again every frame.
	topHighScoreGUI.guiText.text = topScore;
	topHighScoreGUI.guiText.material.color = Color.black;
    }
}
