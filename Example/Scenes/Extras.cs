using UnityEngine;

// The extras: one small scene for each swipe example, SendEmail and the LogTest console command.
public static partial class Scenes
{
	// Two swipe controls, one above the other, placed by the main camera; a swipe across one turns it.
	static void Example3D ()
	{
		GameObject view = Obj("Main Camera", null, new Vector3(0, 0, -10));
		view.tag = "MainCamera";
		Add<Camera>(view);
		Add<Example3D>(Obj("Example3D")).swipeCtrl = new SwipeControl[] {
			Add<SwipeControl>(Obj("Upper", null, new Vector3(0, 2, 0))),
			Add<SwipeControl>(Obj("Lower", null, new Vector3(0, -2, 0)))
		};
	}

	static void Example3D2 ()
	{
		GameObject box = Obj("Box");
		Add<Example3D2>(box).swipeCtrl = Add<SwipeControlFor3D>(box);
	}

	// Five objects in a carousel; the script adds its own swipe control.
	static void Example3DObjects ()
	{
		Transform[] objects = new Transform[5];
		for (int i = 0; i < objects.Length; i++)
			objects[i] = Obj("Object " + i).transform;
		Add<Example3DObjects>(Obj("Carousel")).obj = objects;
	}

	static void ExamplePrevNext ()
	{
		GameObject o = Obj("PrevNext");
		Add<SwipeControl>(o);
		Add<ExamplePrevNext>(o);
	}

	static void ExampleRotateMatrixes ()
	{
		ImageDisplay[] images = new ImageDisplay[3];
		for (int i = 0; i < images.Length; i++) {
			images[i] = Add<ImageDisplay>(Obj("Image " + i));
			images[i].texture = Art("image" + i, 128, 128);
			images[i].rect = new Rect(100 + 250 * i, 200, 128, 128);
		}
		Add<ExampleRotateMatrixes>(Obj("Rotator")).imgDs = images;
	}

	static void ExampleDisplayBackgroundImg ()
	{
		Add<ExampleDisplayBackgroundImg>(Obj("Background")).img = Art("background", 512, 512);
	}

	static void SendEmail ()
	{
		Add<SendEmail>(Obj("SendEmail"));
	}

	static void LogTest ()
	{
		Add<LogTest>(Obj("LogTest"));
	}
}
