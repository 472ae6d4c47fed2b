/// <summary>
/// Shared game enums: game states, version flavors, fade directions, camera shake phases, color
/// channels, haptic feedback kinds, and per-object panel, detonator, rotation, movement and hole
/// options.
/// </summary>
public enum GameState { Game, Pause, Death, Passed, Other, Menu }
public enum Vers { bb1, bb2, bb1ControldAndLevels, bb1Closed, bb1Big, defaultGo }
public enum Fades {Out, In}
public enum CameraShakeState {FadingIn, FadingOut, Sustained, Inactive}
public enum ColorValues { R, G, B, A, Hue, Saturation, Value }

public enum ImpactFeedback { Light, Midium, Heavy }
public enum NotificationFeedback { Success, Warning, Error }

public enum Panel { Default, Additional }
public enum Detonator { yes, no }
public enum Rotation { yes, no }
public enum Move { no, vertical, horizontal }
public enum Hole { standard, unitaz }
