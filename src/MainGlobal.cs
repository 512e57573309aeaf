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
			Vector3 v=Input.mousePosition;
			v.z = z;
			ShowClickEffect(uiCamera.ScreenToWorldPoint(v));
		}
	}

	// エフェクトの生成
	public void ShowClickEffect(Vector3 pos)
	{
		GameObject ob= Instantiate(touchEffectObj) as GameObject;
		ob.transform.parent = touchEffectRoot.transform;
		ob.transform.position = pos;
		ob.transform.localScale = Vector3.one;
	}
}
