/*
 * Applies a named theme's up and down colors to the required tk2dUIColorUpDown on the same object.
 * Awake caches that component, and Change, after the base check passes, looks up the matching
 * item, copies both colors, then sends OnChangeTheme.
 */
using UnityEngine;

[RequireComponent(typeof(tk2dUIColorUpDown))]
public class BMThemeColorUpDown : BMThemeBase
{
	//unity serialize can't handle abstract class :(
	[HideInInspector]
	public ThemeItemColorUpDown[] themeItems;
	
	private tk2dUIColorUpDown colorUpDown;
			
	//you may not need to override
	public override Color Color
	{ 
		get
		{
			// Colors come from the theme items, so this property reports default and ignores
			// writes.
			return default(Color);
		}
		set
		{
			return;
		} 
	}
	
	public override ThemeItem[] ThemeItems
	{
		get
		{
			if(null == themeItems)
				return null;
		
			// Upcasting copies each element into a new ThemeItem array.
			return System.Array.ConvertAll<ThemeItemColorUpDown, ThemeItem>(themeItems, item => item);
		}
		
		set
		{
			if(null == value)
				themeItems = null;
			else
				themeItems = System.Array.ConvertAll<ThemeItem, ThemeItemColorUpDown>(value, item => item as ThemeItemColorUpDown);
		}
	}
		
	protected override void Awake() 
	{
		base.Awake();
		colorUpDown = GetComponent<tk2dUIColorUpDown>();
	}
	
	//you may not need to override
	public override bool Change( string themeName )
	{
		if(false == base.Change(themeName))
			return false;
		
		ThemeItemColorUpDown themeItem = GetThemeItem(themeName) as ThemeItemColorUpDown;
		
		if(null == themeItem)
			return false;
			
		colorUpDown.UpColor = themeItem.color; 
		colorUpDown.downColor = themeItem.downColor;
		// DontRequireReceiver avoids an error when no script handles the message.
		colorUpDown.SendMessage("OnChangeTheme", null, SendMessageOptions.DontRequireReceiver);
		
		return true;
	}
}
