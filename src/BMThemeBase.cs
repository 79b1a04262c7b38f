/*
 * A theme component finds a ThemeItem by name and applies its colour through the abstract Color
 * setter.
 */
using UnityEngine;

public abstract class ThemeItem
{
	public string name;
	public Color color;
}

public class ThemeItemColorUpDown : ThemeItem
{
	public Color downColor;
}

public abstract class BMThemeBase : MonoBehaviour
{
	public abstract Color Color { get; set; }

	public abstract ThemeItem[] ThemeItems { get; set; }

	protected virtual void Awake()
	{
	}

	public virtual bool Change( string themeName )
	{
		ThemeItem themeItem = GetThemeItem(themeName);

		if(null == themeItem)
			return false;

		Color = themeItem.color;
		return true;
	}

	public ThemeItem GetThemeItem( string themeName )
	{
		ThemeItem[] themeItems = ThemeItems;

		if(null == themeItems)
			return null;

		// Null entries are skipped and the first name match wins; no match makes Change return
		// false without touching Color.
		return System.Array.Find(themeItems, item => null != item && item.name == themeName);
	}
}
