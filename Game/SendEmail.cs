using UnityEngine;

public class SendEmail : MonoBehaviour {

// Use this for initialization
void Start () {
		SendEmaill ();
}

// Update is called once per frame
void Update () {

}

	void SendEmaill() {
				// Values are already percent-encoded because they are joined straight into the
				// mailto URL.
				string subject = "My%20Gmail%20Test";
				string body = "From%20unity";
				Application.OpenURL ("mailto:player@mail.example?subject=" + subject + "&body=" + body);
	}
}
