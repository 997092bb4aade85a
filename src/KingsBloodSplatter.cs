/*
 * Flashes a blood overlay when the king is hit. The texture gets heavier as health drops, and it
 * fades out over one second.
 */
using UnityEngine;

// Controls dripping of blood screen
public class KingsBloodSplatter : MonoBehaviour {
  public Texture[] bloodTex;

  private Texture m_bloodTex;
  private BaseUnit m_king;
  private float m_precent;

  private float m_hitTime = 0;
	
  public void Start() {
    int len = bloodTex.Length;
    // This is the step between thresholds. With 3 textures the step is 0.25, giving thresholds of
    // 0.75, 0.5 and 0.25.
    m_precent = 0.75f / len;
  }
	
	
  public void onHit( BaseUnit king ) {
    m_king = king;
    // Hits are ignored until a second has passed since the last accepted hit.
    if( m_hitTime < 0 ) {
      float health = m_king.getHealthAsScalar();
      m_bloodTex = null;
			
      float precent = 0.75f;
      for( int ii = 0; ii < bloodTex.Length; ++ii ) {
        // Ends on the last texture whose threshold is above health. With 3 textures and health
        // 0.4, index 1 is chosen. At 0.75 or above, none is chosen.
        if( health < precent ) {
          m_bloodTex = bloodTex[ii];
        }
				
        precent -= m_precent;
      }
			
      m_hitTime = 1.0f;
    }
  }
	
  void Update() {
    onHitUpdate( m_hitTime );
    m_hitTime -= Time.deltaTime;
  }
	
  void onHitUpdate( float val ) {
    if( m_bloodTex && val > 0 ) {
      Color c = guiTexture.color;
      // Alpha fades from 0.5 to 0 as the remaining hit time runs down.
      c.a = val * 0.5f;
      guiTexture.color = c;
      guiTexture.enabled = true;
      guiTexture.texture = m_bloodTex;
    } else {
      guiTexture.enabled = false;
    }
  }
}
