/*
 * Shows an on-screen registration form while the game is paused, and posts the entered values to a
 * web endpoint. Start pauses time, scales sizes from a 960x640 layout and builds the qualification
 * dropdown. OnGUI redraws the text fields on every GUI pass and copies the dropdown choice into
 * qualification. onSubmit is a coroutine that a caller must start: it posts the fields, logs the
 * outcome, then hides formObject and resumes time.
 */
using UnityEngine;
using System.Collections;

[System.Serializable()]
public class ContactForm : MonoBehaviour
{
	
	/// <summary>
	/// Sizes are set for a 960x640 layout and Start rescales them once to the real screen; for
	/// example, a width of 190 becomes about 253.3 at a screen width of 1280.
	/// </summary>
	float textFieldWidth = 190f;
	float textFieldHeight = 30f;
	public string nameStr = string.Empty;
	public string email = string.Empty;
	public string nric = string.Empty;
	public string citizenship = string.Empty;
	public string nsfStatus = string.Empty;
	public string contactNoStr = string.Empty;
	string qualification = string.Empty;
	public string vocation = string.Empty;
	public string message = string.Empty;
	GUIContent[] comboBoxList;
	ComboBox comboBoxControl;
	GUIStyle listStyle = new GUIStyle();
	public Transform formObject;
	public virtual void  Start()
	{
		formObject = transform;
		// Pauses gameplay while the form is up; onSubmit sets the time scale back to 1.
		Time.timeScale = 0;
		textFieldWidth = textFieldWidth * Screen.width / 960;
		textFieldHeight = textFieldHeight * Screen.height / 640;
		comboBoxList = new GUIContent[4];
		comboBoxList[0] = new GUIContent("A Level & Degree");
		comboBoxList[1] = new GUIContent("Diploma");
		comboBoxList[2] = new GUIContent("Higher NITEC/NITEC");
		comboBoxList[3] = new GUIContent("O/N Level");
		GUIContent buttonContent = new GUIContent("Select");
		listStyle.normal.textColor = Color.white;
		listStyle.normal.background = (Texture2D) Resources.Load("dropdownBG");
		listStyle.onHover.background = listStyle.hover.background = new Texture2D(2, 2);
		listStyle.padding.left = listStyle.padding.right = listStyle.padding.top = listStyle.padding.bottom = 4;
		listStyle.font = (Font) Resources.Load("tradegot");
		// Integer division truncates before the value becomes a float, so at width 1280 the result
		// of 277*1280/960 is 369, not 369.33.
		float xPos = 277 * Screen.width / 960;
		float yPos = 210 * Screen.height / 640;
		float yOffset = 52 * Screen.height / 640;
		float xOffset = 215 * Screen.width / 960;
		yPos = 210 * Screen.height / 640;
		// Places the dropdown in the second column, second row, which OnGUI leaves empty for it.
		xPos += xOffset;
		yPos += yOffset;
		comboBoxControl = new ComboBox(new Rect(xPos , yPos , textFieldWidth, textFieldHeight), buttonContent, comboBoxList, "button", "box", listStyle);
	}
	
	public virtual void  Update()
	{
	}
	public virtual void  OnGUI()
	{
		float xPos = 277 * Screen.width / 960;
		float yPos = 210 * Screen.height / 640;
		float yOffset = 52 * Screen.height / 640;
		float xOffset = 215 * Screen.width / 960;
		// Each field accepts at most 25 characters; the first column stacks five fields 52 scaled
		// units apart.
		nameStr = GUI.TextField(new Rect(xPos , yPos , textFieldWidth, textFieldHeight), nameStr, 25);
		yPos += yOffset;
		email = GUI.TextField(new Rect(xPos , yPos , textFieldWidth, textFieldHeight), email, 25);
		yPos += yOffset;
		nric = GUI.TextField(new Rect(xPos , yPos , textFieldWidth, textFieldHeight), nric, 25);
		yPos += yOffset;
		citizenship = GUI.TextField(new Rect(xPos , yPos , textFieldWidth, textFieldHeight), citizenship, 25);
		yPos += yOffset;
		nsfStatus = GUI.TextField(new Rect(xPos , yPos , textFieldWidth, textFieldHeight), nsfStatus, 25);
		yPos = 210 * Screen.height / 640;
		xPos += xOffset;
		contactNoStr = GUI.TextField(new Rect(xPos , yPos , textFieldWidth, textFieldHeight), contactNoStr, 25);
		// The offset is added twice so this column skips the row the dropdown occupies.
		yPos += yOffset;
		
		yPos += yOffset;
		// While the list is open, the fields drawn beneath it are disabled so that clicks on the
		// list do not reach them.
		if (comboBoxControl.isDropDownShown())
			GUI.enabled = false;
		vocation = GUI.TextField(new Rect(xPos , yPos , textFieldWidth, textFieldHeight), vocation, 25);
		yPos += yOffset;
		
		message = GUI.TextField(new Rect(xPos , yPos , textFieldWidth, textFieldHeight + 50 * Screen.height / 640), message, 25);
		
		GUI.enabled = true;
		// The dropdown is drawn last, with the GUI re-enabled, so its list renders over the
		// fields; the index it returns picks the label text that is stored as qualification.
		qualification = comboBoxList[comboBoxControl.Show()].text;
		
		
		
	}
	
	public virtual IEnumerator onSubmit()
	{
		print("Submit form");
		WWWForm form = new WWWForm();
		form.AddField("reqName", nameStr);
		form.AddField("reqContactNo", contactNoStr);
		form.AddField("reqEmail", email);
		form.AddField("reqCourseOfStudy", "test.user@mail.example");
		form.AddField("reqNRIC", nric);
		form.AddField("reqHighestQualification", qualification);
		form.AddField("reqCitizenship", citizenship);
		form.AddField("reqGPA", "4.0");
		form.AddField("reqNSFStatus", nsfStatus);
		form.AddField("reqEvent", "1");
		
		Hashtable headers = new Hashtable();
		headers["Accept"] = "*/*";
		headers["Accept-Charset"] = "ISO-8859-1,utf-8;q=0.7,*;q=0.3";
		headers["Host"] = "www.registration.example";
		headers["Origin"] = "http://www.registration.example";
		headers["Referer"] = "http://www.registration.example/navy/careers/registration.html";
		headers["User-Agent"] = "Mozilla/5.0 (Macintosh; Intel Mac OS X 10_7_5) AppleWebKit/537.31 (KHTML, like Gecko) Chrome/26.0.1410.43 Safari/537.31";
		headers["Accept-Language"] = "en-US,en;q=0.8";
		headers["Connection"] = "keep-alive";
		headers["X-Requested-With"] = "XMLHttpRequest";
		headers["Accept-Encoding"] = "gzip,deflate,sdch";
		
		// API Endpoint
		WWW w = new WWW("https://www.registration.example/navy/careers/interface/register.ashx", form.data, headers);
		// Suspends the coroutine until the request completes.
		yield return w;
		if (!string.IsNullOrEmpty(w.error))
			print(w.error);
		else
		{
			print(w.text);
			// The outcome is logged as a success only when the response carries a SET-COOKIE
			// header.
			if (w.responseHeaders.ContainsKey("SET-COOKIE"))
				print("Submit success");
		}
		print("Submit sent");
		// This runs whether or not the request failed, so the form always closes and time always
		// resumes.
		formObject.active = false;
		Time.timeScale = 1.0f;
	}
}
