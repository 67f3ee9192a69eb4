/*
 * Manager subclass keeping the Player it was built with.
 */
using UnityEngine;

public class ManagerWrapper : Manager
{
    private Player player;

    /// <summary>
    /// Private, so only this class's own code can construct instances.
    /// </summary>
    private ManagerWrapper(Player player)
    {
        this.player = player;
    }
}
