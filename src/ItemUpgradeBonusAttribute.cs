using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

/// <summary>
/// Serializable so Unity can store it in serialized fields and show it in the inspector.
/// </summary>
[System.Serializable]
public class ItemUpgradeBonusAttribute {
  public int requiredUpgradeLvl;
  public bool bonusHasBeenUsedUp;
  public List< PlayerAttribute > bonusAttributes = new List< PlayerAttribute >();
  
  /// <summary>
  /// Initializes a new instance of the <see cref="ItemUpgradeBonusAttribute"/> class.
  /// </summary>
  /// <param name="reqLvl">Req lvl.</param>
  /// <param name="attrType">Attr type.</param>
  /// <param name="attrBonusValue">Attr bonus value.</param>
  public ItemUpgradeBonusAttribute( int reqLvl , PlayerAttributeType attrType , int attrBonusValue ){
    // Every bonus starts with one attribute. More can be added with addLvlBonusAttribute.
    requiredUpgradeLvl = reqLvl;
    addLvlBonusAttribute( attrType , attrBonusValue );
  }
  
  /// <summary>
  /// Adds the bonus attribute
  /// </summary>
  /// <param name="attrType">Attr type.</param>
  /// <param name="attrValue">Attr value.</param>
  public void addLvlBonusAttribute( PlayerAttributeType attrType , int attrValue ){
    PlayerAttribute attr = new PlayerAttribute( attrType , attrValue );
    bonusAttributes.Add( attr );
  }
  
  /// <summary>
  /// Create a bonus description string for attribute bonuses provided by upgrading the item
  /// "Level "+ requiredUpgradeLvl + ": get bonus +" + attrValString + " " + attrNameString + "."
  /// </summary>
  /// <returns>The lvl bonus description string.</returns>
  public string getLvlBonusDescriptionString(){
    string contentbonusAttributeString = string.Empty;
    int count = 0;
    // Entries are joined with commas and " and " before the last, as in "A", "A and B" or "A, B
    // and C". An empty list gives "Level n: get bonus +.".
    foreach( PlayerAttribute bonus in bonusAttributes ) {
      if ( count == 0 ){
        //the first one will be like this +12 health
        contentbonusAttributeString += bonus.getAttributeValueString() + " " + bonus.getAttributeNameString();
      }
      else {
        //after that, it will be like this ", attack and +43 health"
        if ( count < (bonusAttributes.Count - 1) ){
          contentbonusAttributeString += ", " + bonus.getAttributeValueString() + " " + bonus.getAttributeNameString();
        }
        else {
          contentbonusAttributeString += " and " + bonus.getAttributeValueString() + " " + bonus.getAttributeNameString();
        }
      }
      count ++;
    }
    // The "+" is written once, before the first entry only.
    return "Level "+ requiredUpgradeLvl + ": get bonus +" + contentbonusAttributeString + ".";
  }
}
