/*
 * Loads a scene by name, then raises GameManager's state change with the given state;
 * navigationStacks maps names to stacks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NavigationManager
{
    public Dictionary<string, Stack> navigationStacks = new Dictionary<string, Stack>();

    public void SwitchSceneAndState(string sceneName,  GameManager.GameState g)
    {
        Application.LoadLevel(sceneName);
        Singleton<GameManager>.Instance.ChangeGameStateTo(g);
    }
}
