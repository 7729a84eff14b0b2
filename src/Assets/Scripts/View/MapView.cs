/*
 * Passes the end of a game on to its world arrow, which hides it.
 */
using Rendania.Model.Direction;
using Rendania.Model.State;
using Rendania.Services;
using UnityEngine;

namespace Rendania.View
{
    public class MapView : HexMB
    {
        public WorldArrow arrow;


        public void GameEnded()
        {
            arrow.ClearState();
        }
    }
}
