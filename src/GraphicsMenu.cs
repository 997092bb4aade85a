/*
 * Menu panel that shows the name of the current graphics quality level and steps it up or down;
 * back swaps this panel out for mainGO.
 */
using UnityEngine;

public class GraphicsMenu : MonoBehaviour
{
    public GameObject mainGO;
    public GUIText qualityGT;
    public string qualityPrefix = "Quality: ";

    private void Start()
    {
        this.updateQualityGT();
    }

    private void updateQualityGT()
    {
        if (this.qualityGT)
        {
            int qualityLevel = QualitySettings.GetQualityLevel();
            // The label shows the level's entry in QualitySettings.names, which is why it is
            // refreshed after every change.
            string text = QualitySettings.names[qualityLevel];
            this.qualityGT.text = this.qualityPrefix + text;
        }
    }

    private void onPressCBF(string id)
    {
        if (id.Equals("back2Main"))
        {
            this.handleBack();
        }
        if (id.Equals("qualityPlus"))
        {
            QualitySettings.IncreaseLevel();
            this.updateQualityGT();
        }
        if (id.Equals("qualityMinus"))
        {
            QualitySettings.DecreaseLevel(); 
            this.updateQualityGT(); 
        }
    }

    private void handleBack()
    {
        base.gameObject.SetActiveRecursively(false);
        this.mainGO.SetActiveRecursively(true);
    }
}
