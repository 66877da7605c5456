using UnityEngine;

/// <summary>
/// The game table's controller. The lobby only holds a reference to it (Level5Award).
/// </summary>
public class GameController : MonoBehaviour
{
}
