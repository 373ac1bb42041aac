/*
 * Drives the patch screen. It asks PatchLoader to check the list and starts patching on success.
 * It shows each file and its progress in the label and slider, and loads "LoadingScene" once every
 * bundle has finished.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PatchScene : MonoBehaviour
{
	public static PatchScene ins;

	public UILabel	PatchLabel;
	public UISlider PatchSlider;

	void Awake()
	{
		ins = this;
	}
	public enum ePactchSvr
	{
		DEBUG = 0,
		RELEASE=1,
		TEST_SERVER = 2,

		/// <summary>
		/// Placed last, so its value equals the number of modes before it, 3.
		/// </summary>
		NUM_OF_BUILDMODE,
	};
	
	public ePactchSvr m_Patch;

	private float mPatchSizeMb;
	void Start()
	{
		PatchLabel.text = ("패치 서버 접속중 ...");
		// Needs PatchLoader.ins to be set already, which PatchLoader's constructor does.
		PatchLoader.ins.CheckPatch( "http://patch.example/game/android/", "patchInfo.txt", OnCheckPatch );
	}

	void OnCheckPatch(bool b, float fSizeMb)
	{	
		mPatchSizeMb = fSizeMb;
		if (b == true)
		{
			PatchLabel.text = string.Empty;
			StartPatch();
		}
		else
			PatchLabel.text = ("패치 서버 접속불가 ...");
	}

	public void StartPatch()
	{
		PatchLoader.ins.StartPatch( OnStartPatch, OnPatching, OnEndPatch );
	}
	int mCurPatchIndex;
	void OnStartPatch( string str )
	{
		Debug.Log ("OnStartPatch:" + str );
		// Incremented before display, so the first file shows as 1 of the total.
		mCurPatchIndex++;

		// Only the text before the first dot is shown, e.g. "ui.bundle" becomes "ui".
		string[] strArray = str.Split('.');

		// When nothing changed the size is 0, and the label stays empty.
		if( mPatchSizeMb != 0 )
			PatchLabel.text = "다운로드 중 " + strArray[0] + " ( " + mCurPatchIndex + " / " + ResMgr.GetBundleCount()+" )";
	}

	void OnPatching( float fRate)
	{			
		PatchSlider.value = fRate;
	}

	void OnEndPatch( bool bSuccess)
	{
		Debug.Log ("OnEndPatch:" + bSuccess );

		if (bSuccess == false)
		{
			PatchLabel.text = ("다운로드 실패 ...");
			return;
		}

		PatchLabel.text = "다운로드 완료. 조금만 기다려 주세요!";
		
		PatchSlider.value = 1;

		SceneManager.LoadScene("LoadingScene");
	}
}
