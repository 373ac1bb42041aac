/*
 * Sets a UIPanel's clip rectangle from two marker objects each time the component is enabled.
 * OnEnable finds the panel if needed and calls UpdateContents, which disables the component
 * whether or not CalculateClipRect ran.
 */
using UnityEngine;

// 자식 UI들이 한도를 넘어가지 않도록 처리함

public class UIClipPanelCalculater : MonoBehaviour {
	public GameObject regionLeftTop;
	public GameObject regionRightBottom;	
	public UIPanel clippingPanel	= null;
	public Camera uiCamera 			= null;

	void Start(){
		clippingPanel = gameObject.GetComponent(typeof(UIPanel)) as UIPanel;
	}

	void OnEnable(){
		if ( null == clippingPanel )
			clippingPanel = gameObject.GetComponent(typeof(UIPanel)) as UIPanel;
		UpdateContents();
	}

	public void UpdateContents(){
		if ( null == regionLeftTop
		  || null == regionRightBottom
		  || null == clippingPanel
		  || !clippingPanel.gameObject.activeInHierarchy		
		  ||!uiCamera )
		{
			enabled = false;
			return;		  		
		}

		CalculateClipRect();
		
		
		enabled = false;
	}

	// compute panel.. 2D

	public bool CalculateClipRect(){
		UIDrawCall.Clipping clippingType = clippingPanel.clipping;
		if ( UIDrawCall.Clipping.None == clippingType )
			return true;

		// anchor계산을 위해 초기화 시켜줌
		clippingPanel.gameObject.transform.localPosition						= Vector3.zero;
		
		// topLeft holds the right-bottom marker and bottomRight the left-top one. Both are scaled
		// by the camera's pixel size, so they act as screen fractions.
		Vector3 topLeft 		= regionRightBottom.transform.localPosition;
		Vector3 bottomRight	= regionLeftTop.transform.localPosition;


		float width =  (topLeft.x - bottomRight.x) * uiCamera.pixelWidth;
		float height =  (bottomRight.y - topLeft.y) * uiCamera.pixelHeight;
		Vector4 clipRegion = Vector4.zero;

		// With left-top (0.1, 0.9), right-bottom (0.6, 0.4) and an 800x1000 camera, width is 500,
		// height 400 and the center is (350, 520).
		clipRegion.x = width / 2 + (bottomRight.x * uiCamera.pixelWidth);
		clipRegion.y = height /2 + (topLeft.y * uiCamera.pixelHeight);
		clipRegion.z = width;
		clipRegion.w = height;


		clippingPanel.baseClipRegion 		= clipRegion;
		clippingPanel.gameObject.transform.localPosition 				= Vector3.zero;

		return true;
		
	}

}
