/*
 * Scrolls the renderer's main texture sideways at runMoveSpeed per second, wrapping the offset
 * into 0 to 1, so a speed of 0.1 loops every ten seconds.
 */
using UnityEngine;

public class FogMover : MonoBehaviour
{
    public float walkMoveSpeed = 0.05f;
    public float runMoveSpeed = 0.1f;
    private float m_offset;
    
    private void Update()
    {
        this.m_offset = (this.m_offset + (Time.deltaTime * this.runMoveSpeed)) % 1f;
        base.renderer.material.SetTextureOffset("_MainTex", new Vector2(this.m_offset, 0f));
    }
}
