using UnityEngine;

/// <summary>
/// A GUITexture button. A press inside its cached screen rect sends "onPressCBF" upwards with the
/// button's name, which is the id the handlers compare.
/// </summary>
public class TouchButton2 : MonoBehaviour {

	protected GUITexture m_guiTex;
	protected bool m_disabled;
	private Rect m_rect;

	// Held down, the button presses again every frame, as moving left and right needs.
	public bool repeat;

	public Color enabledColor = Color.gray;
	public Color disabledColor = Color.gray * 0.5f;

	void Awake() {
		m_guiTex = gameObject.GetComponent<GUITexture>();
	}

	/// <summary>
	/// Leaves the enabled state alone; the owner or a subclass sets it.
	/// </summary>
	public virtual void Start() {
		resize();
	}

	public void resize() {
		if( m_guiTex ) {
			m_rect = m_guiTex.GetScreenRect();
		}
	}

	void LateUpdate() {
		handleUpdate();
	}

	public void handleUpdate() {
		if( m_disabled ) {
			return;
		}
		bool down = Input.GetMouseButtonDown( 0 ) || ( repeat && Input.GetMouseButton( 0 ) );
		if( down && m_rect.Contains( Input.mousePosition ) ) {
			onPress();
		}
	}

	protected virtual void onPress() {
		gameObject.SendMessageUpwards( "onPressCBF", gameObject.name );
	}

	public virtual void enable() {
		setEnabled( true );
	}

	public virtual void disable() {
		setEnabled( false );
	}

	public void setEnabled( bool enabled ) {
		m_disabled = !enabled;
		if( m_guiTex ) {
			m_guiTex.color = enabled ? enabledColor : disabledColor;
		}
	}
}
