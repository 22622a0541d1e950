/*
 * Declares no members of its own, so it behaves exactly as GuiObjectContainer.
 */
using UnityEngine;

public class GuiGroup : GuiObjectContainer {
}
