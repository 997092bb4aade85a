/*
 * Main menu panel that refreshes a gold label from GlobalShop every frame and routes button ids to
 * handlers. Most handlers swap panels by deactivating this object and its children and then
 * activating the target panel. The openFeint and gamecenter ids both open the dashboard without
 * leaving the menu.
 */
using UnityEngine;

public class Menu : MonoBehaviour
{
    public GameObject shopGO;
    public GameObject levelSelectGO;
    public GameObject creditsGO;
    public GameObject graphicsGO;
    public GUIText goldGT;
    public GUIText qualityGT;
    public string qualityPrefix = "Quality: ";

    public void Start()
    {
    }

    private void Update()
    {
        setGold();
    }

    private void setGold()
    {
        if (this.goldGT)
        {
            this.goldGT.text = "Gold: " + GlobalShop.getGold();
        }
    }

    private void onPressCBF(string id)
    {
        // The checks are independent ifs, so an id that matches none of them does nothing.
        if (id.Equals("start"))
        {
            this.handleStart();
        }
        if (id.Equals("quit"))
        {
            Application.Quit();
        }
        if (id.Equals("shop"))
        {
            this.handleShop();
        }
		if (id.Equals("openFeint"))
		{
			this.handleGamecenter();	
		}
        if (id.Equals("gamecenter"))
        {
           this.handleGamecenter();	
        }
        if (id.Equals("credits"))
        {
            this.handleCredits();
        }
        if (id.Equals("graphics"))
        {
            this.handleGraphics();
        }
    }

    private void handleGraphics()
    {
        base.gameObject.SetActiveRecursively(false);
        this.graphicsGO.SetActiveRecursively(true);
    }

    private void handleCredits()
    {
        base.gameObject.SetActiveRecursively(false);
        this.creditsGO.SetActiveRecursively(true);
    }

    private void handleStart()
    {
        base.gameObject.SetActiveRecursively(false);
        this.levelSelectGO.SetActiveRecursively(true);
    }

    private void handleShop()
    {
        base.gameObject.SetActiveRecursively(false);
        this.shopGO.SetActiveRecursively(true);
    }

    private void handleGamecenter()
    {
        // The shop panel is hidden only if it is assigned. The dashboard opens through the
        // singleton, which initialises itself on first use and opens only for a logged-in user.
        if (this.shopGO)
        {
            this.shopGO.SetActiveRecursively(false);
        }
        OpenFeintTest.getInstance().openDashboard();
    }
}
