/*
 * Shows the level-failure popup. On entry it takes the level passed as the parameter, hides all
 * three goal figures, and sets the title and retry text. It then picks a background, inner sprite,
 * figure and message from that level's clear condition. Retry and close each play a click sound
 * and close the popup only while it is open, passing true and false respectively to ClosePopup;
 * escape closes like close but without sound.
 */
using UnityEngine;

public class FailPopupHandler : MonoBehaviour, IPopupWnd, IHandlerBase
{
	[SerializeField]
	private Camera cam;

	[SerializeField]
	private GameObject curtain;

	public tk2dSprite bg_in;

	public GameObject wolf;

	public GameObject baby;

	public GameObject carrots;

	public tk2dSlicedSprite bg;

	public TMPro.TextMeshPro missionText;

	private Data.Level level;

	public void DoDataExchange()
	{
	}

	public void OnEnterPopup(object param)
	{
		Debug.Log("dbg--广告闯关失败");
		BMSoundHelper.Play("popup_in");
		// The parameter must be a Data.Level, or this cast or the next condition check fails.
		level = (Data.Level)param;
		baby.SetActive(false);
		carrots.SetActive(false);
		wolf.SetActive(false);
		OnChinesization();
		// The baby condition wins over the wolf one when both are set; if neither is set, the
		// carrot version below is used.
		if (level.clearCondition.isGetBaby)
		{
			bg.spriteName = "bg_popup_normal-out";
			bg_in.spriteName = "bg_cha-fail";
			baby.SetActive(true);
			missionText.text = "你没能救下\n所有的\n小兔子…";
			return;
		}
		if (level.clearCondition.isKillWolf)
		{
			bg.spriteName = "bg_popup_boss-out";
			bg_in.spriteName = "bg_cha-wolf";
			wolf.SetActive(true);
			missionText.text = "你没能打败\n那只狼…";
			return;
		}
		bg.spriteName = "bg_popup_normal-out";
		bg_in.spriteName = "bg_cha-fail";
		carrots.SetActive(true);
		missionText.text = "你没能把\n胡萝卜\n都收齐...";
	}

	public void OnLeavePopup()
	{
		BMSoundHelper.Play("popup_out");
	}

	private void OnClickRetry()
	{
		Debug.Log("dbg--广告FailPopupHandler重新开始");
		// The inner ad is shown only when the media flag is nonzero.
		if (MyAdvertisementManager.OnGetMediaFlag() != 0)
		{
			MyAdvertisementManager.OnShowInnerAds(5);
		}
		BMSoundHelper.Play("common_button");
		if (Scene.IsPopupOpen("FailPopup"))
		{
			Scene.ClosePopup("FailPopup", true);
		}
	}

	private void OnClickClose()
	{
		BMSoundHelper.Play("common_button");
		if (Scene.IsPopupOpen("FailPopup"))
		{
			Scene.ClosePopup("FailPopup", false);
		}
	}

	private void OnEscape()
	{
		if (Scene.IsPopupOpen("FailPopup"))
		{
			Scene.ClosePopup("FailPopup", false);
		}
	}

	private void OnChinesization()
	{
		transform.Find("Form/bg/title-bg/level").GetComponent<TMPro.TextMeshPro>().text = "失败";
		transform.Find("Form/btn/Retry/text").GetComponent<TMPro.TextMeshPro>().text = "重新开始";
	}
}
