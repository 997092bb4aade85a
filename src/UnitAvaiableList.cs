/*
 * Places buttons for the units saved in up to four PlayerPrefs slots in a row across the top of
 * the screen, and hides all other buttons.
 */
using UnityEngine;

// Shows the unit buttons placed in the stored slots
public class UnitAvaiableList : MonoBehaviour {
  private SpellButton[] m_unitButtons;

  public int startX = -234;
  public int xOffset = 120;

  void Start() {
    // The child buttons only set the array size. Each entry is filled from the scene object named
    // GUI_slot plus its index, and an entry stays null when no such object exists.
    SpellButton[] buttons = gameObject.GetComponentsInChildren<SpellButton>();
    m_unitButtons = new SpellButton[ buttons.Length ];
    for( int ii = 0; ii < buttons.Length; ++ii ) {
      GameObject slot = GameObject.Find( "GUI_slot" + ii.ToString() );
      if( slot ) {
        m_unitButtons[ii] = slot.GetComponent<SpellButton>();
      }
    }

    updateButtons();
  }

  void Update() {
  }

  void updateButtons() {
    for( int ii = 0; ii < m_unitButtons.Length; ++ii ) {
      if( m_unitButtons[ii] ) {
        m_unitButtons[ii].gameObject.SetActiveRecursively( false );
      }
    }

    bool[] used = new bool[ m_unitButtons.Length ];
    for( int ii = 0; ii < used.Length; ++ii ) {
      used[ii] = false;
    }

    // Each saved value is a unit index, and -1 means the slot is empty. A unit saved in more than
    // one slot is shown only at its first slot.
    for( int slot = 0; slot < 4; ++slot ) {
      int unit = PlayerPrefs.GetInt( "UNIT_SLOT" + slot.ToString(), -1 );
      if( -1 != unit && !used[unit] ) {
        GameObject go = m_unitButtons[unit] ? m_unitButtons[unit].gameObject : null;
        if( go ) {
          used[unit] = true;
          // The offset grows with the slot number. Slot 2 with the default offset of 120 moves 240
          // pixels, times the screen scalar.
          float offset = xOffset * slot * Constants.getScreenScalar().x;
          m_unitButtons[unit].movePixelInset( offset );
          go.transform.position = new Vector3( 0.5f, 0.89f, go.transform.position.z );
          go.SetActiveRecursively( true );
          m_unitButtons[unit].resize();
        }
      }
    }
  }
}
