/*
 * Unity GUI behaviours for menus and in-game buttons. AudioCBF is a static event hub:
 * AudioToggleCBF flips the MUSIC and SFX flags in GlobalShop and raises the event, and each
 * enabled AudioSetter plays or pauses its audio in response. Several components handle
 * onPressCBF(string) and act only when the string matches their configured id. LevelLoadCBF locks
 * level buttons against the stored maximum level. SpellButton extends TouchButton2 with a cooldown
 * bar and spends mana to spawn a prefab.
 */
using UnityEngine;
using System.Collections;

public class AudioCBF
{
	public delegate void OnAudioChange(GlobalShop.Constants constant, bool status);
	public static event OnAudioChange onAudioChange;
		
	public static void changeAudio(GlobalShop.Constants constant, bool status)
	{
		// The event is null when nothing has subscribed, so raising it without this check would
		// throw.
		if(onAudioChange!=null){
			onAudioChange(constant, status);
		}
	}
}
public class AudioSetter : MonoBehaviour
{
	public GlobalShop.Constants constant;
	public bool destroyOnDisable = true;
	// Use this for initialization
	void Start()
	{
		// This is checked once at start: a disabled sound either loses its AudioSource for good or
		// is only paused, so later events can resume it.
		if(!GlobalShop.isEnabled(constant)){
			if(destroyOnDisable){
				Destroy(audio);
			}else{
				audio.Pause();
			}
		}
	}
	void OnEnable ()
	{
		// Subscribing here and unsubscribing in OnDisable means only active objects receive audio
		// changes.
		AudioCBF.onAudioChange += onAudioChange;
	}
	
	void OnDisable ()
	{
		AudioCBF.onAudioChange -= onAudioChange;
	}
	
	void onAudioChange (GlobalShop.Constants con, bool on)
	{
		// The constant in the event is not compared with this component's own, so every subscriber
		// reacts to each change.
		if(!destroyOnDisable){
			if(on){
				audio.Play();
			}else{
				audio.Pause();
			}
		}
	}
}
public class DeathSounds : MonoBehaviour
{
	public AudioClip[] deathAC;
	
	public AudioClip getAC()
	{
		// Random.Range with int arguments excludes the maximum, so the index runs from 0 to
		// Length-1. An empty array leaves no valid index.
		int randomSound = Random.Range(0, deathAC.Length);
		return deathAC[randomSound];
	}
	
	public void playRandomDeathSound()
	{
		if(audio)
		{
			int randomSound = Random.Range(0, deathAC.Length);
			Debug.Log("deathSound"+randomSound);
		}
	}	
}

public class AudioToggleCBF : MonoBehaviour
{
	public string soundToggleID = "soundToggle";
	void onPressCBF(string id)
	{
		if(id.Equals(soundToggleID)) {
			toggleSound();
		}
	}

	void toggleSound() {
		// The new state is the inverse of MUSIC alone, and SFX is forced to the same value. Only
		// the MUSIC constant is broadcast.
		bool musicOn = GlobalShop.isEnabled(GlobalShop.Constants.MUSIC);
		bool status;
		if(musicOn){
			status=false;
		}
		else{
			status=true;
		}
		GlobalShop.setEnabled(GlobalShop.Constants.MUSIC, status);
		GlobalShop.setEnabled(GlobalShop.Constants.SFX, status);
			
		AudioCBF.changeAudio(GlobalShop.Constants.MUSIC, status);
	}
}

public class LevelLoadCBF : MonoBehaviour
{
	public int levelToLoad;
	public Texture lockedTex;
	public Texture unlockedTex;
	public Texture beatenTex;
	
	public void Start()
	{
		TouchButton2 tb = gameObject.GetComponent<TouchButton2>();
		
		int levelInt = levelToLoad;
		// For example, with a stored maximum of 3, level 5 shows the locked texture and is
		// disabled, level 3 shows unlockedTex, and level 2 shows beatenTex. A missing texture
		// leaves the current one in place.
		int currLevelInt = GlobalShop.getCurrentLevel(GlobalShop.Constants.MAX_LEVEL);
		if(tb){
			if(levelInt > currLevelInt)
			{
				guiTexture.texture = lockedTex;
				tb.disable();
			}
			else{
				tb.enable();
				
				//unlocked, so its active
				if(levelInt == currLevelInt){
					if(unlockedTex){
						guiTexture.texture = unlockedTex;
					}
				}else if(beatenTex){
					guiTexture.texture = beatenTex;
				}
			}
		}
	}
	
	void onPressCBF(string load)
	{
		// This only records the chosen level under a PlayerPrefs key; no scene is loaded here.
		PlayerPrefs.SetInt("LEVEL_TO_LOAD", levelToLoad);
	}
}
public class QualityDestroyer : MonoBehaviour
{
	public int qualityLevel;
	// Use this for initialization
	void Start()
	{
		int level = QualitySettings.GetQualityLevel();
		Debug.Log("QualityLevel"+level);
		// The whole object is destroyed when the current quality level matches, so it only exists
		// at other quality levels.
		if(level == qualityLevel){
			Destroy(gameObject);
		}
	}
	void Update()
	{
	}
}
public class QuitCBF : MonoBehaviour
{
	public bool hardcoreQuit;
	public string quitID = "quit";
	void onPressCBF(string load)
	{
		if(load.Equals(quitID)){
			// Time scale is reset so a paused game does not carry a frozen clock into the quit or
			// into scene 0.
			Time.timeScale = 1;
			if(hardcoreQuit){
				Application.Quit();
			}else{
				Application.LoadLevel(0);
			}
		}
	}
}
public class ToggleGameobjectCBF : MonoBehaviour
{
	public GameObject newGameObject;
	public string id;
	public bool newObjectStateActive = true;
	
	void onPressCBF(string load)
	{
		if(id.Equals(load)){
			// The calling object and its children are hidden first, then the target is set to the
			// configured state.
			gameObject.SetActiveRecursively(false);
			newGameObject.SetActiveRecursively(newObjectStateActive);
			
		}
	}
}

public class GUIRect : MonoBehaviour
{
	private GUITexture m_guiTexture;
	private bool m_oneTime;
	public Rect getRect()
	{
		if(m_guiTexture)
		{
			return m_guiTexture.pixelInset;
		}
		else{
			// Without a GUITexture, callers get an all-zero Rect.
			return new Rect();
		}
	}
	public void disable()
	{
		if(m_guiTexture){
			m_guiTexture.color = Color.gray*0.5f;
		}
	}
	public void Awake()
	{
		// The flag stops the inset from being scaled to the screen twice if Awake runs again.
		if(!m_oneTime){
			m_guiTexture = gameObject.GetComponent<GUITexture>();
			if(m_guiTexture)
			{
				Vector2 screenScale = Constants.getScreenScalar();
				m_guiTexture.pixelInset = Resizer.resizeRect(m_guiTexture.pixelInset, screenScale.x, screenScale.y);
			}
			m_oneTime = true;
		}
	}
}
public class SpellUnlocker : MonoBehaviour
{
	private SpellButton m_spellButton;
	public bool setInitallyLocked = true;
	IEnumerator Start()
	{
		// The one-second wait lets SpellButton.Start, which clears the lock, run first, so this
		// setting wins.
		yield return new WaitForSeconds(1);
		m_spellButton = gameObject.GetComponent<SpellButton>();
		if(m_spellButton){
			m_spellButton.setLocked(setInitallyLocked);
		}
	}
	void Update()
	{
	}
}
public class SpellButton : TouchButton2
{
	public int manaCost = 5;
	private bool isLocked = true;
	public GUITexture spellTex;
	private float m_cooldownTime;
	public Texture lockedTex;
	public Color colorEnabledNotReady = new Color(0.5f,0.5f,0.5f);//colorcool
	public Color colorEnabledReady = Color.white;//colorready
	public float cooldownTime=1;
	private GameScript m_gameScript;
	private float m_intialWidth;
	
	private float m_val;
	public bool initallyOn;//on the bottom
	public Texture unlockedTex;
	public bool overideIsOn;
	public GameObject prefabGO;
	public override void Start()
	{
		m_gameScript = (GameScript)FindObjectOfType(typeof(GameScript));
		GUIText gt = gameObject.GetComponentInChildren<GUIText>();
		if(gt){
			gt.text = "Steel: "+manaCost;
		}
		base.Start();
		// The full width is captured once; updateTex later scales it by a 0–1 fraction.
		m_intialWidth = spellTex.pixelInset.width;
		updateTex(initallyOn?1:0);
		isLocked = false;
		handleLock();
		resize();
	}
	/// <summary>
	/// zOffset is shared by all spell buttons. Starting at 2, successive spawns use z = 2, -2, -1,
	/// 1, 2, …, skipping 0.
	/// </summary>
	private static float zOffset = 2;
		
	public void movePixelInset(float inset)
	{	
		GUITexture gt = gameObject.GetComponent<GUITexture>();
		movePixelInset(gt, inset);
		for(int i=0; i<transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			gt = t.GetComponent<GUITexture>();
			if(gt){
				movePixelInset(gt, inset);
			}
			GUIText gText = t.GetComponent<GUIText>();
			if(gText){
				moveGuiText(gText, inset);
			}
		}
	}
	private void moveGuiText(GUIText gt, float inset)
	{
		if(gt){
			Vector2 pixOffset = gt.pixelOffset;
			pixOffset.x += inset;
			gt.pixelOffset = pixOffset;
		}
	}
	private void movePixelInset(GUITexture gt, float inset)
	{
		if(gt){
			Rect r = gt.pixelInset;
			r.x += inset;
			gt.pixelInset = r;
		}
	}
	public void setLocked(bool locked)
	{
		isLocked = locked;
		handleLock();
		if(locked){
			updateTex(locked?1:0);
			m_val = 0;
		}
	}
	private void handleLock()
	{
		// overideIsOn keeps the button unlocked whatever setLocked requests.
		if(overideIsOn){
			isLocked = false;
		}
		if(!isLocked){
			if(initallyOn){
				m_cooldownTime = getCooldownTime();
				m_val = 1;
			}
		}
		if(m_guiTex){
			if(!isLocked){
				m_guiTex.texture = unlockedTex;
			}else{
				m_guiTex.texture = lockedTex;
			}
		}
	}
	public void spawnUnit()
	{
		if(prefabGO)
		{
			Vector3 vec3Spawn = Vector3.zero;
			vec3Spawn.z = zOffset;
			vec3Spawn.x-=4;
			
			Instantiate(prefabGO, vec3Spawn, Quaternion.identity);
			zOffset ++;
			if(zOffset==0){
				zOffset ++;
			}
			if(zOffset>2){
				zOffset = -2;
			}
		}
	}
	protected override void onPress()
	{
		// The button fires only when the bar is full and there is enough mana. Resetting the
		// cooldown to 0 restarts the fill.
		if(m_val>=1)
		{
			if(m_gameScript.getMana()>=manaCost)
			{
				
				if(m_gameScript){
					m_gameScript.minusMana(manaCost);
				}
				if(audio){
					audio.Play();
				}
				spawnUnit();
				m_cooldownTime = 0;
			}
		}
	}
	private GlobalSpells.SpellType getSpellType()
	{
		return GlobalSpells.SpellType.BLOOD_LUST;
	}
	private float getCooldownTime()
	{
		return cooldownTime;
	}
	public void LateUpdate()
	{
		handleUpdate();
		if(!isLocked){
			// The elapsed time is clamped to the cooldown, so m_val stays between 0 and 1. For
			// example, with a cooldown of 1 and 0.25 s elapsed, the bar is a quarter wide. A zero
			// cooldown means the button is always ready.
			m_cooldownTime +=Time.deltaTime;
			float cooldownTime = getCooldownTime();
			m_cooldownTime = Mathf.Clamp(m_cooldownTime, 0, cooldownTime);
			if(cooldownTime!=0){
				m_val = m_cooldownTime/getCooldownTime();
			}else{
				m_val = 1;
			}
			updateTex(m_val);
		}if(!m_disabled && !isLocked){
			if(m_val < 1){
				m_guiTex.color = colorEnabledNotReady;
			}else{
				m_guiTex.color = colorEnabledReady;
			}
		}
	}
	private void updateTex(float val)
	{
		if(spellTex){
			Rect r = spellTex.pixelInset;
			r.width = val*m_intialWidth;
			spellTex.pixelInset = r;
		}
	}
}
public class ToggleButton : TouchButton2
{
	public GlobalShop.Constants constant;
	public Texture onTexture;
	public Texture offTexture;
	private int m_on;
	public override void Start()
	{
		// m_on is stored as 0 or 1 so that XOR with 1 flips it.
		m_on = GlobalShop.isEnabled(constant)?1:0;
		updateTexture();
		base.Start();
	}
	public void switchTexture()
	{
		m_on ^= 1;
		updateTexture();
	}
	private void updateTexture()
	{
		if(m_on == 1)
		{
			setTexture(onTexture);
		}
		else{
			setTexture(offTexture);
		}
	}
	public void setTexture(Texture tex)
	{
		if(guiTexture)
			guiTexture.texture = tex;
	}
	protected override void onPress()
	{
		// Only the texture is switched here; the GlobalShop flag is not written.
		switchTexture();
		base.onPress();
	}
}
