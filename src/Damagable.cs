/*
 * Tracks a unit's hit points and mana, regenerates both each frame while it is alive, and clamps
 * them to their current maxima. Hits go through damage, which lowers hit points, notifies parent
 * scripts through SendMessageUpwards, and spawns a timed hit or death effect. Reaching zero
 * removes the unit once and can destroy it after removalTime. The public fields hold maxima and
 * settings, while m_hitPoints and m_mana hold the live values that reset restores. The add methods
 * change maxima or regeneration rates at run time.
 */
using UnityEngine;

public class Damagable : MonoBehaviour
{
    public GameObject onHitEffect;
    public GameObject onDeadEffect;
    public GameObject altEffect;
    private float m_mana;
    public float removalTime;
    private float m_hitPoints;
    private bool m_removed;    
    public bool m_invincible;
    public float initalBonusMana;
    public float mana = 25f;
    public float manaRegenRate = 0.1f;
    public int baseGold = 10;
    public float hitPoints = 3f;
    public float initalMana = 10f;
    public bool removeWhenDead = true;        
	public float effectTime = 2f;	
	public float regenRate = 0.1f;
	   
    public enum DamageType
    {
        SWORD,
        ARROW,
        STAMP
    }

    private void Start()
    {
        this.reset();
    }

    public void reset()
    {
        // Starting mana is the base plus any bonus stored by addInitalMana. It is not clamped
        // here, but the next Update clamps it to mana: for example, 10 + 20 = 30 becomes 25 with
        // the defaults.
        this.m_mana = this.initalMana + this.initalBonusMana;
        this.m_removed = false;
        this.m_hitPoints = this.hitPoints;
		
    }

    public float getHealthAsPrecent()
    {
        return (this.m_hitPoints / this.hitPoints);
    }

    public bool isFullHealth()
    {
        return ((this.m_hitPoints / this.hitPoints) >= 1f);          
    }  
  
    public void Update()
    {
        // Regeneration stops once hit points reach zero, so a dead unit stays dead. At regenRate
        // 0.1 a unit recovers 0.1 hit points per second, whatever the frame rate.
        if (this.isAlive())
        {
            m_hitPoints += regenRate * Time.deltaTime;
            m_hitPoints = Mathf.Clamp(m_hitPoints, 0, hitPoints);

            m_mana += manaRegenRate * Time.deltaTime;
            m_mana = Mathf.Clamp(m_mana, 0, mana);
        }
    }

    public void heal(float val)
    {
        this.m_hitPoints += val;
        this.m_hitPoints = Mathf.Clamp(this.m_hitPoints, 0f, this.hitPoints);
    }

    public bool isDead()
    {
        return (this.m_hitPoints <= 0f);
    }

    private void _damage(float dmAmnt, DamageType dt)
    {
        if (!this.m_invincible)
        {
            this.m_hitPoints -= dmAmnt;
            // The removed flag lets the removal path run at most once. A hit the unit survives
            // notifies parents instead, but only while the object exists and is active.
            if ((this.m_hitPoints <= 0) && (!this.removedUnit()))
            {
                this.removeUnit();
            }
            else if (base.gameObject && base.gameObject.active)
            {
                base.gameObject.SendMessageUpwards("damageUnitCBF");
            }
        }
    }

    public void damage(float dmAmnt, Vector3 pos, Quaternion quat,  DamageType dt)
    {
        // The effect is chosen from hit points after the hit. A lethal hit shows the death effect
        // at the unit's own position with no rotation, and an invincible unit still gets the hit
        // effect.
        this._damage(dmAmnt, dt);
        if (this.m_hitPoints > 0)
        {
            this.createEffect(pos, false, quat);
        }
        else
        {
            this.createEffect(base.transform.position, true, Quaternion.identity);
        }
    }

    public virtual void damageUnitCBF() { }
    public virtual void removeUnitCBF() { }

    public void removeUnit()
    {
        if (!this.removedUnit())
        {
            this.m_removed = true;
            // Parents hear about the removal before destruction is scheduled. Collisions are
            // switched off so the body stops taking hits during the removalTime delay.
            base.gameObject.SendMessageUpwards("removeUnitCBF", true);
            if (this.removeWhenDead)
            {
                if (base.rigidbody)
                {
                    base.rigidbody.detectCollisions = false;
                }
                GameObject.Destroy(base.gameObject, this.removalTime);
            }            
        }
    }

    public  bool removedUnit()
    {
        return this.m_removed;
    }  

    public int getGold()
    {
        return this.baseGold;
    }

    public void setShield(bool val)
    {
        
    }

    public void setInvincible(bool val)
    {
        this.m_invincible = val;
    }    

    public  string getHealthAsString(string format)
    {
        // Values are truncated and clamped for display: 2.7 of 3 shows as 2 / 3, and a negative
        // value shows as 0 / 3.
        int health = (int) this.m_hitPoints;
        int maxHealth = (int) this.hitPoints;
        health = Mathf.Clamp(health, 0, maxHealth);
        return (health.ToString(format) + " / " + maxHealth.ToString(format));
    }

    public  string getManaAsString()
    {
        int currentMana = (int) this.m_mana;
        int maxMana = (int) this.mana;
        currentMana = Mathf.Clamp(currentMana, 0, maxMana);
        return (currentMana.ToString() + " / " + maxMana.ToString());
    }

    public void addManaRegenRate(float val)
    {
        this.manaRegenRate += val;
    }

    public void addManaBonus(float val)
    {
        this.mana += val;
    }
    
    public void addHealthRegenRate(float val)
    {
        this.regenRate += val;
    }

    public void addHealthBonus(float val)
    {
        // Raises the maximum, keeps it at 1 or more, then refills current hit points to the new
        // maximum. For example, 3 plus -5 gives a maximum of 1 at full health.
        this.hitPoints += val;
        if (this.hitPoints < 1f)
        {
            this.hitPoints = 1f;
        }
        this.m_hitPoints = this.hitPoints;
    }

    public void setHealth(float val)
    {
        this.m_hitPoints = val;
        this.m_hitPoints = Mathf.Clamp(this.m_hitPoints, 0f, this.hitPoints);
    }

    public void addInitalMana(float val)
    {
        // The bonus replaces any earlier bonus rather than adding to it. It is also granted at
        // once, clamped to mana, and reset includes it in starting mana.
        this.initalBonusMana = val;
        this.setMana(this.m_mana + val);
    }

    public void setMana(float val)
    {
        this.m_mana = val;
        this.m_mana = Mathf.Clamp(this.m_mana, 0f, this.mana);
    }

    public void addHealth(float val)
    {
        this.hitPoints += val;
        if (this.hitPoints < 1f)
        {
            this.hitPoints = 1f;
        }
        this.m_hitPoints = this.hitPoints;
    }

    public bool isAlive()
    {
        return (this.m_hitPoints > 0f);
    }

    public float getHealtAsScalar()
    {
        return (this.m_hitPoints / this.hitPoints);
    }

    public  float getHealth()
    {
        return this.m_hitPoints;
    }

    public  float getMana()
    {
        return this.m_mana;
    }

    private void createEffect(Vector3 pos, bool dead, Quaternion quat)
    {
        // A missing effect prefab produces no effect. Each spawned effect is destroyed after
        // effectTime seconds.
        GameObject effect = dead ? this.onDeadEffect : this.onHitEffect;
        if (effect)
        {
            GameObject effectInstance = (GameObject)GameObject.Instantiate(effect, pos, quat);
            GameObject.Destroy(effectInstance, this.effectTime);
        }
    }

    public bool isInvincible()
    {
        return this.m_invincible;
    }
}
