/*
 * Bloodlust disables every TouchButton2 in the scene while it runs and plays its sound; exitSpell
 * re-enables those buttons.
 */
using UnityEngine;


public class BloodlustSpell : BaseSpell
{
	public float speedScalar = 2.5f;

	public override void Start()
	{
		m_spellType = GlobalSpells.SpellType.BLOOD_LUST;
		base.Start();
	}
	
	public override void enterSpell()
	{
		base.enterSpell();
		enableButton(false);
		// Runs after the blanket disable, so spell buttons end up enabled.
		enableSpellButtons(true);
		playSound();
	}
	
	public override void exitSpell()
	{
		enableButton(true);

		stopSound();
		base.exitSpell();
	}

}
