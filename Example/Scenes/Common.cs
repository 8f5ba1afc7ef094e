using UnityEngine;

// Pieces the scene builders share: objects, screen textures and texts, buttons, sounds, and the player's gun.
public static partial class Scenes
{
	static GameObject Obj (string name, Transform parent = null, Vector3 position = default(Vector3))
	{
		GameObject o = new GameObject(name);
		o.transform.parent = parent;
		o.transform.localPosition = position;
		return o;
	}

	static T Add<T> (GameObject o) where T : Component
	{
		return (T)o.AddComponent(typeof(T));
	}

	static Texture2D Art (string name, int width = 4, int height = 4)
	{
		Texture2D texture = new Texture2D(width, height);
		texture.name = name;
		return texture;
	}

	// A screen texture at (x, y) in screen fractions, centred there, w by h pixels.
	static GUITexture Tex (string name, float x, float y, float w, float h, Transform parent = null)
	{
		GUITexture gui = Add<GUITexture>(Obj(name, parent, new Vector3(x, y, 0)));
		gui.texture = Art(name, (int)w, (int)h);
		gui.pixelInset = new Rect(-w / 2, -h / 2, w, h);
		return gui;
	}

	static GUIText Text (string name, float x, float y, string text = "", Transform parent = null)
	{
		GUIText gui = Add<GUIText>(Obj(name, parent, new Vector3(x, y, 0)));
		gui.text = text;
		gui.fontSize = 30;
		return gui;
	}

	static SignalSender Signal (params object[] receiverAndAction)
	{
		SignalSender sender = new SignalSender();
		sender.receivers = new SignalReceiver[receiverAndAction.Length / 2];
		for (int i = 0; i < sender.receivers.Length; i++)
			sender.receivers[i] = new SignalReceiver(((Component)receiverAndAction[2 * i]).gameObject, (string)receiverAndAction[2 * i + 1]);
		return sender;
	}

	// A touch button: a screen texture that sends the action to the receiver when released on it.
	static GUIClickEvent Button (string name, float x, float y, Component receiver, string action, Transform parent = null, float w = 128, float h = 48)
	{
		GUITexture gui = Tex(name, x, y, w, h, parent);
		GUIClickEvent click = Add<GUIClickEvent>(gui.gameObject);
		click.clickSignal = Signal(receiver, action);
		Sound(gui.gameObject, "click", 0.2f);
		return click;
	}

	// A text button: a text with a touch texture on it, named NAME_touch, as GUITextClickEvent expects.
	static GUITextClickEvent TextButton (string name, float x, float y, Component receiver, string action, Transform parent = null)
	{
		GUIText text = Text(name, x, y, name, parent);
		GUITextManager manager = Add<GUITextManager>(text.gameObject);
		manager.gui = text;
		manager.fontSize = 24;
		GUITextClickEvent click = Add<GUITextClickEvent>(Tex(name.Replace(' ', '_') + "_touch", 0, 0, 160, 40, text.transform).gameObject);
		click.clickSignal = Signal(receiver, action);
		Sound(click.gameObject, "click", 0.2f);
		return click;
	}

	// One of the rings FireProgress charges.
	static GameObject Ring (string name, FireProgress progress)
	{
		GameObject ring = Obj(name, progress.transform);
		Add<Renderer>(ring);
		return ring;
	}

	static AudioSource Sound (GameObject owner, string clip, float length)
	{
		AudioSource source = Add<AudioSource>(owner);
		source.clip = new AudioClip(clip, length);
		return source;
	}

	// The gun: "Player Relative Controls" turning with the left joystick, the camera on its cameraOffset pivot,
	// the fire button "RightJoystick" with the bullet, and the sea.
	static PlayerRelativeControl Player (out Joystick leftJoystick, out FireMissile fire)
	{
		GameObject player = Obj("Player Relative Controls", null, new Vector3(0, 5, 0));
		PlayerRelativeControl control = Add<PlayerRelativeControl>(player);
		control.cameraOffset = Obj("CameraOffset", player.transform).transform;
		GameObject view = Obj("Main Camera", control.cameraOffset);
		view.tag = "MainCamera";
		Add<Camera>(view);

		GUITexture left = Tex("LeftJoystick", 0, 0, 128, 128);
		left.pixelInset = new Rect(0, 0, 0, 0);
		SetLeftJoyStickPosition layout = Add<SetLeftJoyStickPosition>(left.gameObject);
		layout.gui = left;
		layout.offsetX = 60;
		layout.offsetY = 60;
		leftJoystick = control.moveJoystick = Add<Joystick>(left.gameObject);

		GUITexture right = Tex("RightJoystick", 1, 0, 128, 128);
		right.pixelInset = new Rect(0, 0, 0, 0);
		GUIManager manager = Add<GUIManager>(right.gameObject);
		manager.gui = right;
		manager.offsetX = -188;
		manager.offsetY = 60;
		Add<Joystick>(right.gameObject);
		fire = Add<FireMissile>(right.gameObject);

		GameObject bullet = EngineHost.CreatePrefab("Bullet");
		bullet.tag = "Bullet";
		Add<Rigidbody>(bullet).useGravity = true;
		Add<Collider>(bullet).size = new Vector3(0.5f, 0.5f, 0.5f);
		Add<BulletFly>(bullet).waterSpray = EngineHost.CreatePrefab("WaterSpray").transform;
		fire.bullet = bullet.transform;

		GameObject sea = Obj("Sea", null, new Vector3(0, -0.5f, 0));
		sea.tag = "Ground";
		Add<Collider>(sea).size = new Vector3(4000, 1, 4000);
		return control;
	}
}
