// Stand-in for the signal plug-in: a list of objects and the message each is sent when a control fires.
using System;
using UnityEngine;

[Serializable]
public class SignalReceiver
{
	public GameObject receiver;
	public string action;

	public SignalReceiver () {}
	public SignalReceiver (GameObject receiver, string action) { this.receiver = receiver; this.action = action; }
}

[Serializable]
public class SignalSender
{
	public SignalReceiver[] receivers = new SignalReceiver[0];

	public void SendSignals (MonoBehaviour sender)
	{
		foreach (var r in receivers)
			if (r != null && r.receiver)
				r.receiver.SendMessage(r.action);
	}
}
