/*
 * Spawns a touch effect at each left mouse press. Update sets the mouse position's z from the
 * public z field and converts it to world space through the UI camera. ShowClickEffect then
 * instantiates the effect prefab under the TouchEffectPanel object.
 */
using UnityEngine;

//#### エフェクトのクリック時の管理 ####
public class MainGlobal : MonoBehaviour 
{
	public GameObject touchEffectRoot;
	public GameObject touchEffectObj;
	public Camera uiCamera;

	private Transform mTrans;
	public static MainGlobal me;
	public float z=0f;

	void Awake()
	{
		me = this;
	}

	// Use this for initialization
	void Start () 
	{
		mTrans = transform;

		if(uiCamera == null)
		{
			// Layer 5 is Unity's built-in UI layer.
			uiCamera = NGUITools.FindCameraForLayer(5);
		}
		touchEffectRoot = GameObject.Find ("TouchEffectPanel");
	}
	//!!!!!! Updateのところはマウス用
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetMouseButtonDown(0))
		{
			Vector3 mousePos=Input.mousePosition;
			mousePos.z = z;
			ShowClickEffect(uiCamera.ScreenToWorldPoint(mousePos));
		}
	}

	// エフェクトの生成
	public void ShowClickEffect(Vector3 pos)
	{
		GameObject effect= Instantiate(touchEffectObj);
		effect.transform.parent = touchEffectRoot.transform;
		effect.transform.position = pos;
		// Scale is reset after reparenting so the parent's transform does not shrink or stretch
		// the effect.
		effect.transform.localScale = Vector3.one;
	}
}
