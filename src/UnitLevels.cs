/*
 * Reads unit levels from text assets holding one integer per line. UnitLevels keeps one UnitLevel
 * per enemy unit type, indexed by unit, plus one for units per level. It answers enemy levels from
 * these tables and player levels from GlobalShop.
 */
using UnityEngine;

// Levels come from CSV files
public class UnitLevel {
		
  private int[] m_levels;

  public void init( TextAsset textAsset ) {
    if( textAsset ) {
      string csv = textAsset.text;
      if( csv != null ) {
        string[] lines = textAsset.text.Split( '\n' );
        m_levels = new int[ lines.Length ];
				
        // The segment after the last newline is not parsed and stays 0. Assets should therefore
        // end with a newline so that no value is lost.
        for( int ii = 0; ii < lines.Length-1; ++ii ) {
          m_levels[ii] = int.Parse( lines[ii] );
        }
      }
    }
  }

  public int getLevel( int index ) {
    int ret = 0;
    // An index outside the table returns 0.
    if( index > -1 && index < m_levels.Length ) {
      ret = m_levels[index];
    }

    return ret;
  }
}

public class UnitLevels : MonoBehaviour {
  public TextAsset[] assets;
  public TextAsset unitsPerLevel;

  private UnitLevel[] m_unitLevels;
  private UnitLevel m_unitPerLevels = new UnitLevel(); 

  void Awake () {
    // assets must be ordered by unit index, because getAILevel uses the unit index directly as the
    // array position.
    m_unitLevels = new UnitLevel[ assets.Length ];
    m_unitPerLevels.init( unitsPerLevel );
    for( int ii = 0; ii < m_unitLevels.Length; ++ii ) {
      m_unitLevels[ii] = new UnitLevel();
      m_unitLevels[ii].init( assets[ii] );
    }
  }
	
  public int getUnitsPerLevel( int levelIndex ) {
    return m_unitPerLevels.getLevel( levelIndex ); 
  }
	
  public int getUnitLevel(bool isEnemy, int unitIndex, int levelIndex) {
    int ret = 1;

    if (isEnemy){
      ret = getAILevel( unitIndex, levelIndex );
    }else{
      // Player levels come from the shop's current level for that unit, with 1 passed as the
      // second argument. Unit 8 is always level 2.
      ret = getPlayerLevel( unitIndex );
      
      if( 8 == unitIndex ) {
        ret = 2;
      }
      
      return ret;
    }
    return ret;
  }

  public int getPlayerLevel( int unitIndex ) {
    GlobalShop.ShopID ID = GlobalShop.getShopID( unitIndex );
    int level = GlobalShop.getCurrentLevel( ID, 1);
    return level;
  }

  public int getAILevel( int unitIndex, int levelIndex ) {
    return m_unitLevels[unitIndex].getLevel( levelIndex );
  }
}
