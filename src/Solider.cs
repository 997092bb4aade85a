/*
 * A BaseUnit subclass that adds nothing; all of its behaviour comes from BaseUnit.
 */
using UnityEngine;

public class Solider : BaseUnit {
    
	
}
