/*
 * Loops a heartbeat sound while a King exists. The pitch rises with the king's health and the
 * volume rises as health falls.
 */
using UnityEngine;

// Controls the heart beat sound playing
public class KingsHeartbeat : MonoBehaviour {
  private King m_king;
	
  public float minPitch = 0.9f;
  public float extraPitch = 0.1f;
  public float minVolume = 0.9f;
  public float extraVolume = 0.1f;
	
  void Update() {
    // The King is searched for on each frame until one is found, and the loop starts at that
    // point.
    if( m_king == null ) {
      m_king = (King) FindObjectOfType(typeof(King));
      updateSound();
      if( m_king ) {
        audio.loop = true;
        audio.Play();
      }
    } else {
      updateSound();
      if( m_king.isDead() ) {
        audio.Stop();
      }
    }
  }
	
  void updateSound() {
    if( m_king ) {
      // With the defaults, full health (scalar 1) gives pitch 1.0 and volume 0.9, and zero health
      // gives pitch 0.9 and volume 1.0.
      float pitch = minPitch + (m_king.getHealthAsScalar() * extraPitch);
			
      float diff = 1.0f -  m_king.getHealthAsScalar();
      float vol = minVolume + (diff*extraVolume);
			
      audio.volume = vol;
      audio.pitch = pitch;
    }
  }
}
