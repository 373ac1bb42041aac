/*
 * Sets the descendant sprite named Sprite to animate frames prefixed effect_ at 30 per second,
 * then destroys its own GameObject on the first frame the animation is not playing.
 */
using UnityEngine;

public class EffectScript : MonoBehaviour
{
    UISprite mSprite;
    UISpriteAnimation mAni;


	// Use this for initialization
	void Start()
    {
        mSprite = Find.FindChildComponentSprite(gameObject, "Sprite");
        mAni = mSprite.gameObject.GetComponent<UISpriteAnimation>();

        mAni.namePrefix = "effect_";
        mAni.framesPerSecond = 30;
    }
	
	// Update is called once per frame
	void Update()
    {
        if (mAni.isPlaying)
            return;

        GameObject.Destroy(this.gameObject);
	}

    public void Init()
    {
        
    }
}
