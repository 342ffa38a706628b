/*
 * Lets a button record its scene or load the current selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectionButton : MonoBehaviour
{
    public SceneObject myLevel;

    public LevelSelectionButton()
    {
    }

    public void SelectMyLevel()
    {
        LevelSelectionManager.Instance.selectedLevel = myLevel;
    }

    public void LoadCurrentlySelectedLevel()
    {
        // Loads the manager's current selection, which another button's SelectMyLevel may have
        // set.
        LevelSelectionManager.Instance.LoadSelectedLevel();
    }
}
