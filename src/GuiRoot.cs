using UnityEngine;

public class GuiRoot : GuiObjectContainer
{
	
	public override void OnEnable ()
	{
		// siempre son los mismos parametros - ya que este es el padre de t.d.
		width = GuiParameters.nativeScreenWidth;
		height = GuiParameters.nativeScreenHeight;
		
		/* backwards compatibility start */
		ProportionalPosition = GuiObject.ProportionalPos.Both;
		ProportionalScale = GuiObject.ProportionalSca.Both;
		/* backwards compatibility - end */
	}
}
