/*
 * Popups and lock screens are children of the current Scene, found by name. OpenPopup stores the
 * callback, shows the popup, then calls OnEnterPopup and DoDataExchange. ClosePopup calls
 * OnLeavePopup, hides the popup and hands the result to the stored callback once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public interface IPopupWnd
{
	void OnEnterPopup(object param);
	void OnLeavePopup();
}

public interface IHandlerBase
{
	void DoDataExchange();
}

// The popups' manager: its children are the popups and lock screens, found by name.
public class Scene : MonoBehaviour
{
	/// <summary>
	/// Set by the latest Awake; every static call goes through it.
	/// </summary>
	static Scene current;

	Dictionary<string, Action<object>> callbacks = new Dictionary<string, Action<object>>();

	GameObject lockScreen;

	void Awake()
	{
		current = this;
	}

	static GameObject Child(string name)
	{
		return current.transform.Find(name).gameObject;
	}

	public static void OpenPopup(string name, object param, Action<object> callback)
	{
		GameObject popup = Child(name);
		// Reopening a popup replaces its stored callback.
		current.callbacks[name] = callback;
		popup.SetActive(true);
		popup.GetComponent<IPopupWnd>().OnEnterPopup(param);
		popup.GetComponent<IHandlerBase>().DoDataExchange();
	}

	public static bool IsPopupOpen(string name)
	{
		return Child(name).activeSelf;
	}

	public static void ClosePopup(string name, object result)
	{
		GameObject popup = Child(name);
		popup.GetComponent<IPopupWnd>().OnLeavePopup();
		popup.SetActive(false);

		// Throws KeyNotFoundException when no callback is stored for the name, as on a second
		// close.
		Action<object> callback = current.callbacks[name];
		current.callbacks.Remove(name);
		if(null != callback)
			callback(result);
	}

	public static void Lock(string name)
	{
		current.lockScreen = Child(name);
		current.lockScreen.SetActive(true);
	}

	public static void Unlock()
	{
		// Hides only the latest lock screen.
		current.lockScreen.SetActive(false);
	}
}
