/*
 * On Awake, walks every descendant of this object depth-first and rescales each GUIText's pixel
 * offset by the Vector2 from Constants.getScreenScalar. When the horizontal scalar is 0.5 or less,
 * it also swaps in the font of the same name with a _smaller suffix from Resources/Fonts. If no
 * such font exists, it reassigns the current font's material.
 */
using UnityEngine;

public class FontResizer : MonoBehaviour
{
    public void Awake()
    {
        this.resizeGUITexts(Constants.getScreenScalar());
    }

    private void resizeGUITextsR(Transform t, Vector2 vec)
    {
        if (t)
        {
            for (int i = 0; i < t.GetChildCount(); i++)
            {
                Transform child = t.GetChild(i);
                if (child)
                {
                    GUIText component = child.GetComponent<GUIText>();
                    this.resizeGT(component, vec);
                }
                this.resizeGUITextsR(child, vec);
            }
        }
    }

    private void resizeGUITexts(Vector2 vec)
    {
        this.resizeGUITextsR(base.transform, vec);
    }

    private void resizeGT(GUIText gt, Vector2 vec)
    {
        if (gt)
        {
            Vector2 pixelOffset = gt.pixelOffset;

            // Each axis is scaled separately: an offset of (100, 40) with scalar (0.5, 0.5)
            // becomes (50, 20).
            pixelOffset.x *= vec.x;
            pixelOffset.y *= vec.y;
            if (vec.x <= 0.5f)
            {


                Font font = (Font)Resources.Load("Fonts/" + gt.font.name + "_smaller");
                Debug.Log("fnt" + font);
                if (font)
                {
                    gt.font = font;
                    gt.material = font.material;
                }
                else
                {
                    gt.material = gt.font.material;
                }

            }
            gt.pixelOffset = pixelOffset;
        }
    }
}

public class FontResizerSetup : MonoBehaviour
{
    public Color fontColor = new Color(1f, 0.84313726f, 0.34509805f, 0.17254902f);
}
