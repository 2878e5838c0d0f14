/*
 * Slides a row of level buttons 10 units per step, keeping a 1-based index between 1 and
 * maxNumberOfLevels.
 */
using UnityEngine;

public class LevelSelectionByArrows : MonoBehaviour {

    public GameObject groupOfLevelButtons;
    public int selectedLevelByDefault;
    public int maxNumberOfLevels;
    private int currentSelectedLevel;

    // Use this for initialization
    void Start()
    {
        currentSelectedLevel = selectedLevelByDefault;
    }

    public void ShowNextLevelButton()
    {
        // Unlike the character carousel, the ends do not wrap: at the last level a further press
        // does nothing and the row stays put.
        if (currentSelectedLevel + 1 <= maxNumberOfLevels)
        {
            currentSelectedLevel++;
            groupOfLevelButtons.transform.position -= new Vector3(10, 0, 0);
        }
    }

    public void ShowPreviousLevelButton()
    {
        if (currentSelectedLevel - 1 >= 1)
        {
            currentSelectedLevel--;
            groupOfLevelButtons.transform.position += new Vector3(10, 0, 0);
        }
    }
}
