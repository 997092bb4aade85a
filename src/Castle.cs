/*
 * Drives a pair of gate objects between an open pose (yaw 90 and -90) and a closed pose (both
 * 180). openGate and closeGate only raise request flags. LateUpdate acts on a flag only when the
 * matching m_canOpen or m_canClose allows it, then starts iTween rotations over openTime seconds.
 * When gateB's tween finishes it calls doneOpen or doneClose, which snap both gates to the exact
 * final angles and swap the two permission flags. A request that is not yet allowed stays pending
 * until the flags swap.
 */
using UnityEngine;
using System.Collections;

// Controls gates
public class Castle : MonoBehaviour {
	
  public GameObject	     gateA;
  public GameObject	     gateB;
	/// <summary>
	/// When true, Start raises the open request, so the gates start opening on the first
	/// LateUpdate.
	/// </summary>
	public bool	       openAtStart;
	public GameObject    guardian;
	public bool          m_canClose = false;
	public bool          m_canOpen = true;
	public int           m_openFlag = 0;
	public int           m_closeFlag = 0;
	
	/// <summary>
	/// Duration in seconds of each iTween rotation, used for both opening and closing.
	/// </summary>
	public float        openTime = 10;
	
  void Start() {
    if( openAtStart ) {
      openGate();
    }
  }
		
  public void doneOpen() {
    StartCoroutine( _open() );
  }
	
	/// <summary>
	/// Waits 0.05 seconds, then makes closing the only allowed move and sets exact yaw angles so
	/// the end pose does not depend on tween rounding.
	/// </summary>
	IEnumerator _open()
	{
        yield return new WaitForSeconds(0.05f);
        
        m_canClose = true;
         m_canOpen = false;
        
        gateA.transform.rotation = Quaternion.AngleAxis(90, Vector3.up);
        gateB.transform.rotation = Quaternion.AngleAxis(-90, Vector3.up);
	}
	
  public void doneClose() {
    StartCoroutine( _close() );
  }
	
	IEnumerator _close()
	{
		yield return new WaitForSeconds(0.05f);
		
		m_canOpen = true;
		m_canClose = false;
		
		gateA.transform.rotation = Quaternion.AngleAxis(180, Vector3.up);
		gateB.transform.rotation = Quaternion.AngleAxis(180, Vector3.up);
	}
	
  public void openGate() {
    m_openFlag = 1;
  }
	
  public void closeGate() {
    m_closeFlag = 1;
  }

  public void removeGuardian() {
    if( guardian ) {
      Destroy ( guardian );
    }
  }

  void LateUpdate() {
    // The flag is cleared only after it has been acted on. A close requested while m_canClose is
    // false is kept and runs once doneOpen enables closing.
    if( m_canOpen && 1 == m_openFlag ) {
      handleOpen();
      m_openFlag = 0;
    }
		
    if( m_canClose && 1 == m_closeFlag ) {
      handleClose();
      m_closeFlag = 0;
    }	
  }

  void handleClose() {
    iTween.RotateTo( gateA, iTween.Hash ( "y", 180, "time", openTime, "easeType", iTween.EaseType.linear ) );
		
    // Only gateB's tween has a completion callback, and gateA uses the same duration. iTween sends
    // the callback by name to this game object, so renaming doneClose or doneOpen breaks the state
    // swap.
    iTween.RotateTo( gateB, iTween.Hash ( "y", 180, "time", openTime, "easeType", iTween.EaseType.linear,
                                         "oncomplete", "doneClose", "oncompletetarget", this.gameObject ) );
  }

  void handleOpen() {
    iTween.RotateTo( gateA, iTween.Hash ( "y", 90, "time", openTime, "easeType", iTween.EaseType.linear ) );
    iTween.RotateTo( gateB, iTween.Hash ( "y", -90, "time", openTime, "easeType", iTween.EaseType.linear,
                                         "oncomplete", "doneOpen", "oncompletetarget", this.gameObject ) );
  }
}
