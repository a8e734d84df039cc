using UnityEngine;

/// <summary>
/// The account menu that GameLoginGUI opens from the account button while an account is logged in.
/// Opening and closing are those of every menu.
/// </summary>
public class AccountMenuWindow : BaseMenuGUI
{
}
