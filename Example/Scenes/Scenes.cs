/*
 * Maps each scene name to its builder method, so the engine host can build a scene when it is
 * loaded by that name. The names match those used elsewhere: MainScreen is loaded at start, and
 * the menu controller is given NavyBase and TutorialScreen as scenes to load.
 */
using UnityEngine;

// Registers the scene builders under the names the scripts load.
public static partial class Scenes
{
	public static void Register ()
	{
		EngineHost.RegisterScene("MainScreen", MainScreen);
		EngineHost.RegisterScene("TutorialScreen", TutorialScreen);
		EngineHost.RegisterScene("TutorialBase", TutorialBase);
		EngineHost.RegisterScene("NavyBase", NavyBase);
		EngineHost.RegisterScene("Example3D", Example3D);
		EngineHost.RegisterScene("Example3D2", Example3D2);
		EngineHost.RegisterScene("Example3DObjects", Example3DObjects);
		EngineHost.RegisterScene("ExamplePrevNext", ExamplePrevNext);
		EngineHost.RegisterScene("ExampleRotateMatrixes", ExampleRotateMatrixes);
		EngineHost.RegisterScene("ExampleDisplayBackgroundImg", ExampleDisplayBackgroundImg);
		EngineHost.RegisterScene("SendEmail", SendEmail);
		EngineHost.RegisterScene("LogTest", LogTest);
	}
}
