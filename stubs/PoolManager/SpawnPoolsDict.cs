// Replacement for PoolManager's SpawnPoolsDict (PathologicalGames; absent), in the namespace the game's
// own PoolManager (src/Game/Public/PoolManager.cs) moved it to: the game's pools by name. The game code
// names no SpawnPool, so a pool is held as its root transform.
using System.Collections.Generic;
using UnityEngine;

namespace Game.Public
{
    public class SpawnPoolsDict : Dictionary<string, Transform>
    {
    }
}
