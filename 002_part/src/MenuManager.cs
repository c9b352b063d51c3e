using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Stack of panels: the one on top is shown and its state is the game state.
/// </summary>
public class MenuManager : Singleton<MenuManager>
{
    public GameObject[] menus;                                  // One panel prefab per GameManager.GameState, in the enum's order

    private List<GameObject> menuStack = new List<GameObject>();
    private List<GameManager.GameState> stateStack = new List<GameManager.GameState>();

    #region -- START AND UPDATE METHODS --

    // Method to open the first panel
    void Start()
    {
        PushMenu(Singleton<GameManager>.Instance.initialState);
    }

    // Method to handle the back key, which only the home screen answers
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && stateStack.Count > 0
            && stateStack[stateStack.Count - 1] == GameManager.GameState.HomeScreenPanel)
        {
            PushMenu(GameManager.GameState.ExitPopUp);
        }
    }
    #endregion

    #region -- PUSH AND POP METHODS --

    // Method to hide the top panel and open a new one for g on top
    public void PushMenu(GameManager.GameState g)
    {
        if (menuStack.Count > 0)
            menuStack[menuStack.Count - 1].SetActive(false);

        menuStack.Add(Instantiate(menus[(int)g]) as GameObject);
        stateStack.Add(g);

        Singleton<GameManager>.Instance.ChangeGameStateTo(g);
    }

    // Method to close the top panel and show the one below again
    public void PopMenu()
    {
        RemoveTopMenu();

        menuStack[menuStack.Count - 1].SetActive(true);
        Singleton<GameManager>.Instance.ChangeGameStateTo(stateStack[stateStack.Count - 1]);
    }

    // Method to close panels down to and including the nearest g, then open g anew, so its
    // Start runs again
    public void PopMenuToState(GameManager.GameState g)
    {
        while (menuStack.Count > 0)
        {
            bool isState = stateStack[stateStack.Count - 1] == g;
            RemoveTopMenu();

            if (isState)
                break;
        }

        PushMenu(g);
    }

    private void RemoveTopMenu()
    {
        Destroy(menuStack[menuStack.Count - 1]);
        menuStack.RemoveAt(menuStack.Count - 1);
        stateStack.RemoveAt(stateStack.Count - 1);
    }
    #endregion
}
