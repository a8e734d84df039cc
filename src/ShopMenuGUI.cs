/*
 * Shop menu whose menu behavior comes entirely from BaseMenuGUI.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopMenuGUI : BaseMenuGUI
{

	private void Start ()
	{

	}

	private void Update ()
	{

	}
}
