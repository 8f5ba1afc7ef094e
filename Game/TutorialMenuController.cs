/*
 * Slides a row of menu objects left and right as a carousel, and shows two volume scrollbars on
 * menu 2. OnNext and OnBack change currentMenuId with wraparound and start a slide that Update
 * animates. LateUpdate saves any changed volume to PlayerPrefs and sends a signal. Start restores
 * the saved volumes and opens the menu for the last tutorial level.
 */
using UnityEngine;

[System.Serializable()]
public class TutorialMenuController : MonoBehaviour
{
	public GameObject[] menuObjects;
	public int currentMenuId = 0;
	public int yPos;
	public bool showSilder;
	public bool hasSilder;
	public float hSbarValue1;
	public float hSbarValue2;
	public GUISkin sliderStyle;
	float silderX;
	float silderY1;
	float silderY2;
	float silderH;
	float silderW;
	float lastV1;
	float lastV2;
	bool isNextMoving;
	bool isBackMoving;
	float lastMenuX;
	float currentMenuX = 1f;
	public SignalSender clickSignal1;
	public SignalSender clickSignal2;


	public virtual void  Start()
	{
		silderW = 180 * Screen.width / 960f;
		silderH = 80 * Screen.height / 640f;
		silderX = Screen.width / 2 - silderW / 2;
		silderY1 = 335 * Screen.height / 640f;
		silderY2 = 410 * Screen.height / 640f;
		
		hSbarValue1 = lastV1 = PlayerPrefs.GetFloat("Music Volume");
		hSbarValue2 = lastV2 = PlayerPrefs.GetFloat("Sound Volume");
		// Stage n maps to menu n-1, so coming back from stage 3 shows menu 2.
		if (GameFlagController.currentturtoialLevel >= 1)
		{
			currentMenuId = GameFlagController.currentturtoialLevel - 1;
			setCurrentMenuById(currentMenuId);	
		}
		
		
	}
	
	/// <summary>
	/// Positions items using the currentMenuId field, not menuId: earlier items go to x -1, the
	/// current one to 0 and later ones to 1.
	/// </summary>
	public virtual void  setCurrentMenuById(int menuId)
	{
		var i = 0;
		foreach (GameObject temp in menuObjects)
		{
			if (i == currentMenuId)
			{
				temp.transform.position = new Vector3(0, yPos, 2);
			}
			else if (i < currentMenuId)
			{
				temp.transform.position = new Vector3(- 1, yPos, 2);
			}
			else
			{
				temp.transform.position = new Vector3(1, yPos, 2);
			}
			
			i++;
		}
	}
	public virtual void  OnGUI()
	{
		if (hasSilder && showSilder)
		{
			if (sliderStyle)
				GUI.skin = sliderStyle;
			// With a thumb size of 0.1 over a range of 0 to 1.1, the value can go from 0 to 1.
			hSbarValue1 = GUI.HorizontalScrollbar(new Rect(silderX , silderY1, silderW, silderH), hSbarValue1, 0.1f, 0.0f, 1.1f);
			hSbarValue2 = GUI.HorizontalScrollbar(new Rect(silderX , silderY2, silderW, silderH), hSbarValue2, 0.1f, 0.0f, 1.1f);
		}
		
		
	}
	public virtual void  LateUpdate()
	{
		// Saves and signals only when a value changes, not every frame.
		if (hSbarValue1 != lastV1)
		{
			lastV1 = hSbarValue1;
			PlayerPrefs.SetFloat("Music Volume", hSbarValue1);
			PlayerPrefs.Save();
			clickSignal1.SendSignals(this);
		}
		if (hSbarValue2 != lastV2)
		{
			lastV2 = hSbarValue2;
			PlayerPrefs.SetFloat("Sound Volume", hSbarValue2);
			PlayerPrefs.Save();
			clickSignal2.SendSignals(this);
		}
	}
	
	public virtual void  Update()
	{
		if (isNextMoving)
		{
			GameObject existingMenu;
			// When stepping forward onto menu 0, the menu being left is the last one.
			if (currentMenuId != 0)
			{
				existingMenu = menuObjects[currentMenuId - 1];
			}
			else
			{
				existingMenu = menuObjects[menuObjects.Length - 1];
			}
			
			GameObject currentMenu = menuObjects[currentMenuId];
			
			// Each frame closes a fraction 5*deltaTime of the gap; at 60 fps that is about 8%, so
			// the slide snaps into place after about 53 frames, or roughly 0.9 seconds.
			lastMenuX = Mathf.Lerp(lastMenuX, -1, Time.deltaTime * 5);
			currentMenuX = Mathf.Lerp(currentMenuX, 0.0f, Time.deltaTime * 5);
			if (currentMenuX < 0.01f)
			{
				lastMenuX = 1;
				currentMenuX = 0;
				isNextMoving = false;
				// The scrollbars appear only once the slide onto menu 2 has finished.
				if (currentMenuId == 2)
					showSilder = true;
			}
			existingMenu.transform.position = new Vector3(lastMenuX, yPos, 2f);
			currentMenu.transform.position = new Vector3(currentMenuX, yPos, 2f);
		}
		else if (isBackMoving)
		{
			GameObject existingMenu;
			if (currentMenuId != menuObjects.Length - 1)
			{
				existingMenu = menuObjects[currentMenuId + 1];
			}
			else
			{
				existingMenu = menuObjects[0];
			}
			
			GameObject currentMenu = menuObjects[currentMenuId];
			
			lastMenuX = Mathf.Lerp(lastMenuX, 1, Time.deltaTime * 5);
			currentMenuX = Mathf.Lerp(currentMenuX, 0.0f, Time.deltaTime * 5);
			// When sliding back from -1, the slide ends once the current menu is within 0.01 of
			// the centre.
			if (currentMenuX > -0.01f)
			{
				lastMenuX = 1;
				currentMenuX = 0;
				isBackMoving = false;
				if (currentMenuId == 2)
					showSilder = true;
			}
			existingMenu.transform.position = new Vector3(lastMenuX, yPos, 2f);
			currentMenu.transform.position = new Vector3(currentMenuX, yPos, 2f);
		}
	}
	
	public virtual void  OnNext()
	{
		// A back slide in progress blocks a forward step; OnBack likewise ignores calls during a
		// forward slide.
		if (isBackMoving)
			return;
		currentMenuId++;
		showSilder = false;
		if (currentMenuId > menuObjects.Length - 1)
		{
			currentMenuId = 0;
		}
		isNextMoving = true;
		lastMenuX = 0;
		currentMenuX = 1f;
	}
	public virtual void  OnBack()
	{
		if (isNextMoving)
			return;
		currentMenuId--;
		showSilder = false;
		if (currentMenuId < 0)
		{
			currentMenuId = menuObjects.Length - 1;
		}
		isBackMoving = true;
		lastMenuX = 0;
		currentMenuX = -1f;
	}
}
