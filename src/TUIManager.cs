using UnityEngine;

/// <summary>
/// The tutorial's interface.
/// </summary>
public class TUIManager : UIManager
{
}
