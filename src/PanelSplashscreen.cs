/*
 * Menu panel whose open, close and per-frame hooks are all empty.
 */
using UnityEngine;

using UnityEngine.UI;

public class PanelSplashscreen : MyMenuPanel
{	
	public override void Open()
	{
	}
		
	public override void Close()
	{
	}
	
	void Update()
	{
	}

}
