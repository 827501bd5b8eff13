using UnityEngine;

/// <summary>
/// Marks a player that can sit; PlayerDressController looks it up on the player.
/// </summary>
public class PlayerSittingController : MonoBehaviour
{
}
