/*
 * Menu panel whose open and close hooks do nothing, so it adds no behaviour of its own.
 */
using UnityEngine;

public class PanelClientQuestion : MyMenuPanel
{		
	public override void Open()
	{
	}
		
	public override void Close()
	{
	}
		
}
