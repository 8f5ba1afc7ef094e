// Stand-in for the social sharing plug-in: sign-in and posting services that print the post instead of sending it.
using System;
using UnityEngine;

public static class UniShare
{
	public enum ReturnType { ReturnTypeError, ReturnTypeSuccess }

	public class ResponseResult
	{
		public string description;
		public ReturnType returnType;

		public ResponseResult (string description, ReturnType returnType) { this.description = description; this.returnType = returnType; }
	}
}

// One service per scene: made on first use, like a scene object it goes with the scene.
public abstract class SocialService<T> : MonoBehaviour where T : SocialService<T>
{
	static T _instance;
	public static T instance {
		get {
			if (!_instance) _instance = new GameObject(typeof(T).Name).AddComponent<T>();
			return _instance;
		}
	}

	public string appKey, appSecret, callbackUrl;
	public event Action<UniShare.ResponseResult> OnCallBack;
	public event Action OnOauthCallBack;
	bool authorized;

	public void Authorize ()
	{
		authorized = true;
		OnOauthCallBack?.Invoke();
	}

	protected void Post (string post)
	{
		if (!authorized) {
			OnCallBack?.Invoke(new UniShare.ResponseResult("{\"error\":\"not authorized\"}", UniShare.ReturnType.ReturnTypeError));
			return;
		}
		Debug.Log(post);
		OnCallBack?.Invoke(new UniShare.ResponseResult("{\"result\":\"posted\"}", UniShare.ReturnType.ReturnTypeSuccess));
	}
}

public class Facebook : SocialService<Facebook>
{
	public void Share (string text, string title, string message) { Post("Facebook post: " + title + " | " + message); }
}

public class Twitter : SocialService<Twitter>
{
	public void Share (string message) { Post("Twitter post: " + message); }
}
