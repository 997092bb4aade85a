/*
 * Makes the object pulse between white and regularColor with iTween while switched on, and
 * re-enables its TouchButton2 when switched off after blinking. Each instance gets a unique tween
 * name from a static counter, so stopping affects only its own tween. blinkStart and blinkComplete
 * start each other through iTween's oncomplete callback, forming a loop that continues only while
 * m_on is true.
 */
using UnityEngine;

public class BlinkScript : MonoBehaviour
{
    private static int BLINK_SCRIPT_INDEX;
    public float blinkTime = 0.1f;
    private Color activeColor = Color.white;
    public Color regularColor = Color.gray;
    private string m_name;
    private bool m_on;
    private TouchButton2 m_touchButton;
    private bool m_blunk;

    public void setOn(bool on)
    {
        this.m_on = on;
        if (on)
        {
            this.blinkStart();
        }
        else if (this.m_blunk)
        {
            iTween.StopByName(this.m_name);
            if (this.m_touchButton)
            {
                this.m_touchButton.enable();
            }
        }
    }

    private void Awake()
    {
        // Post-increment numbers instances 0, 1, 2… in Awake order, and the counter is never
        // reset.
        int index = BLINK_SCRIPT_INDEX++;
        this.m_touchButton = base.gameObject.GetComponent<TouchButton2>();
        this.m_name = "BlinkScript" + index.ToString();
        Debug.Log("bliinkScript" + this.m_name);
        if (this.m_on)
        {
            this.blinkStart();
        }
    }

    private void blinkStart()
    {
        // Checked again because this also runs from the oncomplete callback, after setOn(false)
        // may have cleared the flag.
        if (this.m_on)
        {
            this.m_blunk = true;
            iTween.ColorTo(base.gameObject, iTween.Hash("name", this.m_name, "color", this.activeColor, "time", this.blinkTime, "oncomplete", "blinkComplete", "oncompletetarget", base.gameObject));
        }
    }

    private void blinkComplete()
    {
        if (this.m_on)
        {
            this.m_blunk = true;
            iTween.ColorTo(base.gameObject, iTween.Hash("name", this.m_name, "color", this.regularColor, "time", this.blinkTime, "oncomplete", "blinkStart", "oncompletetarget", base.gameObject));
        }
    }
}
