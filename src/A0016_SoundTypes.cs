/// <summary>
/// Five sound kinds; WinSound is value 0 and so the enum default.
/// </summary>
public enum A0016_SoundTypes{
  WinSound,
  LooseSound,
  FallingSound,
  AlmostFallSound,
  HighScoreSound
}
