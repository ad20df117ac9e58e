using UnityEngine;
using static SceneKit;

/// <summary>
/// The build's scene list: each scene name with the builder that lays out its objects.
/// </summary>
public static class Scenes
{
	public static void RegisterAll()
	{
		Engine.RegisterScene("LOGIN", LoginScene.Build);
		Engine.RegisterScene("MENU", MenuScene.Build);
		Engine.RegisterScene("LOAD_GAME", LoadGameScene.Build);
		Engine.RegisterScene("STAGE_NORMAL", () => StageScene.Build("STAGE_NORMAL"));
		Engine.RegisterScene("STAGE_VS_BOSS", () => StageScene.Build("STAGE_VS_BOSS"));
	}

	/// <summary>An orthographic camera tagged MainCamera, as every scene has one.</summary>
	public static GameObject MainCamera()
	{
		GameObject camera = Obj("Main Camera", null, "MainCamera");
		camera.AddComponent<Camera>().orthographic = true;
		camera.transform.position = new Vector3(0f, 0f, -10f);
		return camera;
	}
}

/// <summary>
/// The LOGIN scene: RegisterUser with its id and two password inputs, LoginControl; both lead to MENU.
/// </summary>
public static class LoginScene
{
	public static void Build()
	{
		Scenes.MainCamera();
		Transform ui = Obj("UI Root").transform;

		GameObject register = Obj("RegisterUser", ui);
		RegisterUser user = register.AddComponent<RegisterUser>();
		user.userId = Obj("userId", register.transform).AddComponent<UIInput>();
		user.password1 = Obj("password1", register.transform).AddComponent<UIInput>();
		user.password2 = Obj("password2", register.transform).AddComponent<UIInput>();
		Button("registerUser", register.transform, user, "registerUser");
		Button("loadMenu", register.transform, user, "loadMenu");

		GameObject login = Obj("LoginControl", ui);
		LoginControl control = login.AddComponent<LoginControl>();
		Button("confirmLogin", login.transform, control, "confirmLogin");
	}
}

/// <summary>
/// The LOAD_GAME scene: LoadingGame, which picks the stage from the saved game mode and loads it.
/// </summary>
public static class LoadGameScene
{
	public static void Build()
	{
		GameObject camera = Scenes.MainCamera();
		GameObject loading = Obj("LoadingGame");
		LoadingGame game = loading.AddComponent<LoadingGame>();
		game.mainCamera = camera;
		game.loadingLabelObj = Label("loadingLabelObj", Obj("UI Root").transform, "LOADING...").gameObject;
	}
}
