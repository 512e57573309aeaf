/*
 * Drives NGUI button and widget effects on its own GameObject: press, show, focus pulse, enable
 * and disable states, and fades. Each animation fills a string-keyed dictionary with the target's
 * Transform and UITexture components. It then starts DelayCall coroutines whose first callback
 * sets starting values and begins TweenScale, TweenAlpha or TweenPosition. Their second callback
 * runs after a real-time wait. The focus pulse schedules itself again while isSelected stays true,
 * and SetFocus, LooseFocus, SetDisable and SetEnable call StopAllCoroutines first, cancelling
 * every callback still pending on this component. The fade helpers record in the selectType field
 * which widget kind they found, and their start callback reads that field when it runs.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class AnimationElement : MonoBehaviour
{

	public GameObject groupParent;

	/// <summary>
	/// Local Y values used by playAnimation2: the button is placed at fromPos and tweened to toPos,
	/// keeping its X and Z.
	/// </summary>
	public float fromPos;
	public float toPos;

	/// <summary>
	/// Keeps the focus pulse of playAnimation3 repeating; it is read when a cycle schedules the
	/// next one and again when that 1.5 second wait ends, so clearing it stops the loop after the
	/// current cycle.
	/// </summary>
	public bool isSelected=false;

	/// <summary>
	/// 0 for UITexture, 1 for UIWidget, 2 for UIPanel, as set by the fade coroutines to pick the
	/// cast in their start callback.
	/// </summary>
	int selectType;

	/// <summary>
	/// Callback shape for DelayCall; both callbacks receive the same dictionary instance that was
	/// passed to it.
	/// </summary>
	public delegate void DelayFunc(Dictionary<string, object> param);

	/*
	├ param:Callback()時に渡す情報
	├ start:開始時に呼ばれる
	└ end:終了時に呼ばれる
	*/
	public IEnumerator DelayCall(float delayTime ,bool isRealTime ,Dictionary<string, object> param ,DelayFunc start ,DelayFunc end)
	{
		
		// start runs in the frame the coroutine is started, before any wait, so animations apply
		// their initial values at once.
		if(start!=null){
			start(param);
		}

		// 時間経過で呼ぶ
		if (delayTime > 0f) {
			// Example: delay 0.16 with real time at 10.00 gives targetTime 10.16, and frames keep
			// yielding until one sees a time past 10.16. Real time keeps advancing when
			// Time.timeScale is 0, unlike Time.time. With a delay of 0 or less there is no yield,
			// and end runs right after start.
			float targetTime = delayTime + (isRealTime ? Time.realtimeSinceStartup : Time.time);
			while(true)
			{
				if (targetTime < (isRealTime ? Time.realtimeSinceStartup : Time.time)){
					break;
				}

				yield return new WaitForEndOfFrame();
			}
		}

		if(end!=null){
			end(param);
		}
	}

	/// <summary>
	/// Press effect; the work is in playAnimation1.
	/// </summary>
	public void On_Click(){
		StartCoroutine(playAnimation1(this.gameObject));
	}

	public void ShowButton(){
		StartCoroutine(playAnimation2(this.gameObject));
	}

	/// <summary>
	/// Press effect over 0.16 seconds: scale 1 to 0.8, then 0.8 toward 1.2 once the wait ends. The
	/// first child's texture flashes from 0 toward 0.4 and is cleared at the end, and the button
	/// image is set opaque and fades to 0 after the wait. Expects the target's first child to carry
	/// a UITexture.
	/// </summary>
	public IEnumerator playAnimation1(GameObject target){
	
		Dictionary<string, object> param = new Dictionary<string, object> ();
		param.Add("btn_image" ,target.GetComponent<UITexture>());
		param.Add("btn_trans" ,target.transform);
		param.Add("cbtn_image" ,target.transform.GetChild(0).GetComponent<UITexture>());
	
		// The three DelayCalls run side by side on this component, not one after another, so all
		// their start callbacks fire in this frame.
		StartCoroutine (
		DelayCall (	0.16f ,true ,param
			,delegate(Dictionary<string, object> Param) {
				(Param["btn_trans"] as Transform).localScale = Vector3.one;
				TweenScale.Begin((Param["btn_trans"] as Transform).gameObject, 0.16f ,Vector3.one*0.8f);
			}
			,delegate(Dictionary<string, object> Param) {
				(Param["btn_trans"] as Transform).localScale = (Vector3.one *0.8f);
				TweenScale.Begin((Param["btn_trans"] as Transform).gameObject, 0.16f ,Vector3.one*1.2f);
			}
		)
		);

		StartCoroutine (
		DelayCall (	0.16f ,true ,param
			,delegate(Dictionary<string, object> Param) {
				(param["cbtn_image"] as UITexture).alpha = 0f;
				TweenAlpha.Begin((param["cbtn_image"] as UITexture).gameObject, 0.16f ,0.4f);
			}
			,delegate(Dictionary<string, object> Param) {
				(param["cbtn_image"] as UITexture).alpha = 0f;
			}
		)
		);
	
		StartCoroutine (
		DelayCall (	0.16f ,true ,param
			,delegate(Dictionary<string, object> Param) {
				(Param["btn_image"] as UITexture).alpha = 1f;
			}
			,delegate(Dictionary<string, object> Param) {
				TweenAlpha.Begin((Param["btn_image"] as UITexture).gameObject, 0.16f ,0f);
			}
		)
		);

		// Ends after one frame; the DelayCalls started above are separate coroutines and keep
		// running after this one finishes.
		yield return null;
	}

	/// <summary>
	/// Entrance effect: places the button at local Y fromPos with alpha 0, then over 0.16 seconds
	/// tweens it to toPos and full alpha. The end callback does nothing.
	/// </summary>
	public IEnumerator playAnimation2(GameObject target){
		
		Dictionary<string, object> param = new Dictionary<string, object> ();
		param.Add("btn_image" ,target.GetComponent<UITexture>());
		param.Add("btn_trans" ,target.transform);

		StartCoroutine (
			DelayCall (	0.16f ,true ,param
				,delegate(Dictionary<string, object> Param) {
					(Param["btn_trans"] as Transform).localPosition = new Vector3((Param["btn_trans"] as Transform).localPosition.x, fromPos ,(Param["btn_trans"] as Transform).localPosition.z);
					// X and Z are read after localPosition was just set, so only Y changes.
					TweenPosition.Begin((Param["btn_trans"] as Transform).gameObject, 0.16f ,new Vector3((Param["btn_trans"] as Transform).localPosition.x, toPos ,(Param["btn_trans"] as Transform).localPosition.z));
					(param["btn_image"] as UITexture).alpha = 0f;
					TweenAlpha.Begin((param["btn_image"] as UITexture).gameObject, 0.16f ,1f);
				}
				,delegate(Dictionary<string, object> Param) {
				}
			)
		);
		
		yield return null;
	}

	/// <summary>
	/// One focus pulse lasting 1.5 seconds: from 0 to 0.5 s, scale 1 to 1.05 and child glow 0 to
	/// 0.4. From 0.5 to 1.0 s both are held by tweening to the same values. From 1.0 to 1.5 s they
	/// return to scale 1 and glow 0.
	/// </summary>
	public IEnumerator playAnimation3(GameObject target){
		
		Dictionary<string, object> param = new Dictionary<string, object> ();
		param.Add("btn_image" ,target.GetComponent<UITexture>());
		param.Add("btn_trans" ,target.transform);
		param.Add("cbtn_image" ,target.transform.GetChild(0).GetComponent<UITexture>());

		StartCoroutine (
			DelayCall (	0.5f ,true ,param
				,delegate(Dictionary<string, object> Param) {
					(Param["btn_trans"] as Transform).localScale = Vector3.one;
					TweenScale.Begin((Param["btn_trans"] as Transform).gameObject, 0.5f ,Vector3.one*1.05f);

					(param["cbtn_image"] as UITexture).alpha = 0f;
					TweenAlpha.Begin((param["cbtn_image"] as UITexture).gameObject, 0.5f ,0.4f);

				}
				,delegate(Dictionary<string, object> Param) {
					(Param["btn_trans"] as Transform).localScale = Vector3.one * 1.05f;
					TweenScale.Begin((Param["btn_trans"] as Transform).gameObject, 0.5f ,Vector3.one *1.05f);
					(param["cbtn_image"] as UITexture).alpha = 0.4f;
					TweenAlpha.Begin((param["cbtn_image"] as UITexture).gameObject, 0.5f ,0.4f);

					// This nested wait starts at the 0.5 s mark, so its end fires at 1.0 s and the
					// closing tweens finish at 1.5 s.
					StartCoroutine (
					DelayCall (	0.5f ,true ,param
						,delegate(Dictionary<string, object> Param1) {
					
						}
						,delegate(Dictionary<string, object> Param1) {
							(Param1["btn_trans"] as Transform).localScale = Vector3.one *1.05f;
							TweenScale.Begin((Param1["btn_trans"] as Transform).gameObject, 0.5f ,Vector3.one *1f);
							(Param1["cbtn_image"] as UITexture).alpha = 0.4f;
							TweenAlpha.Begin((Param1["cbtn_image"] as UITexture).gameObject, 0.5f ,0f);
						}
					)
					);
				}
			)
		);

		// The next cycle is timed to begin at 1.5 s, when this cycle's closing tweens finish.
		if(isSelected){
			StartCoroutine (
				DelayCall (	1.5f ,true ,param
					,delegate(Dictionary<string, object> Param) {

					}
					,delegate(Dictionary<string, object> Param) {
						// Checked again because focus may be lost during the wait; the restart
						// uses the target stored in the dictionary.
						if(isSelected){
							StartCoroutine(playAnimation3((Param["btn_trans"] as Transform).gameObject));	
						}
					}
				)
			);
		}

		yield return null;
	}

	/*
	 * 「FadeIn」スクリプト
	 * gameObject.FadeIn(delay, duration, startAlpha, targetAlpha);
	 */
	public void FadeIn(float delay, float duration, Vector3 startPos, Vector3 targetPos, float startAlpha, float targetAlpha)
	{
		// The shorter overloads fill in defaults: scale stays at one, and position starts and ends
		// at the current localPosition, so the object does not move.
		this.FadeIn(delay, duration, startPos, targetPos, startAlpha, targetAlpha, Vector3.one, Vector3.one);
	}

	public void FadeIn(float delay, float duration, float startAlpha, float targetAlpha, Vector3 startScale, Vector3 targetScale)
	{
		this.FadeIn(delay, duration, this.gameObject.transform.localPosition, this.gameObject.transform.localPosition, startAlpha, targetAlpha, startScale, targetScale);
	}

	public void FadeIn(float delay, float duration, float startAlpha, float targetAlpha)
	{
		this.FadeIn(delay, duration, this.gameObject.transform.localPosition, this.gameObject.transform.localPosition, startAlpha, targetAlpha, Vector3.one, Vector3.one);
	}

	public void FadeIn(float delay, float duration, Vector3 startPos, Vector3 targetPos, float startAlpha, float targetAlpha, Vector3 startScale, Vector3 targetScale)
	{
		StartCoroutine(PlayFadeInAnimation(this.gameObject, delay, duration, startPos, targetPos, startAlpha, targetAlpha, startScale, targetScale));	
	}

	// 引数のラベルをフェードイン
	private IEnumerator PlayFadeInAnimation(GameObject target, float delay, float durationTime, Vector3 startPos, Vector3 targetPos, float startAlpha, float targetAlpha, Vector3 startScale, Vector3 targetScale)
	{
		// Takes the first alpha-capable component in the order UITexture, UIWidget, UIPanel and
		// records which kind it was in selectType.
		Dictionary<string, object> param = new Dictionary<string, object> ();

		if(target.GetComponent<UITexture>()!=null){
			param.Add("btn_image" ,target.GetComponent<UITexture>());
			selectType = 0;
		}else if(target.GetComponent<UIWidget>()!=null){
			param.Add("btn_image" ,target.GetComponent<UIWidget>());
			selectType = 1;
		}else if(target.GetComponent<UIPanel>()!=null){
			param.Add("btn_image" ,target.GetComponent<UIPanel>());
			selectType = 2;
		}
		param.Add("btn_trans" ,target.transform);

		// The delay uses WaitForSeconds, which follows scaled time, while the tween phase below is
		// timed in real time.
		yield return new WaitForSeconds(delay);

		// The start callback sets position, scale and alpha to their start values and begins
		// tweens toward the targets over durationTime. The end callback is empty, so this
		// DelayCall only spans the tween duration.
		StartCoroutine (
		DelayCall (	durationTime ,true ,param
			,delegate(Dictionary<string, object> Param) {
				(Param["btn_trans"] as Transform).localPosition = startPos;
				TweenPosition.Begin((Param["btn_trans"] as Transform).gameObject, durationTime ,targetPos);

				(Param["btn_trans"] as Transform).localScale = startScale;
				TweenScale.Begin((Param["btn_trans"] as Transform).gameObject, durationTime ,targetScale);


				// selectType is read when this callback runs, after the delay, not when it was
				// recorded above.
				if(selectType == 0){
					(param["btn_image"] as UITexture).alpha = startAlpha;
					TweenAlpha.Begin((param["btn_image"] as UITexture).gameObject, durationTime ,targetAlpha);
				}else if(selectType == 1){
					(param["btn_image"] as UIWidget).alpha = startAlpha;
					TweenAlpha.Begin((param["btn_image"] as UIWidget).gameObject, durationTime ,targetAlpha);
				}else if(selectType == 2){
					(param["btn_image"] as UIPanel).alpha = startAlpha;
					TweenAlpha.Begin((param["btn_image"] as UIPanel).gameObject, durationTime ,targetAlpha);
				}
			}
			,delegate(Dictionary<string, object> Param) {

			}
		)
		);
		
		yield return null;
	}


	/*
	 * 「FadeOut」スクリプト
	 * gameObject.FadeOut(delay, duration, startAlpha, targetAlpha);
	 */
	public void FadeOut(float delay, float duration, Vector3 startPos, Vector3 targetPos, float startAlpha, float targetAlpha)
	{
		// Same defaults as the FadeIn overloads; PlayFadeOutAnimation takes the same steps as the
		// fade-in, so the direction comes only from the alphas passed.
		this.FadeOut(delay, duration, startPos, targetPos, startAlpha, targetAlpha, Vector3.one, Vector3.one);
	}
	
	public void FadeOut(float delay, float duration, float startAlpha, float targetAlpha, Vector3 startScale, Vector3 targetScale)
	{
		this.FadeOut(delay, duration, this.gameObject.transform.localPosition, this.gameObject.transform.localPosition, startAlpha, targetAlpha, startScale, targetScale);
	}
	
	public void FadeOut(float delay, float duration, float startAlpha, float targetAlpha)
	{
		this.FadeOut(delay, duration, this.gameObject.transform.localPosition, this.gameObject.transform.localPosition, startAlpha, targetAlpha, Vector3.one, Vector3.one);
	}
	
	public void FadeOut(float delay, float duration, Vector3 startPos, Vector3 targetPos, float startAlpha, float targetAlpha, Vector3 startScale, Vector3 targetScale)
	{
		StartCoroutine(PlayFadeOutAnimation(this.gameObject, delay, duration, startPos, targetPos, startAlpha, targetAlpha, startScale, targetScale));	
	}
	
	// 引数のラベルをフェードアウト
	private IEnumerator PlayFadeOutAnimation(GameObject target, float delay, float durationTime, Vector3 startPos, Vector3 targetPos, float startAlpha, float targetAlpha, Vector3 startScale, Vector3 targetScale)
	{
		Dictionary<string, object> param = new Dictionary<string, object> ();
		
		if(target.GetComponent<UITexture>()!=null){
			param.Add("btn_image" ,target.GetComponent<UITexture>());
			selectType = 0;
		}else if(target.GetComponent<UIWidget>()!=null){
			param.Add("btn_image" ,target.GetComponent<UIWidget>());
			selectType = 1;
		}else if(target.GetComponent<UIPanel>()!=null){
			param.Add("btn_image" ,target.GetComponent<UIPanel>());
			selectType = 2;
		}
		param.Add("btn_trans" ,target.transform);
		
		yield return new WaitForSeconds(delay);
		
		StartCoroutine (
			DelayCall (	durationTime ,true ,param
			           ,delegate(Dictionary<string, object> Param) {
				(Param["btn_trans"] as Transform).localPosition = startPos;
				TweenPosition.Begin((Param["btn_trans"] as Transform).gameObject, durationTime ,targetPos);

				(Param["btn_trans"] as Transform).localScale = startScale;
				TweenScale.Begin((Param["btn_trans"] as Transform).gameObject, durationTime ,targetScale);
				
				if(selectType == 0){
					(param["btn_image"] as UITexture).alpha = startAlpha;
					TweenAlpha.Begin((param["btn_image"] as UITexture).gameObject, durationTime ,targetAlpha);
				}else if(selectType == 1){
					(param["btn_image"] as UIWidget).alpha = startAlpha;
					TweenAlpha.Begin((param["btn_image"] as UIWidget).gameObject, durationTime ,targetAlpha);
				}else if(selectType == 2){
					(param["btn_image"] as UIPanel).alpha = startAlpha;
					TweenAlpha.Begin((param["btn_image"] as UIPanel).gameObject, durationTime ,targetAlpha);
				}
			}
			           ,delegate(Dictionary<string, object> Param) {
				
			}
			)
		);
		
		yield return null;
	}

	public void SetFocus(){
		isSelected = true;

		// Cancels every pending DelayCall of this component, including an earlier pulse loop, so
		// only one pulse sequence runs; tweens already begun are not coroutines of this component.
		StopAllCoroutines();

		StartCoroutine(playAnimation3(this.gameObject));
	}

	public void LooseFocus(){
		isSelected = false;

		StopAllCoroutines();
		// Over 0.1 seconds, fades the first child to 0 and returns the scale to 1 from wherever
		// the stopped pulse left them.
		TweenAlpha.Begin(this.transform.GetChild(0).gameObject, 0.1f ,0);
		TweenScale.Begin(this.gameObject, 0.1f ,Vector3.one);
	}

	/// <summary>
	/// Hides the glow child and resets the scale to 1 at once, without tweens.
	/// </summary>
	void SetInitBtn(){
		this.transform.GetChild(0).GetComponent<UITexture>().alpha = 0;
		this.transform.localScale = Vector3.one;
	}

	public void SetDisable(){
		isSelected = false;

		StopAllCoroutines();
		// Zero-duration tweens retarget the scale and alpha tweens on these objects to the
		// disabled values. The direct assignments below put the disabled look (scale 0.95, alpha
		// 0.5, no glow) in place this frame.
		TweenScale.Begin(this.gameObject, 0f ,Vector3.one*0.95f);
		TweenAlpha.Begin(this.gameObject, 0f ,0.5f);
		TweenAlpha.Begin(this.gameObject.transform.GetChild(0).gameObject, 0f ,0f);
		this.gameObject.transform.localScale = Vector3.one*0.95f;
		this.gameObject.GetComponent<UITexture>().alpha = 0.5f;
		this.gameObject.transform.GetChild(0).GetComponent<UITexture>().alpha = 0;
	}

	public void SetEnable(){

		// Restores the normal look at once: scale 1, image opaque, glow hidden. isSelected is left
		// unchanged.
		StopAllCoroutines();

		this.gameObject.transform.localScale = Vector3.one;
		this.gameObject.GetComponent<UITexture>().alpha = 1f;
		this.gameObject.transform.GetChild(0).GetComponent<UITexture>().alpha = 0f;
	}


	/// <summary>
	/// Command button press: scale dips from 1 to 0.9 over 0.1 seconds and returns to 1 over the
	/// next 0.1. The child glow rises from 0 toward 0.7 within 0.02 seconds, then fades to 0 over
	/// 0.16 seconds.
	/// </summary>
	public IEnumerator playCmdBtnAni(GameObject target){
		
		Dictionary<string, object> param = new Dictionary<string, object> ();
		param.Add("btn_image" ,target.GetComponent<UITexture>());
		param.Add("btn_trans" ,target.transform);
		param.Add("cbtn_image" ,target.transform.GetChild(0).GetComponent<UITexture>());
		
		StartCoroutine (
			DelayCall (	0.1f ,true ,param
				,delegate(Dictionary<string, object> Param) {
					(Param["btn_trans"] as Transform).localScale = Vector3.one;
					TweenScale.Begin((Param["btn_trans"] as Transform).gameObject, 0.1f ,Vector3.one*0.9f);
				}
				,delegate(Dictionary<string, object> Param) {
					(Param["btn_trans"] as Transform).localScale = (Vector3.one *0.9f);
					TweenScale.Begin((Param["btn_trans"] as Transform).gameObject, 0.1f ,Vector3.one*1f);
				}
			)
		);
		
		StartCoroutine (
			DelayCall (	0.02f ,true ,param
				,delegate(Dictionary<string, object> Param) {
					(param["cbtn_image"] as UITexture).alpha = 0f;
					TweenAlpha.Begin((param["cbtn_image"] as UITexture).gameObject, 0.02f ,0.7f);
				}
				,delegate(Dictionary<string, object> Param) {
					(param["cbtn_image"] as UITexture).alpha = 0.7f;
					TweenAlpha.Begin((param["cbtn_image"] as UITexture).gameObject, 0.16f ,0f);
				}
			)
		);
		
		yield return null;
	}
}
