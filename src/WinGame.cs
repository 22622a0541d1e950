/*
 * Adds nothing to BaseState, so every hook keeps the base behaviour.
 */
using UnityEngine;

public class WinGame : BaseState
{

    public WinGame()
    {
    }
}
