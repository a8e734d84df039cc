using UnityEngine;

/// <summary>
/// The account login form that GameLoginGUI opens while no account is logged in, and closes once
/// the player goes on as a guest. Opening and closing are those of every menu.
/// </summary>
public class LoginWindow : BaseMenuGUI
{
}
