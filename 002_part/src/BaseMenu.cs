using UnityEngine;

/// <summary>
/// Base of every panel that MenuManager pushes and pops.
/// </summary>
public class BaseMenu : MonoBehaviour
{
}
