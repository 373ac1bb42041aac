// The scenes of the build (what Unity's scene files hold): each builder makes the scene's root objects
// with the script components and the inspector references they carry. Used by the Player and the tests.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Video;

namespace Player
{
	public static class Scenes
	{
		/// <summary> The first scene of the build. </summary>
		public const string First = "PatchScene";

		public static void Register()
		{
			SceneManager.RegisterScene("PatchScene", BuildPatchScene);
			SceneManager.RegisterScene("LoadingScene", BuildLoadingScene);
			SceneManager.RegisterScene("Main", BuildMain);
		}

		static T Add<T>(GameObject parent, string name) where T : Component
		{
			GameObject go = new GameObject(name);
			if (parent != null)
				go.transform.SetParent(parent.transform, false);
			return go.AddComponent<T>();
		}

		static void BuildPatchScene()
		{
			// Built inactive, so that Awake runs after the inspector references are set, as in Unity.
			GameObject root = new GameObject("PatchScene");
			root.SetActive(false);
			root.AddComponent<PatchLoader>();
			PatchScene scene = root.AddComponent<PatchScene>();
			scene.PatchLabel = Add<UILabel>(root, "PatchLabel");
			scene.PatchSlider = Add<UISlider>(root, "PatchSlider");
			scene.PatchSlider.value = 0;
			root.SetActive(true);
		}

		static void BuildLoadingScene()
		{
			GameObject root = new GameObject("LoadingScene");
			root.SetActive(false);
			PatchLoading loading = root.AddComponent<PatchLoading>();
			loading.slider = Add<UISlider>(root, "Slider");
			loading.slider.value = 0;
			loading.m_pLoadText = Add<UILabel>(root, "LoadText");
			root.SetActive(true);
		}

		static void BuildMain()
		{
			// Framework finds the others in its Start, after every Awake.
			GameObject fw = new GameObject("Framework");
			fw.SetActive(false);
			fw.AddComponent<Framework>();

			// The UI camera: UiMgr.Init parents the screens under it. It has the scale of NGUI's UI root, which
			// the screens' code assumes when it scales objects before parenting them or moves them in world units.
			GameObject ui = new GameObject("UICamera");
			ui.SetActive(false);
			ui.transform.localScale = new Vector3(0.0018f, 0.0018f, 0.0018f);
			ui.AddComponent<Camera>();
			ui.AddComponent<UiMgr>();
			ui.AddComponent<UICamera>();

			GameObject cam = new GameObject("Main Camera");
			cam.AddComponent<Camera>();

			new GameObject("FileIOMgr").AddComponent<FileIOMgr>();

			GameObject sfx = new GameObject("SfxGroupMgr");
			sfx.SetActive(false);
			// One sound group per SfxGroupType, as the scene holds them (their clips are art, not here).
			sfx.AddComponent<SfxGroupMgr>().SfxGroups = System.Array.ConvertAll((SfxGroupType[])System.Enum.GetValues(typeof(SfxGroupType)), t => new SfxGroupMgr.SfxGroup { Type = t, Clips = new AudioClip[0] });

			GameObject ad = new GameObject("LandatixAdPlayer");
			ad.SetActive(false);
			ad.AddComponent<VideoPlayer>();
			ad.AddComponent<Camera>();
			ad.AddComponent<LandatixAdPlayer>();

			sfx.SetActive(true);
			ad.SetActive(true);
			ui.SetActive(true);
			fw.SetActive(true);
		}
	}
}
