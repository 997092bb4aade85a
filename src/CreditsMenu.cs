/*
 * Credits panel whose only button, back2Main, hides this panel and its children and reactivates
 * mainGO.
 */
using UnityEngine;

public class CreditsMenu : MonoBehaviour
{
    public GameObject mainGO;

    private void onPressCBF(string id)
    {
        if (id.Equals("back2Main"))
        {
            this.handleBack();
        }
    }

    private void handleBack()
    {
        base.gameObject.SetActiveRecursively(false);
        this.mainGO.SetActiveRecursively(true);
    }
}
