/*
 * Shows a patch-size prompt that starts hidden. Show formats the size with one decimal (12.345
 * becomes "12.3 MB") and opens the prompt; Yes hides it and starts the patch, and No quits.
 */
using UnityEngine;

public class PatchAlert : MonoBehaviour
{
    public static PatchAlert ins;

    // Use this for initialization
    void Awake()
    {
        ins = this;
    }

    void Start()
    {
        gameObject.SetActive(false);
    }

    public void Show(float fSizeMb)
    {
        SizeLabel.text = fSizeMb.ToString("0.0") + " MB";
        gameObject.SetActive(true);
    }

    public void OnClickYes()
    {
        gameObject.SetActive(false);
        // 패치 진행 시작
        PatchScene.ins.StartPatch();
    }

    public void OnClickNo()
    {
        Application.Quit();
    }

    public UILabel SizeLabel;
}
