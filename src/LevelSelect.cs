/*
 * Panel that returns to the main menu on back; any other button id shows toShow, so the id itself
 * picks no level here.
 */
using UnityEngine;

public class LevelSelect : MonoBehaviour
{
    public GameObject toShow;
    public GameObject mainMenuGO;

    private void onPressCBF(string load)
    {
        if (load.Equals("back"))
        {
            this.mainMenuGO.SetActiveRecursively(true);
            base.gameObject.SetActiveRecursively(false);
        }
        else
        {
            this.toShow.SetActiveRecursively(true);
            base.gameObject.SetActiveRecursively(false);
        }
    }
}
