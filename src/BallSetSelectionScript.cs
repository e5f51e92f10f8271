using UnityEngine;

/// <summary>
/// The ball skins' selection screen: as PinSetSelectionScript, whose pins hold the ball skins here.
/// </summary>
public class BallSetSelectionScript : PinSetSelectionScript {
}
